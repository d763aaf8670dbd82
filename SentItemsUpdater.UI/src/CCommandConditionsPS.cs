/*
 * Runs a PowerShell condition script through the shared Exchange Management Shell wrapper and
 * turns its output into a yes/no decision. Proceed logs the script, invokes it, and keeps only the
 * string form of the last returned object. Runspace errors are joined into one message and thrown
 * only after the result is worked out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Management.Automation.Runspaces;
using System.Management.Automation;

using SentItemsUpdater.UI.Support;

namespace SentItemsUpdater.UI
{
	public class CCommandConditionsPS
	{
		private string m_conditionScript;

		public CCommandConditionsPS(string conditionScript)
		{
			m_conditionScript = conditionScript;
		}

		public bool Proceed()
		{
			bool result = true;

			ExchangeManagementShellWrapper instance = ExchangeManagementShellWrapper.Instance;

			CLogFiles.Add(string.Format("Proceed Command - {0} ", m_conditionScript));
			CLogFiles.Add(string.Format("Command:{0}", m_conditionScript));
			IList runspaceErrors;
			ICollection<PSObject> collection =
				instance.RunspaceInvoke(m_conditionScript, out runspaceErrors);

			// The decision starts as false, so an empty result or a last value other than "True"
			// gives false.
			result = false;
			if (collection.Count > 0)
			{
				string output = string.Empty;
				foreach (PSObject item in collection)
				{
					output = item.ToString();
				}
				CLogFiles.Add("conditionresult " + output + " , script " + m_conditionScript);
				if (output == "True")
					result = true;
				else if (output == "False")
					result = false;
			}

			// Errors take precedence over output: a "True" result is still lost when this throws.
			string errorMessage = GetErrorMessage(runspaceErrors);
			if (!string.IsNullOrEmpty(errorMessage))
			{
				throw new Exception(string.Format("{0} ", errorMessage));
			}

			return result;
		}

		private string GetErrorMessage(IList m_errorsScript)
		{
			if (m_errorsScript == null)
				return string.Empty;

			StringBuilder result = new StringBuilder();
			foreach (object error in m_errorsScript)
			{
				result.Append(string.Format("{0}\n", error));
			}

			return result.ToString();
		}
	}
}
