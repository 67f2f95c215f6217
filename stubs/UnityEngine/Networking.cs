// A plain stand-in for Unity (UnityEngine.Networking, UnityEngine.UI, TMPro), not Unity itself:
// only the members that src/Assets calls. The web request is a real HTTP request.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Unity's Result also has DataProcessingError, which this stub lacks.
        /// </summary>
        public enum Result { InProgress, Success, ConnectionError, ProtocolError }

        readonly HttpClient client = new HttpClient();
        readonly HttpRequestMessage message;
        readonly List<(string name, string value)> headers = new List<(string, string)>();
        public UploadHandlerRaw uploadHandler;
        public DownloadHandlerBuffer downloadHandler;
        public Result result;
        public string error;

        public UnityWebRequest(string url, string method) => message = new HttpRequestMessage(new HttpMethod(method), url);

        public void SetRequestHeader(string name, string value) => headers.Add((name, value));

        // coroutine이 yield하면 Scene.Frame이 끝날 때까지 기다린다
        public async Task SendWebRequest()
        {
            // A null uploadHandler makes ByteArrayContent throw here, and a null downloadHandler
            // fails once the response arrives. Unity sends with either of them null.
            message.Content = new ByteArrayContent(uploadHandler.data);
            // Content-Type 같은 header는 content에 붙는다
            foreach (var (name, value) in headers)
                if (!message.Headers.TryAddWithoutValidation(name, value))
                    message.Content.Headers.TryAddWithoutValidation(name, value);
            try
            {
                var response = await client.SendAsync(message);
                downloadHandler.text = await response.Content.ReadAsStringAsync();
                result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                error = response.IsSuccessStatusCode ? null : "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (HttpRequestException e)
            {
                result = Result.ConnectionError;
                error = e.Message;
            }
        }

        public void Dispose() => client.Dispose();
    }

    public class UploadHandlerRaw
    {
        internal readonly byte[] data;

        public UploadHandlerRaw(byte[] data) => this.data = data;
    }

    public class DownloadHandlerBuffer
    {
        public string text;
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action listeners;

            public void AddListener(Action call) => listeners += call;

            public void Invoke() => listeners?.Invoke();
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
