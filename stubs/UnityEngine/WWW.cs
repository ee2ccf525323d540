// Stand-in for the Unity engine's WWW: fetches an http(s) or file:// address for real on a background task.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();

        // Volatile, and error/text are set before done, so a thread polling isDone sees the result.
        volatile bool done;
        volatile string errorText;
        volatile string body;

        public WWW(string url) => Task.Run(() => Fetch(url));

        public bool isDone => done;

        public string error => errorText;

        public string text => body;

        void Fetch(string url)
        {
            try
            {
                body = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)
                    ? File.ReadAllText(new Uri(url).LocalPath)
                    : client.GetStringAsync(url).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                errorText = e.Message;
            }
            done = true;
        }
    }
}
