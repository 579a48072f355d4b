// Stand-in for ServiceStack's JsonHttpClient: an HTTP GET whose JSON body is read into T.
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace ServiceStack
{
    public class JsonHttpClient : IDisposable
    {
        private readonly Uri _baseUri;
        private readonly WebClient _client = new WebClient { Encoding = Encoding.UTF8 };

        public JsonHttpClient(string baseUrl)
        {
            _baseUri = new Uri(baseUrl);
        }

        public async Task<T> GetAsync<T>(string relativeOrAbsoluteUrl)
        {
            // Here a failed request throws WebClient's WebException, whereas ServiceStack's client
            // throws its WebServiceException.
            var json = await _client.DownloadStringTaskAsync(new Uri(_baseUri, relativeOrAbsoluteUrl));
            return JsonConvert.DeserializeObject<T>(json);
        }

        public void Dispose()
        {
            _client.Dispose();
        }
    }
}
