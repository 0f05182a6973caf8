using UnityEngine;

// The host's part: what the engine does at run time with the main scene's D2GameMain.
public static class Program
{
    public static int Main(string[] a_args)
    {
        int nFrames = a_args.Length > 0 ? int.Parse(a_args[0]) : 30;
        const float fFrameTime = 1f / 30f;

        GameObject main = new GameObject("Main");
        main.AddComponent<D2GameMain>();
        main.SendMessage("Awake");
        for (int i = 0; i < nFrames; ++i)
        {
            Time.deltaTime = fFrameTime;
            Time.time += fFrameTime;
            main.SendMessage("Update");
        }
        main.SendMessage("OnDestroy");
        Debug.Log(string.Format("ran {0} frames", nFrames));
        return 0;
    }
}
