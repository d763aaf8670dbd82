/*
 * Registers the routing agent with the Exchange transport. The constructor first hooks assembly
 * resolution so the ExchangeRulesLib and ExchangeRulesSupport DLLs load from the agent's own
 * folder, then forces the shared GlobalObjects singleton to be built. CreateAgent hands out a new
 * CAgent for each request from the transport.
 */
namespace ExchangeRulesAgent
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.IO;
    using Microsoft.Exchange.Data.Transport.Routing;
    using Microsoft.Exchange.Data.Transport;
    using ExchangeRulesSupport;

    public class CAgentFactory
        : RoutingAgentFactory
    {
        public CAgentFactory()
        {
            // Add resolve event handler for private library ExchangeRulesLib loading
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

            // Load global objects
            GlobalObjects g = GlobalObjects.Instance;
        }

        /// <summary>
        /// Resolves the private ExchangeRulesLib and ExchangeRulesSupport assemblies
        /// from the folder of the agent assembly.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                // Matching is a substring test on the full display name, so a name carrying
                // version and culture also matches. The path comes from the executing assembly's
                // location, not from the working directory.
                if (args.Name.Contains("ExchangeRulesLib"))
                {   // Load module
                    string strModuleFilePath = Path.Combine(
                        Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                        "ExchangeRulesLib.dll");
                    Assembly assembly = Assembly.LoadFrom(strModuleFilePath);
                    return assembly;
                }
                if (args.Name.Contains("ExchangeRulesSupport"))
                {   // Load module
                    string strModuleFilePath = Path.Combine(
                        Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                        "ExchangeRulesSupport.dll");
                    Assembly assembly = Assembly.LoadFrom(strModuleFilePath);
                    return assembly;
                }
            }
            catch (Exception ex)
            {
                // After this log entry, control still falls through to the generic message below,
                // so a failed load is logged twice.
                GlobalObjects.Instance.LogFile.LogInfo(
                    string.Format("Failed to resolve assembly {0} {1}", args.Name, ex.Message),
                        EnumAgentLogLevel.Info);
            }
            // Also reached for any assembly name not matched above, so unrelated resolve requests
            // are logged too. Returning null lets the runtime raise its usual load failure.
            GlobalObjects.Instance.LogFile.LogInfo(
                    string.Format("Failed to resolve assembly {0}", args.Name),
                        EnumAgentLogLevel.Info);
            return null;
        } // end of CurrentDomain_AssemblyResolve

        public override RoutingAgent CreateAgent(Microsoft.Exchange.Data.Transport.SmtpServer server)
        {
            try
            {
                // Any exception thrown while constructing the agent is swallowed, and null is
                // returned to the transport instead.
                return new CAgent();
            }
            catch (Exception)
            {
            }
            return null;
        }
    } // end of class
} // end of namespace
