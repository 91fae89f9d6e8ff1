using System;
using System.Security.Principal;
using Encore.Utilities;

namespace Encore.DataContainers.Security
{
    /// <summary>
    /// A user of the Encore service: the name and password hash that obtain its keys.
    /// </summary>
    public class EncoreIdentity : IIdentity
    {
        public EncoreIdentity(String name, Byte[] passwordHash)
        {
            Name = ArgumentValidator.CheckForNullReference(name, "name");
            PasswordHash = ArgumentValidator.CheckForNullReference(passwordHash, "passwordHash");
        }

        public String Name { get; private set; }
        public Byte[] PasswordHash { get; private set; }

        public String AuthenticationType
        {
            get { return "Encore"; }
        }

        public Boolean IsAuthenticated
        {
            get { return true; }
        }
    }
}
