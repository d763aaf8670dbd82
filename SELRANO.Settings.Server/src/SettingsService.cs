/*
 * Windows service that hosts CSettingsServer as a remoting singleton over two channels: a local
 * IPC port and a TCP port taken from the configuration. OnStart loads the configuration, registers
 * both channels, and publishes the object under one URI for each of them, while OnStop unregisters
 * both channels. Any exception during start is logged to the event log and swallowed, so the
 * service still reaches the running state with whatever was registered before the failure. Both
 * channels admit only the group resolved from the well-known World SID and use the Low type filter
 * level.
 */
using System;
using System.ComponentModel;
using System.Runtime.Remoting.Channels.Ipc;
using System.ServiceProcess;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;
using System.Collections;
using SELRANO.Settings.Server.Lib;



namespace SELRANO.Settings.Server
{
    public class SettingsService : System.ServiceProcess.ServiceBase
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The IPC channel uses both of these binary sink providers, while the TCP channel receives
        /// nulls and uses its default sinks.
        /// </summary>
        private BinaryServerFormatterSinkProvider m_serverProv = new BinaryServerFormatterSinkProvider();
        private BinaryClientFormatterSinkProvider m_clientProv = new BinaryClientFormatterSinkProvider();
        /// <summary>
        /// These channels are kept so OnStop can unregister them; they stay null if OnStart fails
        /// before creating them.
        /// </summary>
        private IpcChannel m_ipc;
        private TcpChannel m_tcp;

        public SettingsService()
        {
            // This call is required by the Windows.Forms Component Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            // 
            // Service1
            // 
            this.ServiceName = "Service1";
        }
        #endregion

        protected override void OnStart(string[] args)
        {
            try
            {
                CConfigurationLoaderLocal loader = new CConfigurationLoaderLocal();
                CConfiguration config = loader.Load();

                // The name is resolved from the World SID at run time, because the account name of
                // that group differs between system languages and authorizedGroup expects a name.
                string userName = (new SecurityIdentifier(WellKnownSidType.WorldSid, null).Translate(typeof(NTAccount)) as NTAccount).Value;

                Hashtable htblIpc = new Hashtable();
                htblIpc["portName"] = "CalneLiaExchangeRulesSettings";
                htblIpc["authorizedGroup"] = userName;
                // The Low filter level restricts which types may be deserialized from client
                // messages on this channel.
                htblIpc["typeFilterLevel"] = TypeFilterLevel.Low;
                m_ipc = new IpcChannel(htblIpc, m_clientProv, m_serverProv);
                ChannelServices.RegisterChannel(m_ipc, false);

                // In Singleton mode, all calls to this URI share one CSettingsServer instance,
                // which is created on first use.
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(CSettingsServer), "CalneLiaSettingsServer.rem", WellKnownObjectMode.Singleton);

                Hashtable htblTcp = new Hashtable();
                // The port is read only at start, so a changed port number takes effect after the
                // service restarts.
                htblTcp["port"] = config.PortNumber.ToString();
                htblTcp["authorizedGroup"] = userName;
                htblTcp["typeFilterLevel"] = TypeFilterLevel.Low;
                m_tcp = new TcpChannel(htblTcp, null, null);
                ChannelServices.RegisterChannel(m_tcp, false);

                // With custom errors off, remote callers receive full exception details, including
                // those rethrown by PutSettings.
                RemotingConfiguration.CustomErrorsMode = CustomErrorsModes.Off;
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(CSettingsServer), "CalneLiaSettingsServer", WellKnownObjectMode.Singleton);
            }
            catch (Exception exp)
            {
                CHelperSystemEventLog.Error(ExchangeRulesLib.CProductConfig.SettingsServerServiceName, exp.Message);
            }
        }

        protected override void OnStop()
        {
            try
            {
                // If unregistering the IPC channel throws, for example because it was never
                // created, the catch logs the message and the TCP channel is not unregistered.
                ChannelServices.UnregisterChannel(m_ipc);
                ChannelServices.UnregisterChannel(m_tcp);
            }
            catch (Exception exp)
            {
                CHelperSystemEventLog.Error(ExchangeRulesLib.CProductConfig.SettingsServerServiceName, exp.Message);
            }
        }
    }
}
