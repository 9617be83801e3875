// Stand-in for the Windows service control manager (SCM), used by CysabexTools.SystemServiceStart/Stop.
// Like the SCM's service database, a "service list" maps a service name to the exe that hosts it:
// a text file with lines "ServiceName=path/to/Service.exe" (blank lines and lines starting with '#' are
// skipped; a relative path is taken from the list's own folder). The list is the file named by the
// environment variable SELNOREX_SERVICE_LIST, else "services.list" beside the calling program
// (AppDomain BaseDirectory; under mono-service that is its -d: folder). An install step writes it.
// Start runs "mono-service -l:<exe folder>/<ServiceName>.lock -d:<exe folder> <exe>"; the service is
// running while the pid in that lock file is alive; Stop sends SIGTERM to that pid (mono-service then
// calls OnStop and removes the lock file).
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Stubs
{
    internal static class ServiceManager
    {
        private const int SIGTERM = 15;

        [DllImport("libc", SetLastError = true)]
        private static extern int kill(int pid, int sig);

        /// <summary>The service list in use.</summary>
        internal static string ListPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("SELNOREX_SERVICE_LIST");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "services.list");
                }
                return Path.GetFullPath(path);
            }
        }

        /// <summary>The exe of an installed service; InvalidOperationException when the service is not installed (as the SCM).</summary>
        private static string FindExe(string serviceName)
        {
            string list = ListPath;
            if (File.Exists(list))
            {
                foreach (string line in File.ReadAllLines(list))
                {
                    string l = line.Trim();
                    int eq = l.IndexOf('=');
                    if (l.Length == 0 || l.StartsWith("#") || eq <= 0)
                    {
                        continue;
                    }
                    if (l.Substring(0, eq).Trim() == serviceName)
                    {
                        string exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(list), l.Substring(eq + 1).Trim()));
                        if (File.Exists(exe))
                        {
                            return exe;
                        }
                        break;
                    }
                }
            }
            throw new InvalidOperationException("Service " + serviceName + " was not found (service list " + list + ").");
        }

        private static string LockPath(string serviceName)
        {
            return Path.Combine(Path.GetDirectoryName(FindExe(serviceName)), serviceName + ".lock");
        }

        /// <summary>Pid of the running service, or 0.</summary>
        private static int RunningPid(string serviceName)
        {
            string lockFile = LockPath(serviceName);
            int pid;
            if (!File.Exists(lockFile) || !int.TryParse(File.ReadAllText(lockFile).Trim(), out pid) || pid <= 0)
            {
                return 0;
            }
            try
            {
                // /proc/<pid>/stat: "pid (name) S ..."; a dead daemon may stay a zombie (Z) or be gone (X)
                string stat = File.ReadAllText("/proc/" + pid + "/stat");
                char state = stat.Substring(stat.LastIndexOf(')') + 2, 1)[0];
                return state == 'Z' || state == 'X' ? 0 : pid;
            }
            catch
            {
                return 0;
            }
        }

        internal static bool IsRunning(string serviceName)
        {
            return RunningPid(serviceName) != 0;
        }

        internal static void Start(string serviceName)
        {
            string exe = FindExe(serviceName);
            string dir = Path.GetDirectoryName(exe);
            ProcessStartInfo psi = new ProcessStartInfo("mono-service",
                "\"-l:" + LockPath(serviceName) + "\" \"-d:" + dir + "\" \"" + exe + "\"");
            psi.UseShellExecute = false;
            psi.WorkingDirectory = dir;
            using (Process p = Process.Start(psi))
            {
                p.WaitForExit();
                if (p.ExitCode != 0)
                {
                    throw new InvalidOperationException("mono-service exited with " + p.ExitCode + " for " + serviceName + ".");
                }
            }
        }

        internal static void Stop(string serviceName)
        {
            int pid = RunningPid(serviceName);
            if (pid != 0 && kill(pid, SIGTERM) != 0)
            {
                throw new InvalidOperationException("Cannot stop " + serviceName + " (pid " + pid + ").");
            }
        }

        /// <summary>Waits until the service is running (or stopped); false on time-out.</summary>
        internal static bool WaitForStatus(string serviceName, bool running, TimeSpan timeout)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (IsRunning(serviceName) != running)
            {
                if (sw.Elapsed > timeout)
                {
                    return false;
                }
                Thread.Sleep(100);
            }
            return true;
        }
    }
}
