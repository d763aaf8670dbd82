/*
 * Builds and runs the install and uninstall script for the Sent Items Update Windows service: an
 * Active Directory account, its Exchange mailbox, hiding that mailbox, impersonation rights, and
 * the service itself. CreateScript calls six step builders in a fixed order, and each builder
 * returns a CInstallSentItemsUpdaterStep holding the PowerShell commands to run plus a
 * manual-script text version of the same work. Install runs the steps forward and stops running
 * them after the first failure; Uninstall runs them backward. The login and password fields are
 * shared by every builder, so they must be set before CreateScript. FaildStep must also be set
 * first, because each builder reads it to decide whether to return a replacement step instead.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using SentItemsUpdater.UI.Support;
using SentItemsUpdaterSupport;
using System.Collections;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

using System.Runtime.InteropServices;
using System.Diagnostics;



using SentItemsUpdater.UI;




namespace SentItemsUpdater.UI
{
    public class CInstallSentItemsUpdater
    {
        /// <summary>
        /// Last value written through the Progress setter; nothing in this class reads it back.
        /// </summary>
        int m_progress = 5;

        public delegate void ProgressDelegate(int Progress);
        /// <summary>
        /// Raised synchronously on every write to Progress, so handlers run on the installing
        /// thread.
        /// </summary>
        public event ProgressDelegate ProgressChanged;

      
        /// <summary>
        /// Replaced with a freshly built list on every Install and Uninstall call, so a list
        /// assigned through Steps is overwritten by the next run.
        /// </summary>
        List<CInstallSentItemsUpdaterStep> m_steps;
        /// <summary>
        /// When true, the user and mailbox steps also carry commands that reset the password of an
        /// account that already exists.
        /// </summary>
        public bool IsAutomat { set; get; }
        string m_password = string.Empty;
        string m_login = string.Empty;

        /// <summary>
        /// Uses the login from CDefs.UserName and a new random 32-character password.
        /// </summary>
        public CInstallSentItemsUpdater()
        {
            m_login = CDefs.UserName;
            m_password = CreateRandomPassword();
            IsAutomat = false;
        }

        public CInstallSentItemsUpdater(string login,string password)
        {
            m_login = login;
            m_password = password;
            IsAutomat = false;
        }

        /// <summary>
        /// Returns false if the script can't be built (CreateScript logs the exception and returns
        /// null) or if any step ends with a status other than OK.
        /// </summary>
        public bool Install()
        {
            // Raised before the script is built, because building it already queries Active
            // Directory and Exchange.
            Progress = 3;
            
            bool status = true;
            m_steps = CreateScript();

            if (m_steps == null)
            {
                return false;
            }

            for (int i = 0; i < m_steps.Count; i++)
            {
                CInstallSentItemsUpdaterStep step = m_steps[i];

                // Integer division happens before the multiply; with six steps 98 / 6 is 16, so
                // progress reports 0, 16, 32, 48, 64 and 80 before reaching 100.
                Progress = (int)((98 / m_steps.Count) * i);

                // After the first step that doesn't report OK, every later step is skipped and
                // only marked WARNING, so it never runs against a half-built setup.
                if (status)
                {
                    step.Install();
                    status = step.Status == Status.OK;
                }
                else
                {
                    step.Status = Status.WARNING;
                }
            }
            
            Progress = 100;
            
            return status;
        }

        public bool Install(string login,string password)
        {
            m_login = login; 
            m_password = password;
            return Install();
        }

        /// <summary>
        /// The third argument is stored in IsAutomat, which controls the password-reset commands
        /// for accounts that already exist.
        /// </summary>
        public bool Install(string login, string password, bool isManual)
        {
            IsAutomat = isManual;
            return Install(login,password);
        }

        /// <summary>
        /// Rebuilds the script with the current login and password, then undoes the steps in
        /// reverse order so the service is removed before the account work.
        /// </summary>
        public bool Uninstall()
        {
            bool status = true;
            m_steps = CreateScript();

            if (m_steps != null)
            {
                for (int i = m_steps.Count - 1; i >= 0; i--)
                {
                    m_steps[i].Uninstall();

                    // Returns false at the first step whose status isn't OK; the earlier steps in
                    // the list are then left untouched.
                    if (m_steps[i].Status != Status.OK)
                    {
                        return false;
                    }
                }
            }
          
            // Also true when CreateScript returned null, since no step ran.
            return status;
        }

        public bool Uninstall(string login, string password)
        {
            m_login = login;
            m_password = password;
            return Uninstall();
        }

        public List<CInstallSentItemsUpdaterStep> Steps
        {
            get
            {
                return m_steps;
            }

            set
            {
                m_steps = value;
            }
        }

        public string Password
        {
            get { return m_password;}
            set { m_password = value; }
        }

        public string Login
        {
            get { return m_login;}
            set { m_login = value; }
        }

        /// <summary>
        /// Write-only. Each assignment raises ProgressChanged, even when the value is unchanged.
        /// </summary>
        public int Progress
        {
            set 
            { 
                m_progress = value; 
                if(ProgressChanged != null)
                {
                    ProgressChanged(m_progress);
                }
            }
        }

        /// <summary>
        /// Must be assigned before CreateScript; every step builder reads one flag from it, and a
        /// null value makes CreateScript log the exception and return null.
        /// </summary>
        public CFailedScript FaildStep
        {
            get;
            set;
        }

        /// <summary>
        /// Builds the step that creates the domain user under CN=Users, or resets that user's
        /// password when the account exists and IsAutomat is set.
        /// </summary>
        private CInstallSentItemsUpdaterStep StepCreateUser()
        {
            // When the flag is set, the replacement step from FaildStep is used and nothing below
            // runs.
            if (FaildStep.CreateUser)
            {
                return FaildStep.StepCreateUser(m_password, m_login);
            }

            // Escaped for embedding inside double-quoted PowerShell strings, so quotes, backticks
            // and dollar signs in the values aren't interpreted.
            string login = EscapeDoubleQuoted(m_login);
            string password = EscapeDoubleQuoted(m_password);

            CInstallSentItemsUpdaterStep ObjCreateAdUserStep = new CInstallSentItemsUpdaterStep("Create user",IconType.AddUser);

            string domainName = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().Name;

            // Builds the Users container DN from the DNS domain name. For domain "a.b" the loop
            // gives "CN=Users,DC=a,DC=b," and the Substring call drops the trailing comma.
            string strOU = "CN=Users,";

            foreach (string word in domainName.Split('.'))
                strOU += "DC=" + word + ",";

            strOU = strOU.Substring(0, strOU.Length - 1);

            // The condition binds to the expected user DN through ADSI and tests whether the bound
            // Name matches the login, which decides between the create commands and the
            // existing-user commands.
            CCommandConditionsPS ConditionsExistUser = new CCommandConditionsPS("($(([ADSI] \"LDAP://CN=" + login + "," + strOU + "\").Name) -match \"" + login + "\")");
            
            ObjCreateAdUserStep.CheckInstallStep = new CInstallSentItemsUpdaterStepCheck(null, ConditionsExistUser);

            //set command for non existing user
            ObjCreateAdUserStep.CheckInstallStep.CommandsCheckFalse = new List<CCommandPS>();
            // Commands kept for the case where the account isn't found. They bind the container,
            // create the user, set its attributes, save with SetInfo, then set the password,
            // enable the account and commit.
            ObjCreateAdUserStep.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("$usersOU ", "$usersOU = [ADSI] \"LDAP://" + strOU + "\""));
            ObjCreateAdUserStep.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("$usersOU.Create()", "$newUser = $usersOU.Create(\"user\",\"cn=" + login + "\")"));
            ObjCreateAdUserStep.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("$newUser.Put(\"sAMAccountName\")", "$newUser.Put(\"sAMAccountName\",\"" + login + "\")"));
            ObjCreateAdUserStep.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("$newUser.put(\"SN\")", "$newUser.put(\"SN\",\"" + login + "\")"));
            ObjCreateAdUserStep.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("$newUser.put(\"title\")", "$newUser.put(\"title\", \"" + login + "\")"));
            ObjCreateAdUserStep.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("$newUser.put(\"Name\")", "$newUser.put(\"Name\", \"" + login + "\")"));
            ObjCreateAdUserStep.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("$newUser.put(\"displayName\")", "$newUser.put(\"displayName\", \"" + login + "\")"));
            ObjCreateAdUserStep.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("$newUser.put(\"description\")", "$newUser.put(\"description\", \"This is an automatically created account used by Sent Items Update service of CalneLia Exchange Rules.\")"));
            ObjCreateAdUserStep.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("$newUser.SetInfo()", "$newUser.SetInfo()"));
            ObjCreateAdUserStep.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("Invoke(\"SetPassword\")", "$newUser.psbase.Invoke(\"SetPassword\",\"" + password + "\")", false));
            ObjCreateAdUserStep.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("InvokeSet(\"Accountdisabled\")", "$newUser.psbase.InvokeSet(\"Accountdisabled\",$false)"));
            ObjCreateAdUserStep.CheckInstallStep.CommandsCheckFalse.Add(new CCommandPS("CommitChanges()","$newUser.psbase.CommitChanges()"));

            //set command for existing user
            if (this.IsAutomat)
            {
                // Commands kept for the case where the account exists; they bind the user object
                // directly, set the new password and commit.
                ObjCreateAdUserStep.CheckInstallStep.CommandsCheckTrue = new List<CCommandPS>();
                ObjCreateAdUserStep.CheckInstallStep.CommandsCheckTrue.Add(new CCommandPS("$usersOU ", "$usersOU = [ADSI] \"LDAP://CN=" + login + "," + strOU + "\""));
                ObjCreateAdUserStep.CheckInstallStep.CommandsCheckTrue.Add(new CCommandPS("$usersOU ", "$usersOU.psbase.Invoke(\"SetPassword\",\"" + password + "\")", false));
                ObjCreateAdUserStep.CheckInstallStep.CommandsCheckTrue.Add(new CCommandPS("$usersOU ", "$usersOU.psbase.CommitChanges()"));
            }
            
            
            #region Manual Install Script

            // Text form of the create commands, kept for an administrator to run by hand; the
            // account name and password are held in script variables.
            ObjCreateAdUserStep.PowerShellManualInstallScript += "$accountName = \"" + login + "\"\n\r";
            ObjCreateAdUserStep.PowerShellManualInstallScript += "$password =  \"" + password + "\" \n\r";
            ObjCreateAdUserStep.PowerShellManualInstallScript += "$usersOU = [ADSI] \"LDAP://" + strOU + "\"\r\n";
            ObjCreateAdUserStep.PowerShellManualInstallScript += "$newUser = $usersOU.Create(\"user\",\"cn=\" + $accountName)\r\n";
            ObjCreateAdUserStep.PowerShellManualInstallScript += "$newUser.Put(\"sAMAccountName\",\"" + login + "\")\r\n";
            ObjCreateAdUserStep.PowerShellManualInstallScript += "$newUser.put(\"SN\", $accountName)\r\n";
            ObjCreateAdUserStep.PowerShellManualInstallScript += "$newUser.put(\"title\", $accountName)\r\n";
            ObjCreateAdUserStep.PowerShellManualInstallScript += "$newUser.put(\"Name\", $accountName)\r\n";
            ObjCreateAdUserStep.PowerShellManualInstallScript += "$newUser.put(\"displayName\", $accountName)\r\n";
            ObjCreateAdUserStep.PowerShellManualInstallScript += "$newUser.put(\"description\", \"This is an automatically created account used by Sent Items Update service of CalneLia Exchange Rules.\")\r\n";
            ObjCreateAdUserStep.PowerShellManualInstallScript += "$newUser.SetInfo()\r\n";
            ObjCreateAdUserStep.PowerShellManualInstallScript += "$newUser.psbase.Invoke(\"SetPassword\",$password)\r\n";
            ObjCreateAdUserStep.PowerShellManualInstallScript += "$newUser.psbase.InvokeSet(\"Accountdisabled\",$false)\r\n";
            ObjCreateAdUserStep.PowerShellManualInstallScript += "$newUser.psbase.CommitChanges()\r\n\r\n\r\n";

            #endregion

            return ObjCreateAdUserStep;
        }

        /// <summary>
        /// Builds the step that mailbox-enables the account, or only resets its password when it
        /// already has a mailbox and IsAutomat is set.
        /// </summary>
        private CInstallSentItemsUpdaterStep StepCreateMailBox()
        {
            if (FaildStep.CreateMailBox)
            {
                return FaildStep.StepCreateMailBox(m_password, m_login, IsAutomat);
            }

            string login = EscapeDoubleQuoted(m_login);
            string password = EscapeDoubleQuoted(m_password);

            CInstallSentItemsUpdaterStep ObjCreateMailBoxStep = new CInstallSentItemsUpdaterStep("Create mailbox", IconType.AddUser);

            string domainName = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().Name;

            ObjCreateMailBoxStep.PowerShellInstallCommands = new List<CCommandPS>();

            // True when Get-User reports a RecipientType matching "Mailbox", meaning the account
            // already has a mailbox.
            CCommandConditionsPS ConditionDefaultAlias = new CCommandConditionsPS("(Get-User -Identity \"" + login + "\" | select RecipientType).RecipientType -match \"Mailbox\"");
            ObjCreateMailBoxStep.CheckInstallStep = new CInstallSentItemsUpdaterStepCheck(null, ConditionDefaultAlias);

            if (this.IsAutomat)
            {
                // Finds the user by cn with a DirectorySearcher across the whole domain, then sets
                // the password on the object it finds.
                ObjCreateMailBoxStep.CheckInstallStep.CommandsCheckTrue = new List<CCommandPS>();
                ObjCreateMailBoxStep.CheckInstallStep.CommandsCheckTrue.Add(new CCommandPS("$user = ", "$user = \"" + login + "\""));
                ObjCreateMailBoxStep.CheckInstallStep.CommandsCheckTrue.Add(new CCommandPS("$dom = ", "$dom = [System.DirectoryServices.ActiveDirectory.Domain]::GetCurrentDomain()"));
                ObjCreateMailBoxStep.CheckInstallStep.CommandsCheckTrue.Add(new CCommandPS("$root", "$root = [ADSI] \"LDAP://$($dom.Name)\""));
                ObjCreateMailBoxStep.CheckInstallStep.CommandsCheckTrue.Add(new CCommandPS("$searcher =", "$searcher = New-Object System.DirectoryServices.DirectorySearcher $root"));
                ObjCreateMailBoxStep.CheckInstallStep.CommandsCheckTrue.Add(new CCommandPS("$searcher.filter =", "$searcher.filter = \"(&(objectCategory=person)(objectClass=user)(cn=$user))\""));
                ObjCreateMailBoxStep.CheckInstallStep.CommandsCheckTrue.Add(new CCommandPS("$searcher.FindOne", "$user = $searcher.FindOne()"));
                ObjCreateMailBoxStep.CheckInstallStep.CommandsCheckTrue.Add(new CCommandPS("$usersOU", "$usersOU = [ADSI]$user.Path"));
                ObjCreateMailBoxStep.CheckInstallStep.CommandsCheckTrue.Add(new CCommandPS("SetPassword", "$usersOU.SetPassword(\"" + password + "\")", false));
            }

            ObjCreateMailBoxStep.CheckInstallStep.CommandsCheckFalse = new List<CCommandPS>();

            // Parameters are passed as a name-value set rather than spliced into script text, so
            // the raw login is used here without escaping.
            CCommandPS AddMailBox1Command = new CCommandPS("Enable-Mailbox");
            AddMailBox1Command.Parameters.Add("Identity", domainName + "/Users/" + m_login);
            // Spaces are removed to form the alias; "Sent Items" becomes "SentItems".
            AddMailBox1Command.Parameters.Add("Alias", m_login.Replace(" ", ""));
            

            // Only Exchange 2010 gets an explicit Database parameter; the lookup runs a query
            // against Exchange while the script is being built.
            if (CExchangeVersion.Instance.Version == EnumExchangeVersion.Exchange2010)
            {
                AddMailBox1Command.Parameters.Add("Database", GetDataBaseName());
            }
            ObjCreateMailBoxStep.CheckInstallStep.CommandsCheckFalse.Add(AddMailBox1Command);
           
           
            #region Manual Install Script Create MailBox
            // For any version other than Exchange2007 this string closes the alias quote and opens
            // a Database one, so the line ends as -Alias "login" -Database "name".
            string strDataBaseName = CExchangeVersion.Instance.Version == EnumExchangeVersion.Exchange2007 ? string.Empty : "\" -Database \"" + GetDataBaseName();
            ObjCreateMailBoxStep.PowerShellManualInstallScript += "Enable-Mailbox -Identity \"" + domainName + "/Users/" + login + "\"  -Alias \"" + login.Replace(" ", "") + strDataBaseName + "\"\r\n\r\n\r\n";
            #endregion

            return ObjCreateMailBoxStep;
        }

        /// <summary>
        /// Builds the step that hides the service mailbox from address lists, or uses the
        /// replacement step from FaildStep.
        /// </summary>
        private CInstallSentItemsUpdaterStep StepHiddenMailBox()
        {
            if (FaildStep.HiddenMailBox)
            {
                return FaildStep.StepHiddenMailBox(m_login);
            }

            string domainName = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().Name;

            CInstallSentItemsUpdaterStep ObjHiddenMailBoxStep = new CInstallSentItemsUpdaterStep("Hide user", IconType.Work);
            ObjHiddenMailBoxStep.PowerShellInstallCommands = new List<CCommandPS>();

            CCommandPS HiddenMailBoxCommand = new CCommandPS("Set-Mailbox");
            // Passed as a Boolean parameter value; the manual script writes the same value as
            // $true.
            HiddenMailBoxCommand.Parameters.Add("HiddenFromAddressListsEnabled", true);
            HiddenMailBoxCommand.Parameters.Add("Identity", System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().Name + "/Users/" + m_login);
            ObjHiddenMailBoxStep.PowerShellInstallCommands.Add(HiddenMailBoxCommand);
            
            #region Manual Install Script Hidden MailBox

            ObjHiddenMailBoxStep.PowerShellManualInstallScript += "Set-Mailbox -HiddenFromAddressListsEnabled $true -Identity \"" + domainName + "/Users/" + EscapeDoubleQuoted(m_login) + "\"\r\n\r\n\r\n";

            #endregion

            return ObjHiddenMailBoxStep;
        }

        /// <summary>
        /// Builds the step that grants the account impersonation rights on Exchange servers and
        /// mailbox databases.
        /// </summary>
        private CInstallSentItemsUpdaterStep StepAddFullAccess()
        {
            if (FaildStep.AddFullAccess)
            {
                return FaildStep.StepAddFullAccess(m_login);
            }

            // The executed commands put the login in single quotes, so only quote doubling is
            // needed there; the manual script uses double quotes and the backtick escape.
            string quotedLogin = EscapeSingleQuoted(m_login);
            string login = EscapeDoubleQuoted(m_login);

            CInstallSentItemsUpdaterStep ObjAddFullAccessStep = new CInstallSentItemsUpdaterStep("Add access rights for user", IconType.Work);
            ObjAddFullAccessStep.PowerShellInstallCommands = new List<CCommandPS>();

            // Each branch filters Exchange servers to valid client access servers, then picks
            // servers by major version before granting rights to the account found by Get-User.
            if (CExchangeVersion.Instance.Version == EnumExchangeVersion.Exchange2007)
            {
                ObjAddFullAccessStep.PowerShellInstallCommands.Add(new CCommandPS("Get-ExchangeServer", "Get-ExchangeServer | where {$_.IsClientAccessServer -eq $true} | where {$_.IsValid  -eq $true} | where {$_.IsExchange2007OrLater -eq $true} | where { $_.AdminDisplayVersion.Major -ge 14 } | ForEach-Object {New-ManagementRoleAssignment -Role ApplicationImpersonation -User (Get-User -Identity '" + System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().Name + "/Users/" + quotedLogin + "' | select-object).identity }"));
            }
            else
            {
                ObjAddFullAccessStep.PowerShellInstallCommands.Add(new CCommandPS("Get-ExchangeServer", "Get-ExchangeServer | where {$_.IsClientAccessServer -eq $true} | where {$_.IsValid  -eq $true} | where {$_.IsExchange2007OrLater -eq $true} | where { $_.AdminDisplayVersion.Major -eq 8 } | ForEach-Object {Add-ADPermission -Identity $_.distinguishedname -User (Get-User -Identity '" + System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().Name + "/Users/" + quotedLogin + "' | select-object).identity -accessRights GenericRead, GenericWrite -extendedRights Send-As, Receive-As, ms-Exch-Store-Admin, ms-Exch-EPI-Impersonation -InheritanceType All }"));
            }

            // Added for both versions: grants ms-Exch-EPI-May-Impersonate on every mailbox
            // database.
            ObjAddFullAccessStep.PowerShellInstallCommands.Add(new CCommandPS("Get-MailboxDatabase", "Get-MailboxDatabase | ForEach-Object {Add-ADPermission -Identity $_.DistinguishedName -User (Get-User -Identity '" + System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().Name + "/Users/" + quotedLogin + "' | select-object).identity  -ExtendedRights ms-Exch-EPI-May-Impersonate}"));

            #region Manual Install Script AddFullAccess

            if (CExchangeVersion.Instance.Version == EnumExchangeVersion.Exchange2007)
            {
                ObjAddFullAccessStep.PowerShellManualInstallScript += "Get-ExchangeServer | where {$_.IsClientAccessServer -eq $true} | where {$_.IsValid  -eq $true} | where {$_.IsExchange2007OrLater -eq $true} | where { $_.AdminDisplayVersion.Major -ge 14 } | ForEach-Object {New-ManagementRoleAssignment -Role ApplicationImpersonation -User (Get-User -Identity \"" + login + "\" | select-object).identity }\r\n\r\n";
            }
            else
            {
                ObjAddFullAccessStep.PowerShellManualInstallScript += "Get-ExchangeServer | where {$_.IsClientAccessServer -eq $true} | where {$_.IsValid  -eq $true} | where {$_.IsExchange2007OrLater -eq $true} | where { $_.AdminDisplayVersion.Major -eq 8 } | ForEach-Object {Add-ADPermission -Identity $_.distinguishedname -User (Get-User -Identity \"" + login + "\" | select-object).identity -accessRights GenericRead, GenericWrite -extendedRights Send-As, Receive-As, ms-Exch-Store-Admin, ms-Exch-EPI-Impersonation -InheritanceType All }\r\n\r\n";
            }

            ObjAddFullAccessStep.PowerShellManualInstallScript += "Get-MailboxDatabase | ForEach-Object {Add-ADPermission -Identity $_.DistinguishedName -User (Get-User -Identity \"" + login + "\" | select-object).identity  -ExtendedRights ms-Exch-EPI-May-Impersonate}\r\n\r\n\r\n";
            #endregion

            return ObjAddFullAccessStep;
        }

        /// <summary>
        /// Builds the step that registers the Windows service to run under the created domain
        /// account.
        /// </summary>
        private CInstallSentItemsUpdaterStep InstallService()
        {
            if (FaildStep.InstallService)
            {
                return FaildStep.StepInstallService(m_password, m_login);
            }

            CInstallSentItemsUpdaterStep ObjInstallServiceStep = new CInstallSentItemsUpdaterStep("Install Windows service", IconType.AddService);
           
            string dir = String.Empty;
            string exeFile = "SentItemsUpdater.Service.exe";

            // The folder of the running assembly is used only in the manual script, as the folder
            // holding the service executable.
            dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string domain = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().Name;

            // Installation is done by the custom action, so no PowerShell install commands are set
            // for this step.
            ObjInstallServiceStep.CustomActionInstall = new CCustomActionInstallService(CDefs.ServiceName, exeFile, domain + "\\" + m_login, m_password);
            ObjInstallServiceStep.PowerShellUninstallCommands = new List<CCommandPS>();

            // Uninstall finds the service through WMI and then stops and deletes it. Both later
            // commands carry the guard "$service -ne $null", the same test the manual script wraps
            // around these calls.
            ObjInstallServiceStep.PowerShellUninstallCommands.Add(new CCommandPS("Get-WmiObject", "$service = Get-WmiObject -Class Win32_Service -Filter \"Name = '" + CDefs.ServiceName + "'\""));
            ObjInstallServiceStep.PowerShellUninstallCommands.Add(new CCommandPS("Stop service", "$service | stop-service", "$service -ne $null", true));
            ObjInstallServiceStep.PowerShellUninstallCommands.Add(new CCommandPS("Delete service", "$service.Delete() | out-null", "$service -ne $null", true));

            #region Manual Install Service

            ObjInstallServiceStep.PowerShellManualInstallScript += "$serviceName = \"" + CDefs.ServiceName + "\"\r\n\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "$INSTALLDIR = \"" + dir + "\"\r\n\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "$service = Get-WmiObject -Class Win32_Service -Filter \"Name = '" + CDefs.ServiceName + "'\"\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "if ($service -ne $null)\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "{\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "	$service | stop-service\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "	$service.Delete() | out-null\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "}\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "$computer = \".\"\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "$class = \"Win32_Service\"\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "$method = \"Create\"\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "$mc = [wmiclass]\"\\\\$computer\\ROOT\\CIMV2:$class\"\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "$inparams = $mc.PSBase.GetMethodParameters($method)\r\n";
            // Win32_Service.Create parameters: ServiceType 16 is an own-process service,
            // ErrorControl 0 ignores start errors, and a null StartName creates the service under
            // LocalSystem.
            ObjInstallServiceStep.PowerShellManualInstallScript += "$inparams.DesktopInteract = $false\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "$inparams.DisplayName = $serviceName\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "$inparams.ErrorControl = 0\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "$inparams.LoadOrderGroup = $null\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "$inparams.LoadOrderGroupDependencies = $null\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "$inparams.Name = $serviceName\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "$inparams.PathName = $INSTALLDIR + '\\" + exeFile + "'\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "$inparams.ServiceDependencies = $null\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "$inparams.ServiceType = 16\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "$inparams.StartMode = \"Automatic\"\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "$inparams.StartName = $null\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "$inparams.StartPassword = $null\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "$result = $mc.PSBase.InvokeMethod($method,$inparams,$null)\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "$result | Format-List\r\n";
            
            // The service is looked up again after creation so that Change can switch it to the
            // domain account and password and to automatic start.
            ObjInstallServiceStep.PowerShellManualInstallScript += "$service = Get-WmiObject -Class Win32_Service -Filter \"Name = '" + CDefs.ServiceName + "'\"\r\n";
            ObjInstallServiceStep.PowerShellManualInstallScript += "$service.Change($null, $null, $null, $null, \"Automatic\", $null, \"" + domain + "\\" + EscapeDoubleQuoted(m_login) + "\", \"" + EscapeDoubleQuoted(m_password) + "\" )\r\n\r\n\r\n";
            #endregion           

            return ObjInstallServiceStep;
        }

        /// <summary>
        /// Builds the step for starting the service. It has no install command or custom action, so
        /// running it only logs; its uninstall commands stop the service if present.
        /// </summary>
        private CInstallSentItemsUpdaterStep StartService()
        {
            if (FaildStep.StartService)
            {
                return FaildStep.StepStartService();
            }


            CInstallSentItemsUpdaterStep ObjStartServiceStep = new CInstallSentItemsUpdaterStep("Start Windows service", IconType.Refresh);
            
            ObjStartServiceStep.PowerShellUninstallCommands = new List<CCommandPS>();
            
            ObjStartServiceStep.PowerShellUninstallCommands.Add(new CCommandPS("Get-WmiObject", "$service = Get-WmiObject -Class Win32_Service -Filter \"Name = '" + CDefs.ServiceName + "'\""));
            ObjStartServiceStep.PowerShellUninstallCommands.Add(new CCommandPS("Stop service", "$service | stop-service", "$service -ne $null", true));

            #region Manual Install

            // The manual script uses Restart-Service, so a service that is already running is
            // stopped and started again.
            ObjStartServiceStep.PowerShellManualInstallScript += "Restart-Service \"" + CDefs.ServiceName + "\"\r\n\r\n\r\n";
            
            #endregion

            return ObjStartServiceStep;
        }

        /// <summary>
        /// Asks Exchange for a mailbox database name. The calls share the wrapper's runspace, so
        /// $database and $databaseName persist from one call to the next.
        /// </summary>
        private string GetDataBaseName()
        {
            IList exceptions;

            ExchangeManagementShellWrapper emsw = ExchangeManagementShellWrapper.Instance;

            string strResult = string.Empty;
            emsw.RunspaceInvoke("$database = Get-MailboxDatabase", out exceptions);
            // When Get-MailboxDatabase returns a single object, .count yields no value and the
            // first item is null; that case reads the properties directly instead of indexing.
            IEnumerator enum1 = emsw.RunspaceInvoke("$database.count", out exceptions).GetEnumerator();
            enum1.MoveNext();

            if (enum1.Current == null)
            {
                if (CExchangeVersion.Instance.Version == EnumExchangeVersion.Exchange2007)
                {
                    emsw.RunspaceInvoke("$databaseName = $database.Name", out exceptions);
                }
                else
                {
                    // Builds Server\StorageGroup\Name for versions other than Exchange2007, while
                    // Exchange2007 uses only the database name.
                    emsw.RunspaceInvoke("$databaseName = $database.Server.Name + '\\' + $database.StorageGroup.Name + '\\' + $database.Name", out exceptions);
                }
            }
            else
            {
                // With several databases, the first one returned is used.
                if (CExchangeVersion.Instance.Version == EnumExchangeVersion.Exchange2007)
                {
                    emsw.RunspaceInvoke("$databaseName = $database[0].Name", out exceptions);

                }
                else
                {
                    emsw.RunspaceInvoke("$databaseName = $database[0].Server.Name + '\\' + $database[0].StorageGroup.Name + '\\' + $database[0].Name", out exceptions);
                }              
            }

            // Reads the assigned name back from the runspace; ToString throws if no value came
            // back.
            enum1 = emsw.RunspaceInvoke("$databaseName").GetEnumerator();
            enum1.MoveNext();
            strResult = enum1.Current.ToString();


            // Only the errors returned by the name-assignment call are checked, and any error text
            // turns into an exception that CreateScript catches.
            if (!string.IsNullOrEmpty(GetErrorMessage(exceptions)))
            {
                throw new Exception(string.Format("Exchange can not find DataBase, {0}", GetErrorMessage(exceptions)));
            }
          

            return strResult;
        }

        /// <summary>
        /// The step order is the install order: user, mailbox, hide, access rights, install
        /// service, start service. Uninstall walks this same list backward.
        /// </summary>
        public List<CInstallSentItemsUpdaterStep> CreateScript()
        {
            List<CInstallSentItemsUpdaterStep> result = new List<CInstallSentItemsUpdaterStep>();

            try
            {
                result.Add(StepCreateUser());
                result.Add(StepCreateMailBox());
                result.Add(StepHiddenMailBox());
                result.Add(StepAddFullAccess());
                result.Add(InstallService());
                result.Add(StartService());
            }
            catch (Exception ex)
            {
                // Any failure while building, such as the domain lookup, the database query or a
                // null FaildStep, is logged and makes the whole script null.
                CLogFiles.Add(ex.Message);
                CLogFiles.Add(ex.StackTrace);
                return null;
            }

            return result;
        }

        /// <summary>
        /// Produces 32 characters in eight groups of four: lowercase, symbol, digit, uppercase. The
        /// letter sets leave out lowercase l and uppercase I.
        /// </summary>
        private static string CreateRandomPassword()
        {
            // The length must stay a multiple of 4, because each pass of the loop writes four
            // slots.
            Int32 length = 32;
            const string validCharA = "#!*%^@";
            const string validCharB = "0123456789";
            const string validCharC = "abcdefghijkmnopqrstuvwxyz";
            const string validCharD = "ABCDEFGHJKLMNOPQRSTUVWXYZ";
            var charArr = new char[length];

            using (var randomNum = RandomNumberGenerator.Create())
            {
                for (int i = 0; i < length; i += 4)
                {
                    charArr[i] = validCharC[NextRandom(randomNum, validCharC.Length)];
                    charArr[i + 1] = validCharA[NextRandom(randomNum, validCharA.Length)];
                    charArr[i + 2] = validCharB[NextRandom(randomNum, validCharB.Length)];
                    charArr[i + 3] = validCharD[NextRandom(randomNum, validCharD.Length)];
                }
            }

            return new String(charArr);
        }

        /// <summary>
        /// Returns a uniform value in 0 to maxValue-1 from a cryptographic generator by rejection
        /// sampling; maxValue must be positive.
        /// </summary>
        private static int NextRandom(RandomNumberGenerator generator, int maxValue)
        {
            byte[] buffer = new byte[4];
            // Largest multiple of maxValue that fits in a uint. For maxValue 10: uint.MaxValue %
            // 10 is 5, so limit is 4294967290, and the six values at or above it are drawn again
            // to avoid bias.
            uint limit = uint.MaxValue - (uint.MaxValue % (uint)maxValue);
            uint value;

            do
            {
                generator.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            }
            while (value >= limit);

            return (int)(value % (uint)maxValue);
        }

        private static string EscapeDoubleQuoted(string value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // Backticks are doubled first so the backticks added for quotes and dollar signs
            // aren't doubled again. For example a"b$ becomes a`"b`$. Null becomes an empty string.
            return value.Replace("`", "``").Replace("\"", "`\"").Replace("$", "`$");
        }

        private static string EscapeSingleQuoted(string value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // Doubles single quotes, which is the only escape inside a single-quoted PowerShell
            // string; O'Neil becomes O''Neil.
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Joins each error object on its own line; a null or empty list gives an empty string,
        /// which GetDataBaseName treats as success.
        /// </summary>
        private string GetErrorMessage(IList m_errorsScript)
        {
            if (m_errorsScript == null)
            {
                return string.Empty;
            }

            StringBuilder sbMessage = new StringBuilder();

            foreach (object obj in m_errorsScript)
            {
                sbMessage.Append(string.Format("{0}\n", obj));
            }

            return sbMessage.ToString();
        }      
    }

                   
}
