/*
 * Signs an outgoing request by writing two headers onto it. The request URI, the content length
 * and a UTC tick timestamp are combined into one string, which is hashed with the key's value when
 * a key is given, or with the keyless hash otherwise.
 */
using System;
using System.Collections.Generic;
using Encore.Utilities;
using Encore.WcfRestUtilities;
using Microsoft.Http;

namespace Encore.Service.Clients
{
    /// <summary>
    /// Implementation of <see cref="IEncoreAuthenticationHeaderProvider"/> that can
    /// create and provide Encore specific HTTP Headers that are used for authenticating
    /// HTTP requests with an Encore service.
    /// </summary>
    internal class EncoreAuthenticationHeaderProvider
        : IEncoreAuthenticationHeaderProvider
    {
        #region IEncoreAuthenticationHeaderProvider Members

        public void CreateAndApplyHeaders(HttpRequestMessage request)
        {
            // A null key gives an Authentication header with key id 0 and the keyless hash.
            CreateAndApplyHeaders(request, null);
        }

        public void CreateAndApplyHeaders(HttpRequestMessage request, IAuthenticationKey key)
        {
            ArgumentValidator.CheckForNullReference(request, "request");

            foreach (KeyValuePair<String, String> header in CreateHeaders(request, key))
            {
                // The indexer replaces any header with the same name, so signing a request again
                // for a retry leaves one fresh pair of headers instead of two.
                request.Headers[header.Key] = header.Value;
            }
        }

        #endregion

        #region Methods

        private IEnumerable<KeyValuePair<String, String>> CreateHeaders(HttpRequestMessage request, IAuthenticationKey key)
        {
            // One timestamp feeds both the hashed string and the TimeStamp header, so within a
            // call the two match.
            DateTime timeStamp = DateTime.UtcNow;

            Int64 requestContentLength = 0;
            if (request.Content != null)
            {
                // The content is buffered before its length is read, and a request without content
                // is signed with length 0.
                request.Content.LoadIntoBuffer();
                requestContentLength = request.Content.GetLength();
            }
            String stringToBeHashed = AuthenticationHelper.StringToBeHashed(request.Uri, requestContentLength, timeStamp.Ticks);

            Int64 keyId = (key != null) ? key.Id : 0;
            String hash = (key != null) ?
                HashManager.GenerateHash(stringToBeHashed, key.Value) :
                HashManager.GenerateHash(stringToBeHashed);
            // Example: a key with Id 42 gives "42:" followed by the hash.
            yield return new KeyValuePair<String, String>("Authentication", keyId + ":" + hash);

            yield return new KeyValuePair<String, String>("TimeStamp", timeStamp.Ticks.ToString());
        }

        #endregion
    }
}
