/*
 * Sets up the singleton managers and Lua, ticks them in a fixed order each frame, and destroys
 * them on Clear. Initialize records this world as the one Get returns and computes the camera
 * viewport. It then obtains the managers through Get, creates an empty GameEvent Lua table, and
 * passes that table to RegisterGameEvent for subclasses to fill.
 */
using LuaInterface;
using UnityEngine;

namespace cs
{
    /// <summary>
    /// Starts the managers, ticks every IUpdate manager and the game states, and clears them again.
    /// </summary>
    public class GameWorld
    {
        // The size the game is laid out for; a wider screen is pillarboxed.
        private const float DESIGN_WIDTH = 768f;
        private const float DESIGN_HEIGHT = 1366f;

        private static GameWorld ms_world;

        private float m_fCameraViewportX = 0f;
        private float m_fCameraViewportW = 1f;

        public static GameWorld Get()
        {
            return ms_world;
        }

        public float cameraViewportX
        {
            get { return m_fCameraViewportX; }
        }

        public float cameraViewportW
        {
            get { return m_fCameraViewportW; }
        }

        public virtual void Initialize()
        {
            ms_world = this;
            _CalculateViewport();

            LuaState luaState = Singleton<LuaManager>.Get().luaState;
            // The results are not kept; only the Get calls matter here.
            Singleton<EventSystem>.Get();
            Singleton<InputManager>.Get();
            Singleton<GuiManager>.Get();

            luaState.BeginModule(null);
            luaState.BeginModule("GameEvent");
            luaState.EndModule();
            luaState.EndModule();
            // The table handle is disposed after RegisterGameEvent, so an override must not keep
            // a_table.
            LuaTable gameEvent = luaState.GetTable("GameEvent");
            RegisterGameEvent(gameEvent);
            gameEvent.Dispose();
        }

        public virtual void RegisterGameEvent(LuaTable a_table)
        {
        }

        public virtual void Tick(float a_fElapsed)
        {
            // EventSystem ticks after the socket, web socket and audio managers, so any events
            // they queue during their ticks are sent in the same frame.
            Singleton<SocketManager>.Get().Tick(a_fElapsed);
            Singleton<CSWebSocket>.Get().Tick(a_fElapsed);
            Singleton<AudioManager>.Get().Tick(a_fElapsed);
            Singleton<EventSystem>.Get().Tick(a_fElapsed);
            Singleton<InputManager>.Get().Tick(a_fElapsed);
            Singleton<LuaManager>.Get().Tick(a_fElapsed);
            Singleton<GameStateManager>.Get().Tick(a_fElapsed);
        }

        public virtual void Clear()
        {
            // GameStateManager is destroyed first and LuaManager last.
            Singleton<GameStateManager>.Destroy();
            Singleton<SocketManager>.Destroy();
            Singleton<CSWebSocket>.Destroy();
            Singleton<AudioManager>.Destroy();
            Singleton<InputManager>.Destroy();
            Singleton<GuiManager>.Destroy();
            Singleton<EventSystem>.Destroy();
            Singleton<LuaManager>.Destroy();
            // If another world has registered since this one, it keeps its place in Get.
            if (ms_world == this)
                ms_world = null;
        }

        private void _CalculateViewport()
        {
            // The design aspect is 768/1366, about 0.562. For a 2048x1536 screen (aspect 1.333), W
            // is 0.562/1.333, about 0.422, and X is (1-0.422)/2, about 0.289.
            float fDesignAspect = DESIGN_WIDTH / DESIGN_HEIGHT;
            float fScreenAspect = (float)Screen.width / Screen.height;
            if (fScreenAspect > fDesignAspect)
            {
                m_fCameraViewportW = fDesignAspect / fScreenAspect;
                m_fCameraViewportX = (1f - m_fCameraViewportW) * 0.5f;
            }
            else
            {
                // A screen as narrow as the design aspect, or narrower, uses the full width.
                m_fCameraViewportW = 1f;
                m_fCameraViewportX = 0f;
            }
        }
    }
}
