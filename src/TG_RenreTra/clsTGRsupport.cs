/*
 * Starts the Thermoguard Report program for the list view's selected rows and closes its windows
 * again. OpenTGR finds and version-checks the program, closes windows left from an earlier launch,
 * aligns two paths in the report's ini, writes a .tgl settings file and starts the program with a
 * fresh GUID. CloseTGR finds windows by that GUID in myGUID.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;
using Parser;
using System.Text;

namespace TG_RenreTra
{
	public class clsTGRsupport
	{
		const string	cInnoUninstallRegKey		= @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Thermoguard_is1";
		const string	cMinTGRver					= "2.96.6.0";

		/// <summary>
		/// Null until OpenTGR reaches its launch step. After that it holds the GUID passed to the
		/// report, and it keeps it even when the start fails.
		/// </summary>
		string			myGUID;
		frmSensStat		frm;
		ListView		lv;
		clsIni			iniTGuard;
		string			tgCfgDir;


		[Conditional("DEBUG")]
		private static void dbg(string s)
		{
		}

		public clsTGRsupport(frmSensStat _frm, ListView _lv, clsIni _iniTGuard, string _tgCfgDir)
		{
			frm			= _frm;
			lv			= _lv;
			iniTGuard	= _iniTGuard;
			tgCfgDir	= _tgCfgDir;
		}

		public void CloseTGR()
		{
			// Popups are closed one at a time, with a new search after each WM_CLOSE, until no
			// window has this caption. While myGUID is null the caption is only the prefix.
			IntPtr hwndTGLivePopup = clsWinAPI.FindWindowByCaption(IntPtr.Zero, "~TGLive!~-" + myGUID);
			while(hwndTGLivePopup != IntPtr.Zero)
			{
				clsWinAPI.SendMessage(hwndTGLivePopup, clsWinAPI.WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
				hwndTGLivePopup = clsWinAPI.FindWindowByCaption(IntPtr.Zero, "~TGLive!~-" + myGUID);
			}
			// Without a launch there is no report window to look for.
			if(string.IsNullOrEmpty(myGUID))
				return;

			IntPtr hwndTGReport = clsWinAPI.FindWindow("TfrmMain", "Thermoguard Report-" + myGUID);
			if(hwndTGReport != IntPtr.Zero)
			{
				clsWinAPI.SendMessage(hwndTGReport, clsWinAPI.WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
			}
		}

		public string OpenTGR()
		{
			string	tgPath		= GST.GetRegKey(Registry.LocalMachine, cInnoUninstallRegKey, @"Inno Setup: App Path");

			if(string.IsNullOrEmpty(tgPath))
			{
				MessageBox.Show(@"Thermoguard installation path could not be read from registry.",
							@"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return string.Empty;
			}

			string	tgReport			= Path.Combine(tgPath, "TGReport", "TGReport.exe");

			if(!File.Exists(tgReport))
			{
				MessageBox.Show("Thermoguard Report\r\n" + tgReport + "\r\nnot found", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return string.Empty;
			}

			string	tgrVersion	= GST.getFileVersion(tgReport, false);

			// The versions are compared as normalized strings. An older report returns empty
			// before anything is closed or written.
			string	numVersion	= GST.normVersion(tgrVersion);
			string	minTgr		= GST.normVersion(cMinTGRver);
			if(string.Compare(numVersion, minTgr) < 0)
			{
				MessageBox.Show($"Thermoguard Report version {tgrVersion} is < than the minimum required version {cMinTGRver}.\r\nPlease update.",
					"Requirement not met", MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return string.Empty;
			}

			// Uses the previous GUID, before myGUID is replaced below.
			CloseTGR();

			string				tgrIni	= Path.Combine(Environment.GetEnvironmentVariable("ProgramData"), "TGReport Data", "TGReport.ini");
			clsIni				ini		= new clsIni(tgrIni);

			string				cfgPath	= ini.ReadStr("Options", "CfgDataDirTGMain", null, 255, true);
			string				s1		= cfgPath.ToUpper();
			// The ini value carries a trailing backslash and tgCfgDir does not, so one is added
			// both for this case-insensitive comparison and for the value written back.
			string				s2		= tgCfgDir.ToUpper() + @"\";

			if(!s1.Equals(s2))
			{
				MessageBox.Show(@"TG configuration path in TGReport ini:" + "\r\n" + cfgPath +	"\r\n" +
								"differs from\r\n" + @"TG configuration path used as parameter for TG-RenreTra:" + "\r\n" +
								tgCfgDir +	"\r\n" + @"Cfg Path in TGReport.ini will be changed to" + "\r\n" + tgCfgDir, @"Note", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				ini.WriteStr("Options", "CfgDataDirTGMain", tgCfgDir + @"\");
			}

			string				tgPrj	= ini.ReadStr("Options", "TGDataPath", null, 255, true);
			string				s3		= tgPrj.ToUpper();
			string				tgDataPath	= iniTGuard.ReadStr("TgFiles", "TgPath", null, 255, true);
			string				s4		= tgDataPath.ToUpper();

			// A differing data path is replaced by the one from TGuard.ini, and chkUserTg_Checked
			// under TfrmSetPath is set to true.
			if(!s3.Equals(s4))
			{
				MessageBox.Show(@"tg data path in TGReport ini:" + "\r\n" + tgPrj +				"\r\n" + @"differs from" + "\r\n" +
								@"tg data path in TGuard.ini:" + "\r\n" + tgDataPath +				"\r\n" + "\r\n" +
								@"tg Path in TGReport.ini will be changed to" + "\r\n" + tgDataPath, @"Note", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				ini.WriteStr("Options", "TGDataPath", tgDataPath);
				ini.WriteStr("TfrmSetPath", "chkUserTg_Checked", "true");
			}

			string			fileContent	= string.Empty;
			// Each selected row gives one line. It starts with its label from column 1, followed
			// by the stored '<label>-Live!' Settings value. When that value is missing or empty, a
			// default line is built from the form's position and half size, scaled by cpTo96.
			foreach(ListViewItem lvItem in lv.SelectedItems)
			{
				string prj = lvItem.SubItems[1].Text;
				string line = string.Empty;
				line		= ini.ReadStr(prj + "-Live!", "Settings", null, 255, true);
				if(!string.IsNullOrEmpty(line))
				{
					fileContent	+= prj + "," +  line + Environment.NewLine;
				}
				if(string.IsNullOrEmpty(line))
				{
					int t		= GSTgraph.cpTo96(frm, frm.Top + 10);
					int l		= GSTgraph.cpTo96(frm, frm.Left + 20);
					int w		= GSTgraph.cpTo96(frm, (frm.Width / 2));
					int h		= GSTgraph.cpTo96(frm, (frm.Height / 2));
					line		= prj + "," + t + "," + l + "," + "283,145" + ",1,1,1,1,1,1,1,1,1,0,0,30,1," + w + "," + h  + ",283,145,0,1,32768,1";
					fileContent	+= line + Environment.NewLine;																// default
				}
			}
			// The file sits beside TGReport.ini and is rewritten on each call. With no row
			// selected it is empty.
			string fileName = Path.Combine(Path.GetDirectoryName(tgrIni), "TG-RenreTra.tgl");
			string err			= GST.StrToFile(fileContent, fileName, Encoding.Default);
			myGUID			= System.Guid.NewGuid().ToString("B" ).ToUpper();					// Bracket style, Uppercase
			string args		= "/tgl:" + GST.quot(fileName) + " /GUID:" + myGUID + " /LOGFILE:nolog /hm";
			// The program starts only if the file was written. Any error is shown and gives an
			// empty result; otherwise the caller gets the GUID.
			if(string.IsNullOrEmpty(err))
				err			= GST.StartProgr(tgReport, args, -2);
			if(!string.IsNullOrEmpty(err))
			{
				MessageBox.Show(err, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return string.Empty;
			}

			return myGUID;
		}
	}
}
