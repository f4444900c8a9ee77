/*
 * Stands in for the Unity engine's WWW and WWWForm: a real POST through HttpClient, which honours
 * the http_proxy setting. A coroutine that yields it resumes once it is done.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();

        readonly Task<string> request;
        string failure;

        public WWW(string url, WWWForm form)
        {
            request = post(url, form);
        }

        async Task<string> post(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                if (!response.IsSuccessStatusCode)
                    failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                return await response.Content.ReadAsStringAsync();
            }
            catch (Exception e)
            {
                failure = e.Message;
                return "";
            }
        }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        public string error
        {
            get { return isDone ? failure : null; }
        }

        public string text
        {
            get { return isDone ? request.Result : ""; }
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
    }
}
