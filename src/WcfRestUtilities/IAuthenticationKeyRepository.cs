using System;

namespace Encore.WcfRestUtilities
{
    /// <summary>
    /// Holds a key for each service base address.
    /// </summary>
    public interface IAuthenticationKeyRepository
    {
        IAuthenticationKey this[Uri baseAddress] { set; }

        Boolean TryGetValue(Uri baseAddress, out IAuthenticationKey key);
    }
}
