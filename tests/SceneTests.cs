/*
 * Checks D2Scene setup and teardown on the battle scene prefab. It covers where Init places the
 * root, camera and parallax, and how SetBattleCameraData sizes the camera for a device. It also
 * covers parallax movement in UpdateScene and what Destroy detaches. SystemInfo.deviceModel and
 * Screen.width are static, so the tests reset them in finally.
 */
using UnityEngine;
using Xunit;

public class SceneTests
{
    const string SCENE_PREFAB = "Main/Battle/Scene/BattleScene.prefab";

    [Fact]
    public void Scene_InitSetCameraUpdateDestroy()
    {
        string strModel = SystemInfo.deviceModel;
        try
        {
            using (TestWorld world = new TestWorld())
            {
                D2Scene scene = new D2Scene();
                // The two Vector3Int arguments are offsets in thousandths: (1000, -2000, 0) is (1,
                // -2, 0) for the parallax and (0, 500, -10000) is (0, 0.5, -10) for the camera.
                scene.Init(SCENE_PREFAB, new Vector3Int(1000, -2000, 0), new Vector3Int(0, 500, -10000));
                Assert.Same(scene, D2Scene.Get());
                GameObject root = scene.sceneRoot;
                Assert.Equal("BattleScene", root.name);
                Assert.Equal(new Vector3(0, 200, 0), root.transform.position);
                Camera camera = scene.cameraController.camera;
                Assert.Same(root.transform, camera.transform.parent);
                // Root (0, 200, 0) plus the camera offset (0, 0.5, -10).
                Assert.Equal(new Vector3(0, 200.5f, -10), camera.transform.position);
                FreeParallax parallax = scene.parallax;
                Assert.Same(root.transform, parallax.transform.parent);
                // Root (0, 200, 0) plus the parallax offset (1, -2, 0).
                Assert.Equal(new Vector3(1, 198, 0), parallax.transform.position);
                Assert.Same(camera, parallax.parallaxCamera);
                Assert.Equal(0f, parallax.Speed);

                // A second Init reuses the root and leaves the camera where it was, so the new
                // offsets are not applied.
                scene.Init(SCENE_PREFAB, new Vector3Int(5000, 5000, 5000), new Vector3Int(5000, 5000, 5000));
                Assert.Same(root, scene.sceneRoot);
                Assert.Equal(new Vector3(0, 200.5f, -10), camera.transform.position);

                SystemInfo.deviceModel = "Phone 1080x2340";
                scene.SetBattleCameraData();
                // The device model string selects these values; the viewport keeps full width and
                // runs from rect.y to the top.
                Assert.Equal(7.00f, camera.orthographicSize, 2);
                Assert.Equal(0.40f, camera.rect.y, 2);
                Assert.Equal(1f - camera.rect.y, camera.rect.height, 5);
                Assert.Equal(0f, camera.rect.x);
                Assert.Equal(1f, camera.rect.width);

                parallax.Speed = 2;
                scene.UpdateScene(500);
                // With Speed 2, one update of 500 moves the parallax 2 units along x.
                Assert.Equal(2f, parallax.transform.localPosition.x, 5);

                scene.Destroy();
                Assert.Null(D2Scene.Get());
                Assert.Null(scene.sceneRoot);
                // Destroy detaches the camera and parallax from the root rather than leaving them
                // under it.
                Assert.Null(camera.transform.parent);
                Assert.Null(parallax.transform.parent);
            }
        }
        finally
        {
            SystemInfo.deviceModel = strModel;
        }
    }

    [Fact]
    public void SetBattleCameraData_ReferenceRatioUnknownModelAndPillarbox()
    {
        string strModel = SystemInfo.deviceModel;
        // The screen is wider than the 768 in the model: a 768-wide view in 1536 takes half the
        // width, centred at x 0.25.
        Screen.width = 1536;
        try
        {
            using (TestWorld world = new TestWorld())
            {
                D2Scene scene = new D2Scene();
                scene.Init(SCENE_PREFAB, Vector3Int.zero, Vector3Int.zero);
                Camera camera = scene.cameraController.camera;

                SystemInfo.deviceModel = "Phone 768x1366";
                scene.SetBattleCameraData();
                Assert.Equal(6f, camera.orthographicSize);
                Assert.Equal(new Rect(0.25f, 0.45f, 0.5f, 0.55f), camera.rect);

                camera.orthographicSize = 9;
                camera.rect = new Rect(0, 0.3f, 1, 0.7f);
                // An unknown model leaves the size and vertical rect as set just above, but the
                // horizontal pillarbox is still applied.
                SystemInfo.deviceModel = "Unknown phone";
                scene.SetBattleCameraData();
                Assert.Equal(9f, camera.orthographicSize);
                Assert.Equal(new Rect(0.25f, 0.3f, 0.5f, 0.7f), camera.rect);
                scene.Destroy();
            }
        }
        finally
        {
            // Set back to 768 rather than to a saved value.
            Screen.width = 768;
            SystemInfo.deviceModel = strModel;
        }
    }
}
