using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using SentItemsUpdaterSupport;

namespace SentItemsUpdater.UI.Support
{
    /// <summary>
    /// One runspace with the Exchange Management Shell snap-in of the installed Exchange version,
    /// shared by all steps: variables a script sets stay for the scripts after it.
    /// </summary>
    public class ExchangeManagementShellWrapper
    {
        private static ExchangeManagementShellWrapper m_instance;
        private Runspace m_runspace;
        private System.Management.Automation.RunspaceInvoke m_runspaceInvoke;

        public static ExchangeManagementShellWrapper Instance
        {
            get
            {
                if (m_instance == null)
                    m_instance = new ExchangeManagementShellWrapper();
                return m_instance;
            }
        }

        private ExchangeManagementShellWrapper()
        {
            RunspaceConfiguration configuration = RunspaceConfiguration.Create();
            PSSnapInException warning;
            configuration.AddPSSnapIn(CExchangeVersion.Instance.Version == EnumExchangeVersion.Exchange2007
                ? "Microsoft.Exchange.Management.PowerShell.Admin" : "Microsoft.Exchange.Management.PowerShell.E2010", out warning);
            m_runspace = RunspaceFactory.CreateRunspace(configuration);
            m_runspace.Open();
            m_runspaceInvoke = new System.Management.Automation.RunspaceInvoke(m_runspace);
        }

        public ICollection<PSObject> RunspaceInvoke(string script)
        {
            IList errors;
            return RunspaceInvoke(script, out errors);
        }

        /// <summary>Runs a script; errors gets the errors it wrote.</summary>
        public ICollection<PSObject> RunspaceInvoke(string script, out IList errors)
        {
            return m_runspaceInvoke.Invoke(script, null, out errors);
        }

        /// <summary>Runs one command with its parameters; errors reads the errors it wrote.</summary>
        public ICollection<PSObject> PipelineInvoke(Command command, out PipelineReader<object> errors)
        {
            Pipeline pipeline = m_runspace.CreatePipeline();
            pipeline.Commands.Add(command);
            Collection<PSObject> result = pipeline.Invoke();
            errors = pipeline.Error;
            return result;
        }
    }
}
