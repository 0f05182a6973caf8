using UnityEngine;
using UnityEngine.Events;

namespace cs
{
    /// <summary>
    /// Raises OnTouchDrag in Tick while the primary button is held: on the press and whenever the
    /// pointer moves.
    /// </summary>
    public class InputManager : Singleton<InputManager>, IUpdate
    {
        private UnityEvent<Vector2> m_onTouchDrag = new UnityEvent<Vector2>();
        private bool m_bPressed;
        private Vector2 m_vec2LastPos;

        public UnityEvent<Vector2> OnTouchDrag
        {
            get { return m_onTouchDrag; }
        }

        public void Tick(float a_fElapsed)
        {
            if (!Input.GetMouseButton(0))
            {
                m_bPressed = false;
                return;
            }
            Vector2 vec2Pos = Input.mousePosition;
            if (m_bPressed && vec2Pos.x == m_vec2LastPos.x && vec2Pos.y == m_vec2LastPos.y)
                return;
            m_bPressed = true;
            m_vec2LastPos = vec2Pos;
            m_onTouchDrag.Invoke(vec2Pos);
        }

        protected override void _Initialize()
        {
        }

        protected override void _Clear()
        {
            m_onTouchDrag.RemoveAllListeners();
        }
    }

    /// <summary>
    /// Keeps the orthographic camera the GUI is drawn with, one world unit to a screen pixel.
    /// </summary>
    public class GuiManager : Singleton<GuiManager>
    {
        private Camera m_uiCamera;

        public Camera uiCamera
        {
            get { return m_uiCamera; }
        }

        protected override void _Initialize()
        {
            m_uiCamera = new GameObject("UICamera").AddComponent<Camera>();
            m_uiCamera.orthographic = true;
            m_uiCamera.orthographicSize = Screen.height * 0.5f;
        }

        protected override void _Clear()
        {
            GameObject.Destroy(m_uiCamera.gameObject);
            m_uiCamera = null;
        }
    }
}
