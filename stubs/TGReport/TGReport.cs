// Stand-in for the report viewer TGReport.exe, a separate program that this machine lacks.
// It only shows one window whose caption holds the /GUID: it was given, listing the lines of
// the /tgl: file it was given (one line per sensor handed over by TG-RenreTra).
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

static class TGReport
{
    static string Para(string[] args, string name) =>
        args.Where(a => a.StartsWith(name, StringComparison.OrdinalIgnoreCase)).Select(a => a.Substring(name.Length).Trim('"')).FirstOrDefault() ?? string.Empty;

    [STAThread]
    static void Main(string[] args)
    {
        string tgl = Para(args, "/tgl:");
        var lst = new ListBox { Dock = DockStyle.Fill };
        lst.Items.AddRange(File.Exists(tgl) ? File.ReadAllLines(tgl) : new[] { tgl + " not found" });
        var frm = new Form { Text = "Report-" + Para(args, "/GUID:"), Width = 700, Height = 300 };
        frm.Controls.Add(lst);
        Application.Run(frm);
    }
}
