// Stand-in for the Windows service control manager (the advapi32 service database: create,
// delete, start, stop and query services). The services live in a small text file (the setting
// SERVICE_CONTROL_MANAGER_DB names it; by default scm-services.txt in the temp folder), so every
// process on the machine sees the same services. Starting a service runs its program under Mono
// and stopping it ends that process.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace ServiceControlManager
{
    /// <summary>
    /// Only two of the seven states Windows reports; this stub has no pending or paused states.
    /// </summary>
    public enum ServiceState { Stopped = 1, Running = 4 }

    /// <summary>One installed service.</summary>
    public class ServiceRecord
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string BinaryPath { get; set; }
        public string StartName { get; set; }
        public bool AutoStart { get; set; }
        public ServiceState State { get; set; }
        public int ProcessId { get; set; }
    }

    /// <summary>The service database.</summary>
    public static class Scm
    {
        public static string DatabasePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("SERVICE_CONTROL_MANAGER_DB")
                    ?? Path.Combine(Path.GetTempPath(), "scm-services.txt");
            }
        }

        public static List<ServiceRecord> List()
        {
            List<ServiceRecord> services = new List<ServiceRecord>();
            if (!File.Exists(DatabasePath))
                return services;
            foreach (string line in File.ReadAllLines(DatabasePath))
            {
                string[] f = line.Split('\t');
                if (f.Length < 7)
                    continue;
                ServiceRecord r = new ServiceRecord
                {
                    Name = f[0], DisplayName = f[1], BinaryPath = f[2], StartName = f[3],
                    AutoStart = f[4] == "auto", State = (ServiceState)int.Parse(f[5]), ProcessId = int.Parse(f[6])
                };
                // A service whose process has ended is stopped.
                if (r.State == ServiceState.Running && !IsAlive(r.ProcessId))
                {
                    r.State = ServiceState.Stopped;
                    r.ProcessId = 0;
                }
                services.Add(r);
            }
            return services;
        }

        /// <summary>Null when no service has that name (names compare case-insensitively).</summary>
        public static ServiceRecord Open(string name)
        {
            return List().FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The password is dropped here, whereas Windows stores it for the service's account.
        /// </summary>
        public static void Create(string name, string displayName, string binaryPath, string startName, string password, bool autoStart)
        {
            List<ServiceRecord> services = List();
            if (services.Any(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)))
                throw new Win32Exception(1073, "The specified service already exists.");
            services.Add(new ServiceRecord { Name = name, DisplayName = displayName, BinaryPath = binaryPath, StartName = startName, AutoStart = autoStart, State = ServiceState.Stopped });
            Save(services);
        }

        /// <summary>Sets the start type and the account when they are not null.</summary>
        public static void Change(string name, bool? autoStart, string startName)
        {
            List<ServiceRecord> services = List();
            ServiceRecord r = Find(services, name);
            if (autoStart != null) r.AutoStart = autoStart.Value;
            if (startName != null) r.StartName = startName;
            Save(services);
        }

        /// <summary>
        /// Windows only marks a service for deletion and leaves a running one going until it stops;
        /// this stub kills a running service and removes its record at once.
        /// </summary>
        public static void Delete(string name)
        {
            List<ServiceRecord> services = List();
            ServiceRecord r = Find(services, name);
            if (r.State == ServiceState.Running)
                Kill(r);
            services.Remove(r);
            Save(services);
        }

        /// <summary>Runs the service's program under Mono.</summary>
        public static void Start(string name)
        {
            List<ServiceRecord> services = List();
            ServiceRecord r = Find(services, name);
            if (r.State == ServiceState.Running)
                throw new Win32Exception(1056, "An instance of the service is already running.");
            // The path is a Windows one; here its backslashes separate folders.
            string path = r.BinaryPath.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(path))
                throw new Win32Exception(2, "The system cannot find the file specified: " + r.BinaryPath);
            // A service has no console: its output goes nowhere.
            ProcessStartInfo info = new ProcessStartInfo("/bin/sh", "-c 'exec mono \"$0\" </dev/null >/dev/null 2>&1' \"" + path + "\"");
            info.UseShellExecute = false;
            info.WorkingDirectory = Path.GetDirectoryName(path);
            // The program runs as the current user whatever StartName says, and is marked Running
            // at once, whereas Windows runs it as that account.
            Process process = Process.Start(info);
            r.State = ServiceState.Running;
            r.ProcessId = process.Id;
            Save(services);
        }

        public static void Stop(string name)
        {
            List<ServiceRecord> services = List();
            ServiceRecord r = Find(services, name);
            if (r.State != ServiceState.Running)
                throw new Win32Exception(1062, "The service has not been started.");
            // Windows sends the service a stop request that the service handles itself; this stub
            // kills its process.
            Kill(r);
            Save(services);
        }

        private static ServiceRecord Find(List<ServiceRecord> services, string name)
        {
            ServiceRecord r = services.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
            if (r == null)
                throw new Win32Exception(1060, "The specified service does not exist as an installed service.");
            return r;
        }

        private static void Kill(ServiceRecord r)
        {
            try
            {
                Process process = Process.GetProcessById(r.ProcessId);
                process.Kill();
                process.WaitForExit(5000);
            }
            catch (ArgumentException) { }
            r.State = ServiceState.Stopped;
            r.ProcessId = 0;
        }

        private static bool IsAlive(int pid)
        {
            try { return !Process.GetProcessById(pid).HasExited; }
            catch (ArgumentException) { return false; }
        }

        private static void Save(List<ServiceRecord> services)
        {
            File.WriteAllLines(DatabasePath, services.Select(r => string.Join("\t", r.Name, r.DisplayName, r.BinaryPath,
                r.StartName, r.AutoStart ? "auto" : "demand", ((int)r.State).ToString(), r.ProcessId.ToString())));
        }
    }
}
