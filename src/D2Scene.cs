/*
 * Builds and owns the battle scene. Init creates a root object, loads the battle camera prefab and
 * the scene prefab under it, wires a D2CameraController and the scene's FreeParallax to that
 * camera, and publishes itself as the static instance returned by Get. UpdateScene converts
 * fixed-point elapsed time to float and ticks the camera and parallax. Destroy releases both
 * assets and the root and clears the static instance, so Init can run again.
 */
using UnityEngine;
using cs;

public class D2Scene
{
	public enum ECameraMoveType
	{
		Invalid,

		MoveToTarget,
		MoveAndScaleWithRange,
	}

	bool m_bInited;
	GameObject m_objRoot;
	cs.AssetObj m_assetObjScene;
	cs.AssetObj m_assetCamera;
	cs.D2CameraController m_cameraController;
	FreeParallax m_parallax;
	static D2Scene ms_scene = null;

	public GameObject sceneRoot
	{
		get{return m_objRoot;}
	}

	public FreeParallax parallax
	{
		get{return m_parallax;}
	}

	public D2CameraController cameraController
	{
		get {return m_cameraController;}
	}
	
	public static D2Scene Get()
	{
		return ms_scene;
	}
	public void Init(string a_scenePrefabPath,Vector3Int a_scenePos,Vector3Int a_cameraPos)
	{
		// Repeated Init calls are ignored until Destroy resets the flag.
		if(m_bInited)
		{
			return;
		}
		
		m_bInited = true;

		m_objRoot = new GameObject();
		m_objRoot.transform.position = new Vector3(0,200,0);

		m_objRoot.name = Utility.GetFileName(a_scenePrefabPath,false);
		cs.AssetManager assetManager = Singleton<cs.AssetManager>.Get();

		m_assetCamera = assetManager.CreateObject("Main/Battle/Camera/BattleCamera.prefab", typeof(GameObject),false,false);
		m_assetCamera.gameObject.transform.SetParent(m_objRoot.transform,false);	
		
		m_cameraController = new cs.D2CameraController();
		m_cameraController.Initialize(m_assetCamera.gameObject.GetComponent<Camera>(), a_cameraPos.ToVector3());
		
		m_assetObjScene = assetManager.CreateObject(a_scenePrefabPath, typeof(GameObject), false,false);
		
		Transform sceneTransform = m_assetObjScene.gameObject.transform;

		sceneTransform.SetParent(m_objRoot.transform,false);
        sceneTransform.localPosition = a_scenePos.ToVector3();

        m_parallax = m_assetObjScene.gameObject.GetComponent<FreeParallax>();
		m_parallax.parallaxCamera = m_cameraController.camera;
		m_parallax.Speed = 0;

        ms_scene = this;
    }


    public void SetBattleCameraData()
    {
        int prefabW = 768;
        int prefabH = 1366;
        // Devices missing from GuiAdaptData skip the sizing below and only get the horizontal
        // viewport.
        PhoneData data = GuiAdaptData.Get().GetPhoneDataByName(SystemInfo.deviceModel);
        Camera cameraBattle = m_assetCamera.gameObject.GetComponent<Camera>();
        if (cameraBattle != null && data != null)
        {
            // When the device ratio differs from 768x1366, the orthographic size and the
            // viewport's bottom edge follow linear formulas in height/width. At the reference
            // ratio of about 1.779 they give size 6 and y 0.45, the else-branch values. A
            // 1080x2160 device (ratio 2) gets size about 6.57 and y about 0.421.
            if (data.width * prefabH != data.height * prefabW)
            {
                float proportion = (float)data.height / data.width;
                cameraBattle.orthographicSize = (float)(2.58605 * proportion + 1.40032);
                float y = (float)(0.67998 - 0.1293 * proportion);
                cameraBattle.rect = new Rect(0, y, 1, 1 - y);
            }
            else
            {
                float y = 0.45f;
                cameraBattle.orthographicSize = 6;
                cameraBattle.rect = new Rect(0, y, 1, 1 - y);
            }

        }
        // Horizontal placement always comes from GameWorld and overrides the x and width set
        // above.
        if (cameraBattle != null)
        {
            Rect camRect = cameraBattle.rect;
            camRect.x = GameWorld.Get().cameraViewportX;
            camRect.width = GameWorld.Get().cameraViewportW;
            cameraBattle.rect = camRect;
        }
    }
    public void Destroy()
	{
		m_bInited = false;

		cs.AssetManager assetManager = Singleton<cs.AssetManager>.Get();

		if(m_assetObjScene != null)
		{
			assetManager.DestroyObject(m_assetObjScene);
			m_assetObjScene = null;
		}
		
		if(m_assetCamera != null)
		{
			assetManager.DestroyObject(m_assetCamera);
			m_assetCamera = null;
		}
		
		if(m_objRoot != null)
		{
			GameObject.Destroy(m_objRoot);
			m_objRoot = null;
		}
		
		ms_scene = null;
	}

	public void UpdateScene(int a_timeElapsed)
	{
		// Elapsed time arrives as a fixed-point integer; dividing by Utility.floatRate gives the
		// float time the camera and parallax use.
		float timeElapsed =a_timeElapsed/Utility.floatRate;
		
		if(m_cameraController != null)
		{
			m_cameraController.Tick(timeElapsed);
		}

		if(m_parallax != null)
		{
			m_parallax.Tick(timeElapsed);
		}
	}
}

public class D2SceneData
{
	public bool isFrameSync = false;
	
	public string scenePrefabPath = string.Empty;
	
	public Vector3 scenePos = Vector3.zero;

	public string sceneLogicPath = string.Empty;

    public D2SceneData() { }
}
