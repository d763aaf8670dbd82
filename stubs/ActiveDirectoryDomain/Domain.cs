// Stand-in for System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain() and Name, which
// Mono's System.DirectoryServices throws NotImplementedException for. The current domain is the
// DNS domain of the logged-on user, which Windows also keeps in the USERDNSDOMAIN environment
// variable; without it the machine is not in a domain, as on Windows.
using System;

namespace System.DirectoryServices.ActiveDirectory
{
    public class ActiveDirectoryOperationException : Exception
    {
        public ActiveDirectoryOperationException(string message) : base(message) { }
    }

    public class Domain
    {
        private Domain(string name) { Name = name; }

        public string Name { get; private set; }

        public static Domain GetCurrentDomain()
        {
            string name = Environment.GetEnvironmentVariable("USERDNSDOMAIN");
            if (string.IsNullOrEmpty(name))
                throw new ActiveDirectoryOperationException("Current security context is not associated with an Active Directory domain or forest.");
            return new Domain(name.ToLowerInvariant());
        }
    }
}
