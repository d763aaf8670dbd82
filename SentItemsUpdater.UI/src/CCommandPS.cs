/*
 * Runs one shell operation through the shared ExchangeManagementShellWrapper instance: a script
 * gated by a condition script, a plain script, or a named command with parameters. Proceed picks
 * the path by which strings are set. Each path logs the command name, then gathers the errors from
 * the run and throws an Exception whose message is the errors joined with newlines. GetScript
 * turns the operation into the text that is logged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Management.Automation.Runspaces;
using System.Management.Automation;

using SentItemsUpdater.UI.Support;

namespace SentItemsUpdater.UI
{
	public class CCommandPS
	{
		/// <summary>
		/// Set only by the four- and five-argument constructors; while it is null or empty, Proceed
		/// never takes the conditional path.
		/// </summary>
		private string conditionScript;
		/// <summary>
		/// The condition output that lets CommandScript run: true needs "True", false needs
		/// "False".
		/// </summary>
		private bool condition;
		/// <summary>
		/// Defaults to true, so only the three- and five-argument constructors can keep command
		/// text out of the log.
		/// </summary>
		private bool logSafe = true;

		/// <summary>
		/// With only a name, Proceed takes the Command path, so callers fill Parameters before
		/// calling it.
		/// </summary>
		public CCommandPS(string commandName)
		{
			this.CommandName = commandName;
			this.Parameters = new Dictionary<string, object>();
		}

		public CCommandPS(string commandName, string script)
		{
			CommandName = commandName;
			Parameters = new Dictionary<string, object>();
			CommandScript = script;
		}

		public CCommandPS(string commandName, string script, bool logSafe)
		{
			CommandName = commandName;
			Parameters = new Dictionary<string, object>();
			CommandScript = script;
			this.logSafe = logSafe;
		}

		/// <summary>
		/// Leaves logSafe at its default of true, so the script text is logged.
		/// </summary>
		public CCommandPS(string commandName, string script, string conditionScript, bool condition)
		{
			CommandName = commandName;
			CommandScript = script;
			this.condition = condition;
			this.conditionScript = conditionScript;
			Parameters = new Dictionary<string, object>();
		}

		public CCommandPS(string commandName, string script, string conditionScript, bool condition, bool logSafe)
		{
			CommandName = commandName;
			CommandScript = script;
			this.condition = condition;
			this.conditionScript = conditionScript;
			Parameters = new Dictionary<string, object>();
			this.logSafe = logSafe;
		}

		public string CommandName { get; set; }
		public Dictionary<string, object> Parameters { get; set; }
		public string CommandScript { get; set; }

		//Execute the Command contained in this object
		public void Proceed()
		{
			ExchangeManagementShellWrapper instance = ExchangeManagementShellWrapper.Instance;
			// With both a script and a condition script, the script runs only when the condition's
			// output matches the wanted flag.
			if (!string.IsNullOrEmpty(CommandScript) && !string.IsNullOrEmpty(conditionScript)) {
				CLogFiles.Add(string.Format("Proceed Command - {0} ", CommandName));
				CLogFiles.Add(string.Format("Command condition: {0}", conditionScript));
				// When logSafe is false the script text stays out of the log, while the name and
				// condition are still logged.
				if (logSafe) {
					CLogFiles.Add(string.Format("Command: {0}", CommandScript));
				}
				IList runspaceErrors;
				ICollection<PSObject> collection = instance.RunspaceInvoke(conditionScript, out runspaceErrors);
				// Condition errors throw before the output is read, so CommandScript never runs
				// after a failing condition.
				string errorMessage = GetErrorMessage(runspaceErrors);
				if (!string.IsNullOrEmpty(errorMessage)) {
					throw new Exception(string.Format("{0} ", errorMessage));
				}
				// Empty condition output runs nothing and raises no error.
				if (collection.Count > 0) {
					string text = string.Empty;
					// Only the last object the condition emits counts; with output "False", "True"
					// the text is "True".
					foreach (PSObject pSObject in collection) {
						text = pSObject.ToString();
					}
					// Output that is neither "True" nor "False" skips the script in both cases.
					if (text == "True" && condition) {
						collection = instance.RunspaceInvoke(CommandScript, out runspaceErrors);
						errorMessage = GetErrorMessage(runspaceErrors);
						if (!string.IsNullOrEmpty(errorMessage)) {
							throw new Exception(string.Format("Condition = True, {0} ", errorMessage));
						}
					} else if (text == "False" && !condition) {
						collection = instance.RunspaceInvoke(CommandScript, out runspaceErrors);
						errorMessage = GetErrorMessage(runspaceErrors);
						if (!string.IsNullOrEmpty(errorMessage)) {
							throw new Exception(string.Format("Condition = False, {0} ", errorMessage));
						}
					}
				}
			} else if (!string.IsNullOrEmpty(CommandScript)) {
				// With a script and no condition, the script's output is discarded and only its
				// errors matter.
				CLogFiles.Add(string.Format("Proceed Command - {0} ", CommandName));
				if (logSafe) {
					// GetScript returns CommandScript unchanged here, because it is non-empty.
					CLogFiles.Add(string.Format("Command:{0}", GetScript()));
				}
				IList runspaceErrors;
				ICollection<PSObject> collection2 = instance.RunspaceInvoke(CommandScript, out runspaceErrors);
				string errorMessage2 = GetErrorMessage(runspaceErrors);
				if (!string.IsNullOrEmpty(errorMessage2)) {
					throw new Exception(string.Format("CCommandPS {0}", errorMessage2));
				}
			} else {
				// With no script set, CommandName runs as a command, and each Parameters entry is
				// added under its key.
				CLogFiles.Add(string.Format("Proceed Command - {0} ", CommandName));
				if (logSafe) {
					CLogFiles.Add(string.Format("Command:{0}", GetScript()));
				}
				Command command = new Command(CommandName);
				foreach (string key in Parameters.Keys) {
					command.Parameters.Add(key, Parameters[key]);
				}
				PipelineReader<object> errors;
				// The pipeline output is ignored; errors come back through a reader that
				// GetErrorMessage drains.
				instance.PipelineInvoke(command, out errors);
				string errorMessage3 = GetErrorMessage(errors);
				if (!string.IsNullOrEmpty(errorMessage3)) {
					throw new Exception(string.Format("{0}", errorMessage3));
				}
			}
		}

		/// <summary>
		/// Returns CommandScript when it is set. Otherwise it builds the name and the parameters in
		/// dictionary order, ending in CRLF. For example, Get-X with Identity=a gives "Get-X
		/// -Identity a \r\n".
		/// </summary>
		public string GetScript()
		{
			StringBuilder script = new StringBuilder();
			if (string.IsNullOrEmpty(CommandScript)) {
				script.Append(CommandName + " ");
				foreach (KeyValuePair<string, object> pair in Parameters) {
					// Each parameter becomes "-Key Value ", so Identity=x yields "Name -Identity x
					// ". A null value throws here.
					script.Append(string.Format("-{0} {1} ", pair.Key, pair.Value.ToString()));
				}
				script.Append("\r\n");
			} else {
				return CommandScript;
			}
			return script.ToString();
		}

		private string GetErrorMessage(PipelineReader<object> m_errorsCommand)
		{
			if (m_errorsCommand == null)
				return string.Empty;

			StringBuilder result = new StringBuilder();
			// ReadToEnd takes every remaining error from the reader, so the reader holds none
			// after this call.
			Collection<object> collErrors = m_errorsCommand.ReadToEnd();
			foreach (object error in collErrors)
			{
				result.Append(string.Format("{0}\n", error));
			}

			return result.ToString();
		}

		/// <summary>
		/// A null list yields an empty string, which Proceed treats as success. Each error is
		/// followed by "\n", so two errors give "e1\ne2\n".
		/// </summary>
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
