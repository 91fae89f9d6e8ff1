// Part of the stand-in for the Microsoft.Http library: requests, responses and their content.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Text;

namespace Microsoft.Http
{
    /// <summary>
    /// A request: its method, URI, headers and content.
    /// </summary>
    public class HttpRequestMessage
    {
        internal HttpRequestMessage(String method, Uri uri, HttpContent content)
        {
            Method = method;
            Uri = uri;
            Content = content;
            Headers = new Dictionary<String, String>();
        }

        internal String Method { get; private set; }
        public Uri Uri { get; private set; }
        public HttpContent Content { get; private set; }
        public IDictionary<String, String> Headers { get; private set; }
    }

    /// <summary>
    /// A response: its status and buffered content.
    /// </summary>
    public class HttpResponseMessage : IDisposable
    {
        internal HttpResponseMessage(HttpStatusCode statusCode, HttpContent content)
        {
            StatusCode = statusCode;
            Content = content;
        }

        public HttpStatusCode StatusCode { get; private set; }
        public HttpContent Content { get; private set; }

        public void EnsureStatusIsSuccessful()
        {
            if ((Int32)StatusCode < 200 || (Int32)StatusCode > 299)
            {
                throw new System.Net.Http.HttpRequestException(
                    "The service answered " + (Int32)StatusCode + " " + StatusCode,
                    null,
                    StatusCode);
            }
        }

        public void Dispose()
        {
            Content.Dispose();
        }
    }

    /// <summary>
    /// A body, always held in memory.
    /// </summary>
    public class HttpContent : IDisposable
    {
        internal HttpContent(Byte[] bytes)
        {
            Bytes = bytes;
        }

        internal Byte[] Bytes { get; private set; }

        public void LoadIntoBuffer()
        {
            // no-op: the body is already held in memory
        }

        public Int64 GetLength()
        {
            return Bytes.LongLength;
        }

        public String ReadAsString()
        {
            return Encoding.UTF8.GetString(Bytes);
        }

        public void Dispose()
        {
            // no-op: there is nothing to release
        }
    }

    /// <summary>
    /// Writes and reads data contracts as XML with <see cref="DataContractSerializer"/>.
    /// </summary>
    public static class DataContractContentExtensions
    {
        public static HttpContent CreateDataContract<T>(this T value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new DataContractSerializer(typeof(T)).WriteObject(stream, value);
                return new HttpContent(stream.ToArray());
            }
        }

        public static T ReadAsDataContract<T>(this HttpContent content)
        {
            using (MemoryStream stream = new MemoryStream(content.Bytes))
            {
                return (T)new DataContractSerializer(typeof(T)).ReadObject(stream);
            }
        }
    }
}
