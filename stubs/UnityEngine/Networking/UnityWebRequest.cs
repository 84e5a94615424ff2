// Stand-in for Unity (UnityEngine.Networking: UnityWebRequest, UnityWebRequestAsyncOperation, DownloadHandler(Buffer),
// UploadHandler(Raw)): real HTTP through .NET's HttpClient. SendWebRequest starts the transfer; the frame loop finishes it
// at the end of a later frame on the main thread, so a coroutine that yields the operation resumes after it, as in Unity.
// No server, a refused connection or a timeout gives Result.ConnectionError; a 4xx or 5xx gives Result.ProtocolError.

namespace UnityEngine.Networking
{
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
        static readonly List<UnityWebRequest> inFlight = new List<UnityWebRequest>();
        static bool hooked;

        readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        CancellationTokenSource cancel;
        Task<(HttpResponseMessage response, byte[] body)> transfer;
        UnityWebRequestAsyncOperation operation;
        bool aborted;
        int sentFrame;

        public UnityWebRequest() { }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
            : this(url, method) { this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler; }

        public string url { get; set; }
        public string method { get; set; } = "GET";
        public int timeout { get; set; }
        /// <summary>
        /// Stored only: BuildMessage never reads it, so no Expect: 100-continue header goes out,
        /// which Unity sends when this is true.
        /// </summary>
        public bool useHttpContinue { get; set; } = true;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public bool isDone { get; private set; }
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET", new DownloadHandlerBuffer(), null);

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var request = new UnityWebRequest(uri, "POST", new DownloadHandlerBuffer(), null);
            // A null form throws here, whereas Unity returns the POST request with no body.
            byte[] body = formData.data;
            if (body.Length > 0) request.uploadHandler = new UploadHandlerRaw(body) { contentType = formData.headers["Content-Type"] };
            return request;
        }

        public void SetRequestHeader(string name, string value)
        {
            if (transfer != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its request headers cannot be altered");
            requestHeaders[name] = value;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent; it cannot be sent again");
            operation = new UnityWebRequestAsyncOperation(this);
            cancel = new CancellationTokenSource();
            if (timeout > 0) cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            try { transfer = Start(BuildMessage(), cancel.Token); }
            catch (Exception e) { transfer = Task.FromException<(HttpResponseMessage, byte[])>(e); }
            if (!hooked) { hooked = true; EngineLoop.FrameEnd += FinishArrived; }
            sentFrame = Time.frameCount;
            inFlight.Add(this);
            return operation;
        }

        HttpRequestMessage BuildMessage()
        {
            var message = new HttpRequestMessage(new HttpMethod(method), new Uri(url));
            if (uploadHandler != null)
            {
                message.Content = new ByteArrayContent(uploadHandler.payload ?? Array.Empty<byte>());
                message.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(uploadHandler.contentType ?? "application/octet-stream");
            }
            foreach (var header in requestHeaders)
            {
                if (message.Content != null && header.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                {
                    message.Content.Headers.Remove(header.Key);
                    message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                else message.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            return message;
        }

        static async Task<(HttpResponseMessage, byte[])> Start(HttpRequestMessage message, CancellationToken token)
        {
            HttpResponseMessage response = await client.SendAsync(message, token).ConfigureAwait(false);
            byte[] body = await response.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
            return (response, body);
        }

        // Runs at the end of each frame: the transfers that have ended since an earlier frame report on the main thread.
        static void FinishArrived()
        {
            foreach (UnityWebRequest request in inFlight.ToArray())
            {
                if (!request.transfer.IsCompleted || request.sentFrame == Time.frameCount) continue;
                inFlight.Remove(request);
                request.Finish();
            }
        }

        void Finish()
        {
            if (aborted) Fail("Request aborted");
            else if (transfer.IsCompletedSuccessfully)
            {
                var (response, body) = transfer.Result;
                responseCode = (long)response.StatusCode;
                downloadHandler?.Receive(body);
                if (responseCode >= 400)
                {
                    result = Result.ProtocolError;
                    error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                }
                else result = Result.Success;
                response.Dispose();
            }
            else if (transfer.IsCanceled) Fail("Request timeout");
            else Fail(ErrorText(transfer.Exception?.GetBaseException()));
            isDone = true;
            cancel.Dispose();
            operation.Complete();
        }

        void Fail(string text)
        {
            result = Result.ConnectionError;
            error = text;
        }

        static string ErrorText(Exception e)
        {
            for (Exception inner = e; inner != null; inner = inner.InnerException)
                if (inner is SocketException socket)
                    return socket.SocketErrorCode == SocketError.HostNotFound || socket.SocketErrorCode == SocketError.TryAgain
                        || socket.SocketErrorCode == SocketError.NoData ? "Cannot resolve destination host" : "Cannot connect to destination host";
            return e is UriFormatException || e is InvalidOperationException || e is NotSupportedException ? "Malformed URL" : "Cannot connect to destination host";
        }

        public void Abort()
        {
            if (transfer == null || isDone) return;
            aborted = true;
            cancel.Cancel();
        }

        public void Dispose()
        {
            Abort();
            downloadHandler?.Dispose();
            uploadHandler?.Dispose();
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest webRequest) { this.webRequest = webRequest; }

        public UnityWebRequest webRequest { get; }
    }

    public class DownloadHandler : IDisposable
    {
        public byte[] data => GetData();
        public string text => GetText();

        protected virtual byte[] GetData() => null;

        protected virtual string GetText()
        {
            byte[] bytes = GetData();
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        internal virtual void Receive(byte[] bytes) { }

        public virtual void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        byte[] bytes;

        protected override byte[] GetData() => bytes;
        protected override string GetText() => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
        internal override void Receive(byte[] data) => bytes = data;
    }

    public class UploadHandler : IDisposable
    {
        internal byte[] payload;

        public string contentType { get; set; }

        public virtual void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { payload = data; }
    }
}
