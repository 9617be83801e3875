using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace SelnoRex.Tests
{
    public class GetScreenScaleTests
    {
        [Fact]
        public void PrintsOne_WhenScreenCallsFail()
        {
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GetScreenScale.exe") + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal("1", output);
                Assert.Equal(0, p.ExitCode);
            }
        }
    }
}
