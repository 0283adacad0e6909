/*
 * Calls the private Program.CheckParas by reflection with "/ID:7". It checks that the settings
 * come from TG-RenreTra-7.cfg in ProgramData's "Thermoguard Data" folder and that the command-line
 * "/HideGreen:0" overrides the file's HideGreen=1.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace TG_RenreTra.Tests
{
    public class StartTests
    {
        [Fact]
        public void IdTakesSettingsFromItsCfgFile()
        {
            using (var tg = new TgFolder())
            {
                Environment.SetEnvironmentVariable("ProgramData", tg.Dir);
                Directory.CreateDirectory(Path.Combine(tg.Dir, "Thermoguard Data"));
                File.WriteAllText(Path.Combine(tg.Dir, "Thermoguard Data", "TG-RenreTra-7.cfg"),
                    "[Settings]\r\nTGcfgPath=" + tg.CfgDir + "\\\r\nFilter=LOCATION='Lab 1' ; not a comment\r\nHideGreen=1 ; a comment\r\nTitle=Lab; 1\r\n");
                Type program = typeof(frmSensStat).Assembly.GetType("TG_RenreTra.Program");
                // The cfg name written above, TG-RenreTra-7.cfg, joins this appName with the ID.
                program.GetField("appName", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "TG-RenreTra");

                var ok = program.GetMethod("CheckParas", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "/ID:7", "/HideGreen:0" } });
                Assert.True((bool)ok);
                var p = GSTstov.prgParas;
                Assert.Equal(new object[] { "7", tg.CfgDir, "LOCATION=Lab·1 ; not a comment", "Lab; 1", false },
                    new object[] { p._ID, p._tgCfgDir, p._Filter, p._WinTitle, p._HideGreen });
            }
        }
    }
}
