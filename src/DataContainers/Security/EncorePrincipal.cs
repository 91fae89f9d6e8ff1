using System;
using System.Security.Principal;
using Encore.Utilities;

namespace Encore.DataContainers.Security
{
    /// <summary>
    /// The principal that holds an <see cref="EncoreIdentity"/> on a thread.
    /// </summary>
    public class EncorePrincipal : IPrincipal
    {
        public EncorePrincipal(EncoreIdentity identity)
        {
            Identity = ArgumentValidator.CheckForNullReference(identity, "identity");
        }

        public IIdentity Identity { get; private set; }

        public Boolean IsInRole(String role)
        {
            return false;
        }
    }
}
