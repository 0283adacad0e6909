/*
 * Builds a throwaway server folder for the tests: a TGuard.ini naming the data path and poll
 * settings, an scx sensor file written through clsSCX, and a tgc folder holding one reading file
 * per sensor. Tests add sensors with Add, write or replace readings with Tgc, and call Params
 * before opening any window. Dispose deletes the whole folder. Field and Lv reach private fields
 * by reflection.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using System.Reflection;
using System.Windows.Forms;
using TG_RenreTra;
using Xunit;

// WinForms and the program's static settings (GSTstov.prgParas) allow one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TG_RenreTra.Tests
{
    /// <summary>
    /// A monitoring server's files in a temporary folder: TGcfg/TGuard.ini and TGuard.scx
    /// (written by clsSCX), the data folder Files/ (TgPath) and tgc/ beside it.
    /// </summary>
    public class TgFolder : IDisposable
    {
        public readonly string Dir, CfgDir, TgcDir;
        public readonly clsSCX Scx;

        public TgFolder(string dir = null, string pollMode = "1")
        {
            // A folder named by a new GUID under the temp path keeps each test apart from files
            // left by another.
            Dir = dir ?? Path.Combine(Path.GetTempPath(), "tgtest-" + Guid.NewGuid().ToString("N"));
            CfgDir = Path.Combine(Dir, "TGcfg");
            TgcDir = Path.Combine(Dir, "tgc");
            Directory.CreateDirectory(CfgDir);
            Directory.CreateDirectory(TgcDir);
            Directory.CreateDirectory(Path.Combine(Dir, "Files"));
            // TgPath in the server's own backslash form (MONO_IOMAP resolves it here).
            File.WriteAllText(Path.Combine(CfgDir, "TGuard.ini"),
                "[TgFiles]\r\nTgPath=" + Dir.Replace('/', '\\') + "\\Files\r\n" +
                "[Poll]\r\n; PollMode 0 polls every PollIntervalMin minutes; readings older than two intervals are OLD\r\n" +
                "PollMode=" + pollMode + "\r\nPollIntervalMin=5\r\n");
            // The scx file starts empty; clsSCX keeps the sensors in allSensors and WriteAll
            // rewrites the file.
            File.WriteAllBytes(Path.Combine(CfgDir, "TGuard.scx"), new byte[0]);
            Scx = new clsSCX(Path.Combine(CfgDir, "TGuard.scx"));
        }

        public clsSCX.aSensor Add(string label, string location, string descr, byte port, float lo, float hi, string tgcLine = null, byte poll = 1)
        {
            var sens = new clsSCX.aSensor();
            // Every string property is set to an empty string and arrNonAlarm to 42 bytes before
            // the given values are applied.
            foreach (PropertyInfo p in typeof(clsSCX.aSensor).GetProperties())
                if (p.PropertyType == typeof(string)) p.SetValue(sens, string.Empty);
            sens.arrNonAlarm = new byte[42];
            sens.Label = label;
            sens.Location = location;
            sens.Description = descr;
            sens.SCPort = port;
            sens.IPAddr = "10.0.0." + (Scx.allSensors.Count + 1);
            sens.LoLimitDeg = lo;
            sens.HiLimitDeg = hi;
            sens.ParticipateInPoll = poll;
            Scx.allSensors.Add(label, sens);
            Scx.WriteAll();
            if (tgcLine != null) Tgc(label, tgcLine);
            return sens;
        }

        /// <summary>
        /// Replaces the sensor's whole tgc file with one CRLF-ended line, which is how tests change
        /// a reading between refreshes.
        /// </summary>
        public void Tgc(string label, string line) => File.WriteAllText(Path.Combine(TgcDir, label + ".tgc"), line + "\r\n");

        /// <summary>Sets the start parameters as Program.CheckParas does; no layout is stored for the ID.</summary>
        public void Params(string filter = "", bool hideGreen = false, string id = "test")
        {
            // Deletes every value in the program's registry key whose name starts with the ID.
            // Because of StartsWith, the ID "test" also matches names beginning "testLayout".
            using (var key = Registry.CurrentUser.CreateSubKey(GSTstov.cBaseRegKey))
                foreach (string name in key.GetValueNames().Where(n => n.StartsWith(id)))
                    key.DeleteValue(name);
            // Clears the static summary handle so a window from an earlier test does not count as
            // open.
            GSTstov.hwndMySumm = IntPtr.Zero;
            GSTstov.prgParas = new GSTstov.clsPrgParas
            {
                _tgCfgDir = CfgDir,
                _Filter = GST.ReplSpcInSingleQuotes(filter, GSTstov.cReplSpcInQuery),
                _HideGreen = hideGreen,
                _ID = id
            };
        }

        public void Dispose() => Directory.Delete(Dir, true);

        public static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        public static ListView Lv(frmSensStat frm) => Field<ListView>(frm, "lv");
    }
}
