using System;
using System.Collections.Generic;
using System.DirectoryServices;
using ExchangeRulesSupport;

namespace SELRANO.Shared.Common
{
	/// <summary>
	/// Lists the names of the Exchange servers the directory's configuration holds
	/// (objectClass msExchExchangeServer under CN=Configuration).
	/// </summary>
	public class CExchangeServersEnumerator
	{
		public List<string> Proceed()
		{
			List<string> serversNames = new List<string>();

			// "LDAP://server/DC=example,DC=com" gives "DC=example,DC=com"; without a DN there, the
			// computer's domain "example.com" gives the same.
			string strBaseDn = ADDirectory.DnOfPath(ADDirectory.RootPath);
			if(strBaseDn.Length == 0)
			{
				strBaseDn = "DC=" + Helpers.GetComputerDomainName().Replace(".", ",DC=");
			}

			using(DirectoryEntry configuration = ADDirectory.GetEntry("CN=Configuration," + strBaseDn))
			using(DirectorySearcher searcher = new DirectorySearcher(configuration, "(objectClass=msExchExchangeServer)", new string[] { "cn" }, SearchScope.Subtree))
			using(SearchResultCollection results = searcher.FindAll())
			{
				foreach(SearchResult result in results)
				{
					serversNames.Add(result.Properties["cn"][0].ToString());
				}
			}
			return(serversNames);
		}
	}
}
