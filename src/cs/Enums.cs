/*
 * Plain enums for GUI anchoring, asset update progress, GUI layers and GUI object kinds.
 */
namespace cs
{
    public enum EAnchorPresets
    {
        /// <summary>
        /// These use default numbering, from TopLeft at 0 to StretchAll at 16.
        /// </summary>
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottonCenter,
        BottomRight,
        BottomStretch,
        VertStretchLeft,
        VertStretchRight,
        VertStretchCenter,
        HorStretchTop,
        HorStretchMiddle,
        HorStretchBottom,
        StretchAll,
    }

    public enum EAssetUpdateState
    {
        /// <summary>
        /// Invalid is -1, so DownloadNewAPP is 0 and Finished is 3.
        /// </summary>
        Invalid = -1,
        DownloadNewAPP,
        UpdateAssetBundle,
        Error,
        Finished,
    }

    public enum EGuiLayer
    {
        /// <summary>
        /// Bottom is 0, counting up to Debug at 6.
        /// </summary>
        Bottom,
        Low,
        Middle,
        High,
        Top,
        TopMost,
        Debug,
    }

    public enum EGuiObjectType
    {
        UI,
        Node,
        SceneUI,
    }
}
