// Part of the stand-in for the Microsoft.Http library: sends requests over HTTP with System.Net.Http.
using System;
using System.Collections.Generic;
using Net = System.Net.Http;

namespace Microsoft.Http
{
    /// <summary>
    /// Sends a request over HTTP and hands back the response, whatever its status, with its body buffered.
    /// </summary>
    public class HttpWebRequestTransportStage
    {
        private static readonly Net.HttpClient Transport = new Net.HttpClient();

        public HttpWebRequestTransportSettings Settings { get; set; }

        protected internal virtual void ProcessRequestAndTryGetResponse(
            HttpRequestMessage request,
            out HttpResponseMessage response,
            out Object state)
        {
            state = null;
            using (Net.HttpRequestMessage message = new Net.HttpRequestMessage(new Net.HttpMethod(request.Method), request.Uri))
            {
                if (request.Content != null)
                {
                    message.Content = new Net.ByteArrayContent(request.Content.Bytes);
                }
                foreach (KeyValuePair<String, String> header in request.Headers)
                {
                    message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                using (Net.HttpResponseMessage answer = Transport.Send(message))
                {
                    Byte[] body = answer.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    response = new HttpResponseMessage(answer.StatusCode, new HttpContent(body));
                }
            }
        }
    }

    /// <summary>
    /// Settings of the transport; the stand-in has none.
    /// </summary>
    public class HttpWebRequestTransportSettings
    {
    }
}
