// Stand-in for the engine's web requests: real HTTP through one shared HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Starts at construction on the thread pool: GET without post data, else POST.
    /// </summary>
    public sealed class WWW : IDisposable
    {
        private static readonly HttpClient mClient = new HttpClient();

        private readonly CancellationTokenSource mCancel = new CancellationTokenSource();
        private volatile bool mDone;

        public WWW(string pUrl, byte[] pPostData) : this(pUrl, pPostData != null ? new ByteArrayContent(pPostData) : null)
        {
        }

        /// <summary>
        /// Holds only text fields and is always URL-encoded; the real WWWForm can add binary data
        /// and send multipart.
        /// </summary>
        public WWW(string pUrl, WWWForm pForm) : this(pUrl, new FormUrlEncodedContent(pForm.mFields))
        {
        }

        private WWW(string pUrl, HttpContent pContent)
        {
            if (pContent != null) pContent.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            Task.Run(() => Send(pUrl, pContent));
        }

        public bool isDone
        {
            get { return mDone; }
        }

        /// <summary>
        /// Null on success, else "<status code> <reason>" or the failure's message.
        /// </summary>
        public string error { get; private set; }

        public byte[] bytes { get; private set; }

        public void Dispose()
        {
            mCancel.Cancel();
        }

        private async Task Send(string pUrl, HttpContent pContent)
        {
            try
            {
                using HttpRequestMessage lRequest = new HttpRequestMessage(pContent == null ? HttpMethod.Get : HttpMethod.Post, pUrl) { Content = pContent };
                using HttpResponseMessage lResponse = await mClient.SendAsync(lRequest, mCancel.Token);
                bytes = await lResponse.Content.ReadAsByteArrayAsync(mCancel.Token);
                if (!lResponse.IsSuccessStatusCode) error = (int)lResponse.StatusCode + " " + (lResponse.ReasonPhrase ?? lResponse.StatusCode.ToString());
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            mDone = true;
        }
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();

        public void AddField(string pFieldName, string pValue)
        {
            mFields.Add(new KeyValuePair<string, string>(pFieldName, pValue));
        }
    }
}
