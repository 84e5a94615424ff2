// Stand-in for Unity (UnityEngine.WWW, UnityEngine.WWWForm): the old download object, over a UnityWebRequest, which a
// coroutine yields until the transfer ends; and the form of fields that a POST sends, URL-encoded.

namespace UnityEngine
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Text;
    using UnityEngine.Networking;

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest request;

        public WWW(string url)
        {
            request = UnityWebRequest.Get(url);
            request.SendWebRequest();
        }

        public override bool keepWaiting => !request.isDone;
        public bool isDone => request.isDone;
        public string error => request.isDone ? request.error : null;
        public byte[] bytes => request.isDone ? request.downloadHandler.data ?? Array.Empty<byte>() : Array.Empty<byte>();
        public string text => request.isDone ? request.downloadHandler.text : "";
        public int bytesDownloaded => bytes.Length;

        public void Dispose() => request.Dispose();
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// A null value is sent as an empty field here, while Unity's WWWForm passes it to the text
        /// encoder, which throws.
        /// </summary>
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());

        public byte[] data
        {
            get
            {
                var body = new StringBuilder();
                foreach (var pair in fields)
                {
                    if (body.Length > 0) body.Append('&');
                    body.Append(WebUtility.UrlEncode(pair.Key)).Append('=').Append(WebUtility.UrlEncode(pair.Value));
                }
                return Encoding.UTF8.GetBytes(body.ToString());
            }
        }

        public Dictionary<string, string> headers =>
            new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" };
    }
}
