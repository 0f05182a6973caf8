using System.Collections.Generic;

namespace cs
{
    /// <summary>The values of one player command, as sent to and received from the server.</summary>
    public class FrameCommandData
    {
        public int seat;
        public long sendTime;
        public int type;
        public int param1;
        public int param2;
        public int param3;
    }

    public class FrameCommand
    {
        protected FrameCommandData m_data;

        public FrameCommand(FrameCommandData a_data)
        {
            m_data = a_data;
        }

        /// <summary>A new copy of the values, so the caller may change it freely.</summary>
        public FrameCommandData Serialization()
        {
            return new FrameCommandData
            {
                seat = m_data.seat, sendTime = m_data.sendTime, type = m_data.type,
                param1 = m_data.param1, param2 = m_data.param2, param3 = m_data.param3,
            };
        }
    }

    public class FrameCommandFactory : Singleton<FrameCommandFactory>
    {
        public FrameCommand Create(FrameCommandData a_data)
        {
            return new FrameCommand(a_data);
        }

        protected override void _Initialize() { }
        protected override void _Clear() { }
    }

    /// <summary>One server frame: its index, the server's progress and the commands of that frame.</summary>
    public class Frame
    {
        public int frameIdx;
        public int frameProgress;
        public List<FrameCommand> commands = new List<FrameCommand>();
    }

    /// <summary>
    /// The lockstep loop. Received frames are held by index and played strictly in order, one per
    /// server frame step of local time; a missing index stalls play and the unspent time is kept,
    /// so the held frames are caught up once it arrives.
    /// </summary>
    public abstract class FrameSyncManager
    {
        public enum EState
        {
            Invalid,
            Update,
            Reconnect,
            ReenterBattle,
        }

        protected EState m_state = EState.Invalid;
        /// <summary>Extra local time (ms) added once by the next Tick, then zeroed.</summary>
        protected int m_nTimeOffset;
        /// <summary>Highest frame index seen + 1.</summary>
        protected int m_nMaxFrameCount;
        protected int m_nServerFrameTimeStep = 66;

        /// <summary>
        /// Raised for each played frame. The frame (and its commands) returns to the pool right
        /// after, so a listener must not keep it.
        /// </summary>
        public System.Action<Frame> onFramePlay;

        private Dictionary<int, Frame> m_dictFrames = new Dictionary<int, Frame>();
        /// <summary>Index of the next frame to play.</summary>
        private int m_nPlayFrameIdx;
        /// <summary>Local time (ms) not yet spent on frames.</summary>
        private float m_fLocalTime;
        private ObjectPool<Frame> m_poolFrame = new ObjectPool<Frame>(null, null, delegate (Frame a_frame)
        {
            a_frame.frameIdx = 0;
            a_frame.frameProgress = 0;
            if (a_frame.commands != null)
                a_frame.commands.Clear();
        });

        /// <summary>Milliseconds of one server frame.</summary>
        public int serverFrameTimeStep { get { return m_nServerFrameTimeStep; } set { m_nServerFrameTimeStep = value; } }

        public abstract void SendFrameCommand(FrameCommand a_command);
        protected abstract void _OnFrameStart();
        protected abstract void _OnFrameStop();

        /// <summary>Starts a new frame loop from frame 0.</summary>
        public void StartFrame()
        {
            StopFrame();
            _ReleaseFrames();
            m_nPlayFrameIdx = 0;
            m_nMaxFrameCount = 0;
            m_nTimeOffset = 0;
            m_fLocalTime = 0;
            _OnFrameStart();
            m_state = EState.Update;
        }

        public void StopFrame()
        {
            if (m_state == EState.Invalid)
                return;
            _OnFrameStop();
            m_state = EState.Invalid;
            _ReleaseFrames();
        }

        private void _ReleaseFrames()
        {
            foreach (Frame frame in m_dictFrames.Values)
                m_poolFrame.Release(frame);
            m_dictFrames.Clear();
        }

        public void Tick(float a_fElapsed)
        {
            if (m_state != EState.Update)
                return;
            m_fLocalTime += a_fElapsed * Utility.floatRate + m_nTimeOffset;
            m_nTimeOffset = 0;
            Frame frame;
            // A listener may stop the loop, so the state is checked before each frame.
            while (m_state == EState.Update && m_fLocalTime >= m_nServerFrameTimeStep
                && m_dictFrames.TryGetValue(m_nPlayFrameIdx, out frame))
            {
                m_fLocalTime -= m_nServerFrameTimeStep;
                m_dictFrames.Remove(m_nPlayFrameIdx);
                ++m_nPlayFrameIdx;
                if (onFramePlay != null)
                    onFramePlay(frame);
                m_poolFrame.Release(frame);
            }
        }

        /// <summary>A pooled frame with index 0, progress 0 and no commands.</summary>
        protected Frame _GetFrameObj()
        {
            return m_poolFrame.Get();
        }

        /// <summary>
        /// Takes the frames out of the list (the caller reuses the list). Frames already played or
        /// already held are dropped.
        /// </summary>
        protected virtual void _ReceiveFrames(List<Frame> a_frames)
        {
            for (int i = 0; i < a_frames.Count; ++i)
            {
                Frame frame = a_frames[i];
                if (frame.frameIdx + 1 > m_nMaxFrameCount)
                    m_nMaxFrameCount = frame.frameIdx + 1;
                if (frame.frameIdx < m_nPlayFrameIdx || m_dictFrames.ContainsKey(frame.frameIdx))
                    m_poolFrame.Release(frame);
                else
                    m_dictFrames.Add(frame.frameIdx, frame);
            }
        }

        /// <summary>Frames valid from frame 0 on: those played plus those held with no gap after them.</summary>
        protected int _GetMaxValidFrameCount()
        {
            int nCount = m_nPlayFrameIdx;
            while (m_dictFrames.ContainsKey(nCount))
                ++nCount;
            return nCount;
        }
    }
}
