/*
 * Starts the program: it makes the process DPI aware, loads the embedded Parser.dll and registers
 * an assembly resolver, then checks the startup parameters and opens frmSensStat only if they
 * pass. Each parameter can come from the command line or, when missing there, from a per-ID .cfg
 * file under ProgramData. Checked values go into GSTstov.prgParas. Order matters: appName is set
 * before CheckParas, which sets fnIniCfgBase before myGetPara reads any file.
 */
using System.Diagnostics;
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;

namespace TG_RenreTra
{
internal static class Program
{
    static string appName;
    /// <summary>
    /// Path prefix of the per-ID settings file, "&lt;ProgramData&gt;\Thermoguard
    /// Data\&lt;appName&gt;-"; the ID and ".cfg" are appended to it.
    /// </summary>
    static string fnIniCfgBase;

    [Conditional("DEBUG")]
    static void dbg (string s)
    {
    }

    /// <summary>
    /// A command-line value "/&lt;sPara&gt;:" wins. Only when it is empty and an ID is known is key
    /// sPara read from section "Settings" of that ID's file. For example, with /ID:A and no
    /// /Title:, Title comes from "&lt;appName&gt;-A.cfg".
    /// </summary>
    static string myGetPara(string[] args, string sPara, bool supportComment = true)
    {
        string sVal = String.Empty;
        GST.GetPara(args, "/"+sPara+":", out sVal);
        if (String.IsNullOrEmpty(sVal) && !String.IsNullOrEmpty(GSTstov.prgParas._ID))
        {
            clsIni ini = new clsIni(fnIniCfgBase + GSTstov.prgParas._ID + ".cfg");
            sVal = ini.ReadStr("Settings", sPara, String.Empty, 8192, supportComment);
        }
        return sVal;
    }

    static bool CheckParas(string[] args)
    {
        fnIniCfgBase = Path.Combine(Environment.GetEnvironmentVariable("ProgramData"), "Thermoguard Data", appName + "-");
        string sHint =
          "Usage:\r\n"
        + appName +".exe /TGcfgPath:<Path to TG configuration files> [/title:<caption>] [/Filter:<filter definition>] [/HideGreen:<0|1>] [/ID:<id>]\r\n\r\n"
        + "or alternatively:\r\n"
        + appName +".exe /ID:<id> and get other settings from file\r\n"
        + fnIniCfgBase + "<id>" + ".cfg" + "\r\n"
        + "(see documentation)";

        if (args.Length < 1)
        {
            MessageBox.Show(sHint, "Please restart with parameter(s)", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
        }
        // The ID is read before any other parameter so that their file fallback can find the ID's
        // file.
        GSTstov.prgParas._ID = myGetPara(args, "ID");
        if (!String.IsNullOrEmpty(GSTstov.prgParas._ID))
        {
            string fnId = fnIniCfgBase + GSTstov.prgParas._ID + ".cfg";
            if (!File.Exists(fnId))
            {
                MessageBox.Show( "Configuration file specified as program parameter \"/ID:" + GSTstov.prgParas._ID +"\"\r\n" +
                    fnId + "\r\nnot found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
        }
        GSTstov.prgParas._tgCfgDir = myGetPara(args, "TGcfgPath");

        // With only /ID: given, the configuration path must come from the ID's file.
        if (String.IsNullOrEmpty(GSTstov.prgParas._ID) && String.IsNullOrEmpty(GSTstov.prgParas._tgCfgDir))
        {
            MessageBox.Show("One of the following command line parameters must be specified on startup:\r\n"
                + "/TGcfgPath:<Path to TG configuration files>\r\n"
                + "or alternatively\r\n"
                + "/ID:<id>", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
        }

        GSTstov.prgParas._tgCfgDir = GSTstov.prgParas._tgCfgDir.TrimEnd(new char[]{'\\'}).Trim();
        string fn;
        // Path.Combine can throw on a path with invalid characters, so the error is shown instead
        // of ending the program.
        try
        {
            fn = Path.Combine(GSTstov.prgParas._tgCfgDir, "TGuard.scx");
        }
        catch (Exception e)
        {
            MessageBox.Show("Please check your parameter(s). Do not append '\\' to TG configuration path.\r\n" +
                e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
        }
        if (!File.Exists(fn))
        {
            MessageBox.Show(fn + "\r\nnot found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
        }
        fn = Path.Combine(GSTstov.prgParas._tgCfgDir, "TGuard.ini");
        if (!File.Exists(fn))
        {
            MessageBox.Show(fn + "\r\nnot found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
        }
        GSTstov.prgParas._Filter = GST.ReplSpcInSingleQuotes(myGetPara(args, "Filter", false), GSTstov.cReplSpcInQuery);
        GSTstov.prgParas._WinTitle = myGetPara(args, "Title", false);
        GSTstov.prgParas._HideGreen = GST.strToBool(myGetPara(args, "HideGreen"));
        
        return true;
    }

    /// <summary>
    /// Returns the assembly stored by EmbeddedAssembly under the requested name.
    /// </summary>
    static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
    {
        return EmbeddedAssembly.Get(args.Name);
    }

    [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
    [STAThread]
    static void Main(string[] args)
    {
        dpiAware.SetProcessDPIAware();

        // Runs before frmSensStat is created so that any type from Parser.dll can be resolved
        // through the handler.
        EmbeddedAssembly.Load(typeof(Program).Namespace, "Parser.dll");
        AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        // Must be set before CheckParas, which builds fnIniCfgBase and the usage text from it.
        appName = Assembly.GetExecutingAssembly().GetName().Name;
        if ( !CheckParas(args) )
            return;
        Application.Run(new frmSensStat()); 
    }
}
}
