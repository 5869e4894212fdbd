// Stand-in for the Unity engine: WWW and WWWForm, a real HTTP request through HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            Fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }

    /// <summary>
    /// Starts the request in the constructor: a urlencoded POST of the form, or a GET without one.
    /// isDone turns true once text and error are set; Dispose cancels a request still running.
    /// </summary>
    public class WWW : IDisposable
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        private readonly Task _request;
        private volatile bool _isDone;
        private string _text = string.Empty;
        private string _error;

        public WWW(string url, WWWForm form)
        {
            _request = Task.Run(() => RunAsync(url, form));
        }

        public bool isDone
        {
            get { return _isDone; }
        }

        public string text
        {
            get { return _text; }
        }

        public string error
        {
            get { return _error; }
        }

        /// <summary>Blocks until the request is done, so a run repeats whatever the network's speed.</summary>
        internal void Wait()
        {
            _request.Wait();
        }

        public void Dispose()
        {
            _cancel.Cancel();
        }

        private async Task RunAsync(string url, WWWForm form)
        {
            try
            {
                using (HttpResponseMessage response = form == null
                    ? await Client.GetAsync(url, _cancel.Token)
                    : await Client.PostAsync(url, new FormUrlEncodedContent(form.Fields), _cancel.Token))
                {
                    _text = await response.Content.ReadAsStringAsync(_cancel.Token);
                    if (!response.IsSuccessStatusCode)
                    {
                        _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                _error = e.Message;
            }

            _isDone = true;
        }
    }
}
