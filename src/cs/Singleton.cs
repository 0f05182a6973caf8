#if USE_CSTRING
using CString = System.String;
#endif

using System;
using System.Reflection;

namespace cs
{
    /// <summary>
    /// 通用单件基础对象
    /// </summary>
    public abstract class Singleton<T> where T : Singleton<T>, new()
    {
        //初始化
        protected abstract void _Initialize();

        //清理
        protected abstract void _Clear();

        //T的单件对象
        private static T ms_singleton;

        //构造函数
        protected Singleton()
		{}

        /// <summary>
        /// 获取单件
        ///
        /// </summary>
        /// <returns></returns>
        static public T Get()
        {
            if(ms_singleton == null)
            {
                ms_singleton = new T();
                ms_singleton._Initialize();
            }
            return ms_singleton;
        }


		/// <summary>
		/// 获取单件
		///
		/// </summary>
		/// <param name="a_type"></param>
		/// <returns></returns>
		static public T GetByType(Type a_type)
		{
			if (ms_singleton == null)
			{
				ms_singleton = (a_type.GetConstructor(new Type[] { }).Invoke(new object[] {})) as T;
				ms_singleton._Initialize();
			}
			return ms_singleton;
		}

        /// <summary>
        /// 删除单件
        ///
        /// </summary>
        static public void Destroy()
        {
            if(ms_singleton != null)
            {
                ms_singleton._Clear();
                ms_singleton = null;
            }
        }
    }
}
