/*
 * A singleton whose initialize and clear hooks do nothing; it holds one object field.
 */
using UnityEngine;

namespace cs
{
    /// <summary>
    /// Json文件管理器
    /// </summary>

    public class JsonManager : Singleton<JsonManager>
    {

        private object m_cmd;

        protected override void _Initialize()
        {

        }

        protected override void _Clear()
        {

        }
    }
}
