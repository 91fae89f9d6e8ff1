using System;

namespace Encore.WcfRestUtilities
{
    /// <summary>
    /// Builds what a request's Authentication header hashes.
    /// </summary>
    public static class AuthenticationHelper
    {
        /// <summary>
        /// Joins the URI, the body length and the time stamp, so that a change in any changes the hash.
        /// </summary>
        public static String StringToBeHashed(Uri uri, Int64 contentLength, Int64 ticks)
        {
            return uri.AbsoluteUri + "\n" + contentLength + "\n" + ticks;
        }
    }
}
