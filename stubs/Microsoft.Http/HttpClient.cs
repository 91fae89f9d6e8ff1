// A stand-in for the Microsoft.Http HTTP client library, which no package registry serves.
// Only the members that src/ calls; each request goes through the client's Stages.
using System;
using System.Collections.Generic;

namespace Microsoft.Http
{
    /// <summary>
    /// Sends requests relative to a base address through the last of its stages.
    /// </summary>
    public class HttpClient : IDisposable
    {
        public HttpClient(String baseAddress)
            : this(new Uri(baseAddress))
        {
            // no-op
        }

        public HttpClient(Uri baseAddress)
        {
            BaseAddress = baseAddress;
            TransportSettings = new HttpWebRequestTransportSettings();
            Stages = new List<HttpWebRequestTransportStage>();
        }

        public Uri BaseAddress { get; private set; }
        public HttpWebRequestTransportSettings TransportSettings { get; private set; }
        public IList<HttpWebRequestTransportStage> Stages { get; private set; }

        public HttpResponseMessage Get()
        {
            return Send(new HttpRequestMessage("GET", BaseAddress, null));
        }

        public HttpResponseMessage Post(String relativeUri, HttpContent content)
        {
            return Send(new HttpRequestMessage("POST", new Uri(BaseAddress, relativeUri), content));
        }

        public void Dispose()
        {
            // no-op: the client holds no connection of its own
        }

        private HttpResponseMessage Send(HttpRequestMessage request)
        {
            HttpResponseMessage response;
            Object state;
            Stages[Stages.Count - 1].ProcessRequestAndTryGetResponse(request, out response, out state);
            return response;
        }
    }
}
