/*
 * Holds the battle camera and provides a table of screen sizes for each device. GuiAdaptData loads
 * its asset through AssetManager on the first Get and caches it, and a name lookup then scans the
 * phones list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace cs
{
    /// <summary>
    /// Keeps the battle camera, placed at Initialize's position under its parent.
    /// </summary>
    public class D2CameraController
    {
        private Camera m_camera;

        public Camera camera
        {
            get { return m_camera; }
        }

        public void Initialize(Camera a_camera, Vector3 a_vec3Pos)
        {
            m_camera = a_camera;
            // This sets localPosition, so the position is relative to the camera's parent.
            m_camera.transform.localPosition = a_vec3Pos;
        }

        public void Tick(float a_fElapsed)
        {
        }
    }

    [System.Serializable]
    public class PhoneData
    {
        public string name;
        public int width;
        public int height;
    }

    /// <summary>
    /// Screen sizes by device model, read from GuiAdaptData.asset under Setting's tablePath.
    /// </summary>
    public class GuiAdaptData : ScriptableObject
    {
        public List<PhoneData> phones = new List<PhoneData>();

        private static GuiAdaptData ms_instance;

        public static GuiAdaptData Get()
        {
            // A failed load leaves ms_instance null, so the next Get tries to load again.
            if (ms_instance == null)
            {
                string strPath = Setting.Get().tablePath + "/GuiAdaptData.asset";
                // The load is not cached (a_bCache is false), so the file is closed once the asset
                // has been read.
                ms_instance = Singleton<AssetManager>.Get().CreateObject(strPath, typeof(GuiAdaptData), false, false).Obj as GuiAdaptData;
            }
            return ms_instance;
        }

        public PhoneData GetPhoneDataByName(string a_strName)
        {
            for (int i = 0; i < phones.Count; ++i)
            {
                // The first match wins and later duplicates are never returned. When no name
                // matches, the result is null.
                if (phones[i].name == a_strName)
                    return phones[i];
            }
            return null;
        }
    }
}
