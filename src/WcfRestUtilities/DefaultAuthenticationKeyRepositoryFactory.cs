using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using Encore.DataContainers.Security;
using Encore.Utilities;

namespace Encore.WcfRestUtilities
{
    /// <summary>
    /// Gives the key repository of the <see cref="EncoreIdentity"/> on the current thread: the same
    /// one on every call for that identity, or <see langword="null"/> when the thread holds none.
    /// </summary>
    public class DefaultAuthenticationKeyRepositoryFactory : IFactory<IAuthenticationKeyRepository>
    {
        private static readonly ConditionalWeakTable<EncoreIdentity, AuthenticationKeyRepository> Repositories =
            new ConditionalWeakTable<EncoreIdentity, AuthenticationKeyRepository>();

        public IAuthenticationKeyRepository Create()
        {
            EncorePrincipal principal = Thread.CurrentPrincipal as EncorePrincipal;
            return (principal != null) ? Repositories.GetOrCreateValue((EncoreIdentity)principal.Identity) : null;
        }

        private class AuthenticationKeyRepository
            : Dictionary<Uri, IAuthenticationKey>, IAuthenticationKeyRepository
        {
        }
    }
}
