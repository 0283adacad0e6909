using System;
using System.Collections.Generic;
using System.Diagnostics;       // Process
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;        // Assembly
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using System.Threading.Tasks;

using Microsoft.Win32;          // für die Registry

public static class GST
{
    // DateTime formats
    public const string myDTformat = "dd.MM.yyyy HH:mm:ss";         // for Excel: "dd.MM.yy HH:mm:ss";
    public const string myDTformatForSort = "yyyy-MM-dd HH:mm:ss";  // for Excel: "yy-MM-dd HH:mm:ss" >> "2019-05-30 14:12:55";

    private static readonly char UTF8_ReplacementChar = '\uFFFD';  // Unicode scalar value for "�"

    // Vars to find row with a certain entry and set this row as the topmost row, while selected rows need to stay selected
    private static string txtOldTopRow;
    private static string txtOldCurrentCell;

    // Constants
    public static string cTrennTab = "\t";
    public static string cBackSpace = "\b";

    // Some Enums
    public enum statModes { ok, warn, err }

    // Vars
    public static char[] invalidFileChars = Path.GetInvalidFileNameChars();
    public static char[] invalidPathChars = Path.GetInvalidPathChars();
    //
    // Allow creation of a Cursor from a resource file stream
    [DllImport("User32.dll", EntryPoint = "LoadCursorFromFile")]
    private static extern IntPtr LoadCursorFromFile(string str);
    //
    [System.Diagnostics.Conditional("DEBUG")]
    private static void dbgi(string s)
    {
    }
    //
    public static string gropft() => "<placeholder-password>";
    //
    // Vars and Version Information
    public static string getExeName() => Assembly.GetExecutingAssembly().Location;
    public static string getAppName() => Assembly.GetExecutingAssembly().GetName().Name;
    public static string getAppPath() => Path.GetDirectoryName(Application.ExecutablePath);
    //
    // Show App name and Version for Startup form
    public static string ShowVersion(bool showBuild = false, bool showRev = false, bool vVerbose = true, bool returnVerOnly = false)
        // see Properties / Assembly Information / AssemblyTitle
    {
        Assembly assembly = Assembly.GetExecutingAssembly();
        object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
        string Ver = assembly.GetName().Version.Major.ToString();
                          Ver += "."; Ver += assembly.GetName().Version.Minor;
        if (showBuild) {  Ver += "."; Ver += assembly.GetName().Version.Build;       }
        if (showRev)   {  Ver += "."; Ver += assembly.GetName().Version.Revision;    }
        string title = ((AssemblyTitleAttribute)attributes[0]).Title;

        if (returnVerOnly) return Ver;
        else if (vVerbose) return title + " - Version " + Ver;                  // Title - Version 6.0
        else               return title +            " V" + Ver;                // Title V6.0
    }
    //
    // Mouse cursors
    public static void ptrWait() { Cursor.Current = Cursors.WaitCursor;     }
    public static void ptrNorm() { Cursor.Current = Cursors.Default;        }
    //
    public static Cursor LoadCursorFromResource(string resourceName)
    // Load an embedded custom cursor
    {
        try
        {
            // Cusor.Load() cannot load from Stream, so we need to create a temp .cur and load it from there
            using Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
            // A GUID-based temp name means two concurrent loads never write the same file.
            // LOCALAPPDATA must be set and writable, or the wrapped exception is thrown.
            string tempCursor = Path.Combine(Environment.GetEnvironmentVariable("LOCALAPPDATA"), Guid.NewGuid().ToString("N") + "_temp.bin");
            using (FileStream fileStream = new FileStream(tempCursor, FileMode.Create))
            {
                stream.CopyTo(fileStream);
            }
            // The cursor handle is loaded from the temp file before the file is deleted. Deleting
            // the file first would leave nothing to load.
            Cursor c = new Cursor(LoadCursorFromFile(tempCursor));
            File.Delete(tempCursor);
            return c;
        }
        catch (Exception ex)
        {
            throw new Exception($"LoadCursorFromResource: " + ex.Message);
        }
    }
    //
    public static string LoadTxtFromResourceTextFile(string fnTxt)
    {
        try
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Single throws unless exactly one resource name ends with fnTxt, so the suffix must
            // be unique among all embedded resources.
            string resourceName = assembly.GetManifestResourceNames().Single(str => str.EndsWith(fnTxt));

            using (Stream s = assembly.GetManifestResourceStream(resourceName))
            using (StreamReader sr = new StreamReader(s))
                return sr.ReadToEnd();
        }
        catch (Exception ex)
        {
            throw new Exception($"LoadTxtFromResourceTextFile: " + ex.Message);
        }
    }
    //
    // String handling statics
    /// <summary>Enquote</summary>
    public static string quot(this string s) => "\"" + s + "\"";
    /// <summary>Enbracket</summary>
    public static string br(string s) => "[" + s + "]";
    /// <summary>Enparenthesize</summary>
    public static string brr(string s) => "(" + s + ")";
    /// <summary>Tags</summary>
    public static string brp(string s) => "<" + s + ">";
    //
    public static string add1s(int cnt, string sSg, string sPl = "")
    {
        // Singular: "~one job" gives "one job", plain "job" gives "1 job". Every other count,
        // including 0, is plural: "[x] entries" with 3 gives "3 entries", and no plural gives "3
        // jobs".
        if (cnt == 1) {
            if (sSg.Contains("~")) {
                return sSg.Replace("~", string.Empty);
            }
            else return "1 " + sSg;
        }
        else {
            if (!string.IsNullOrEmpty(sPl)) {
                if (sPl.Contains("[x]")) return sPl.Replace("[x]", cnt.ToString());    // ersetze das [x] im sPl-Parameter durch die Anzahl
                else                     return cnt.ToString() + " " + sPl;
            }
            else                         return cnt.ToString() + " " + sSg + "s";
        }
    }
    //
    public static string cutStr(string s, int l) => (s.Length <= l) ? s : s.Substring(0, l);
    //
    public static string myTime() => DateTime.Now.ToString("HH:mm:ss.fff");
    //
    public static string myDTs() => DateTime.Now.ToString(@"yyyy-MM-dd_HH\hmm\mss\sfff\m\s");
    //
    public static string myDTsOnAt() => DateTime.Now.ToString(@"\o\n yyyy-MM-dd \a\t HH:mm:ss");
    //
    public static string DTsortToDTreadable(string sDtSort)
    {
        if (string.IsNullOrEmpty(sDtSort)) return sDtSort;
        try
        {
            // "2019-05-30 14:12:55" becomes "30.05.2019 14:12:55". Text that does not parse is
            // returned unchanged, so the caller cannot tell it failed.
            DateTime t = DateTime.ParseExact(sDtSort, myDTformatForSort, null);
            return t.ToString(myDTformat);
        }
        catch (Exception) 
        {
            return sDtSort;
        }
    }
    //
    public static string DTreadableToDTsort(string sDtReadable)
    {
        if (string.IsNullOrEmpty(sDtReadable)) return sDtReadable;
        try
        {
            DateTime t = DateTime.ParseExact(sDtReadable, myDTformat, null);
            return t.ToString(myDTformatForSort);
        }
        catch (Exception)
        {
            return sDtReadable;
        }
    }
    //
    public static string msgEx(Exception ex)
    {
        string s = ex.Message;
        //
        if (ex.InnerException != null) s += "\r\n" + ex.InnerException.Message;
        return s;
    }
    //
    public static bool isAdmin() => (new WindowsPrincipal(WindowsIdentity.GetCurrent())).IsInRole(WindowsBuiltInRole.Administrator);
    //
    public static bool strToBool(string s)
    {
        // Trims and compares case-insensitively, including the German "JA" and "WAHR". sIsTrue
        // does the same without trimming.
        s = s.Trim();
        return (s.Equals("1") || s.ToUpper().Equals("YES") || s.ToUpper().Equals("JA") || s.ToUpper().Equals("TRUE") || s.ToUpper().Equals("WAHR"));
    }
    public static string boolTo01(bool b) => b ? "1" : "0";
    //
    public static string boolToYN(bool b, bool inCapital = false)
    {
        if (inCapital) return (b) ? "YES" : "NO";
        else           return (b) ? "yes" : "no";
    }
    //
    public static string NullOneToSq(byte b) => (b == 1) ? "■" : "□";
    //
    public static void addTxt(ref string s, string sAdd)
    {
        if (string.IsNullOrEmpty(s)) s = sAdd;
        else s += "\r\n" + sAdd;
    }
    //
    public static bool sIsTrue(string s)
    {
        s = s.ToUpper();
        return ((s.Equals("1") || s.Equals("TRUE") || s.Equals("WAHR") || s.Equals("YES") || s.Equals("JA")));
    }

    // Get File Version
    public static string getFileVersion(string filename, bool onlyMajMin = false)
    {
        FileVersionInfo myFileVersionInfo;
        //
        try { myFileVersionInfo = FileVersionInfo.GetVersionInfo(filename);     }
        catch (Exception ex) {
            string s = "!Err trying to read file version for file " + filename + ": " + ex.Message;
            Trace.WriteLine(s);
            throw new Exception(s);
        }
        string sVer = string.Format("{0}.{1}", myFileVersionInfo.FileMajorPart, myFileVersionInfo.FileMinorPart);
               sVer = string.Concat(sVer, ".", string.Format("{0}.{1}", myFileVersionInfo.FileBuildPart, myFileVersionInfo.FilePrivatePart));
        if (onlyMajMin) sVer = string.Format("{0}.{1}", myFileVersionInfo.FileMajorPart, myFileVersionInfo.FileMinorPart);
        return sVer;
    }
    //
    public static string FileToStr(string fn, Encoding encoding)
    {
        try
        {
            if (File.Exists(fn)) {
                // A missing file gives an empty string, and errors come back as text starting with
                // "!ERROR in FileToStr:", so callers must check that prefix.
                FileStream fileStream = new FileStream(fn, FileMode.Open, FileAccess.Read);
                StreamReader reader1 = new StreamReader(fileStream, encoding);
                string str = reader1.ReadToEnd();
                reader1.Close();
                return str;
            }
            else return string.Empty;        
        }
        catch (Exception ex) { return "!ERROR in FileToStr: " + msgEx(ex); }
    }
    //
    public static string StrToFile(string s, string fn, Encoding encoding)
    {
        try { 
            // FileMode.Create overwrites an existing file. Failures are traced and their message
            // is returned; an empty string means the text was written.
            StreamWriter sw = new StreamWriter(new FileStream(fn, FileMode.Create, FileAccess.Write), encoding);
            try { sw.Write(s); sw.Flush(); }
            finally { sw.Close();  }
        }
        catch (Exception ex) { Trace.WriteLine(ex.Message); return ex.Message; }
        return string.Empty;
    }
    //
    public static void AppendCRLFToFile(string fn) // use only if you are absolutely sure in advance that it is a text file with CRLF, otherwise it will be destroyed!
    {
        try { File.AppendAllText(fn, Environment.NewLine); }
        catch (Exception ex) { Trace.WriteLine("Fatal Error: " + msgEx(ex)); }
    }
    //
    // Get parts of a string
    public static string RightFromChar(string s, string c)
    {
        if (string.IsNullOrEmpty(s)) return string.Empty;
        int i = s.IndexOf(c);
        // i + 1 skips one character, so c is expected to be a single character:
        // RightFromChar("a:b:c", ":") gives "b:c", and the Rev form gives "c".
        return (i < 0) ? string.Empty : s.Substring(i + 1);
    }
    public static string RightFromCharRev(string s, string c)
    {
        if (string.IsNullOrEmpty(s)) return string.Empty;
        int i = s.LastIndexOf(c);
        return (i < 0) ? string.Empty : s.Substring(i + 1);
    }
    public static string LeftFromChar(string s, string c)
    {
        if (string.IsNullOrEmpty(s)) return string.Empty;
        int i = s.IndexOf(c);
        // LeftFromChar("a:b:c", ":") gives "a", and the Rev form gives "a:b"; without a match the
        // result is empty, not the whole string.
        return (i < 0) ? string.Empty : s.Substring(0, i);
    }
    public static string LeftFromCharRev(string s, string c)
    {
        if (string.IsNullOrEmpty(s)) return string.Empty;
        int i = s.LastIndexOf(c);
        return (i < 0) ? string.Empty : s.Substring(0, i);
    }
    //
    public static string ReplNonPrtblChrs(string s)
    {
        string r = string.Empty;
        foreach (char c in s)
        {
            int iCode = c;
            // Brackets and '#' are escaped too, so the "[#n]" markers stay unambiguous: "a b"
            // gives "a[#32]b". 160 is the no-break space, and everything above 255 is escaped as
            // well.
            if (char.IsControl(c) || c == '[' || c == ']' || c == '#' || c== '|' || c == ' ' || iCode == 160 || iCode > 255)
            {
                r += "[#" + iCode + "]";
                continue;
            }
            r += c;
        }
        return r; 
    }
    //
    public static string StartProgr(string name, string arguments, int ms = -2)
    // name contains executable's path, too. 
    // ms = -2 >> dont't wait at all; ms = -1 >> wait 4 ever; ms = timeout in ms
    // returns an empty string on success, otherwise an error message
    {
        // An empty return means the process started; anything else is an error message.
        if (!File.Exists(name)) return "Program " + GST.quot(name) + " not found.";

        try
        {
            Process Prozess = new Process { StartInfo = { FileName = name } };
            Prozess.StartInfo.Arguments = arguments;
            Prozess.Start();
            // -2 returns at once and -1 waits without limit. After a timed wait the result is
            // empty whether the process ended or the time ran out; any other negative value fails
            // and its message is returned.
            if (ms != -2) {
                if (ms == -1) Prozess.WaitForExit();
                else          Prozess.WaitForExit(ms);
            }
        }
        catch (Exception ex) { return GST.msgEx(ex); }

        return string.Empty;
    }
    //
    public static string startNewProcess(string fn, List<string> lstArgs, string dmnName = "", string usrName = "", string password = "", bool msgboxOnExc = false, string lng = "en")
    {
        // returns an empty string on success, otherwise the error text
        // default constructor below sets: ErrorDialog = false; CreateNoWindow = false;
        string sParams = string.Empty;
        if (lstArgs != null) {
            foreach (string sPara in lstArgs)
            {
                // An argument with both "/" and ":" is split at the first colon and only its value
                // is quoted: /out:my file.txt becomes /out:"my file.txt". Every other argument is
                // quoted whole.
                if (sPara.Contains("/") && sPara.Contains(":")) sParams += " " + LeftFromChar(sPara, ":") + ":" + quot(RightFromChar(sPara, ":"));
                else                                            sParams += " " + quot(sPara);
            }
            sParams = sParams.Trim();
        }
        // sUsr is used only in the error text.
        string sUsr = dmnName + "\\" + usrName;
        //
        ProcessStartInfo startInfo = new ProcessStartInfo
        {
            FileName = fn,                              // that's the (scheduled) executable
            UserName = usrName,                         // if we are not in the domain, then using the UserName without UserDomain we may automatically
            Domain = dmnName,                           // run as priviliged user, if this user is an admin on this host
            Arguments = sParams,
            UseShellExecute = false,                    // must be false if you are using a user name / password!
            WorkingDirectory = Path.GetDirectoryName(fn)    // if you don't configure the WorkingDirectory same as the executable's exe dir, then you may wonder
        };
        //
        if (!string.IsNullOrEmpty(password)) {
            startInfo.Password = new System.Security.SecureString();
            foreach (char c in password) startInfo.Password.AppendChar(c);
        }
        //
        try {
            Process process = new Process { StartInfo = startInfo };
            process.Start();
        }
        catch (Exception ex) {
            string sErrMsg;
            string sFullErr = string.Empty;
            if (lng == "de") {
                sErrMsg = "Fehler beim Versuch einen neuen Prozess zu starten";
                sFullErr = sErrMsg + ":\r\n" + GST.msgEx(ex);
                if (!string.IsNullOrEmpty(usrName)) sFullErr += "\r\n\r\nBenutzer:\r\n" + sUsr;
                sFullErr +=                           "\r\n\r\nProgramm:\r\n" + fn;
            }
            else {
                sErrMsg = "Error when trying to start a new process";
                sFullErr = sErrMsg + ":\r\n" + GST.msgEx(ex);
                if (!string.IsNullOrEmpty(usrName)) sFullErr += "\r\n\r\nExecuting user:\r\n" + sUsr;
                sFullErr +=                           "\r\n\r\nExecutable:\r\n" + fn;
            }
            if (lstArgs != null)                    sFullErr +=                   "\r\n\r\nParameter:\r\n" + sParams;
            if (msgboxOnExc) MessageBox.Show(sFullErr, sErrMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return sFullErr;
        }
        return string.Empty;
    }

    //
    // Generate a random double between min. and max. value
    public static double myNextDouble(Random rng, double min, double max)
    {
        // NextDouble lies in [0, 1), so the result lies in [min, max): with min 2, max 5 and 0.5
        // drawn, the result is 3.5.
        return min + rng.NextDouble() * (max - min);
    }
    //
    // Check if a string represents a number
    public static bool IsNumeric(string s)
    {
        // Null and empty both count as non-numeric.
        if (s == null) s = string.Empty;
        if (s.Length > 0)
        {
            // en-US makes '.' the decimal separator. NumberStyles.Any also admits thousands
            // separators, a currency symbol and exponents, so "1,000" and "$5" count as numeric.
            System.Globalization.CultureInfo customCulture = new System.Globalization.CultureInfo("en-US", true);    // need en-US number format since . is decimal sep
            //
            bool isNum = Double.TryParse(s, System.Globalization.NumberStyles.Any, customCulture.NumberFormat, out double Result);
            return isNum;
        }
        return false;
    }
    //
    // Get the local decimal separator in a language/culture/country independent way
    public static string decSep() => Convert.ToString(1.1).Substring(1, 1);
    //
    //
    // Command Line Parameters
    // =======================
    public static bool GetPara(string[] cmdArgs, string searchPara, out string paraVal)
    // Search for a specified command line parameter
    // needs "using System;"
    {
        //
        paraVal = string.Empty;
        foreach (string CurPara in cmdArgs)
        {
            // A search for a valued parameter must include the colon, e.g. "/out:", because the
            // comparison covers the text up to and including the first colon.
            searchPara = searchPara.ToUpper();
            int i = CurPara.IndexOf(':'); // e.g. '/out:"my output file.txt"'
            // A colon at index 0 or 1 does not count as a separator, so such an argument is
            // matched as a plain flag.
            if (i > 1)
            {
                if (searchPara.Equals(CurPara.Substring(0, i + 1).ToUpper()))
                {
                    paraVal = CurPara.Substring(i + 1);
                    return true;
                }
            }
            else // e.g. just "/debug"
            {
                searchPara = searchPara.ToUpper();
                // A trailing "*" matches by prefix, case-insensitively: "/RUN*" matches "/RUNNOW".
                // Flags report paraVal "True", and the first match wins.
                if (searchPara.Equals(CurPara.ToUpper()) || (searchPara.EndsWith("*") && CurPara.ToUpper().StartsWith(GST.LeftFromChar(searchPara, "*")))) // e.g. AutoSync.exe sync.cfg /RUN*
                {
                    paraVal = "True";
                    return true;
                }
            }
        }
        return false; // in case no fitting parameter was found
    }
    //

    public static bool GetPara(string[] cmdArgs, string SearchPara)
    {
        return GetPara(cmdArgs, SearchPara, out _);
    }

    // If we need to send any special chars to the sendkeys send function, they need to be wrapped in {}. I guess the most important chars are: +, ^, %, ~, (, or )
    public static string EncodeForSendKeys(string s) => Regex.Replace(s, "[+^%~()]", "{$0}");
    //
    // Get the letter case sensitive exact path provided an inaccurate one, e.g. "users" folder instead of "Users" folder
    public static bool GetExactPath(string path, out string exactPath)
    {
        bool retval = false;
        exactPath = null;

        DirectoryInfo spath_dir = new DirectoryInfo(path);
        //
        if (File.Exists(path) || spath_dir.Exists)   //Path exists (i.e. can be a file or a folder path but doesnt need to end on a folder)
        {
            List<string> _subpaths = new List<string>();

            DirectoryInfo parent_directory = spath_dir.Parent;
            while (parent_directory != null)
            {
                // Enumerating with the name as search pattern returns the entry with the casing
                // stored on disk; a match exists because the path was checked to exist.
                FileSystemInfo foundSrchSubDir = parent_directory.EnumerateFileSystemInfos(spath_dir.Name).First();

                _subpaths.Add(foundSrchSubDir.Name);

                spath_dir = parent_directory;
                parent_directory = spath_dir.Parent;
            }

            string firstsub = spath_dir.FullName;
            if (firstsub.Contains(':'))
            {
                // Drive roots are upper-cased, so "c:\" becomes "C:\".
                firstsub = firstsub.ToUpper();
            }
            else
            {
                string[] arrParts = firstsub.Split('\\');
                // UNC server and share parts are title-cased instead of read back from disk.
                firstsub = string.Join("\\", arrParts.Select(part => CultureInfo.CurrentCulture.TextInfo.ToTitleCase(part)));
            }

            _subpaths.Add(firstsub);   //add drive letter and first subpath

            _subpaths.Reverse();
            exactPath = Path.Combine(_subpaths.ToArray());
            retval = true;
        }
        return retval;
    }


    //
    // Registry Stuff (not very elegant, but works well and warns if something goes worong)
    // Damit man im Eifer des geschehens nicht RegistryKey vergisst: https://msdn.microsoft.com/de-de/library/microsoft.win32.registrykey(v=vs.110).aspx
    public static string SetRegKeyDWord(RegistryKey baseKey, string subkey, string setting, int value)
    {
        try {
            RegistryKey key = baseKey.CreateSubKey(subkey);
            key.SetValue(setting, value, RegistryValueKind.DWord);
            key.Close();
            return string.Empty;
        }
        catch (Exception ex) { return ex.Message; }
    }
    //
    public static string SetRegKey(RegistryKey baseKey, string subkey, string setting, string value)
    {
        try {
            RegistryKey key = baseKey.CreateSubKey(subkey);
            key.SetValue(setting, value);
            key.Close();
            return string.Empty;
        }
        catch (Exception ex) { return ex.Message; }
    }
    //
    public static string GetRegKey(RegistryKey aKey, string sSubKey, string sEntry)
    {
        aKey = aKey.OpenSubKey(sSubKey);
        if (aKey != null) {
            // The sentinel default separates a missing value from a stored one. A missing value
            // and a missing subkey both yield an empty string.
            string sRetVal = aKey.GetValue(sEntry, "~~~nope~~~").ToString();
            aKey.Close();
            if (!sRetVal.Equals("~~~nope~~~")) return sRetVal;
            else return string.Empty;
        }
        else return string.Empty;
    }
    //
    public static string[] GetRegKeyAllEntries(RegistryKey aKey, string sSubKey)
    {
        aKey = aKey.OpenSubKey(sSubKey);
        // Unlike GetRegKey, a missing subkey gives null here, not an empty result.
        if (aKey != null) using (aKey) return aKey.GetValueNames();
        else return null;
    }
    //
    public static void DelRegKeyEntry(RegistryKey aKey, string sSubKey, string sEntry)
    {
        using (RegistryKey key = aKey.OpenSubKey(sSubKey, true)) // default would be readonly
        { 
            if (key != null) key.DeleteValue(sEntry, false); // true would raise exception if the entry doesnt exist
        }
    }



    //
    // IP address statics
    public static bool IPsAreIdentical(string sIp1, string sIp2)
    {
        IPAddress ip1, ip2;
        try
        {
            ip1 = IPAddress.Parse(sIp1);
            ip2 = IPAddress.Parse(sIp2);
        }
        catch (Exception) { return false; } // invalid IPs
        return ip1.Equals(ip2);
    }
    //
    public static bool isValidIPV4(string sIP, ref string sIPnorm)
    // (strip all blanks first, so caller doesn't have to take care
    {
        string[] arrIP = sIP.Split('.');
        // there must be exactly 4 octets
        if (arrIP.Length != 4) return false;
        string sIPtrimStart0 = string.Empty;
        // whitout leading 0
        // no spaces
        foreach (string st in arrIP)
        {
            string st1 = st.Replace(" ", string.Empty).TrimStart('0');
            if (string.IsNullOrEmpty(st1)) st1 = "0";
            sIPtrimStart0 += st1 + ".";
        }
        sIPtrimStart0 = sIPtrimStart0.TrimEnd('.');
        //
        if (IPAddress.TryParse(sIPtrimStart0, out IPAddress ipa))
        {
            sIPnorm = ipa.ToString(); // prepares without leading 0s and 
            // Succeeds only for IPv4; a string that parses to another family still returns false,
            // although sIPnorm was already set.
            return (ipa.AddressFamily == AddressFamily.InterNetwork);
        }
        else { sIPnorm = sIP; return false; }
    }
    //
    public static string normIP(string sIP, bool back = false)
    {
        string[] arrIP = sIP.Split('.');
        if (arrIP.Length != 4) return sIP;

        if (!back)
        {
            string sIPleadZeros = arrIP[0].PadLeft(3, '0');
            sIPleadZeros += "." + arrIP[1].PadLeft(3, '0');
            sIPleadZeros += "." + arrIP[2].PadLeft(3, '0');
            sIPleadZeros += "." + arrIP[3].PadLeft(3, '0');
            return sIPleadZeros;
        }
        string sRet = string.Empty;
        for (int i = 0; i < arrIP.Length; i++)
        {
            string st = arrIP[i].TrimStart('0');
            if (string.IsNullOrEmpty(st)) sRet += "0";
            else                          sRet += st;
            sRet += ".";
        }
        return sRet.TrimEnd('.');
    }
    //
    public static string normVersion(string sVer)
    {
        string sRetVal = string.Empty;
        string[] arrVer = sVer.Split('.');
        // A version without a dot is returned unchanged.
        if (arrVer.Length < 2) return sVer;
        for (int i = 0; i < arrVer.Length; i++)
        {
            // Six-digit padding lets versions compare as strings: "1.12.3" becomes
            // "000001.000012.000003". Parts longer than six digits are kept whole.
            sRetVal += arrVer[i].PadLeft(6, '0') + ".";
        }
        return sRetVal.TrimEnd('.');
    }
    //
    public static int countDiffChars(string s1, string s2, char ignoreChar = '\0')
    {
        int iRetVal = 0;
        int l1 = s1.Length;
        int l2 = s2.Length;
        int l = (l1 <= l2) ? l1 : l2;

        // Only positions up to the shorter length are compared, and positions where s2 holds
        // ignoreChar are skipped: "abc" against "?bx" with '?' counts 1.
        if (ignoreChar != '\0') for (int i = 0; i < l; i++) { if (!s2[i].Equals(ignoreChar)) { if (s1[i] != s2[i]) iRetVal++; } } // d.h. durchlaufe den kürzeren String und vergleiche, sofern das Zeichen im zweiten String nicht das ignoreChar ist
        else                          for (int i = 0; i < l; i++) { if (                true ) { if (s1[i] != s2[i]) iRetVal++; } }  // d.h. vergleiche jedes Zeichen bis zur Länge des kürzeren Strings
        return iRetVal;
    }
    //
    public static string GetFirstUnlockedFileVersion(string fn)
    // original purpose: find out WebSvr log file with lowest version number, e.g. when app is currently writing WebSvrLog.txt
    {
        // "C:\log\WebSvrLog.txt" yields "C:\log\WebSvrLog-0001.txt" or the next number whose file
        // is absent or not locked. The unnumbered name itself is never returned.
        string fn2 = Path.Combine(Path.GetDirectoryName(fn), Path.GetFileNameWithoutExtension(fn));
        string fn2_Ext = Path.GetExtension(fn);
        int i = 0;
        string fn2_unlckd;
        do
        {
            ++i;
            fn2_unlckd = fn2 + "-" + i.ToString().PadLeft(4, '0') + fn2_Ext;
        }
        while (!FileFits(fn2_unlckd));
        return fn2_unlckd;
    }
    private static bool FileFits(string fn)
    {
        // if file does not yet exist then its unlocked, since a new file can be created at this name
        if (!File.Exists(fn)) return true;
        if (!FileIsLocked(fn)) return true;
        return false;
    }
    private static bool FileIsLocked(string fn)
    {
        // Any failure to open for read and write, including denied access, counts as locked.
        try { using (FileStream stream = new FileStream(fn, FileMode.Open, FileAccess.ReadWrite)) { return false;  } }
        catch {
            Trace.WriteLine("File " + fn + " is locked!");
            return true;
        }
    }
    //
    public static string ReverseString(string s)
    {
        char[] charArray = s.ToCharArray();
        Array.Reverse(charArray);
        return new string(charArray); // reversion funktioniert nicht mit surrogate pairs
    }
    //
    public static string WinTitleFound(string sTitle)
    {
        Process[] processes = Process.GetProcesses();
        foreach (Process pr in processes)
        {
            if (!string.IsNullOrEmpty(pr.MainWindowTitle))
            {
                // The first process whose main window title starts with sTitle wins, and its full
                // title is returned. An empty sTitle matches any window.
                if (pr.MainWindowTitle.StartsWith(sTitle))
                    return pr.MainWindowTitle;
            }
        }
        return string.Empty;
    }
    //
    public static string usrInfo() => (Environment.GetEnvironmentVariable("COMPUTERNAME") + " " + brr(Environment.GetEnvironmentVariable("USERDOMAIN") + "\\" + Environment.GetEnvironmentVariable("USERNAME")));
    //
    public static string ReplInvalidChars(string fn, char chRepl='_')
    {
        // Path separators are invalid in file names too: "a:b?.txt" becomes "a_b_.txt".
        foreach (char c in Path.GetInvalidFileNameChars()) fn = fn.Replace(c, chRepl);
        return fn;
    }
    //
    public static string ReplCaseInsens(string s, string srch, string repl)
    {
        if (string.IsNullOrEmpty(srch)) return s;
        else return Regex.Replace(s, Regex.Escape(srch), repl.Replace("$", "$$"), RegexOptions.IgnoreCase);
    }
    //
    public static string myGetExtension(string s)
    {
        // Splits on every dot, also in folder names: "x.tar.gz" gives ".gz", but "C:\a.b\file"
        // gives ".b\file".
        string[] arrParts = s.Split('.');
        if (arrParts.Length < 2) return string.Empty;
        else return "." + arrParts[arrParts.Length - 1];
    }
    //
    public static bool IsPositiveInt(string s)
    {
        // TryParse accepts a leading '+', so it is rejected explicitly. Surrounding whitespace is
        // still accepted.
        if (s.Contains("+")) return false;
        return (Int32.TryParse(s, out int n) && n > 0) ? true : false;
    }
    //
    public static bool IsIntFrom0(string s)
    {
        if (s.Contains("+")) return false;
        // "-0" parses to 0 and is accepted here.
        return (Int32.TryParse(s, out int n) && n >= 0) ? true : false;
    }
    //
    public static bool IsDoubleFrom0(string s) => (Double.TryParse(s, out double n) && n >= 0) ? true : false;
    //
    public static string fmtVal(float f) => f.ToString("+0.0;-0.0;±0.0");
    //
    public static Control getControlIfItsNameEndsWith(GroupBox grp, string sEnd)
    {
        foreach (Control ctl in grp.Controls)
        {
            // Only direct children are searched, and the first name ending with sEnd is returned.
            if (ctl.Name.EndsWith(sEnd)) return ctl;
        }
        return null;
    }
    //
    public static bool isUncPath(string sPath) => (Uri.TryCreate(sPath, UriKind.Absolute, out Uri uriPath) && uriPath.IsUnc);
    //
    public static string getSvrNameFromUNC(string sUNC) => new Uri(sUNC).Host.ToUpper();   
    //
    // SetLvItmColor(item, FG) ... Set Foreground color of the items selected subitem (default = all)
    // SetLvItmColor(item, BG, subItmIdx) ... in combination with itm.UseItemStyleForSubItems = false before. This way we can color the backgrounds of subitems only
    //
    public static void SetLvItmColor(ListViewItem itm, Color FG, Color BG, int subItmIdx = -1)
    {
        // Sub-item colours are ignored unless UseItemStyleForSubItems is false. A subItmIdx of -1
        // colours every sub-item.
        itm.UseItemStyleForSubItems = false;
        if (subItmIdx == -1)
        {
            for (int i = 0; i < itm.SubItems.Count; i++) {
                itm.SubItems[i].ForeColor = FG;
                itm.SubItems[i].BackColor = BG;
            }
        }
        else {
            itm.SubItems[subItmIdx].ForeColor = FG;
            itm.SubItems[subItmIdx].BackColor = BG;
        }
    }
    //
    public static void SetLvZebraLook(ListView lv, Color BG)
    {
        for (int i = 0; i < lv.Items.Count; i++)
        {
            ListViewItem itm = lv.Items[i];
            //
            itm.UseItemStyleForSubItems = false;
            for (int j = 0; j < itm.SubItems.Count; j++) {
                // Even rows (0, 2, ...) get BG; odd rows fall back to the list's own background.
                if (i % 2 == 0) itm.SubItems[j].BackColor = BG;                                                 // alternierend immer BG, Hintergrund, BG, Hintergrund...
                else            itm.SubItems[j].BackColor = lv.BackColor;
            }
        }
    }
    //
    public static void CopySelectedValuesToClipboard(ListView lv)
    {
        if (lv.SelectedItems.Count == 0) return;

        StringBuilder sb = new StringBuilder();
        foreach (ListViewItem item in lv.SelectedItems)
        {
            string st = string.Empty;
            for (int i=0; i<item.SubItems.Count;i++) st += item.SubItems[i].Text + GST.cTrennTab;    // cTrennTab is "\t"
            // Cells are tab-separated per row. Trimming drops the trailing tab and any outer
            // spaces of the first and last cell.
            sb.AppendLine(st.Trim());	//rows
        }
        Clipboard.SetText(sb.ToString().Trim());
    }
    //
    // Remove/replace blank chars in between '''
    public static string ReplSpcInSingleQuotes(string s, char cRepl)
    {
        if (!s.Contains('\'')) return s;
        bool bInOrOut = false;
        string sRet = string.Empty;
        foreach (char c in s)
        {
            // The quote characters themselves are dropped: with '_' as replacement, "a 'b c' d"
            // becomes "a b_c d". After an unmatched quote, every space to the end is replaced.
            if (c.Equals('\'')) { bInOrOut = !bInOrOut; continue; }

            char c2 = c;
            if (bInOrOut && c.Equals(' ')) c2 = cRepl;
            sRet += c2;
        }
        return sRet;
    }
    //
    public static bool dtIsOlderThanXminutes(string sDtPast, int maxAgeMinutes)
    {
        // A maximum age below one minute always reports "not older".
        if (maxAgeMinutes < 1) return false;
        // A '.' marks the readable format, which is converted to the sortable one first.
        if (sDtPast.Contains(".")) sDtPast = DTreadableToDTsort(sDtPast);
        //
        DateTime t = DateTime.Now; // timestamp now
        DateTime tOld = t.Subtract(new TimeSpan(0,0,maxAgeMinutes,0));
        string dSortNow = tOld.ToString(myDTformatForSort);
        //
        if (string.Compare(sDtPast, dSortNow) < 0) return true; // past timestamp is older than now - x minutes
        return false;
    }
    //
    public static bool AppAlreadyRunning(int timeoutMs = 0)
    {
        int i;
        // The running instance counts itself, so more than one process with the entry assembly's
        // file name means another instance.
        i = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location)).Count();
        if (timeoutMs == 0) return (i > 1) ? true: false;
        //
        int iWait = 0;
        // Polls every 100 ms until the other instance exits. With timeoutMs 250 it polls at 100,
        // 200 and 300 ms and then reports true.
        while (iWait < timeoutMs) // # warten bis finished oder timeout erreicht, dann nix wie raus hier...
        {
            iWait += 100;
            Task.Delay(100).Wait();
            i = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location)).Count();
            if (i < 2) return false;    // it's finished after iWait ms or so
        }
        return true;    // after timeout
    }

    //
    public static string IsDirectoryWritable(string fldr)
    {
        string rndFn = Path.GetRandomFileName();
        string sRetVal = string.Empty;
        //
        try {
            // Throws exceptions if the directory is not writable
            // or if the directory is restricted (in this case using C:\Windows) even for an Administrator. 
            using (FileStream fs = File.Create(Path.Combine(fldr, rndFn), 1, FileOptions.DeleteOnClose))
            {
            }
        }
        catch (Exception ex) { sRetVal = msgEx(ex).Replace(rndFn, string.Empty); }
        return sRetVal;
    }
    //
    public static void mySetFocus(Control ctl)
    {
        if (ctl.CanFocus) ctl.Focus();
    }
    //
    public static void ColoredFrameAroundTextBoxOrLabel(Control c, Color col, int thickness = 2)
    // e.g. colored surrounding for a textbox
    {
        Label lbl = new Label()
        {
            BackColor = col,
            Left = c.Left - thickness,
            Width = c.Width + thickness * 2,
            Top = c.Top - thickness,
            Height = c.Height + thickness * 2,
            Parent = c.Parent
        };
        // The label is the frame's size plus thickness on each side and sits behind the control,
        // which covers its centre. Each call adds another label.
        lbl.SendToBack();
        lbl.Visible = true;
    }

    //
    public static Color myStatCol(statModes mode)
    {
        switch (mode)
        {
            case statModes.ok:      return Color.FromArgb(224, 255, 224);   // Mint
            case statModes.err:     return Color.MistyRose;
            case statModes.warn:    return Color.FromArgb(255, 255, 192);   // gelbich
            default:                return Color.Transparent;
        }
    }
    //
    public static List<string> savSelectedRowsText(DataGridView dgv, int idxCol)
    {
        // Returns null for an empty grid or when no row is selected, and restoreSelectedRowsText
        // treats null as nothing to restore.
        if (dgv.RowCount == 0 || dgv.SelectedRows.Count == 0) return null;

        int iOldTopIdx = dgv.FirstDisplayedScrollingRowIndex;
        // These texts go into static fields shared by every grid, so a save and its restore must
        // not interleave with another grid's pair.
        txtOldTopRow = dgv.Rows[iOldTopIdx].Cells[idxCol].Value.ToString();
        txtOldCurrentCell = dgv.CurrentRow.Cells[idxCol].Value.ToString();
        // so we are capable to get back to the current one after refreshing

        List<string> lst = new List<string>();
        foreach (DataGridViewRow selItem in dgv.SelectedRows) lst.Add(selItem.Cells[idxCol].Value.ToString()); // List of the selected rows to make sure we still got the selected entries after refreshing the list
        return lst;
    }
    //
    // Set Selection back to a set of DGV rows
    public static int dgvGetRowIndexForTextInCol(DataGridView dgv, string src, int idxCol)
    {
        foreach (DataGridViewRow row in dgv.Rows)
        {
            if (row.Cells[idxCol].Value.ToString().Equals(src)) return row.Index;
        }
        return -1;
    }
    //
    public static void restoreSelectedRowsText(ref DataGridView dgv, List<string> lstSel, int idxCol)
    {
        if (lstSel == null || lstSel.Count < 1) return;

        dgv.Visible = false;           // mutes flickering while still keeping the performance  >> Does set CurrentCell to null
        dgv.ClearSelection();
        //// 1st: set old current row as the current row
        int iCurRow = dgvGetRowIndexForTextInCol(dgv, txtOldCurrentCell, idxCol);
        // The current cell is set before the rows are reselected, because moving the current cell
        // can change the selection.
        if (iCurRow > -1) dgv.CurrentCell = dgv.Rows[iCurRow].Cells[0];
        else {
            // otherwise use the last selected row as the current row
            if (lstSel.Count > 0) {
                iCurRow = dgvGetRowIndexForTextInCol(dgv, lstSel[lstSel.Count - 1], idxCol);
                if (iCurRow > -1) dgv.CurrentCell = dgv.Rows[iCurRow].Cells[0];
            }
        }
        foreach (DataGridViewRow row in dgv.Rows)
        {
            if (lstSel.Contains(row.Cells[idxCol].Value.ToString())) row.Selected = true;   // Any queries with a multiple selection are Ok.
        }
        //// get back to the previously topmost row >> smooth scrolling after reappearing!
        int iTopMstScrlRow = dgvGetRowIndexForTextInCol(dgv, txtOldTopRow, idxCol);
        // The scroll position is restored while the grid is still hidden, so the grid reappears
        // already scrolled to the old top row.
        if (iTopMstScrlRow > -1) dgv.FirstDisplayedScrollingRowIndex = iTopMstScrlRow;
        dgv.Visible = true;
        if (dgv.CanFocus) dgv.Focus();
    }
    //
    // Get Settings of radio buttons
    public static int GetTabIdxFromCheckedRb(GroupBox grp)
    {
        foreach (Control rb in grp.Controls)
        {
            // The exact type is compared, so RadioButton subclasses are skipped; only direct
            // children of the group are searched.
            if (rb.GetType() == typeof(RadioButton))
            {
                RadioButton rb1 = rb as RadioButton;
                // TabIndex serves as the option's value, so changing the tab order changes the
                // stored selection.
                if (rb1.Checked) return rb1.TabIndex;
            }
        }
        return -1;
    }
    //
    public static string GetNameFromCheckedRb(GroupBox grp)
    {
        string sRet = string.Empty;
        foreach (Control rb in grp.Controls)
        {
            if (rb.GetType() == typeof(RadioButton))
            {
                RadioButton rb1 = rb as RadioButton;
                if (rb1.Checked) return rb1.Name;
            }
        }
        return sRet;
    }
    //
    public static void SetCheckedRbFromTabIdx(GroupBox grp, int tabIdx)
    {
        foreach (Control rb in grp.Controls)
        {
            if (rb.GetType() == typeof(RadioButton))
            {
                RadioButton rb1 = rb as RadioButton;
                if (rb1.TabIndex == tabIdx) { rb1.Checked = true; return; }
            }
        }
    }
    //
    public static string Repl(string s, string repl1 = "", string repl2 = "", string repl3 = "", string repl4 = "", string repl5 = "")
    {
        string sRet = s;
        // An empty template returns "err" instead of an empty string.
        if (string.IsNullOrEmpty(sRet)) return "err";
        // Placeholders are replaced in order %1 to %5, so a repl1 that contains "%2" is itself
        // replaced. An empty replacement leaves its placeholder: "%1 of %2" with "3" and "5" gives
        // "3 of 5".
        if (!string.IsNullOrEmpty(repl1)) sRet = sRet.Replace("%1", repl1);
        if (!string.IsNullOrEmpty(repl2)) sRet = sRet.Replace("%2", repl2);
        if (!string.IsNullOrEmpty(repl3)) sRet = sRet.Replace("%3", repl3);
        if (!string.IsNullOrEmpty(repl4)) sRet = sRet.Replace("%4", repl4);
        if (!string.IsNullOrEmpty(repl5)) sRet = sRet.Replace("%5", repl5);
        return sRet;
    }
    //
    public static string getHash(string fn, bool sha256 = false)    // requires 'using System.Security.Cryptography;' and 'using System.Text;'
    {
        byte[] hashBytes;
        // FileShare.ReadWrite lets files be hashed while other processes have them open for
        // writing.
        using (FileStream stream = File.Open(fn, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
            if (sha256) hashBytes = SHA256.Create().ComputeHash(stream);
            else        hashBytes = MD5.Create().ComputeHash(stream);
        }
        // Lowercase hex without dashes: 32 characters for MD5, 64 for SHA-256.
        return BitConverter.ToString(hashBytes).Replace("-", string.Empty).ToLower(); // MD5 hash is 16 bytes
    }
    //
    public static DateTime getExplorerCreationFileDate(string fn)
    {
        DateTime dtCur = DateTime.Now;
        // Adds today's UTC offset, not the one in force when the file was created. At UTC+2 in
        // summer, a file created at 10:00 UTC in winter shows 12:00.
        TimeSpan tsCur = dtCur - dtCur.ToUniversalTime(); // time zone from GMT
        return File.GetCreationTimeUtc(fn) + tsCur;
    }
    //  
    public static int CountChars(string s, char cToFind) => s.Where(t => t == cToFind).Count();
    //
    // Check for invalid chars and analyze source code page of data in RTB
    public static bool InvalidCharInUTF8String(string sUTF8, out int cnt, out int posFirst)
    {
        posFirst = -1; // for show filter
        // Decoders substitute U+FFFD for undecodable bytes, so each occurrence marks one invalid
        // sequence. posFirst stays -1 when there are none.
        cnt = GST.CountChars(sUTF8, GST.UTF8_ReplacementChar); //
        if (cnt > 0)
        {
            posFirst = sUTF8.IndexOf(GST.UTF8_ReplacementChar); //
            return true;
        }
        return false;
    }
    //
    public static string showChars(char[] arrC)
    {
        string sRet = string.Empty;
        string sCtrl = string.Empty;
        foreach (char c in arrC)
        {
            // Printable characters come first and control characters are appended as hex: 'a' and
            // a tab give "[a] [$09]".
            if (c < ' ') sCtrl += br("$" + ((int)c).ToString("X2")) + " ";
            else sRet += br(c.ToString()) + " ";
        }
        return (sRet + sCtrl).TrimEnd();
    }
    //
    private static string stripRedundantBackSlashesInPath(string s)
    {
        bool bPathIsUnc = s.StartsWith(@"\\");
        // The leading double backslash of a UNC path is kept while inner doubles collapse:
        // \\srv\a\\b becomes \\srv\a\b.
        s = s.TrimStart('\\');
        while (s.Contains(@"\\")) s = s.Replace(@"\\", @"\");
        if (bPathIsUnc) s = @"\\" + s;
        return s;
    }
    public static void myGetFileAndPathname(string fullNm, out string pathNm, out string fileNm)
    {
        fullNm = fullNm.TrimEnd(' '); // but don't trim backslash, we need it to check if it's a pure path
        pathNm = string.Empty;
        fileNm = string.Empty;
        // A trailing backslash marks a pure path: "C:\a\" gives path "C:\a" and no file name.
        if (fullNm.EndsWith("\\"))
        {
            pathNm = fullNm.TrimEnd('\\'); // trim off backslash eventually found after this 
            pathNm = stripRedundantBackSlashesInPath(pathNm);
            return;
        }
        if (fullNm.Contains('\\'))
        {
            // "C:\a\f.txt" gives "C:\a" and "f.txt"; without any backslash the whole input is the
            // file name.
            fileNm = RightFromCharRev(fullNm, "\\");
            pathNm = LeftFromCharRev(fullNm, "\\").TrimEnd('\\');
            pathNm = stripRedundantBackSlashesInPath(pathNm);
            return;
        }
        fileNm = fullNm;
    }
    //
    public static bool frmIsOpen(string frmName)
    {
        foreach (Form f in Application.OpenForms)
        {
            // Matches Form.Name, not the caption.
            if (f.Name == frmName) return true;
        }
        return false;
    }

    public static string getCult()
    {
        string cultId = CultureInfo.CurrentCulture.Name.ToUpper();
        // Any German culture (de-DE, de-AT, de-CH) gives "de" and all others give "en", the two
        // values startNewProcess expects for lng.
        if (cultId.StartsWith("DE")) cultId = "de";
        else cultId = "en";
        return cultId;
    }
}
