// Stand-in for the Exchange organization and its Active Directory users as the Exchange
// Management Shell sees them (part of the PowerShell stand-in, see ExchangeShell.cs). The
// organization is a text file, one record a line: kind, name, then key=value fields. The setting
// EXCHANGE_ORGANIZATION names the working copy; by default exchange-organization.txt in the temp
// folder, first copied from ExchangeOrganization.txt beside this assembly. Every change is saved.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management.Automation
{
    internal class Organization
    {
        private class Record
        {
            public string Kind, Name;
            public Dictionary<string, string> Fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public string this[string key]
            {
                get { string v; return Fields.TryGetValue(key, out v) ? v : null; }
                set { Fields[key] = value; }
            }
        }

        private List<Record> m_records = new List<Record>();
        private string m_path;

        public string Domain { get { return m_records.Where(r => r.Kind == "domain").Select(r => r.Name).FirstOrDefault() ?? "example.com"; } }
        private string DomainDN { get { return string.Join(",", Domain.Split('.').Select(p => "DC=" + p)); } }
        private string UsersDN { get { return "CN=Users," + DomainDN; } }
        private string DomainController { get { return Servers.Select(s => s.Name).FirstOrDefault() + "." + Domain; } }
        private IEnumerable<Record> Users { get { return m_records.Where(r => r.Kind == "user"); } }
        private IEnumerable<Record> Servers { get { return m_records.Where(r => r.Kind == "server"); } }
        private IEnumerable<Record> Databases { get { return m_records.Where(r => r.Kind == "database"); } }

        public static Organization Load()
        {
            Organization org = new Organization();
            org.m_path = Environment.GetEnvironmentVariable("EXCHANGE_ORGANIZATION") ?? Path.Combine(Path.GetTempPath(), "exchange-organization.txt");
            if (!File.Exists(org.m_path))
                File.Copy(Path.Combine(Path.GetDirectoryName(typeof(Organization).Assembly.Location), "ExchangeOrganization.txt"), org.m_path);
            foreach (string line in File.ReadAllLines(org.m_path))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                    continue;
                string[] f = line.Split('\t');
                Record r = new Record { Kind = f[0], Name = f.Length > 1 ? f[1] : "" };
                foreach (string field in f.Skip(2))
                {
                    int eq = field.IndexOf('=');
                    if (eq > 0) r[field.Substring(0, eq)] = field.Substring(eq + 1);
                }
                org.m_records.Add(r);
            }
            return org;
        }

        private void Save()
        {
            File.WriteAllLines(m_path, m_records.Select(r => string.Join("\t",
                new[] { r.Kind, r.Name }.Concat(r.Fields.Select(kv => kv.Key + "=" + kv.Value)))));
        }

        // ---- Active Directory through [ADSI] -------------------------------------------------

        private string UserDN(Record u) { return "CN=" + u.Name + "," + UsersDN; }

        private Record FindUser(string identity)
        {
            if (identity == null) return null;
            string id = identity.Trim();
            return Users.FirstOrDefault(u =>
                string.Equals(id, Domain + "/Users/" + u.Name, StringComparison.OrdinalIgnoreCase)
                || (!id.Contains("/") && (string.Equals(id, u.Name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(id, u["sAMAccountName"], StringComparison.OrdinalIgnoreCase)
                    || string.Equals(id, u["Alias"], StringComparison.OrdinalIgnoreCase)
                    || SameDN(id, UserDN(u)))));
        }

        private static bool SameDN(string a, string b)
        {
            return string.Equals(Regex.Replace(a, @"\s*,\s*", ","), Regex.Replace(b, @"\s*,\s*", ","), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The directory entry an [ADSI] "LDAP://..." cast binds to.</summary>
        public ShellObject Entry(string path)
        {
            string dn = Regex.Replace(path, "^LDAP://", "", RegexOptions.IgnoreCase);
            if (string.Equals(dn, Domain, StringComparison.OrdinalIgnoreCase))
                dn = DomainDN;
            ShellObject entry = new ShellObject("System.DirectoryServices.DirectoryEntry");
            entry.Set("Path", "LDAP://" + dn).Set("distinguishedName", dn);
            entry.Text = () => "System.DirectoryServices.DirectoryEntry";
            // Only the Users container and the domain root bind as containers here. Any other path
            // becomes a user entry, even one that names a group or no object at all, whereas ADSI
            // binds to whatever object the path names.
            if (SameDN(dn, UsersDN) || SameDN(dn, DomainDN))
            {
                entry.Set("Name", SameDN(dn, UsersDN) ? "Users" : Domain.Split('.')[0]);
                // Create accepts only the user class here, whereas ADSI's Create also makes
                // objects of other classes, such as group.
                entry.Methods["Create"] = a =>
                {
                    Match m = Regex.Match(ExchangeShell.AsString(a[1]), "^cn=(.+)$", RegexOptions.IgnoreCase);
                    if (!ExchangeShell.AsString(a[0]).Equals("user", StringComparison.OrdinalIgnoreCase) || !m.Success)
                        throw new RuntimeException("Exception calling \"Create\": \"An invalid dn syntax has been specified.\"");
                    return UserEntry(m.Groups[1].Value, "CN=" + m.Groups[1].Value + "," + dn, true);
                };
                return entry;
            }
            Record user = Users.FirstOrDefault(u => SameDN(dn, UserDN(u)));
            Match cn = Regex.Match(dn, "^CN=([^,]+)", RegexOptions.IgnoreCase);
            return UserEntry(user != null ? user.Name : (cn.Success ? cn.Groups[1].Value : dn), dn, false);
        }

        /// <summary>A user's entry; isNew marks one made by Create and not yet written.</summary>
        private ShellObject UserEntry(string cn, string dn, bool isNew)
        {
            ShellObject entry = new ShellObject("System.DirectoryServices.DirectoryEntry");
            Dictionary<string, string> pending = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            bool exists = !isNew && Users.Any(u => SameDN(dn, UserDN(u)));
            entry.Set("Path", "LDAP://" + dn).Set("distinguishedName", dn).Set("Name", exists ? cn : null);
            entry.Text = () => "System.DirectoryServices.DirectoryEntry";
            Func<Record> bound = () =>
            {
                Organization org = Load();
                Record u = org.Users.FirstOrDefault(x => SameDN(dn, org.UserDN(x)));
                if (u == null)
                    throw new RuntimeException("Exception calling \"CommitChanges\": \"There is no such object on the server.\"");
                return u;
            };
            Func<object[], object> commit = a =>
            {
                Organization org = Load();
                Record u = org.Users.FirstOrDefault(x => SameDN(dn, org.UserDN(x)));
                if (isNew)
                {
                    if (u != null)
                        throw new RuntimeException("Exception calling \"SetInfo\": \"The object already exists.\"");
                    if (!SameDN(dn, "CN=" + cn + "," + org.UsersDN))
                        throw new RuntimeException("Exception calling \"SetInfo\": \"There is no such object on the server.\"");
                    u = new Record { Kind = "user", Name = cn };
                    u["AccountDisabled"] = "True";
                    org.m_records.Add(u);
                    isNew = false;
                    entry.Set("Name", cn);
                }
                else if (u == null)
                    throw new RuntimeException("Exception calling \"CommitChanges\": \"There is no such object on the server.\"");
                foreach (KeyValuePair<string, string> kv in pending)
                    u[kv.Key] = kv.Value;
                pending.Clear();
                org.Save();
                return null;
            };
            Func<object[], object> setPassword = a =>
            {
                if (isNew) bound();
                Organization org = Load();
                // The password argument is ignored and only PasswordSet is recorded, so no domain
                // password policy is checked as Active Directory would check it.
                Record u = org.Users.First(x => SameDN(dn, org.UserDN(x)));
                u["PasswordSet"] = "True";
                org.Save();
                return null;
            };
            // Values are kept as strings until SetInfo or CommitChanges, and attribute names get
            // no schema check, whereas Active Directory rejects an unknown attribute when the
            // change is committed.
            entry.Methods["Put"] = a => { pending[ExchangeShell.AsString(a[0])] = ExchangeShell.AsString(a[1]); return null; };
            entry.Methods["InvokeSet"] = a => { pending[ExchangeShell.AsString(a[0])] = ExchangeShell.AsString(a[1]); return null; };
            entry.Methods["SetInfo"] = commit;
            entry.Methods["CommitChanges"] = commit;
            entry.Methods["SetPassword"] = setPassword;
            entry.Methods["Invoke"] = a =>
            {
                if (!ExchangeShell.AsString(a[0]).Equals("SetPassword", StringComparison.OrdinalIgnoreCase))
                    throw new RuntimeException(string.Format("Exception calling \"Invoke\": \"Unknown name. {0}\"", a[0]));
                return setPassword(a.Skip(1).ToArray());
            };
            return entry;
        }

        /// <summary>DirectorySearcher.FindOne for a (&amp;(objectCategory=person)(objectClass=user)(cn=x)) filter.</summary>
        public object FindOne(string filter)
        {
            // Only the cn clause of the filter is read and the category and class clauses are
            // ignored, so a filter that names another class still finds a user with that cn.
            Match m = Regex.Match(filter, @"\(cn=([^)]*)\)", RegexOptions.IgnoreCase);
            Record u = m.Success ? Users.FirstOrDefault(x => x.Name.Equals(m.Groups[1].Value, StringComparison.OrdinalIgnoreCase)) : null;
            return u == null ? null : new ShellObject("System.DirectoryServices.SearchResult").Set("Path", "LDAP://" + UserDN(u));
        }

        // ---- Exchange cmdlets ---------------------------------------------------------------

        private ShellObject UserObject(Record u)
        {
            ShellObject so = new ShellObject("Microsoft.Exchange.Data.Directory.Management.User");
            so.Set("Name", u.Name).Set("Identity", Domain + "/Users/" + u.Name).Set("SamAccountName", u["sAMAccountName"])
                .Set("DistinguishedName", UserDN(u)).Set("RecipientType", u["Mailbox"] == "True" ? "UserMailbox" : "User");
            so.Text = () => u.Name;
            return so;
        }

        private ShellObject ServerObject(Record s)
        {
            ShellObject so = new ShellObject("Microsoft.Exchange.Data.Directory.Management.ExchangeServer");
            int major = int.Parse(s["Major"] ?? "8");
            so.Set("Name", s.Name).Set("IsClientAccessServer", s["ClientAccess"] == "True").Set("IsValid", true)
                .Set("IsExchange2007OrLater", major >= 8).Set("AdminDisplayVersion", new ShellObject("ServerVersion").Set("Major", major))
                .Set("DistinguishedName", "CN=" + s.Name + ",CN=Servers,CN=Configuration," + DomainDN);
            so.Text = () => s.Name;
            return so;
        }

        private ShellObject DatabaseObject(Record d)
        {
            ShellObject so = new ShellObject("Microsoft.Exchange.Data.Directory.SystemConfiguration.MailboxDatabase");
            so.Set("Name", d.Name).Set("Server", new ShellObject("ServerId").Set("Name", d["Server"]))
                .Set("StorageGroup", d["StorageGroup"] == null ? null : new ShellObject("StorageGroupId").Set("Name", d["StorageGroup"]))
                .Set("DistinguishedName", "CN=" + d.Name + ",CN=Databases,CN=Configuration," + DomainDN);
            so.Text = () => d.Name;
            return so;
        }

        private Record FindDatabase(string id)
        {
            return Databases.FirstOrDefault(d => id.Equals(d.Name, StringComparison.OrdinalIgnoreCase)
                || id.Equals(d["Server"] + "\\" + d.Name, StringComparison.OrdinalIgnoreCase)
                || id.Equals(d["Server"] + "\\" + d["StorageGroup"] + "\\" + d.Name, StringComparison.OrdinalIgnoreCase));
        }

        private string NotFound(object identity)
        {
            return string.Format("The operation couldn't be performed because object '{0}' couldn't be found on '{1}'.", ExchangeShell.AsString(identity), DomainController);
        }

        private static string Text(Dictionary<string, object> named, string name)
        {
            object value;
            if (!named.TryGetValue(name, out value) || value == null) return null;
            return value is object[] ? string.Join(", ", ((object[])value).Select(ExchangeShell.AsString)) : ExchangeShell.AsString(value);
        }

        public List<object> Run(string cmdlet, Dictionary<string, object> named, List<object> input, List<object> errors)
        {
            List<object> output = new List<object>();
            string identity = Text(named, "Identity");
            switch (cmdlet.ToLowerInvariant())
            {
                case "get-user":
                    {
                        Record u = FindUser(identity);
                        if (identity != null && u == null) errors.Add(NotFound(identity));
                        output.AddRange((identity == null ? Users : new[] { u }.Where(x => x != null)).Select(UserObject));
                        break;
                    }
                case "get-exchangeserver":
                    output.AddRange(Servers.Where(s => identity == null || s.Name.Equals(identity, StringComparison.OrdinalIgnoreCase)).Select(ServerObject));
                    break;
                case "get-mailboxdatabase":
                    // Identity is ignored here and every database is returned, whereas Exchange
                    // returns only the database named.
                    output.AddRange(Databases.Select(DatabaseObject));
                    break;
                case "enable-mailbox":
                    {
                        Record u = FindUser(identity);
                        string database = Text(named, "Database");
                        Record db = database != null ? FindDatabase(database) : Databases.FirstOrDefault();
                        if (u == null) errors.Add(NotFound(identity));
                        else if (u["Mailbox"] == "True") errors.Add(string.Format("The user '{0}' is already mailbox-enabled.", identity));
                        else if (db == null) errors.Add(string.Format("Couldn't find database \"{0}\". Make sure you have typed it correctly.", database));
                        else
                        {
                            u["Mailbox"] = "True";
                            u["Alias"] = Text(named, "Alias") ?? u.Name.Replace(" ", "");
                            u["Database"] = db.Name;
                            Save();
                            output.Add(UserObject(u));
                        }
                        break;
                    }
                case "set-mailbox":
                    {
                        Record u = FindUser(identity);
                        if (u == null || u["Mailbox"] != "True") { errors.Add(NotFound(identity)); break; }
                        // Every parameter except Identity is stored as a field with no check of
                        // its name, whereas PowerShell rejects a parameter that Set-Mailbox does
                        // not define.
                        foreach (KeyValuePair<string, object> kv in named.Where(kv => !kv.Key.Equals("Identity", StringComparison.OrdinalIgnoreCase)))
                            u[kv.Key] = ExchangeShell.AsString(kv.Value);
                        Save();
                        break;
                    }
                case "add-adpermission":
                case "new-managementroleassignment":
                    {
                        string user = Text(named, "User");
                        Record u = FindUser(user);
                        if (user == null) { errors.Add("Cannot validate argument on parameter 'User'. The argument is null or empty."); break; }
                        if (u == null) { errors.Add(NotFound(user)); break; }
                        // The grant is only recorded and Identity is never looked up, whereas
                        // Exchange reports an object it cannot find.
                        Record grant = new Record { Kind = cmdlet.ToLowerInvariant() == "add-adpermission" ? "permission" : "roleassignment", Name = identity ?? Text(named, "Role") };
                        grant["User"] = u.Name;
                        foreach (string key in new[] { "Role", "AccessRights", "ExtendedRights", "InheritanceType" })
                            if (Text(named, key) != null) grant[key] = Text(named, key);
                        m_records.Add(grant);
                        Save();
                        output.Add(new ShellObject("ADAcePresentationObject").Set("Identity", grant.Name).Set("User", u.Name));
                        break;
                    }
            }
            return output;
        }
    }
}
