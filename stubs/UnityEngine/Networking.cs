// Stand-in for the game engine's web requests (UnityEngine.Networking.UnityWebRequest): only the
// members the game calls, handed on to HttpClient. SendWebRequest completes the request before it
// returns, so isDone and the data are final from then on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] m_arrData;

        public byte[] data => m_arrData;
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        UnityWebRequest m_request;

        internal UnityWebRequestAsyncOperation(UnityWebRequest a_request) { m_request = a_request; }

        public override bool isDone => m_request.isDone;
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient ms_client = new HttpClient();
        string m_strUrl;
        HttpMethod m_method;
        Dictionary<string, string> m_dictRequestHeaders = new Dictionary<string, string>();
        Dictionary<string, string> m_dictResponseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        DownloadHandler m_downloadHandler = new DownloadHandler();
        bool m_bDone;
        bool m_bNetworkError;
        long m_nResponseCode;

        UnityWebRequest(string a_strUrl, HttpMethod a_method) { m_strUrl = a_strUrl; m_method = a_method; }

        public static UnityWebRequest Head(string a_strUrl) => new UnityWebRequest(a_strUrl, HttpMethod.Head);
        public static UnityWebRequest Get(string a_strUrl) => new UnityWebRequest(a_strUrl, HttpMethod.Get);

        public DownloadHandler downloadHandler => m_downloadHandler;
        public bool isDone => m_bDone;
        public bool isNetworkError => m_bNetworkError;
        public bool isHttpError => m_nResponseCode >= 400;

        public void SetRequestHeader(string a_strName, string a_strValue)
        {
            m_dictRequestHeaders[a_strName] = a_strValue;
        }

        // Null when the response had no such header.
        public string GetResponseHeader(string a_strName) => m_dictResponseHeaders.TryGetValue(a_strName, out string strValue) ? strValue : null;

        // Nothing is held open: the response was read whole by SendWebRequest.
        public void Dispose() { }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (!m_bDone)
            {
                _Send();
                m_bDone = true;
            }
            return new UnityWebRequestAsyncOperation(this);
        }

        void _Send()
        {
            try
            {
                using HttpRequestMessage request = new HttpRequestMessage(m_method, m_strUrl);
                foreach (var pair in m_dictRequestHeaders)
                {
                    // Content headers such as Content-Type are refused by request.Headers and
                    // dropped without notice, while Unity sends them.
                    request.Headers.TryAddWithoutValidation(pair.Key, pair.Value);
                }
                using HttpResponseMessage response = ms_client.Send(request);
                m_nResponseCode = (long)response.StatusCode;
                foreach (var header in response.Headers)
                {
                    m_dictResponseHeaders[header.Key] = string.Join(", ", header.Value);
                }
                foreach (var header in response.Content.Headers)
                {
                    m_dictResponseHeaders[header.Key] = string.Join(", ", header.Value);
                }
                using MemoryStream stream = new MemoryStream();
                response.Content.ReadAsStream().CopyTo(stream);
                m_downloadHandler.m_arrData = stream.ToArray();
            }
            catch (Exception e) when (e is HttpRequestException || e is InvalidOperationException || e is UriFormatException
                || e is IOException || e is OperationCanceledException)
            {
                Debug.LogError("UnityWebRequest " + m_strUrl + ": " + e.Message);
                m_bNetworkError = true;
            }
        }
    }
}
