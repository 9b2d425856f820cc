// Stand-in for Unity's UnityWebRequest: an HTTP GET or POST sent in the background (through
// HttpClient) that a coroutine yields on until it is done. As on a device, network time passes while
// frames run: each frame spends up to its own length in real time waiting for the answer.
using System;
using System.Collections;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : IEnumerator
    {
        readonly UnityWebRequest request;
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { this.request = request; }
        public object Current => null;
        bool yielded;

        /// <summary>Waits a frame at least, as Unity resumes a coroutine after the frame it yielded in.</summary>
        public bool MoveNext()
        {
            if (!yielded) return yielded = true;
            request.answered.Wait(TimeSpan.FromSeconds(Time.deltaTime > 0 ? Time.deltaTime : 0.1));
            return !request.isDone;
        }
        public void Reset() { }
    }

    /// <summary>
    /// Unlike Unity's UnityWebRequest, this class has no Dispose and is not IDisposable, so it
    /// cannot sit in a using statement.
    /// </summary>
    public class UnityWebRequest
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError }

        /// <summary>
        /// Every request gets a 10-second timeout, whereas Unity's timeout defaults to 0, which
        /// means no timeout.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly HttpRequestMessage message;
        volatile bool done;
        internal readonly System.Threading.ManualResetEventSlim answered = new System.Threading.ManualResetEventSlim();

        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isDone => done;

        UnityWebRequest(HttpRequestMessage message) { this.message = message; }

        public static UnityWebRequest Get(string uri) => Make(HttpMethod.Get, uri, null, null);

        public static UnityWebRequest Post(string uri, string postData, string contentType)
            => Make(HttpMethod.Post, uri, postData, contentType);

        static UnityWebRequest Make(HttpMethod method, string uri, string body, string contentType)
        {
            var request = new UnityWebRequest(Uri.TryCreate(uri, UriKind.Absolute, out var target) ? new HttpRequestMessage(method, target) : null);
            if (request.message != null && body != null) request.message.Content = new StringContent(body, Encoding.UTF8, contentType);
            return request;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (message == null)
            {
                Finish(Result.ConnectionError, "Cannot resolve destination host", null);
            }
            else
            {
                client.SendAsync(message).ContinueWith(t =>
                {
                    if (t.IsFaulted) Finish(Result.ConnectionError, t.Exception.InnerException?.Message, null);
                    else
                    {
                        var response = t.Result;
                        string text = response.Content.ReadAsStringAsync().Result;
                        Finish(response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError, response.IsSuccessStatusCode ? null : "HTTP/1.1 " + (int)response.StatusCode, text);
                    }
                });
            }
            return new UnityWebRequestAsyncOperation(this);
        }

        void Finish(Result r, string err, string text)
        {
            result = r;
            error = err;
            downloadHandler.text = text;
            done = true;
            answered.Set();
        }
    }
}
