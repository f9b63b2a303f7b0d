// Stand-in for Unity's WWW and WWWForm (the engine is not here): real HTTP form posts and gets through HttpClient,
// whose default proxy follows the standard http_proxy setting, and file:// reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;
        byte[] body;
        string failure;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            task = Task.Run(() => Fetch(url, form));
        }

        async Task Fetch(string url, WWWForm form)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.Ordinal))
                {
                    body = File.ReadAllBytes(url.Substring(7));
                    return;
                }
                HttpResponseMessage answer = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                body = await answer.Content.ReadAsByteArrayAsync();
                if (!answer.IsSuccessStatusCode)
                {
                    failure = (int)answer.StatusCode + " " + answer.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                body = new byte[0];
                failure = e.Message;
            }
        }

        public bool isDone
        {
            get { return task.IsCompleted; }
        }

        // The coroutine waiting on this request resumes in the frame after the answer, as on a fast network.
        internal bool Wait()
        {
            task.Wait();
            return true;
        }

        public string error
        {
            get { return isDone ? failure : null; }
        }

        public byte[] bytes
        {
            get { return isDone ? body : null; }
        }

        public string text
        {
            get { return isDone ? Encoding.UTF8.GetString(body) : ""; }
        }

        public Texture2D texture
        {
            get { return Texture2D.FromBytes(isDone ? body : new byte[0]); }
        }
    }
}
