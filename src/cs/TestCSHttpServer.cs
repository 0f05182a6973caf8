#if USE_CSTRING
using CString = System.String;
#endif

using System;
using UnityEngine;
using UnityEngine.Events;

namespace cs
{
    public class TestCSHttpServer : MonoBehaviour
    {
        public void Start()
        {
        }

        public void OnPost(byte[] rsp)
        {
            return;
        }
    }
}
