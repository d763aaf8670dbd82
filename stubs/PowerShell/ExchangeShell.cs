// Stand-in for PowerShell with the Exchange Management Shell snap-ins loaded: a small interpreter
// for the part of the language the installer's scripts use (variables, strings with $var and
// $(...) inside, member and method access, casts to [ADSI], pipelines, script blocks, -eq -ne
// -match -ge -gt -lt -le -and -or, +) and the cmdlets they call. It acts on a small Exchange
// organization kept in a text file (see Organization.cs) and on the services of the service
// control manager stand-in. Every script and command it is given is written to its transcript
// (the setting EXCHANGE_SHELL_TRANSCRIPT names the file; by default ExchangeManagementShell.log
// in the temp folder) and kept in Transcript.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Management.Automation.Runspaces;
using System.Text;
using System.Text.RegularExpressions;
using ServiceControlManager;

namespace System.Management.Automation
{
    /// <summary>An object of the shell: named properties and methods.</summary>
    public class ShellObject
    {
        public ShellObject(string typeName) { TypeName = typeName; }
        public string TypeName;
        public Dictionary<string, object> Props = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, Func<object[], object>> Methods = new Dictionary<string, Func<object[], object>>(StringComparer.OrdinalIgnoreCase);
        public Func<string> Text;
        public ShellObject Set(string name, object value) { Props[name] = value; return this; }
        public override string ToString() { return Text != null ? Text() : TypeName; }
    }

    public class ExchangeShell
    {
        public static readonly List<string> Transcript = new List<string>();

        static readonly string[] ExchangeSnapIns = { "Microsoft.Exchange.Management.PowerShell.Admin", "Microsoft.Exchange.Management.PowerShell.E2010" };
        static readonly string[] ExchangeCmdlets = { "Get-User", "Enable-Mailbox", "Set-Mailbox", "Get-MailboxDatabase", "Get-ExchangeServer", "Add-ADPermission", "New-ManagementRoleAssignment" };

        private class ScriptBlock { public List<Token> Tokens; public override string ToString() { return "{" + string.Join(" ", Tokens.Select(t => t.Text)) + "}"; } }

        private Dictionary<string, object> m_vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private List<string> m_snapIns;
        private List<object> m_errors;

        internal ExchangeShell(List<string> snapIns) { m_snapIns = snapIns; }

        internal static bool IsKnownSnapIn(string name)
        {
            return ExchangeSnapIns.Contains(name, StringComparer.OrdinalIgnoreCase);
        }

        private static void Record(string text)
        {
            Transcript.Add(text);
            string path = Environment.GetEnvironmentVariable("EXCHANGE_SHELL_TRANSCRIPT") ?? Path.Combine(Path.GetTempPath(), "ExchangeManagementShell.log");
            File.AppendAllText(path, text + Environment.NewLine);
        }

        // ---- entry points -------------------------------------------------------------------

        internal Collection<PSObject> RunScript(string script, List<object> errors)
        {
            Record(script);
            m_errors = errors;
            List<Token> tokens = Tokenize(script);
            return Wrap(RunStatements(tokens));
        }

        internal Collection<PSObject> RunCommands(CommandCollection commands, List<object> errors)
        {
            m_errors = errors;
            List<object> input = null;
            foreach (Command command in commands)
            {
                Record(command.CommandText + string.Concat(command.Parameters.Select(p => " -" + p.Name + " '" + AsString(p.Value) + "'")));
                Func<Call, List<object>> cmdlet = FindCmdlet(command.CommandText);
                if (cmdlet == null)
                    throw new CommandNotFoundException(NotRecognized(command.CommandText));
                Call call = new Call { Name = command.CommandText, Input = input };
                foreach (CommandParameter p in command.Parameters)
                    call.Named[p.Name] = p.Value;
                try { input = cmdlet(call); }
                catch (RuntimeException ex) { m_errors.Add(ex.Message); input = new List<object>(); }
            }
            return Wrap(input);
        }

        private static Collection<PSObject> Wrap(List<object> output)
        {
            Collection<PSObject> result = new Collection<PSObject>();
            foreach (object o in output ?? new List<object>())
                result.Add(o == null ? null : new PSObject(o));
            return result;
        }

        public static string AsString(object o)
        {
            if (o == null) return string.Empty;
            if (o is bool) return (bool)o ? "True" : "False";
            if (o is object[]) return string.Join(" ", ((object[])o).Select(AsString));
            return o.ToString();
        }

        // ---- tokens -------------------------------------------------------------------------

        private enum T { Var, Str, Num, Word, Param, Op, Type, LParen, RParen, LBrace, RBrace, LBracket, RBracket, Comma, Pipe, Assign, Plus, Dot, Static, SubExpr, Sep, End }

        private class Token
        {
            public T Kind; public string Text; public bool Space; public List<object> Parts;
        }

        private static readonly string[] Operators = { "eq", "ne", "match", "ge", "gt", "lt", "le", "and", "or" };

        private static List<Token> Tokenize(string s)
        {
            List<Token> list = new List<Token>();
            int i = 0;
            while (i < s.Length)
            {
                bool space = false;
                while (i < s.Length && (s[i] == ' ' || s[i] == '\t'))
                {
                    i++; space = true;
                }
                if (i >= s.Length) break;
                char c = s[i];
                Token t = new Token { Space = space || list.Count == 0 };
                if (c == '\r' || c == '\n' || c == ';') { t.Kind = T.Sep; t.Text = ";"; i++; }
                else if (c == '$' && i + 1 < s.Length && s[i + 1] == '(') { t.Kind = T.SubExpr; t.Text = "$("; i += 2; }
                else if (c == '$')
                {
                    int j = ++i;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == ':')) i++;
                    t.Kind = T.Var; t.Text = s.Substring(j, i - j);
                }
                else if (c == '"' || c == '\'') { t.Kind = T.Str; t.Parts = ReadString(s, ref i); t.Text = "\"...\""; }
                else if (char.IsDigit(c))
                {
                    int j = i;
                    while (i < s.Length && char.IsDigit(s[i])) i++;
                    t.Kind = T.Num; t.Text = s.Substring(j, i - j);
                }
                else if (c == '[' && (t.Space || list.Count == 0 || !(list.Last().Kind == T.Var || list.Last().Kind == T.RParen || list.Last().Kind == T.RBracket)))
                {
                    int j = s.IndexOf(']', i);
                    if (j < 0) throw new ParseException("Missing ']' in type name.");
                    t.Kind = T.Type; t.Text = s.Substring(i + 1, j - i - 1).Trim(); i = j + 1;
                }
                else if (c == ':' && i + 1 < s.Length && s[i + 1] == ':') { t.Kind = T.Static; t.Text = "::"; i += 2; }
                else if (c == '-' && i + 1 < s.Length && char.IsLetter(s[i + 1]) && (t.Space || list.Count == 0))
                {
                    int j = ++i;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '-' || s[i] == '_')) i++;
                    t.Text = s.Substring(j, i - j);
                    t.Kind = Operators.Contains(t.Text.ToLowerInvariant()) ? T.Op : T.Param;
                }
                else if (char.IsLetter(c) || c == '_' || c == '\\')
                {
                    int j = i;
                    bool member = list.Count > 0 && list.Last().Kind == T.Dot;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '\\' || (!member && (s[i] == '-' || s[i] == '.') && i + 1 < s.Length && char.IsLetterOrDigit(s[i + 1])))) i++;
                    t.Kind = T.Word; t.Text = s.Substring(j, i - j);
                }
                else
                {
                    i++;
                    t.Text = c.ToString();
                    switch (c)
                    {
                        case '(': t.Kind = T.LParen; break;
                        case ')': t.Kind = T.RParen; break;
                        case '{': t.Kind = T.LBrace; break;
                        case '}': t.Kind = T.RBrace; break;
                        case '[': t.Kind = T.LBracket; break;
                        case ']': t.Kind = T.RBracket; break;
                        case ',': t.Kind = T.Comma; break;
                        case '|': t.Kind = T.Pipe; break;
                        case '=': t.Kind = T.Assign; break;
                        case '+': t.Kind = T.Plus; break;
                        case '.': t.Kind = T.Dot; break;
                        // Any other character ends the parse with this error: # for a comment, @
                        // for an array or here-string, or > for redirection. PowerShell accepts
                        // all of these.
                        default: throw new ParseException(string.Format("Unexpected token '{0}' in expression or statement.", c));
                    }
                }
                list.Add(t);
            }
            list.Add(new Token { Kind = T.End, Text = "" });
            return list;
        }

        /// <summary>
        /// Reads a quoted string. Single quotes are literal ('' is one quote); double quotes take
        /// backtick escapes and keep $var and $(...) as parts to expand when evaluated.
        /// </summary>
        private static List<object> ReadString(string s, ref int i)
        {
            char quote = s[i++];
            List<object> parts = new List<object>();
            StringBuilder sb = new StringBuilder();
            while (true)
            {
                if (i >= s.Length) throw new ParseException("The string is missing the terminator: " + quote + ".");
                char c = s[i];
                if (c == quote)
                {
                    if (i + 1 < s.Length && s[i + 1] == quote) { sb.Append(quote); i += 2; continue; }
                    i++; break;
                }
                if (quote == '"' && c == '`' && i + 1 < s.Length)
                {
                    char e = s[i + 1];
                    // Only `n, `r and `t become control characters here. Any other escaped
                    // character is kept as it is, so `0 and `a give the characters 0 and a, unlike
                    // PowerShell, which turns them into the null and alert characters.
                    sb.Append(e == 'n' ? '\n' : e == 'r' ? '\r' : e == 't' ? '\t' : e);
                    i += 2; continue;
                }
                if (quote == '"' && c == '$' && i + 1 < s.Length && s[i + 1] == '(')
                {
                    int depth = 0, j = i + 1;
                    for (; j < s.Length; j++)
                    {
                        if (s[j] == '(') depth++;
                        else if (s[j] == ')' && --depth == 0) break;
                    }
                    parts.Add(sb.ToString()); sb.Clear();
                    parts.Add(new List<Token>(Tokenize(s.Substring(i + 2, j - i - 2))));
                    i = j + 1; continue;
                }
                if (quote == '"' && c == '$' && i + 1 < s.Length && (char.IsLetter(s[i + 1]) || s[i + 1] == '_'))
                {
                    int j = ++i;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_')) i++;
                    parts.Add(sb.ToString()); sb.Clear();
                    parts.Add(new Token { Kind = T.Var, Text = s.Substring(j, i - j) });
                    continue;
                }
                sb.Append(c); i++;
            }
            parts.Add(sb.ToString());
            return parts;
        }

        // ---- statements, pipelines and expressions ------------------------------------------

        private List<Token> m_t;
        private int m_p;
        private Token Peek { get { return m_t[m_p]; } }
        private Token Next() { return m_t[m_p++]; }

        private Token Expect(T kind)
        {
            if (Peek.Kind != kind)
                throw new ParseException(string.Format("Unexpected token '{0}' in expression or statement.", Peek.Text));
            return Next();
        }

        /// <summary>Runs the statements of the tokens; a failed statement writes its error and the next one runs.</summary>
        private List<object> RunStatements(List<Token> tokens)
        {
            List<Token> savedT = m_t; int savedP = m_p;
            m_t = tokens; m_p = 0;
            List<object> output = new List<object>();
            try
            {
                while (Peek.Kind != T.End)
                {
                    if (Peek.Kind == T.Sep) { Next(); continue; }
                    int start = m_p;
                    // A ParseException is rethrown and stops the rest of the script, but the
                    // statements before it have already run. PowerShell parses the whole script
                    // first and runs none of it when the parse fails.
                    try { output.AddRange(Statement()); }
                    catch (ParseException) { throw; }
                    catch (RuntimeException ex)
                    {
                        m_errors.Add(ex.Message);
                        m_p = start;
                        SkipStatement();
                    }
                }
            }
            finally { m_t = savedT; m_p = savedP; }
            return output;
        }

        private void SkipStatement()
        {
            int depth = 0;
            while (Peek.Kind != T.End && !(depth == 0 && Peek.Kind == T.Sep))
            {
                T k = Next().Kind;
                if (k == T.LParen || k == T.LBrace || k == T.SubExpr) depth++;
                else if (k == T.RParen || k == T.RBrace) depth--;
            }
        }

        private List<object> Statement()
        {
            // Assignment: $var = ... or $var.Member = ...
            if (Peek.Kind == T.Var)
            {
                int q = m_p + 1;
                while (m_t[q].Kind == T.Dot && m_t[q + 1].Kind == T.Word) q += 2;
                if (m_t[q].Kind == T.Assign)
                {
                    string name = Next().Text;
                    List<string> members = new List<string>();
                    while (Peek.Kind == T.Dot) { Next(); members.Add(Next().Text); }
                    Next();
                    object value = AsValue(Pipeline());
                    if (members.Count == 0)
                        m_vars[name] = value;
                    else
                    {
                        object target = GetVar(name);
                        for (int k = 0; k < members.Count - 1; k++)
                            target = Member(target, members[k]);
                        ShellObject so = target as ShellObject;
                        if (so == null)
                            throw new RuntimeException(string.Format("Property '{0}' cannot be found on this object; make sure it exists and is settable.", members.Last()));
                        so.Props[members.Last()] = value;
                    }
                    EndOfStatement();
                    return new List<object>();
                }
            }
            List<object> output = Pipeline();
            EndOfStatement();
            return output;
        }

        private void EndOfStatement()
        {
            if (Peek.Kind != T.End && Peek.Kind != T.Sep)
                throw new ParseException(string.Format("Unexpected token '{0}' in expression or statement.", Peek.Text));
        }

        private static object AsValue(List<object> output)
        {
            if (output.Count == 0) return null;
            if (output.Count == 1) return output[0];
            return output.ToArray();
        }

        /// <summary>What a void method gives: no output at all, where $null is one null object.</summary>
        private static readonly object NoOutput = new object();

        private static List<object> Enumerate(object value)
        {
            if (value == NoOutput) return new List<object>();
            if (value is object[]) return ((object[])value).ToList();
            return new List<object> { value };
        }

        private List<object> Pipeline()
        {
            List<object> data = Element(null, true);
            while (Peek.Kind == T.Pipe)
            {
                Next();
                data = Element(data, false);
            }
            return data;
        }

        private List<object> Element(List<object> input, bool first)
        {
            if (Peek.Kind == T.Word)
                return Invoke(input);
            if (!first)
                throw new ParseException("Expressions are only allowed as the first element of a pipeline.");
            return Enumerate(Expression());
        }

        private object Expression()
        {
            object left = Additive();
            // Every operator has the same precedence here and both sides are always evaluated, so
            // $a -eq 1 -and $b -eq 2 is read as (($a -eq 1) -and $b) -eq 2. PowerShell binds -and
            // and -or more loosely than comparisons and skips the right side of -and when the left
            // side is false.
            while (Peek.Kind == T.Op)
            {
                string op = Next().Text.ToLowerInvariant();
                object right = Additive();
                left = Compare(op, left, right);
            }
            return left;
        }

        private object Additive()
        {
            object left = Postfix();
            while (Peek.Kind == T.Plus)
            {
                Next();
                object right = Postfix();
                // An int plus an int wraps on overflow, and an int plus a string joins them as
                // text, so 1 + "2" gives "12". PowerShell widens an overflowing sum to a double
                // and converts the string to a number, so 1 + "2" gives 3.
                if (left == null) left = right;
                else if (left is string) left = (string)left + AsString(right);
                else if (left is int && right is int) left = (int)left + (int)right;
                else if (left is object[]) left = ((object[])left).Concat(Enumerate(right)).ToArray();
                else left = AsString(left) + AsString(right);
            }
            return left;
        }

        private object Postfix()
        {
            object value = Primary();
            while (true)
            {
                if (Peek.Kind == T.Dot && !Peek.Space)
                {
                    Next();
                    string name = Expect(T.Word).Text;
                    if (Peek.Kind == T.LParen && !Peek.Space)
                        value = CallMethod(value, name, Arguments());
                    else
                        value = Member(value, name);
                }
                else if (Peek.Kind == T.LBracket)
                {
                    Next();
                    object index = Expression();
                    Expect(T.RBracket);
                    object[] array = value as object[];
                    int n = Convert.ToInt32(index);
                    // A negative index gives null here, while PowerShell counts it from the end,
                    // so [-1] is the last element.
                    value = array != null ? (n >= 0 && n < array.Length ? array[n] : null) : (n == 0 ? value : null);
                }
                else
                    return value;
            }
        }

        private object[] Arguments()
        {
            Expect(T.LParen);
            List<object> args = new List<object>();
            while (Peek.Kind != T.RParen)
            {
                args.Add(Expression());
                if (Peek.Kind == T.Comma) Next();
                else if (Peek.Kind != T.RParen) throw new ParseException("Missing ')' in method call.");
            }
            Next();
            return args.ToArray();
        }

        private object Primary()
        {
            Token t = Next();
            switch (t.Kind)
            {
                case T.Var: return GetVar(t.Text);
                // A literal too large for int makes int.Parse throw OverflowException, which
                // RunStatements does not catch. PowerShell reads such a literal as a long.
                case T.Num: return int.Parse(t.Text);
                case T.Str: return Expand(t.Parts);
                case T.LParen:
                    {
                        List<object> output = Pipeline();
                        Expect(T.RParen);
                        return AsValue(output);
                    }
                case T.SubExpr:
                    {
                        List<Token> inner = new List<Token>();
                        int depth = 1;
                        while (true)
                        {
                            Token u = Next();
                            if (u.Kind == T.End) throw new ParseException("Missing closing ')' in subexpression.");
                            if (u.Kind == T.LParen || u.Kind == T.SubExpr) depth++;
                            else if (u.Kind == T.RParen && --depth == 0) break;
                            inner.Add(u);
                        }
                        inner.Add(new Token { Kind = T.End, Text = "" });
                        return AsValue(RunStatements(inner));
                    }
                case T.LBrace:
                    {
                        ScriptBlock block = new ScriptBlock { Tokens = new List<Token>() };
                        int depth = 1;
                        while (true)
                        {
                            Token u = Next();
                            if (u.Kind == T.End) throw new ParseException("Missing closing '}' in statement block.");
                            if (u.Kind == T.LBrace) depth++;
                            else if (u.Kind == T.RBrace && --depth == 0) break;
                            block.Tokens.Add(u);
                        }
                        block.Tokens.Add(new Token { Kind = T.End, Text = "" });
                        return block;
                    }
                case T.Type:
                    if (Peek.Kind == T.Static)
                    {
                        Next();
                        string method = Expect(T.Word).Text;
                        return StaticCall(t.Text, method, Arguments());
                    }
                    return Cast(t.Text, Postfix());
            }
            throw new ParseException(string.Format("Unexpected token '{0}' in expression or statement.", t.Text));
        }

        private object GetVar(string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "true": return true;
                case "false": return false;
                case "null": return null;
            }
            object value;
            return m_vars.TryGetValue(name, out value) ? value : null;
        }

        private string Expand(List<object> parts)
        {
            StringBuilder sb = new StringBuilder();
            foreach (object part in parts)
            {
                if (part is string) sb.Append((string)part);
                else if (part is Token) sb.Append(AsString(GetVar(((Token)part).Text)));
                else sb.Append(AsString(AsValue(RunStatements((List<Token>)part))));
            }
            return sb.ToString();
        }

        private static bool IsTrue(object o)
        {
            if (o == null) return false;
            if (o is bool) return (bool)o;
            if (o is int) return (int)o != 0;
            if (o is string) return ((string)o).Length > 0;
            if (o is object[]) return ((object[])o).Length > 0;
            return true;
        }

        /// <summary>
        /// An array on the left is compared as one object here, where PowerShell returns the
        /// elements that match. -match also leaves $Matches unset, while PowerShell fills it when
        /// the left side is a single value.
        /// </summary>
        private static object Compare(string op, object a, object b)
        {
            switch (op)
            {
                case "and": return IsTrue(a) && IsTrue(b);
                case "or": return IsTrue(a) || IsTrue(b);
                case "match": return a != null && Regex.IsMatch(AsString(a), AsString(b), RegexOptions.IgnoreCase);
                case "eq": return AreEqual(a, b);
                case "ne": return !AreEqual(a, b);
            }
            int c = a is int ? ((int)a).CompareTo(b is int ? (int)b : int.Parse(AsString(b)))
                : string.Compare(AsString(a), AsString(b), StringComparison.OrdinalIgnoreCase);
            switch (op)
            {
                case "ge": return c >= 0;
                case "gt": return c > 0;
                case "lt": return c < 0;
                default: return c <= 0;
            }
        }

        private static bool AreEqual(object a, object b)
        {
            if (a == null || b == null) return a == null && b == null;
            if (a is bool) return (bool)a == IsTrue(b);
            if (a is int) return AsString(a) == AsString(b);
            if (a is string) return string.Equals((string)a, AsString(b), StringComparison.OrdinalIgnoreCase);
            return ReferenceEquals(a, b);
        }

        // ---- members ------------------------------------------------------------------------

        private static object Member(object target, string name)
        {
            if (target == null || target == NoOutput) return null;
            ShellObject so = target as ShellObject;
            if (so != null)
            {
                object value;
                if (string.Equals(name, "psbase", StringComparison.OrdinalIgnoreCase)) return so;
                return so.Props.TryGetValue(name, out value) ? value : null;
            }
            if (target is object[] && (name.Equals("Count", StringComparison.OrdinalIgnoreCase) || name.Equals("Length", StringComparison.OrdinalIgnoreCase)))
                return ((object[])target).Length;
            if (target is string && name.Equals("Length", StringComparison.OrdinalIgnoreCase))
                return ((string)target).Length;
            // Strings expose only Length and other non-shell objects expose nothing, where
            // PowerShell gives every .NET property of the object.
            return null;
        }

        private static object CallMethod(object target, string name, object[] args)
        {
            ShellObject so = target as ShellObject;
            Func<object[], object> method;
            if (target == null)
                throw new RuntimeException("You cannot call a method on a null-valued expression.");
            // Only entries in a ShellObject's Methods can be called, so a .NET method such as
            // ToUpper on a string fails here, unlike in PowerShell.
            if (so == null || !so.Methods.TryGetValue(name, out method))
                throw new RuntimeException(string.Format("Method invocation failed because [{0}] doesn't contain a method named '{1}'.",
                    so != null ? so.TypeName : target.GetType().FullName, name));
            return method(args) ?? NoOutput;
        }

        private object Cast(string type, object value)
        {
            if (type.Equals("ADSI", StringComparison.OrdinalIgnoreCase))
                return Organization.Load().Entry(AsString(value));
            if (type.Equals("wmiclass", StringComparison.OrdinalIgnoreCase))
                return ServiceClass(AsString(value));
            if (type.Equals("string", StringComparison.OrdinalIgnoreCase))
                return AsString(value);
            throw new RuntimeException(string.Format("Unable to find type [{0}]: make sure that the assembly containing this type is loaded.", type));
        }

        private object StaticCall(string type, string method, object[] args)
        {
            if (type.Equals("System.DirectoryServices.ActiveDirectory.Domain", StringComparison.OrdinalIgnoreCase) && method.Equals("GetCurrentDomain", StringComparison.OrdinalIgnoreCase))
                return new ShellObject("System.DirectoryServices.ActiveDirectory.Domain").Set("Name", Organization.Load().Domain);
            throw new RuntimeException(string.Format("Unable to find type [{0}]: make sure that the assembly containing this type is loaded.", type));
        }

        // ---- commands -----------------------------------------------------------------------

        private class Call
        {
            public string Name;
            public Dictionary<string, object> Named = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            public List<object> Positional = new List<object>();
            public List<object> Input;
            public object Arg(string name, int position)
            {
                object value;
                if (Named.TryGetValue(name, out value)) return value;
                return position >= 0 && position < Positional.Count ? Positional[position] : null;
            }
        }

        private static string NotRecognized(string name)
        {
            return string.Format("The term '{0}' is not recognized as the name of a cmdlet, function, script file, or operable program. Check the spelling of the name, or if a path was included, verify that the path is correct and try again.", name);
        }

        /// <summary>Reads a command and its arguments from the tokens and runs it.</summary>
        private List<object> Invoke(List<object> input)
        {
            string name = Next().Text;
            Call call = new Call { Name = name, Input = input };
            while (Peek.Kind != T.Pipe && Peek.Kind != T.RParen && Peek.Kind != T.RBrace && Peek.Kind != T.Sep && Peek.Kind != T.End)
            {
                if (Peek.Kind == T.Param)
                {
                    string param = Next().Text;
                    bool isSwitch = Peek.Kind == T.Param || Peek.Kind == T.Pipe || Peek.Kind == T.RParen || Peek.Kind == T.RBrace || Peek.Kind == T.Sep || Peek.Kind == T.End;
                    call.Named[param] = isSwitch ? (object)true : ArgumentValue();
                }
                else
                    call.Positional.Add(ArgumentValue());
            }
            Func<Call, List<object>> cmdlet = FindCmdlet(name);
            if (cmdlet == null)
                throw new RuntimeException(NotRecognized(name));
            return cmdlet(call);
        }

        private object ArgumentValue()
        {
            List<object> values = new List<object>();
            do
            {
                if (values.Count > 0) Next();
                values.Add(Peek.Kind == T.Word ? Next().Text : Postfix());
            }
            while (Peek.Kind == T.Comma);
            return values.Count == 1 ? values[0] : values.ToArray();
        }

        private Func<Call, List<object>> FindCmdlet(string name)
        {
            // The alias foreach, which PowerShell maps to ForEach-Object in a pipeline, is not
            // among these names.
            switch (name.ToLowerInvariant())
            {
                case "where": case "where-object": return WhereObject;
                case "foreach-object": return ForEachObject;
                case "select": case "select-object": return SelectObject;
                case "out-null": return c => new List<object>();
                // Each input becomes its AsString text, not the list of property names and values
                // that the real Format-List writes.
                case "format-list": return c => (c.Input ?? new List<object>()).Select(o => (object)AsString(o)).ToList();
                // The input text and all parameters are ignored and the SecureString holds
                // nothing, while the real cmdlet converts the given string.
                case "convertto-securestring": return c => new List<object> { new ShellObject("System.Security.SecureString") };
                case "get-wmiobject": return GetWmiObject;
                case "stop-service": return StopService;
                case "restart-service": return RestartService;
                case "new-object": return NewObject;
            }
            if (!m_snapIns.Any() || !ExchangeCmdlets.Contains(name, StringComparer.OrdinalIgnoreCase))
                return null;
            Organization org = Organization.Load();
            return c => org.Run(c.Name, c.Named, c.Input, m_errors);
        }

        private List<object> RunBlock(object block, object item)
        {
            ScriptBlock sb = block as ScriptBlock;
            if (sb == null)
                throw new RuntimeException("Cannot bind parameter: a script block is required.");
            object saved = GetVar("_");
            m_vars["_"] = item;
            try { return RunStatements(sb.Tokens); }
            finally { m_vars["_"] = saved; }
        }

        private List<object> WhereObject(Call c)
        {
            object block = c.Arg("FilterScript", 0);
            return (c.Input ?? new List<object>()).Where(o => o != null && IsTrue(AsValue(RunBlock(block, o)))).ToList();
        }

        private List<object> ForEachObject(Call c)
        {
            object block = c.Arg("Process", 0);
            List<object> output = new List<object>();
            foreach (object o in c.Input ?? new List<object>())
                output.AddRange(RunBlock(block, o));
            return output;
        }

        private List<object> SelectObject(Call c)
        {
            object property = c.Arg("Property", 0);
            if (property == null)
                return c.Input ?? new List<object>();
            List<object> output = new List<object>();
            foreach (object o in c.Input ?? new List<object>())
            {
                ShellObject selected = new ShellObject("Selected." + (o is ShellObject ? ((ShellObject)o).TypeName : "Object"));
                foreach (object name in Enumerate(property))
                    selected.Props[AsString(name)] = Member(o, AsString(name));
                output.Add(selected);
            }
            return output;
        }

        // ---- Windows services (through the service control manager stand-in) --------------

        private List<object> GetWmiObject(Call c)
        {
            string cls = AsString(c.Arg("Class", 0));
            if (!cls.Equals("Win32_Service", StringComparison.OrdinalIgnoreCase))
                throw new RuntimeException(string.Format("Invalid class \"{0}\"", cls));
            string filter = AsString(c.Arg("Filter", -1));
            // Only a filter of the form Name='x' is accepted, where the real cmdlet passes any WQL
            // condition to WMI.
            Match m = Regex.Match(filter, @"^\s*Name\s*=\s*'([^']*)'\s*$", RegexOptions.IgnoreCase);
            if (filter.Length > 0 && !m.Success)
                throw new RuntimeException("Invalid query: the filter is not understood: " + filter);
            return Scm.List().Where(s => !m.Success || s.Name.Equals(m.Groups[1].Value, StringComparison.OrdinalIgnoreCase))
                .Select(s => (object)ServiceObject(s.Name)).ToList();
        }

        private static ShellObject ServiceObject(string name)
        {
            ServiceRecord r = Scm.Open(name);
            ShellObject so = new ShellObject("System.Management.ManagementObject#root\\cimv2\\Win32_Service");
            so.Set("Name", r.Name).Set("DisplayName", r.DisplayName).Set("PathName", r.BinaryPath).Set("StartName", r.StartName)
                .Set("State", r.State == ServiceState.Running ? "Running" : "Stopped").Set("StartMode", r.AutoStart ? "Auto" : "Manual");
            so.Methods["Delete"] = a => { Scm.Delete(r.Name); return new ShellObject("__PARAMETERS").Set("ReturnValue", 0); };
            // Change(DisplayName, PathName, ServiceType, ErrorControl, StartMode, DesktopInteract, StartName, StartPassword)
            so.Methods["Change"] = a =>
            {
                // Only StartMode (argument 4) and StartName (argument 6) are passed on, and every
                // StartMode except "Automatic", Disabled included, is taken as manual start.
                // DisplayName, PathName and StartPassword are ignored, unlike the real Change
                // method, which applies each non-null argument.
                Scm.Change(r.Name, a.Length > 4 && a[4] != null ? (bool?)(AsString(a[4]) == "Automatic") : null, a.Length > 6 ? (string)a[6] : null);
                return new ShellObject("__PARAMETERS").Set("ReturnValue", 0);
            };
            so.Text = () => "\\\\.\\root\\cimv2:Win32_Service.Name=\"" + r.Name + "\"";
            return so;
        }

        /// <summary>[wmiclass]"\\.\ROOT\CIMV2:Win32_Service": creates services through PSBase.InvokeMethod("Create", ...).</summary>
        private static ShellObject ServiceClass(string path)
        {
            if (!path.EndsWith(":Win32_Service", StringComparison.OrdinalIgnoreCase))
                throw new RuntimeException(string.Format("Cannot convert value \"{0}\" to type \"System.Management.ManagementClass\". Error: \"Not found \"", path));
            ShellObject cls = new ShellObject("System.Management.ManagementClass#ROOT\\cimv2\\Win32_Service");
            cls.Methods["GetMethodParameters"] = a => new ShellObject("System.Management.ManagementBaseObject#\\__PARAMETERS");
            cls.Methods["InvokeMethod"] = a =>
            {
                ShellObject p = a[1] as ShellObject;
                if (!AsString(a[0]).Equals("Create", StringComparison.OrdinalIgnoreCase) || p == null)
                    throw new RuntimeException("Exception calling \"InvokeMethod\": \"Invalid method \"");
                // Every Win32Exception from Scm.Create gives the same ReturnValue 23, where the
                // real Create method returns a code that depends on the cause.
                int code = 0;
                try
                {
                    Scm.Create(AsString(Member(p, "Name")), AsString(Member(p, "DisplayName")), AsString(Member(p, "PathName")),
                        AsString(Member(p, "StartName")), AsString(Member(p, "StartPassword")), AsString(Member(p, "StartMode")) == "Automatic");
                }
                catch (System.ComponentModel.Win32Exception) { code = 23; }
                return new ShellObject("System.Management.ManagementBaseObject#\\__PARAMETERS").Set("ReturnValue", code);
            };
            cls.Text = () => "\\\\.\\ROOT\\cimv2:Win32_Service";
            return cls;
        }

        private static IEnumerable<string> ServiceNames(Call c)
        {
            object name = c.Arg("Name", 0);
            if (name != null)
                return Enumerate(name).Select(AsString);
            return (c.Input ?? new List<object>()).Select(o => AsString(Member(o, "Name")));
        }

        private List<object> StopService(Call c)
        {
            foreach (string name in ServiceNames(c))
            {
                ServiceRecord r = Scm.Open(name);
                if (r == null)
                    m_errors.Add(string.Format("Cannot find any service with service name '{0}'.", name));
                else if (r.State == ServiceState.Running)
                    Scm.Stop(name);
            }
            return new List<object>();
        }

        private List<object> RestartService(Call c)
        {
            foreach (string name in ServiceNames(c))
            {
                ServiceRecord r = Scm.List().FirstOrDefault(s => s.Name.Equals(name, StringComparison.OrdinalIgnoreCase) || s.DisplayName.Equals(name, StringComparison.OrdinalIgnoreCase));
                if (r == null)
                {
                    m_errors.Add(string.Format("Cannot find any service with service name '{0}'.", name));
                    continue;
                }
                if (r.State == ServiceState.Running)
                    Scm.Stop(r.Name);
                try { Scm.Start(r.Name); }
                catch (System.ComponentModel.Win32Exception ex) { m_errors.Add(string.Format("Service '{0}' start failed: {1}", r.Name, ex.Message)); }
            }
            return new List<object>();
        }

        private List<object> NewObject(Call c)
        {
            string type = AsString(c.Arg("TypeName", 0));
            if (!type.Equals("System.DirectoryServices.DirectorySearcher", StringComparison.OrdinalIgnoreCase))
                throw new RuntimeException(string.Format("Cannot find type [{0}]: make sure the assembly containing this type is loaded.", type));
            ShellObject searcher = new ShellObject(type);
            // Filter starts as null, whereas a real DirectorySearcher starts with (objectClass=*).
            searcher.Set("SearchRoot", c.Arg("ArgumentList", 1)).Set("Filter", null);
            searcher.Methods["FindOne"] = a => Organization.Load().FindOne(AsString(searcher.Props["Filter"]));
            return new List<object> { searcher };
        }
    }
}
