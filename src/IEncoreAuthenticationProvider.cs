using System;
using Encore.WcfRestUtilities;

namespace Encore.Service.Clients
{
    /// <summary>
    /// Defines a method for obtaining an <see cref="IAuthenticationKey"/>
    /// that can be used in the Encore authentication process.
    /// </summary>
    internal interface IEncoreAuthenticationProvider
    {
        /// <summary>
        /// Implementations must not send a request that needs a key, or key renewal would call
        /// itself.
        /// </summary>
        IAuthenticationKey Authenticate(String username, Byte[] passwordHash);
    }
}
