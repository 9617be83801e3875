using System;
using System.IO;
using Xunit;

namespace SelnoRex.Tests
{
    // Config.xml and SystemLog sit in the program's (here the test) folder that other tests may use too: run alone.
    [CollectionDefinition("ProgramFolderFiles", DisableParallelization = true)]
    public class ProgramFolderFilesCollection { }

    [Collection("ProgramFolderFiles")]
    public class ConfigTests
    {
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string Day = DateTime.Now.ToString("yyyy年MM月dd日");

        // Saves a key twice and reads it back, then puts the config file back as it was.
        static void AssertRoundTrip(string file, Action<string, string> save, Func<string, string> get)
        {
            string old = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                save("SelnoRexTestItem", "1");
                save("SelnoRexTestItem", "2");
                Assert.True(File.Exists(file));
                Assert.Equal("2", get("SelnoRexTestItem"));
            }
            finally
            {
                if (old == null) File.Delete(file); else File.WriteAllText(file, old);
            }
        }

        static void AssertAppends(string log, Action<string> write)
        {
            string a = "first " + Guid.NewGuid(), b = "second " + Guid.NewGuid();
            write(a);
            write(b);
            string text = File.ReadAllText(log);
            Assert.InRange(text.IndexOf(a), 0, text.IndexOf(b));
        }

        [Fact]
        public void DorriLix_SaveConfigThenGetConfig_RoundTripsThroughConfigXml()
        {
            AssertRoundTrip(Path.Combine(Dir, "Config.xml"), DorriLix.SelnoRex_Server_Static_ConfigClass.SaveConfig, DorriLix.SelnoRex_Server_Static_ConfigClass.GetConfig);
        }

        [Fact]
        public void DorriLix_Log_AppendsToDayFile()
        {
            AssertAppends(Path.Combine(Dir, "SystemLog", Day + ".log"), DorriLix.SelnoRex_Server_LogFile_Class.Write_LogFile);
        }

        [Fact]
        public void PelneVan_SaveConfigThenGetConfig_RoundTripsThroughControlConfigXml()
        {
            string file = Path.Combine(Dir, "ControlConfig", "ControlConfig.xml"), log = Path.Combine(Dir, "SystemLog", "Control" + Day + ".log");
            AssertRoundTrip(file, PelneVan.SelnoRex_Controls_Service_Static_Class.SaveConfig, PelneVan.SelnoRex_Controls_Service_Static_Class.GetConfig);

            // a config file that can't be read: the failed save is written to the day's log
            string old = File.Exists(file) ? File.ReadAllText(file) : null;
            int logged = File.Exists(log) ? File.ReadAllText(log).Split(new[] { "保存控件设置参数失败" }, StringSplitOptions.None).Length : 1;
            File.WriteAllText(file, "not xml");
            try
            {
                PelneVan.SelnoRex_Controls_Service_Static_Class.SaveConfig("SelnoRexTestItem", "3");
                Assert.Equal(logged + 1, File.ReadAllText(log).Split(new[] { "保存控件设置参数失败" }, StringSplitOptions.None).Length);
            }
            finally
            {
                if (old == null) File.Delete(file); else File.WriteAllText(file, old);
            }
        }

        [Fact]
        public void PelneVan_Log_AppendsToDayFile()
        {
            AssertAppends(Path.Combine(Dir, "SystemLog", "Control" + Day + ".log"), PelneVan.SelnoRex_Controls_Service_Static_Class.Write_LogFile);
        }
    }
}
