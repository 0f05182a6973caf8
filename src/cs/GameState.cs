/*
 * Game states are objects with enter, leave and per-tick hooks. The manager keeps them by their
 * GetName value and ticks only the current one. A switch first asks the current state to leave,
 * then makes the next state current, and only then asks it to enter.
 */
using System.Collections.Generic;

namespace cs
{
    public abstract class GameState
    {
        public abstract string GetName();

        public abstract bool OnEnterState(GameState a_preState);

        public abstract bool OnLeaveState(GameState a_nextState);

        public virtual void Tick(float a_fElapsed)
        {
        }
    }

    /// <summary>
    /// States by GetName. SetCurrentState leaves the current state and enters the named one; a state
    /// that refuses to be left stays current.
    /// </summary>
    public class GameStateManager : Singleton<GameStateManager>, IUpdate
    {
        private Dictionary<string, GameState> m_dictStates = new Dictionary<string, GameState>();
        private GameState m_currentState;

        public GameState currentState
        {
            get { return m_currentState; }
        }

        public void RegisterState(GameState a_state)
        {
            // A second state with the same name replaces the first.
            m_dictStates[a_state.GetName()] = a_state;
        }

        public bool SetCurrentState(string a_strName)
        {
            GameState nextState;
            if (!m_dictStates.TryGetValue(a_strName, out nextState))
            {
                Logger.Error("不存在游戏状态{0}", a_strName);
                return false;
            }
            GameState preState = m_currentState;
            // When there is no current state, the leave step is skipped.
            if (preState != null && !preState.OnLeaveState(nextState))
            {
                Logger.Error("无法离开游戏状态{0}", preState.GetName());
                return false;
            }
            // The state becomes current before OnEnterState, so after a failed enter it is still
            // current while SetCurrentState returns false.
            m_currentState = nextState;
            Logger.Log("进入游戏状态{0}", a_strName);
            if (!nextState.OnEnterState(preState))
            {
                Logger.Error("进入游戏状态{0}失败", a_strName);
                return false;
            }
            return true;
        }

        public void Tick(float a_fElapsed)
        {
            if (m_currentState != null)
                m_currentState.Tick(a_fElapsed);
        }

        protected override void _Initialize()
        {
        }

        protected override void _Clear()
        {
            // Registered states are dropped as well, so they must be registered again after a
            // clear.
            m_dictStates.Clear();
            m_currentState = null;
        }
    }
}
