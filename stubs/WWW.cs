// Stand-in for the Unity engine's WWW: a real GET with HttpClient in the background. When the
// environment variable UNITY_WWW_SERVER holds an address such as http://127.0.0.1:8080, requests go
// to that server on this machine instead of the address's host, keeping the path and query.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task task;
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();

        public WWW(string url)
        {
            var address = new Uri(url);
            var server = Environment.GetEnvironmentVariable("UNITY_WWW_SERVER");
            if (!string.IsNullOrEmpty(server)) address = new Uri(new Uri(server), address.PathAndQuery);
            task = Task.Run(async () =>
            {
                using var response = await client.GetAsync(address);
                foreach (var header in response.Headers) headers[header.Key] = string.Join(", ", header.Value);
                headers["STATUS"] = $"HTTP/{response.Version} {(int)response.StatusCode} {response.ReasonPhrase}";
            });
        }

        public bool isDone => task.IsCompleted;

        /// <summary>Empty until the answer is in, and when no answer came.</summary>
        public Dictionary<string, string> responseHeaders => task.IsCompletedSuccessfully ? headers : new Dictionary<string, string>();
    }
}
