// Stand-in for the game engine's math types (UnityEngine): only the members the game calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float a_fX, float a_fY) { x = a_fX; y = a_fY; }

        public static Vector2 operator +(Vector2 a_lhs, Vector2 a_rhs) => new Vector2(a_lhs.x + a_rhs.x, a_lhs.y + a_rhs.y);
        public static Vector2 operator -(Vector2 a_lhs, Vector2 a_rhs) => new Vector2(a_lhs.x - a_rhs.x, a_lhs.y - a_rhs.y);
        public static Vector2 operator *(Vector2 a_vec, float a_f) => new Vector2(a_vec.x * a_f, a_vec.y * a_f);
        public static implicit operator Vector3(Vector2 a_vec) => new Vector3(a_vec.x, a_vec.y, 0f);
        public static implicit operator Vector2(Vector3 a_vec) => new Vector2(a_vec.x, a_vec.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float a_fX, float a_fY, float a_fZ) { x = a_fX; y = a_fY; z = a_fZ; }
        public Vector3(float a_fX, float a_fY) : this(a_fX, a_fY, 0f) { }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);

        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => MathF.Sqrt(sqrMagnitude);
        public Vector3 normalized
        {
            get
            {
                float fLen = magnitude;
                return fLen > 1e-5f ? this / fLen : zero;
            }
        }


        public static Vector3 operator +(Vector3 a_lhs, Vector3 a_rhs) => new Vector3(a_lhs.x + a_rhs.x, a_lhs.y + a_rhs.y, a_lhs.z + a_rhs.z);
        public static Vector3 operator -(Vector3 a_lhs, Vector3 a_rhs) => new Vector3(a_lhs.x - a_rhs.x, a_lhs.y - a_rhs.y, a_lhs.z - a_rhs.z);
        public static Vector3 operator -(Vector3 a_vec) => new Vector3(-a_vec.x, -a_vec.y, -a_vec.z);
        public static Vector3 operator *(Vector3 a_vec, float a_f) => new Vector3(a_vec.x * a_f, a_vec.y * a_f, a_vec.z * a_f);
        public static Vector3 operator /(Vector3 a_vec, float a_f) => new Vector3(a_vec.x / a_f, a_vec.y / a_f, a_vec.z / a_f);
        // Equal when closer than 1e-5.
        public static bool operator ==(Vector3 a_lhs, Vector3 a_rhs) => (a_lhs - a_rhs).sqrMagnitude < 1e-10f;
        public static bool operator !=(Vector3 a_lhs, Vector3 a_rhs) => !(a_lhs == a_rhs);
        public override bool Equals(object a_obj) => a_obj is Vector3 v && v.x == x && v.y == y && v.z == z;
        public override int GetHashCode() => HashCode.Combine(x, y, z);

        internal static float _Dot(Vector3 a_lhs, Vector3 a_rhs) => a_lhs.x * a_rhs.x + a_lhs.y * a_rhs.y + a_lhs.z * a_rhs.z;
        internal static Vector3 _Cross(Vector3 a_lhs, Vector3 a_rhs) =>
            new Vector3(a_lhs.y * a_rhs.z - a_lhs.z * a_rhs.y, a_lhs.z * a_rhs.x - a_lhs.x * a_rhs.z, a_lhs.x * a_rhs.y - a_lhs.y * a_rhs.x);

        // Critically damped spring toward a_target over Time.deltaTime: x(t) = (x0 + (v0 + w*x0)*t)*e^(-w*t),
        // w = 2/smoothTime, x being the offset from the target, clamped to maxSpeed*smoothTime.
        public static Vector3 SmoothDamp(Vector3 a_current, Vector3 a_target, ref Vector3 a_currentVelocity, float a_fSmoothTime, float a_fMaxSpeed)
        {
            float fSmoothTime = MathF.Max(1e-4f, a_fSmoothTime);
            float fOmega = 2f / fSmoothTime;
            float fDelta = Time.deltaTime;
            Vector3 offset = a_current - a_target;
            float fMaxOffset = a_fMaxSpeed * fSmoothTime;
            if (offset.sqrMagnitude > fMaxOffset * fMaxOffset)
            {
                offset = offset.normalized * fMaxOffset;
            }
            Vector3 goal = a_current - offset;
            // This uses the exact exponential, while Unity's SmoothDamp uses
            // 1/(1+x+0.48x²+0.235x³), so results differ slightly.
            float fDecay = MathF.Exp(-fOmega * fDelta);
            Vector3 term = (a_currentVelocity + offset * fOmega) * fDelta;
            Vector3 result = goal + (offset + term) * fDecay;
            a_currentVelocity = (a_currentVelocity - term * fOmega) * fDecay;
            // Passing the target stops there.
            if (_Dot(a_target - a_current, result - a_target) > 0f)
            {
                result = a_target;
                a_currentVelocity = zero;
            }
            return result;
        }
    }

    public struct Vector3Int
    {
        public int x, y, z;

        public Vector3Int(int a_nX, int a_nY, int a_nZ) { x = a_nX; y = a_nY; z = a_nZ; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float a_fX, float a_fY, float a_fZ, float a_fW) { x = a_fX; y = a_fY; z = a_fZ; w = a_fW; }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        // Shortest arc: axis from*to, half angle folded into w = 1 + cos, then normalized.
        public static Quaternion FromToRotation(Vector3 a_from, Vector3 a_to)
        {
            Vector3 from = a_from.normalized, to = a_to.normalized;
            if (from.sqrMagnitude == 0f || to.sqrMagnitude == 0f)
            {
                return identity;
            }
            float fDot = Vector3._Dot(from, to);
            if (fDot < -0.999999f)
            {
                // Opposite: half turn about any axis perpendicular to from.
                Vector3 axis = Vector3._Cross(new Vector3(1f, 0f, 0f), from);
                if (axis.sqrMagnitude < 1e-6f)
                {
                    axis = Vector3._Cross(Vector3.up, from);
                }
                axis = axis.normalized;
                return new Quaternion(axis.x, axis.y, axis.z, 0f);
            }
            Vector3 cross = Vector3._Cross(from, to);
            Quaternion quat = new Quaternion(cross.x, cross.y, cross.z, 1f + fDot);
            float fLen = MathF.Sqrt(quat.x * quat.x + quat.y * quat.y + quat.z * quat.z + quat.w * quat.w);
            return new Quaternion(quat.x / fLen, quat.y / fLen, quat.z / fLen, quat.w / fLen);
        }

        // v' = v + w*t + u x t, t = 2 (u x v), u the vector part.
        public static Vector3 operator *(Quaternion a_quat, Vector3 a_vec)
        {
            Vector3 u = new Vector3(a_quat.x, a_quat.y, a_quat.z);
            Vector3 t = Vector3._Cross(u, a_vec) * 2f;
            return a_vec + t * a_quat.w + Vector3._Cross(u, t);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float a_fX, float a_fY, float a_fWidth, float a_fHeight) { x = a_fX; y = a_fY; width = a_fWidth; height = a_fHeight; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float a_fR, float a_fG, float a_fB, float a_fA) { r = a_fR; g = a_fG; b = a_fB; a = a_fA; }

        public static Color black => new Color(0f, 0f, 0f, 1f);
        public static Color red => new Color(1f, 0f, 0f, 1f);
        public static Color green => new Color(0f, 1f, 0f, 1f);
        public static Color blue => new Color(0f, 0f, 1f, 1f);
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public int tangentMode;

        public Keyframe(float a_fTime, float a_fValue) : this() { time = a_fTime; value = a_fValue; }
    }

    public class AnimationCurve
    {
        List<Keyframe> m_listKeys = new List<Keyframe>();

        public Keyframe[] keys => m_listKeys.ToArray();

        // Returns the index, or -1 when a key already sits at that time.
        public int AddKey(Keyframe a_key)
        {
            if (m_listKeys.Exists(k => k.time == a_key.time))
            {
                return -1;
            }
            return _Insert(a_key);
        }

        /// <summary>
        /// A key already at the new time stays beside the moved one, whereas Unity keeps the old
        /// time in that case.
        /// </summary>
        public int MoveKey(int a_nIndex, Keyframe a_key)
        {
            m_listKeys.RemoveAt(a_nIndex);
            return _Insert(a_key);
        }

        public float Evaluate(float a_fTime)
        {
            int nCount = m_listKeys.Count;
            if (nCount == 0)
            {
                return 0f;
            }
            if (a_fTime <= m_listKeys[0].time)
            {
                return m_listKeys[0].value;
            }
            if (a_fTime >= m_listKeys[nCount - 1].time)
            {
                return m_listKeys[nCount - 1].value;
            }
            int i = 0;
            while (m_listKeys[i + 1].time <= a_fTime)
            {
                ++i;
            }
            Keyframe k0 = m_listKeys[i], k1 = m_listKeys[i + 1];
            float fSpan = k1.time - k0.time;
            float s = (a_fTime - k0.time) / fSpan, s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * fSpan * k0.outTangent
                + (3f * s2 - 2f * s3) * k1.value + (s3 - s2) * fSpan * k1.inTangent;
        }

        int _Insert(Keyframe a_key)
        {
            int nIndex = 0;
            while (nIndex < m_listKeys.Count && m_listKeys[nIndex].time <= a_key.time)
            {
                ++nIndex;
            }
            m_listKeys.Insert(nIndex, a_key);
            return nIndex;
        }
    }
}
