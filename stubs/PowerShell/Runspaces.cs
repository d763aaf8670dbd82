// Stand-in for the PowerShell hosting API of System.Management.Automation (runspace
// configuration, runspaces, pipelines, RunspaceInvoke, PSObject): only the members the installer
// calls. A runspace runs its scripts and commands in an ExchangeShell (see ExchangeShell.cs),
// which keeps the runspace's variables from one call to the next.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Management.Automation
{
    /// <summary>Wraps one object of the pipeline's output.</summary>
    public class PSObject
    {
        public PSObject(object obj) { BaseObject = obj; }
        public object BaseObject { get; private set; }
        public override string ToString() { return ExchangeShell.AsString(BaseObject); }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message) { }
    }

    public class ParseException : RuntimeException
    {
        public ParseException(string message) : base(message) { }
    }

    public class CommandNotFoundException : RuntimeException
    {
        public CommandNotFoundException(string message) : base(message) { }
    }

    public class PSSnapInException : RuntimeException
    {
        public PSSnapInException(string message) : base(message) { }
    }

    /// <summary>Runs scripts in one runspace and hands back their output and errors.</summary>
    public class RunspaceInvoke : IDisposable
    {
        private Runspaces.Runspace m_runspace;

        public RunspaceInvoke(Runspaces.Runspace runspace) { m_runspace = runspace; }

        public Collection<PSObject> Invoke(string script) { IList errors; return Invoke(script, null, out errors); }

        /// <summary>
        /// The input argument is ignored here, whereas PowerShell hands it to the script as $input.
        /// </summary>
        public Collection<PSObject> Invoke(string script, IEnumerable input, out IList errors)
        {
            List<object> errorList = new List<object>();
            Collection<PSObject> result = m_runspace.Shell.RunScript(script, errorList);
            errors = errorList;
            return result;
        }

        public void Dispose() { }
    }
}

namespace System.Management.Automation.Runspaces
{
    /// <summary>The snap-ins a runspace starts with.</summary>
    public class RunspaceConfiguration
    {
        internal List<string> SnapIns = new List<string>();

        public static RunspaceConfiguration Create() { return new RunspaceConfiguration(); }

        public PSSnapInInfo AddPSSnapIn(string name, out PSSnapInException warning)
        {
            warning = null;
            if (!ExchangeShell.IsKnownSnapIn(name))
                throw new PSSnapInException(string.Format("The Windows PowerShell snap-in '{0}' is not installed on this machine.", name));
            SnapIns.Add(name);
            return new PSSnapInInfo(name);
        }
    }

    public class PSSnapInInfo
    {
        public PSSnapInInfo(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace(RunspaceConfiguration configuration) { return new Runspace(configuration); }
    }

    public class Runspace : IDisposable
    {
        internal ExchangeShell Shell;

        internal Runspace(RunspaceConfiguration configuration) { Shell = new ExchangeShell(configuration.SnapIns); }

        /// <summary>
        /// Open does nothing, so pipelines run whether or not the runspace was opened, whereas
        /// PowerShell throws when a pipeline is invoked in a runspace that is not open.
        /// </summary>
        public void Open() { }
        public void Close() { }
        public void Dispose() { }
        public Pipeline CreatePipeline() { return new Pipeline(this); }
    }

    /// <summary>Runs the commands added to it, each one's output piped into the next.</summary>
    public class Pipeline : IDisposable
    {
        private Runspace m_runspace;
        private List<object> m_errors = new List<object>();

        internal Pipeline(Runspace runspace)
        {
            m_runspace = runspace;
            Commands = new CommandCollection();
            Error = new PipelineReader<object>(m_errors);
        }

        public CommandCollection Commands { get; private set; }
        public PipelineReader<object> Error { get; private set; }

        /// <summary>
        /// Invoke can be called again here, whereas PowerShell lets a pipeline be invoked only
        /// once.
        /// </summary>
        public Collection<PSObject> Invoke() { return m_runspace.Shell.RunCommands(Commands, m_errors); }

        public void Dispose() { }
    }

    public class CommandCollection : Collection<Command>
    {
        public void Add(string command) { Add(new Command(command)); }
    }

    public class Command
    {
        public Command(string command)
        {
            CommandText = command;
            Parameters = new CommandParameterCollection();
        }

        public string CommandText { get; private set; }
        public CommandParameterCollection Parameters { get; private set; }
        public override string ToString() { return CommandText; }
    }

    public class CommandParameter
    {
        public CommandParameter(string name, object value) { Name = name; Value = value; }
        public string Name { get; private set; }
        public object Value { get; private set; }
    }

    public class CommandParameterCollection : Collection<CommandParameter>
    {
        public void Add(string name, object value) { Add(new CommandParameter(name, value)); }
    }

    /// <summary>Reads what a pipeline wrote to one of its streams.</summary>
    public class PipelineReader<T>
    {
        private List<T> m_items;
        private int m_next;

        internal PipelineReader(List<T> items) { m_items = items; }

        public int Count { get { return m_items.Count - m_next; } }

        public Collection<T> ReadToEnd()
        {
            Collection<T> result = new Collection<T>();
            for (; m_next < m_items.Count; m_next++)
                result.Add(m_items[m_next]);
            return result;
        }
    }
}
