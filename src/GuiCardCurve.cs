/*
 * Draws a drag arrow for a card. While Show is active, each drag position is projected through the
 * UI camera onto the z = -1 plane; the first sets the curve's start and later ones its end.
 * Position is held as three AnimationCurves, one per axis, whose time axis is planar distance from
 * the start. The arrow sits near the far end and dots follow back toward the start every 7 units,
 * each scaled by m_curveScale and turned along the curve. Start must run before any drag, because
 * the handler moves the keys Start adds.
 */
using UnityEngine;

public class GuiCardCurve : MonoBehaviour
{
    public Transform arrow;
    public Transform[] points;
    /// <summary>
    /// Cleared by Show and Hide; while false, the next drag position becomes the start point.
    /// </summary>
    bool m_bDragging;
    Vector3 m_vec3StartPos = Vector3.zero;
    AnimationCurve m_curvePosX = new AnimationCurve();
    AnimationCurve m_curvePosY = new AnimationCurve();
    AnimationCurve m_curvePosZ = new AnimationCurve();
    /// <summary>
    /// Scale against the fraction of the way along the curve, from 0 to 1, built in Start from the
    /// four public scale fields.
    /// </summary>
    AnimationCurve m_curveScale = new AnimationCurve();
    public float scaleStartValue = 0.4f;
    public float scaleStartTangent = 1f;
    public float scaleEndValue = 1f;
    public float scaleEndTangent = -1f;
    public void Show()
    {
        m_bDragging = false;
        arrow.gameObject.SetActive(false);
        for (int i = 0; i < points.Length; ++i)
        {
            points[i].gameObject.SetActive(false);
        }

        cs.Singleton<cs.InputManager>.Get().OnTouchDrag.AddListener(_OnTouchDrag);
    }

    public void Hide()
    {
        m_bDragging = false;
        arrow.gameObject.SetActive(false);
        for (int i = 0; i < points.Length; ++i)
        {
            points[i].gameObject.SetActive(false);
        }

        cs.Singleton<cs.InputManager>.Get().OnTouchDrag.RemoveListener(_OnTouchDrag);
    }

    void _OnTouchDrag(Vector2 a_pos)
    {
        Vector3 worldPos = cs.Singleton<cs.GuiManager>.Get().uiCamera.ScreenToWorldPoint(a_pos);
        worldPos.z = -1; // 固定到某个z轴平面上
        // First drag after Show or Hide: only key 0 of each axis curve is replaced with the start
        // position, and nothing is drawn yet.
        if (!m_bDragging)
        {
            // 初始化
            m_vec3StartPos = worldPos;
            Keyframe keyStart = new Keyframe();
            keyStart.time = 0f;
            keyStart.value = m_vec3StartPos.x;
            keyStart.outTangent = 0;
            keyStart.tangentMode = (int)TangentMode.Smooth;
            // MoveKey replaces key 0 added in Start, so each curve keeps exactly two keys.
            m_curvePosX.MoveKey(0, keyStart);
            keyStart = new Keyframe();
            keyStart.time = 0f;
            keyStart.value = m_vec3StartPos.y;
            keyStart.outTangent = 1f;
            keyStart.tangentMode = (int)TangentMode.Free;
            m_curvePosY.MoveKey(0, keyStart);
            keyStart = new Keyframe();
            keyStart.time = 0f;
            keyStart.value = m_vec3StartPos.z;
            keyStart.outTangent = -1f;
            keyStart.tangentMode = (int)TangentMode.Free;
            m_curvePosZ.MoveKey(0, keyStart);
            m_bDragging = true;
        }
        else
        {
            Vector3 delta = worldPos - m_vec3StartPos;
            // Moves within 0.01 units of the start are ignored, which also keeps time above zero
            // for the division by time below.
            if (delta.sqrMagnitude <= 0.0001f)
            {
                return;
            }
            // With z dropped, time is the distance on the drag plane, and the end keys are placed
            // at that time.
            delta.z = 0;
            float time = delta.magnitude;
            Keyframe keyEnd = new Keyframe();
            keyEnd.time = time;
            keyEnd.value = worldPos.x;
            keyEnd.inTangent = 0f;
            keyEnd.tangentMode = (int)TangentMode.Smooth;
            m_curvePosX.MoveKey(1, keyEnd);
            keyEnd = new Keyframe();
            keyEnd.time = time;
            keyEnd.value = worldPos.y;
            keyEnd.inTangent = 1f;
            keyEnd.tangentMode = (int)TangentMode.Free;
            m_curvePosY.MoveKey(1, keyEnd);
            keyEnd = new Keyframe();
            keyEnd.time = time;
            keyEnd.value = worldPos.z;
            keyEnd.inTangent = 0.75f;
            keyEnd.tangentMode = (int)TangentMode.Free;
            m_curvePosZ.MoveKey(1, keyEnd);
            // 计算样条曲线节点
            float percent = time - 0.5f;
            bool bHasArrow = false;
            int nPointIndex = -1;
            while (percent >= 0)
            {
                Transform objPoint = null;
                if (!bHasArrow)
                {
                    // 箭头
                    objPoint = arrow;
                    bHasArrow = true;
                }
                else
                {
                    // 圆点
                    ++nPointIndex;
                    // When the dots run out, the loop stops even if curve length remains.
                    if (nPointIndex >= points.Length)
                    {
                        break;
                    }
                    objPoint = points[nPointIndex];
                }
                Vector3 vec3Pos = new Vector3(m_curvePosX.Evaluate(percent), m_curvePosY.Evaluate(percent), m_curvePosZ.Evaluate(percent));
                objPoint.position = vec3Pos;
                // Dividing by time gives the fraction along the curve, so points near the start
                // get about scaleStartValue and the arrow about scaleEndValue.
                float fScale = m_curveScale.Evaluate(percent / time);
                objPoint.localScale = new Vector3(fScale, fScale, objPoint.localScale.z);
                // rotation
                float percentStep = percent - 7f;
                if (percentStep < 0)
                {
                    percentStep = 0f;
                }
                Vector3 vec3StepPos = new Vector3(m_curvePosX.Evaluate(percentStep), m_curvePosY.Evaluate(percentStep), m_curvePosZ.Evaluate(percentStep));
                Vector3 direct = vec3Pos - vec3StepPos;
                if (direct.sqrMagnitude > 0f)
                {
                    objPoint.rotation = Quaternion.FromToRotation(Vector3.up, direct);
                }
                else
                {
                    objPoint.rotation = Quaternion.identity;
                }
                objPoint.gameObject.SetActive(true);
                percent -= 7f;
            }
            // Drags shorter than 0.5 units fill no slot, so the arrow is hidden.
            if (!bHasArrow)
            {
                arrow.gameObject.SetActive(false);
            }
            // Dots after the last one placed are hidden; with nPointIndex still -1, all of them
            // are.
            for (int i = nPointIndex + 1; i < points.Length; ++i)
            {
                points[i].gameObject.SetActive(false);
            }
        }
    }

    void Start()
    {
        Keyframe keyStart = new Keyframe();
        keyStart.time = 0f;
        keyStart.value = 0f;
        keyStart.outTangent = 0f;
        keyStart.tangentMode = (int)TangentMode.Smooth;
        // Each axis curve gets two keys at times 0 and 1; the drag handler later replaces their
        // values and times, so only the tangents set here carry over.
        m_curvePosX.AddKey(keyStart);
        // Keyframe is a struct, so changing keyStart after AddKey leaves the key already added
        // unchanged.
        keyStart.outTangent = 1f;
        keyStart.tangentMode = (int)TangentMode.Free;
        m_curvePosY.AddKey(keyStart);
        keyStart.outTangent = -1f;
        keyStart.tangentMode = (int)TangentMode.Free;
        m_curvePosZ.AddKey(keyStart);
        Keyframe keyEnd = new Keyframe();
        keyEnd.time = 1f;
        keyEnd.value = 0f;
        keyEnd.inTangent = 0f;
        keyEnd.tangentMode = (int)TangentMode.Smooth;
        m_curvePosX.AddKey(keyEnd);
        keyEnd.inTangent = 1f;
        keyEnd.tangentMode = (int)TangentMode.Free;
        m_curvePosY.AddKey(keyEnd);
        keyEnd.inTangent = 1f;
        keyEnd.tangentMode = (int)TangentMode.Free;
        m_curvePosZ.AddKey(keyEnd);
        Keyframe keyStart_Scale = new Keyframe();
        keyStart_Scale.time = 0f;
        keyStart_Scale.value = this.scaleStartValue;
        keyStart_Scale.outTangent = this.scaleStartTangent;
        keyStart_Scale.tangentMode = (int)TangentMode.Free;
        Keyframe keyEnd_Scale = new Keyframe();
        keyEnd_Scale.time = 1f;
        keyEnd_Scale.value = this.scaleEndValue;
        keyEnd_Scale.inTangent = this.scaleEndTangent;
        keyEnd_Scale.tangentMode = (int)TangentMode.Free;
        m_curveScale.AddKey(keyStart_Scale);
        m_curveScale.AddKey(keyEnd_Scale);
        arrow.gameObject.SetActive(false);
        for (int i = 0; i < points.Length; ++i)
        {
            points[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Debug view: while dragging, draws the curve and its per-axis values with Debug.DrawLine each
    /// frame and changes no state.
    /// </summary>
    void Update()
    {
        if (!m_bDragging)
        {
            return;
        }
        // The end point is read back from key 1, which the drag handler wrote.
        Vector3 endPos = new Vector3(m_curvePosX.keys[1].value, m_curvePosY.keys[1].value, m_curvePosZ.keys[1].value);
        Vector3 delta = endPos - m_vec3StartPos;
        delta.z = 0;
        float time = delta.magnitude;
        for (float i = time; i >= 0f; i -= 7f)
        {
            Vector3 v = new Vector3(m_curvePosX.Evaluate(i), m_curvePosY.Evaluate(i), m_curvePosZ.Evaluate(i));
            float percentStep = i - 7f;
            if (percentStep < 0)
            {
                percentStep = 0f;
            }
            Vector3 vec3StepPos = new Vector3(m_curvePosX.Evaluate(percentStep), m_curvePosY.Evaluate(percentStep), m_curvePosZ.Evaluate(percentStep));
            Debug.DrawLine(vec3StepPos, v, Color.black);
            Debug.DrawLine(new Vector3(0, 0, i), new Vector3(v.x, 0, i), Color.red);
            Debug.DrawLine(new Vector3(i, 0, 0), new Vector3(i, v.y, 0), Color.green);
            Debug.DrawLine(new Vector3(0, i, 0), new Vector3(0, i, v.z), Color.blue);
        }
    }
}
