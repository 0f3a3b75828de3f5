/*
 * Checks the process helpers on Linux by starting private copies of /bin/sleep, finding them by
 * parent id and by name, then killing them and confirming through /proc that they are gone.
 * NamedSleep gives each test an executable with a random name, so name lookups cannot match
 * unrelated processes. Alive treats a zombie as dead, because a killed child keeps its /proc entry
 * until it is reaped.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using RENSANEX.Common.Utility;

namespace RENSANEX.Tests
{
    public class ProcessUtilityTests
    {
        /// <summary>
        /// A copy of sleep under a name of its own, so that process-name lookups find only ours.
        /// </summary>
        static string NamedSleep()
        {
            string name = "rsxslp" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string path = Path.Combine(Path.GetTempPath(), name);
            File.Copy("/bin/sleep", path);
            // The copy must be executable before Process.Start runs it; waiting makes sure the
            // mode is set before returning.
            Process.Start("chmod", "+x " + path).WaitForExit();
            return path;
        }

        static bool Alive(int pid)
        {
            // The stat line holds the command in parentheses followed by the state letter, so ") Z
            // " matches a zombie.
            return File.Exists("/proc/" + pid + "/stat") && !File.ReadAllText("/proc/" + pid + "/stat").Contains(") Z ");
        }

        [Fact]
        public void ProcessTree_IsFoundAndKilled()
        {
            string sleep = NamedSleep();
            Process shell = Process.Start(new ProcessStartInfo("/bin/sh", "-c \"" + sleep + " 60 & " + sleep + " 60 & wait\"") { UseShellExecute = false });
            int[] children = new int[0];
            // Polls up to 50 times at 100 ms, about 5 seconds, for the shell to fork both
            // children.
            for (int i = 0; i < 50 && children.Length < 2; i++)
            {
                Thread.Sleep(100);
                children = ProcessUtility.GetChildProcessIds(shell.Id);
            }
            Assert.Equal(2, children.Length);
            Assert.All(children, c => Assert.Equal(shell.Id, ProcessUtility.GetParentProcessId(c)));
            // A negative id gives 0, not an exception.
            Assert.Equal(0, ProcessUtility.GetParentProcessId(-5));

            ProcessUtility.KillTree(shell.Id);
            Assert.True(shell.WaitForExit(5000));
            // Gives the killed children time to exit before /proc is checked.
            Thread.Sleep(200);
            Assert.All(children, c => Assert.False(Alive(c)));
        }

        [Fact]
        public void ProcessByName_IsFoundAndSafelyKilled()
        {
            string sleep = NamedSleep();
            string name = Path.GetFileName(sleep);
            // The random name guarantees nothing matches before the start.
            Assert.False(ProcessUtility.IsExistProcess(name));
            Process p = Process.Start(sleep, "60");
            Thread.Sleep(200);
            // The array form passes when any listed name is running.
            Assert.True(ProcessUtility.IsExistProcess(new[] { "no_such_process", name }));
            Assert.Equal(0, ProcessUtility.SafeProcessKill(name));
            Assert.True(p.WaitForExit(5000));
            Assert.False(ProcessUtility.IsExistProcess(name));
        }
    }
}
