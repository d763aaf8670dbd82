/*
 * Builds the installation steps for the Sent Items update service: an Active Directory user, its
 * Exchange mailbox, hiding that mailbox from address lists, Exchange permissions, the Windows
 * service and its start. Every public Step method returns a CInstallSentItemsUpdaterStep that
 * holds the same work in two forms. One form is PowerShell commands, either a check condition with
 * CommandsCheckFalse/CommandsCheckTrue lists or PowerShellInstallCommands and
 * PowerShellUninstallCommands. The other is a PowerShellManualInstallScript text. Login and
 * password text spliced into script strings goes through EscapeDoubleQuoted or EscapeSingleQuoted
 * to match the quotes around it. The domain comes from Domain.GetCurrentDomain, and the mailbox
 * database name is read through the shared Exchange shell runspace by GetDataBaseName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.DirectoryServices.ActiveDirectory;
using System.Security;
using SentItemsUpdater.UI.Support;
using System.Collections;

namespace SentItemsUpdater.UI
{
    public class CFailedScript
    {
        /// <summary>
        /// Six flags, one per Step method below and in the same order; CInstaller builds them all
        /// false for a fresh install or uninstall and passes a caller-supplied set through
        /// Install(CFailedScript).
        /// </summary>
        public bool CreateUser;
        public bool CreateMailBox;
        public bool HiddenMailBox;
        public bool AddFullAccess;
        public bool InstallService;
        public bool StartService;

        /// <summary>
        /// Arguments are positional and copied in field order, so swapping two booleans at a call
        /// site silently flags a different step.
        /// </summary>
        public CFailedScript(bool createUser, bool createMailBox, bool hiddenMailBox, bool addFullAccess, bool installService, bool startService)
        {
            CreateUser = createUser;
            CreateMailBox = createMailBox;
            HiddenMailBox = hiddenMailBox;
            AddFullAccess = addFullAccess;
            InstallService = installService;
            StartService = startService;
        }

        /// <summary>
        /// Builds the step that creates the service account as a user object in the domain's
        /// default Users container and enables it with the given password. The automated path is a
        /// condition that binds to the expected DN and tests its Name, with the creation commands
        /// stored in CommandsCheckFalse. The manual script repeats the same ADSI calls using
        /// $accountName and $password variables.
        /// </summary>
        public CInstallSentItemsUpdaterStep StepCreateUser(string m_password, string m_login)
        {
            CInstallSentItemsUpdaterStep install = new CInstallSentItemsUpdaterStep("Create user", IconType.AddUser);
            string m_userDnName = string.Empty;
            string m_superiorDnName = string.Empty;
            // For a single-label domain such as "corp", Split yields one part and the loop below
            // gives "CN=Users,DC=corp".
            string dnsDomain = Domain.GetCurrentDomain().Name;
            SecureString securePassword = new SecureString();
            // if ou="Users" domain="ex.local" dn will be: "CN=Users,DC=ex,DC=local"
            string usersOU = "CN=Users,";
            foreach (string dc in dnsDomain.Split('.'))
                usersOU += "DC=" + dc + ",";
            // Drops the comma left after the last DC= part, e.g. "CN=Users,DC=ex,DC=local,"
            // becomes "CN=Users,DC=ex,DC=local"; the string always ends in a comma here because it
            // starts with "CN=Users," and Split returns at least one part.
            usersOU = usersOU.Substring(0, usersOU.Length - 1);
            // Escaped for PowerShell double-quoted strings because every use below splices them
            // between double quotes.
            string psLogin = EscapeDoubleQuoted(m_login);
            string psPassword = EscapeDoubleQuoted(m_password);

            #region check
            {
                // Binds to CN=<login> under the Users container and tests its Name with -match, so
                // the expression holds once that object exists with a name matching the login.
                string result2 = "($(([ADSI] \"LDAP://CN=" + psLogin + "," + usersOU + "\").Name) -match \"" + psLogin + "\")";
                CCommandConditionsPS conditions = new CCommandConditionsPS(result2);
                install.CheckInstallStep = new CInstallSentItemsUpdaterStepCheck(null, conditions);

                // Commands that build the account, kept in CommandsCheckFalse, the list paired
                // with the condition above not holding. Order matters: $usersOU must be bound
                // before Create, and SetInfo must write the new object before SetPassword, which
                // needs the object to exist in the directory.
                install.CheckInstallStep.CommandsCheckFalse = new List<CCommandPS>();
                install.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("$usersOU ", "$usersOU = [ADSI] \"LDAP://" + usersOU + "\""));
                install.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("$usersOU = ", "$newUser = $usersOU.Create(\"user\",\"cn=" + psLogin + "\")"));
                install.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("$usersOU ", "$newUser.Put(\"sAMAccountName\",\"" + psLogin + "\")"));
                install.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("$usersOU ", "$newUser.put(\"SN\",\"" + psLogin + "\")"));
                install.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("$usersOU ", "$newUser.put(\"title\", \"" + psLogin + "\")"));
                install.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("$usersOU ", "$newUser.put(\"Name\", \"" + psLogin + "\")"));
                install.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("$usersOU ", "$newUser.put(\"displayName\", \"" + psLogin + "\")"));
                install.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("$usersOU ", "$newUser.put(\"description\", \"This is an automatically created account used by Sent Items Update service of CalneLia Exchange Rules.\")"));
                install.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("$usersOU ", "$newUser.SetInfo()"));
                install.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("SetPassword", "$newUser.psbase.Invoke(\"SetPassword\",\"" + psPassword + "\")"));
                // Clears AccountDisabled after the password is set, and CommitChanges writes that
                // change; without these two lines the new account is left disabled.
                install.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("SetPassword", "$newUser.psbase.InvokeSet(\"Accountdisabled\",$false)"));
                install.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("CommitChanges()", "$newUser.psbase.CommitChanges()"));
                #endregion

                #region manual install script
                // The manual version stores the escaped login and password once in $accountName
                // and $password and reuses them; the three trailing newlines at the end leave a
                // gap before the next step's script.
                install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$accountName = \"" + psLogin + "\"" + Environment.NewLine;
                install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$password =  \"" + psPassword + "\" " + Environment.NewLine;
                install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$usersOU = [ADSI] \"LDAP://" + usersOU + "\"" + Environment.NewLine;
                install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$newUser = $usersOU.Create(\"user\",\"cn=\" + $accountName)" + Environment.NewLine;

                install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$newUser.Put(\"sAMAccountName\",\"" + psLogin + "\")" + Environment.NewLine;
                install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$newUser.put(\"SN\", $accountName)" + Environment.NewLine;
                install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$newUser.put(\"title\", $accountName)" + Environment.NewLine;
                install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$newUser.put(\"Name\", $accountName)" + Environment.NewLine;
                install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$newUser.put(\"displayName\", $accountName)" + Environment.NewLine;
                install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$newUser.put(\"description\", \"This is an automatically created account used by Sent Items Update service of CalneLia Exchange Rules.\")" + Environment.NewLine;

                install.PowerShellManualInstallScript += "$newUser.SetInfo()" + Environment.NewLine;

                install.PowerShellManualInstallScript += "$newUser.psbase.Invoke(\"SetPassword\",$password)" + Environment.NewLine;

                install.PowerShellManualInstallScript += "$newUser.psbase.InvokeSet(\"Accountdisabled\",$false)" + Environment.NewLine;
                install.PowerShellManualInstallScript += "$newUser.psbase.CommitChanges()" + Environment.NewLine + Environment.NewLine + Environment.NewLine;
                #endregion

                return install;
            }
        }

        /// <summary>
        /// Builds the step that mail-enables the existing user in Exchange. The condition reads the
        /// user's RecipientType and holds when it matches "Mailbox". CommandsCheckFalse holds
        /// Enable-Mailbox with identity "&lt;domain&gt;/Users/&lt;login&gt;", the login without
        /// spaces as alias, and the database from GetDataBaseName. When IsAutomat is set,
        /// CommandsCheckTrue also gets commands that locate the user and set its password.
        /// </summary>
        public CInstallSentItemsUpdaterStep StepCreateMailBox(string m_password, string m_login, bool IsAutomat)
        {
            CInstallSentItemsUpdaterStep install = new CInstallSentItemsUpdaterStep("Create mailbox", IconType.AddUser);
            string m_userDnName = string.Empty;
            string m_superiorDnName = string.Empty;
            string dnsDomain = string.Empty;
            System.Security.SecureString sPassword = new System.Security.SecureString();

            foreach (char c in m_password.ToCharArray()) sPassword.AppendChar(c);
            dnsDomain = Domain.GetCurrentDomain().Name;
            string domainUserName = m_login + '@' + dnsDomain;
            install.PowerShellInstallCommands = new List<CCommandPS>();
            #region check

            {
                string psLogin = EscapeDoubleQuoted(m_login);
                string psPassword = EscapeDoubleQuoted(m_password);
                string result2 = "(Get-User -Identity \"" + psLogin + "\" | select RecipientType).RecipientType -match \"Mailbox\"";

                CCommandConditionsPS conditions = new CCommandConditionsPS(result2);
                install.CheckInstallStep = new CInstallSentItemsUpdaterStepCheck(null, conditions);

                // Automatic runs only: finds the user by cn with a DirectorySearcher rooted at the
                // current domain, binds to its path and calls SetPassword, so an account that
                // already has a mailbox is given the password passed in.
                if (IsAutomat)
                {
                    install.CheckInstallStep.CommandsCheckTrue = new List<CCommandPS>();

                    install.CheckInstallStep.CommandsCheckTrue.Add(new CCommandPS("$user = ", "$user = \"" + psLogin + "\""));
                    install.CheckInstallStep.CommandsCheckTrue.Add(new CCommandPS("$dom = ", "$dom = [System.DirectoryServices.ActiveDirectory.Domain]::GetCurrentDomain()"));
                    install.CheckInstallStep.CommandsCheckTrue.Add(new CCommandPS("$root", "$root = [ADSI] \"LDAP://$($dom.Name)\""));
                    install.CheckInstallStep.CommandsCheckTrue.Add(new CCommandPS("$searcher =", "$searcher = New-Object System.DirectoryServices.DirectorySearcher $root"));
                    install.CheckInstallStep.CommandsCheckTrue.Add(new CCommandPS("$searcher.filter =", "$searcher.filter = \"(&(objectCategory=person)(objectClass=user)(cn=$user))\""));
                    install.CheckInstallStep.CommandsCheckTrue.Add(new CCommandPS("$searcher.FindOne", "$user = $searcher.FindOne()"));
                    install.CheckInstallStep.CommandsCheckTrue.Add(new CCommandPS("$usersOU", "$usersOU = [ADSI]$user.Path"));
                    install.CheckInstallStep.CommandsCheckTrue.Add(new CCommandPS("SetPassword", "$usersOU.SetPassword(\"" + psPassword + "\")"));
                }

                install.CheckInstallStep.CommandsCheckFalse = new List<CCommandPS>();
                // The password sits inside single quotes here, so it uses EscapeSingleQuoted
                // instead of the double-quote form.
                install.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("$password = ", "$password = (ConvertTo-SecureString -String '" + EscapeSingleQuoted(m_password) + "' -AsPlainText -Force)"));
                // Values added to Parameters are added without escaping, unlike text spliced into
                // script strings. Example: domain "ex.local" and login "Sent Updater" give
                // Identity "ex.local/Users/Sent Updater" and Alias "SentUpdater".
                CCommandPS tmp = new CCommandPS("Enable-Mailbox");
                tmp.Parameters.Add("Identity", dnsDomain + "/Users/" + m_login);
                tmp.Parameters.Add("Alias", m_login.Replace(" ", ""));
                // GetDataBaseName runs shell commands on every call and throws if the shell
                // reports errors; it runs again below for the manual script on versions other than
                // Exchange 2007.
                tmp.Parameters.Add("Database", GetDataBaseName());
                install.CheckInstallStep.CommandsCheckFalse.Add(tmp);
                #endregion

                #region manual script

                // On Exchange 2007 the manual command omits -Database. Otherwise s closes the
                // alias quote and opens the database argument, and the quote appended after s
                // closes it. Example: alias SentUpdater and database SRV\SG\DB give -Alias
                // "SentUpdater" -Database "SRV\SG\DB".
                string s = SentItemsUpdaterSupport.CExchangeVersion.Instance.Version == SentItemsUpdaterSupport.EnumExchangeVersion.Exchange2007 ?
                    string.Empty : "\" -Database \"" + GetDataBaseName();
                
                // install2 is the same object as install, so the text appended here ends up on the
                // returned step.
                CInstallSentItemsUpdaterStep install2 = install;
                
                install2.PowerShellManualInstallScript =            install2.PowerShellManualInstallScript
                                                                    + "Enable-Mailbox -Identity \"" + dnsDomain + "/Users/"
                                                                    + psLogin + "\"" + "  -Alias \"" + EscapeDoubleQuoted(m_login.Replace(" ", ""))
                                                                    + s + "\"" + Environment.NewLine + Environment.NewLine + Environment.NewLine;
                #endregion

                return install;
            }
        }

        /// <summary>
        /// Builds the step that hides the mailbox from Exchange address lists with Set-Mailbox
        /// -HiddenFromAddressListsEnabled. It has no check condition, only install commands and the
        /// matching manual line. The automated command takes the identity as a Parameters value,
        /// while the manual script splices it into a double-quoted string with the login escaped.
        /// </summary>
        public CInstallSentItemsUpdaterStep StepHiddenMailBox(string m_login)
        {
            CInstallSentItemsUpdaterStep install = new CInstallSentItemsUpdaterStep("Hide user", IconType.Work);
            string dnsDomain = Domain.GetCurrentDomain().Name;

            install.PowerShellInstallCommands = new List<CCommandPS>();
            CCommandPS tmp = new CCommandPS("Set-Mailbox");
            tmp.Parameters.Add("HiddenFromAddressListsEnabled", true);
            tmp.Parameters.Add("Identity", Domain.GetCurrentDomain().Name + "/Users/" + m_login);
            install.PowerShellInstallCommands.Add(tmp);

            #region manual script
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "Set-Mailbox -HiddenFromAddressListsEnabled $true -Identity \"" + dnsDomain + "/Users/" + EscapeDoubleQuoted(m_login) + "\"" + Environment.NewLine + Environment.NewLine + Environment.NewLine;
            #endregion


            return install;
        }

        /// <summary>
        /// Builds the step that grants the service account rights in Exchange. The first command
        /// keeps valid client access servers of Exchange 2007 or later whose
        /// AdminDisplayVersion.Major equals 8. On each it grants generic read/write plus Send-As,
        /// Receive-As, store admin and impersonation rights with inheritance All. The second grants
        /// ms-Exch-EPI-May-Impersonate on every mailbox database. Automated commands resolve the
        /// user as '&lt;domain&gt;/Users/&lt;login&gt;' in single quotes; the manual script passes
        /// the escaped login alone in double quotes.
        /// </summary>
        public CInstallSentItemsUpdaterStep StepAddFullAccess(string m_login)
        {
            CInstallSentItemsUpdaterStep install = new CInstallSentItemsUpdaterStep("Add access rights for user", IconType.Work);

            install.PowerShellInstallCommands = new List<CCommandPS>();

            install.PowerShellInstallCommands.Add(new CCommandPS("Get-ExchangeServer", "Get-ExchangeServer | where {$_.IsClientAccessServer -eq $true} | where {$_.IsValid  -eq $true} | where {$_.IsExchange2007OrLater -eq $true} | where { $_.AdminDisplayVersion.Major -eq 8 } | ForEach-Object {Add-ADPermission -Identity $_.distinguishedname -User (Get-User -Identity '" + Domain.GetCurrentDomain().Name + @"/Users/" + EscapeSingleQuoted(m_login) + "' | select-object).identity -accessRights GenericRead, GenericWrite -extendedRights Send-As, Receive-As, ms-Exch-Store-Admin, ms-Exch-EPI-Impersonation -InheritanceType All }"));
            install.PowerShellInstallCommands.Add(new CCommandPS("Get-MailboxDatabase", "Get-MailboxDatabase | ForEach-Object {Add-ADPermission -Identity $_.DistinguishedName -User (Get-User -Identity '" + Domain.GetCurrentDomain().Name + @"/Users/" + EscapeSingleQuoted(m_login) + "' | select-object).identity  -ExtendedRights ms-Exch-EPI-May-Impersonate}"));
            #region manual script
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + @"Get-ExchangeServer | where {$_.IsClientAccessServer -eq $true} | where {$_.IsValid  -eq $true} | where {$_.IsExchange2007OrLater -eq $true} | where { $_.AdminDisplayVersion.Major -eq 8 } | ForEach-Object {Add-ADPermission -Identity $_.distinguishedname -User (Get-User -Identity """ + EscapeDoubleQuoted(m_login) + "\" | select-object).identity -accessRights GenericRead, GenericWrite -extendedRights Send-As, Receive-As, ms-Exch-Store-Admin, ms-Exch-EPI-Impersonation -InheritanceType All }" + Environment.NewLine + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + @"Get-MailboxDatabase | ForEach-Object {Add-ADPermission -Identity $_.DistinguishedName -User (Get-User -Identity """ + EscapeDoubleQuoted(m_login) + "\" | select-object).identity  -ExtendedRights ms-Exch-EPI-May-Impersonate}" + Environment.NewLine + Environment.NewLine + Environment.NewLine;
            #endregion

            return install;
        }

        /// <summary>
        /// Builds the step that reinstalls the Windows service from SentItemsUpdater.Service.exe in
        /// the running assembly's directory, to run as domain\login. A service already registered
        /// under CDefs.ServiceName is stopped and deleted first. Win32_Service.Create then
        /// registers the new one with StartMode Automatic and no account, and Win32_Service.Change
        /// finally sets the logon account and password. The uninstall commands stop and delete the
        /// service.
        /// </summary>
        public CInstallSentItemsUpdaterStep StepInstallService(string m_password, string m_login)
        {
            CInstallSentItemsUpdaterStep install = new CInstallSentItemsUpdaterStep("Install Windows service", IconType.AddService);
            string path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string serviceExeName = "SentItemsUpdater.Service.exe";

            System.Security.SecureString securePassword = new System.Security.SecureString();
            foreach (char c in m_login.ToCharArray()) securePassword.AppendChar(c);

            install.PowerShellInstallCommands = new List<CCommandPS>();
            string domain = Domain.GetCurrentDomain().Name;
            string psLogin = EscapeDoubleQuoted(m_login);
            string psPassword = EscapeDoubleQuoted(m_password);
            install.PowerShellInstallCommands.Add(new CCommandPS("$password", "$password = ConvertTo-SecureString \"" + psLogin + "\" -AsPlainText -Force"));
            install.PowerShellInstallCommands.Add(new CCommandPS("$accountName", "$accountName = \"" + psLogin + "\""));
            install.PowerShellInstallCommands.Add(new CCommandPS("$account", "$account = \"" + domain + @"\" + psLogin + "\""));
            // $service is null when no such service exists; the stop and delete commands carry the
            // condition "$service -ne $null", the same test the manual script writes as an if
            // block.
            install.PowerShellInstallCommands.Add(new CCommandPS("Get-WmiObject", "$service = Get-WmiObject -Class Win32_Service -Filter \"Name = '" + CDefs.ServiceName + "'\""));
            install.PowerShellInstallCommands.Add(new CCommandPS("Stop service", "$service | stop-service", "$service -ne $null", true));
            install.PowerShellInstallCommands.Add(new CCommandPS("Delete service", "$service.Delete() | out-null", "$service -ne $null", true));
            install.PowerShellInstallCommands.Add(new CCommandPS("$serviceName", "$serviceName = \"" + CDefs.ServiceName + "\""));
            install.PowerShellInstallCommands.Add(new CCommandPS("$INSTALLDIR", "$INSTALLDIR = \"" + path + "\""));
            install.PowerShellInstallCommands.Add(new CCommandPS("$computer", "$computer = \".\""));
            install.PowerShellInstallCommands.Add(new CCommandPS("$class", "$class = \"Win32_Service\""));
            install.PowerShellInstallCommands.Add(new CCommandPS("$method", "$method = \"Create\""));
            // Binds the Win32_Service WMI class on the local machine ("." as computer) so that the
            // parameters of its Create method can be filled in one by one.
            install.PowerShellInstallCommands.Add(new CCommandPS("$mc", "$mc = [wmiclass]\"\\\\$computer\\ROOT\\CIMV2:$class\""));
            install.PowerShellInstallCommands.Add(new CCommandPS("MC1", "$inparams = $mc.PSBase.GetMethodParameters($method)"));
            install.PowerShellInstallCommands.Add(new CCommandPS("MC2", "$inparams.DesktopInteract = $false"));
            install.PowerShellInstallCommands.Add(new CCommandPS("MC3", "$inparams.DisplayName = $serviceName"));
            install.PowerShellInstallCommands.Add(new CCommandPS("MC4", "$inparams.ErrorControl = 0"));
            install.PowerShellInstallCommands.Add(new CCommandPS("MC5", "$inparams.LoadOrderGroup = $null"));
            install.PowerShellInstallCommands.Add(new CCommandPS("MC6", "$inparams.LoadOrderGroupDependencies = $null"));
            install.PowerShellInstallCommands.Add(new CCommandPS("MC7", "$inparams.Name = $serviceName"));
            install.PowerShellInstallCommands.Add(new CCommandPS("MC8", "$inparams.PathName = $INSTALLDIR + '\\" + serviceExeName + "'"));
            install.PowerShellInstallCommands.Add(new CCommandPS("MC9", "$inparams.ServiceDependencies = $null"));
            install.PowerShellInstallCommands.Add(new CCommandPS("MC10", "$inparams.ServiceType = 16"));
            install.PowerShellInstallCommands.Add(new CCommandPS("MC11", "$inparams.StartMode = \"Automatic\""));
            // No account is given at creation; the logon account is assigned afterwards by Change.
            install.PowerShellInstallCommands.Add(new CCommandPS("MC12", "$inparams.StartName = $null"));
            install.PowerShellInstallCommands.Add(new CCommandPS("MC13", "$inparams.StartPassword = $null"));
            install.PowerShellInstallCommands.Add(new CCommandPS("MC14", "$result = $mc.PSBase.InvokeMethod($method,$inparams,$null)"));
            install.PowerShellInstallCommands.Add(new CCommandPS("MC15", "$result | Format-List"));
            // Looked up again because $service still holds the result from before the delete and
            // create, and Change must act on the newly created service.
            install.PowerShellInstallCommands.Add(new CCommandPS("Get-WmiObject", "$service = Get-WmiObject -Class Win32_Service -Filter \"Name = '" + CDefs.ServiceName + "'\""));
            install.PowerShellInstallCommands.Add(new CCommandPS("$account", "$accountEmail = \"" + domain + @"\" + psLogin + "\""));

            // In Win32_Service.Change the fifth argument is StartMode and the seventh and eighth
            // are StartName and StartPassword. This keeps Automatic start and sets the logon to
            // domain\login with the given password, while the null arguments leave those settings
            // unchanged.
            install.PowerShellInstallCommands.Add(new CCommandPS("$service.Change", "$service.Change($null, $null, $null, $null, \"Automatic\", $null, $accountEmail, \"" + psPassword + "\" )"));

            install.PowerShellUninstallCommands = new List<CCommandPS>();
            install.PowerShellUninstallCommands.Add(new CCommandPS("Get-WmiObject", "$service = Get-WmiObject -Class Win32_Service -Filter \"Name = '" + CDefs.ServiceName + "'\""));
            install.PowerShellUninstallCommands.Add(new CCommandPS("Stop service", "$service | stop-service", "$service -ne $null", true));
            install.PowerShellUninstallCommands.Add(new CCommandPS("Delete service", "$service.Delete() | out-null", "$service -ne $null", true));


            #region manual script
            // Assigned with = rather than appended, so this step's manual script starts from this
            // text.
            install.PowerShellManualInstallScript = "$serviceName = \"" + CDefs.ServiceName + "\"\n";
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$INSTALLDIR = \"" + path + "\"\n";
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$service = Get-WmiObject -Class Win32_Service -Filter \"Name = '" + CDefs.ServiceName + "'\"" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "if ($service -ne $null)" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "{" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "\t$service | stop-service" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "\t$service.Delete() | out-null" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "}" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$computer = \".\"" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$class = \"Win32_Service\"" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$method = \"Create\"" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$mc = [wmiclass]\"\\\\$computer\\ROOT\\CIMV2:$class\"" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$inparams = $mc.PSBase.GetMethodParameters($method)" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$inparams.DesktopInteract = $false" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$inparams.DisplayName = $serviceName" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$inparams.ErrorControl = 0" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$inparams.LoadOrderGroup = $null" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$inparams.LoadOrderGroupDependencies = $null" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$inparams.Name = $serviceName" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$inparams.PathName = $INSTALLDIR + '\\" + serviceExeName + "'" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$inparams.ServiceDependencies = $null" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$inparams.ServiceType = 16" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$inparams.StartMode = \"Automatic\"" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$inparams.StartName = $null" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$inparams.StartPassword = $null" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$result = $mc.PSBase.InvokeMethod($method,$inparams,$null)" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$result | Format-List" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$service = Get-WmiObject -Class Win32_Service -Filter \"Name = '" + CDefs.ServiceName + "'\"" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$accountEmail = \"" + domain + @"\" + psLogin + "\"" + Environment.NewLine;
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "$service.Change($null, $null, $null, $null, \"Automatic\", $null, $accountEmail, \"" + psPassword + "\" )" + Environment.NewLine + Environment.NewLine + Environment.NewLine;

            #endregion

            return install;
        }

        /// <summary>
        /// Builds the step that starts the service with Restart-Service by CDefs.ServiceName, so a
        /// service that is already running is stopped and started again. Its uninstall commands
        /// only stop the service; deletion is in StepInstallService's uninstall list.
        /// </summary>
        public CInstallSentItemsUpdaterStep StepStartService()
        {
            CInstallSentItemsUpdaterStep install = new CInstallSentItemsUpdaterStep("Start Windows service", IconType.Refresh);

            install.PowerShellInstallCommands = new List<CCommandPS>();
            install.PowerShellInstallCommands.Add(new CCommandPS("Restart-Service", "Restart-Service '" + CDefs.ServiceName + "'"));

            install.PowerShellUninstallCommands = new List<CCommandPS>();
            install.PowerShellUninstallCommands.Add(new CCommandPS("Get-WmiObject", "$service = Get-WmiObject -Class Win32_Service -Filter \"Name = '" + CDefs.ServiceName + "'\""));
            install.PowerShellUninstallCommands.Add(new CCommandPS("Stop service", "$service | stop-service", "$service -ne $null", true));

            #region manual script
            install.PowerShellManualInstallScript = install.PowerShellManualInstallScript + "Restart-Service \"" + CDefs.ServiceName + "\"" + Environment.NewLine + Environment.NewLine + Environment.NewLine;
            #endregion

            return install;
        }

        /// <summary>
        /// Asks the shared Exchange Management Shell runspace for the mailbox database and returns
        /// its name. On Exchange 2007 that is only Name; otherwise it is Server\StorageGroup\Name,
        /// e.g. SRV\SG\DB. $database and $databaseName stay as runspace variables between the
        /// calls, and the value is read back by evaluating $databaseName and taking the first
        /// result.
        /// </summary>
        private string GetDataBaseName()
        {
            IList m_errorsScript;
            ExchangeManagementShellWrapper rpwr = ExchangeManagementShellWrapper.Instance;
            string DataBaseName = string.Empty;

            rpwr.RunspaceInvoke("$database = Get-MailboxDatabase", out m_errorsScript);
            if (SentItemsUpdaterSupport.CExchangeVersion.Instance.Version == SentItemsUpdaterSupport.EnumExchangeVersion.Exchange2007)
            {
                rpwr.RunspaceInvoke("$databaseName = $database.Name", out m_errorsScript);
            }
            else
            {
                rpwr.RunspaceInvoke("$databaseName = $database.Server.Name + '\\' + $database.StorageGroup.Name + '\\' + $database.Name", out m_errorsScript);
            }
            System.Collections.IEnumerator m_enumerator = rpwr.RunspaceInvoke("$databaseName").GetEnumerator();
            m_enumerator.MoveNext();

            DataBaseName = m_enumerator.Current.ToString();

            // Each call with an out argument replaced m_errorsScript, so this sees the errors of
            // the name-building command; a null or empty list gives an empty message and no
            // exception.
            if (!String.IsNullOrEmpty(GetErrorMessage(m_errorsScript)))
            {
                throw new Exception(String.Format("Exchange can not find DataBase, {0}", GetErrorMessage(m_errorsScript)));
            }
            return DataBaseName;
        }
        /// <summary>
        /// Puts a backtick, PowerShell's escape character, before each character that would end or
        /// expand a double-quoted string: backtick, $, the ASCII double quote and the typographic
        /// double quotes that PowerShell also treats as quotes. Example: a"b$c becomes a`"b`$c.
        /// Null gives an empty string.
        /// </summary>
        private static string EscapeDoubleQuoted(string value)
        {
            if (value == null)
                return string.Empty;
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '`' || c == '"' || c == '$' || c == '\u201C' || c == '\u201D' || c == '\u201E')
                    sb.Append('`');
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Doubles each single quote, ASCII or typographic, because a single-quoted PowerShell
        /// string writes a quote twice; $ and backticks need nothing there. Example: O'Neil becomes
        /// O''Neil. Null gives an empty string.
        /// </summary>
        private static string EscapeSingleQuoted(string value)
        {
            if (value == null)
                return string.Empty;
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '\'' || c == '\u2018' || c == '\u2019' || c == '\u201A' || c == '\u201B')
                    sb.Append(c);
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Joins the string forms of the error objects, each followed by \n; null or an empty list
        /// gives an empty string, which GetDataBaseName takes as success.
        /// </summary>
        private string GetErrorMessage(IList m_errorsScript)
        {
            if (m_errorsScript == null)
                return string.Empty;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (object o in m_errorsScript)
            {
                sb.Append(String.Format("{0}\n", o));
            }
            return sb.ToString();
        }
    }

}
