/*
 * Runs the report path end to end. It builds three sensors, points the registry install path and
 * ProgramData at test locations, selects two rows and calls OpenTGR. It checks the returned GUID's
 * format, the .tgl list written beside TGReport.ini, and the arguments the started process
 * received. It then checks that an unwritable list gives an empty result and an error dialog.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace TG_RenreTra.Tests
{
    public class ReportTests
    {
        [Fact]
        public void ReportHandsSelectedSensorsToTheViewer()
        {
            using (var tg = new TgFolder())
            {
                tg.Add("T-01", "Lab 1", "Freezer A", 0, -25, -15);
                tg.Add("T-02", "Lab 1", "Fridge B", 3, 2, 8);
                tg.Add("T-03", "Lab 2", "Incubator", 4, 36, 38);
                tg.Params();
                // The viewer stand-in, registered as register.sh does, and its ini in line with TGuard.ini.
                string root = AppDomain.CurrentDomain.BaseDirectory;
                // Walks up from the test binaries until the solution file appears, so the path
                // holds at any build output depth.
                while (!File.Exists(Path.Combine(root, "TG-RenreTra.slnx")))
                    root = Path.GetDirectoryName(root);
                // The private key name is read by reflection, so the test writes under the same
                // key clsTGRsupport uses.
                string key = (string)typeof(clsTGRsupport).GetField("cInnoUninstallRegKey", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                Registry.LocalMachine.CreateSubKey(key).SetValue("Inno Setup: App Path", Path.Combine(root, "stubs", "TGReport", "bin"));
                // The test expects TGReport.ini and the list under ProgramData's "TGReport Data",
                // so redirecting the variable keeps both in the temporary folder.
                Environment.SetEnvironmentVariable("ProgramData", tg.Dir);
                string dataDir = Path.Combine(tg.Dir, "TGReport Data");
                Directory.CreateDirectory(dataDir);
                File.WriteAllText(Path.Combine(dataDir, "TGReport.ini"),
                    "[Options]\r\nCfgDataDirTGMain=" + tg.CfgDir + "\\\r\nTGDataPath=" + tg.Dir.Replace('/', '\\') + "\\Files\r\n" +
                    "[T-01-Live!]\r\nSettings=10,20,300,200,1\r\n");

                var frm = new frmSensStat();
                frm.Show();
                var lv = TgFolder.Lv(frm);
                // Every row except T-03 is selected, so only T-01 and T-02 should reach the list.
                foreach (ListViewItem itm in lv.Items)
                    itm.Selected = itm.SubItems[1].Text != "T-03";
                string guid = TgFolder.Field<clsTGRsupport>(frm, "tgr").OpenTGR();

                Assert.Matches("^{[0-9A-F]{8}(-[0-9A-F]{4}){3}-[0-9A-F]{12}}$", guid);
                string tgl = Path.Combine(dataDir, "TG-RenreTra.tgl");
                // T-02 has no "-Live!" section, so its line holds defaults built from the form's
                // top + 10, left + 20, half width and half height, each passed through
                // GSTgraph.cpTo96. T-01 copies its five numbers from [T-01-Live!].
                string dflt = "T-02," + GSTgraph.cpTo96(frm, frm.Top + 10) + "," + GSTgraph.cpTo96(frm, frm.Left + 20) + ",283,145,1,1,1,1,1,1,1,1,1,0,0,30,1,"
                    + GSTgraph.cpTo96(frm, frm.Width / 2) + "," + GSTgraph.cpTo96(frm, frm.Height / 2) + ",283,145,0,1,32768,1";
                // Lines are compared sorted because their order in the file is not checked.
                Assert.Equal(new[] { "T-01,10,20,300,200,1", dflt }.OrderBy(l => l), File.ReadAllLines(tgl).OrderBy(l => l));

                string args = null;
                int pid = 0;
                // Scans /proc up to 100 times, 100 ms apart (about ten seconds), for a process
                // whose command line contains the GUID. In cmdline the arguments are separated by
                // NUL characters, which are turned into spaces here.
                for (int i = 0; i < 100 && args == null; i++, Thread.Sleep(100))
                    foreach (string dir in Directory.GetDirectories("/proc"))
                    {
                        string cmd = "";
                        // An entry that disappears or cannot be read between listing and reading
                        // is skipped.
                        try { cmd = File.ReadAllText(Path.Combine(dir, "cmdline")).Replace('\0', ' '); } catch (IOException) { } catch (UnauthorizedAccessException) { }
                        // 13 is the length of "TGReport.exe ", so the substring begins at the
                        // first argument.
                        if (cmd.Contains(guid) && int.TryParse(Path.GetFileName(dir), out pid))
                            args = cmd.Substring(cmd.IndexOf("TGReport.exe ") + 13).Trim();
                    }
                Assert.Equal("/tgl:" + tgl + " /GUID:" + guid + " /LOGFILE:nolog /hm", args);
                Process.GetProcessById(pid).Kill();

                // A list that cannot be written is reported, and no viewer is started on it.
                File.Delete(tgl);
                // A directory under the list's name makes writing the file fail.
                Directory.CreateDirectory(tgl);
                string shown = null;
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                // The error dialog blocks OpenTGR. A WinForms timer on the same message loop
                // closes every other open form and records its caption.
                timer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != frm).ToList()) { shown = f.Text; f.Close(); } };
                timer.Start();
                Assert.Equal(string.Empty, TgFolder.Field<clsTGRsupport>(frm, "tgr").OpenTGR());
                timer.Stop();
                Assert.Equal("Error", shown);
                frm.Close();
            }
        }
    }
}
