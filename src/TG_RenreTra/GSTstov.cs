/*
 * Keeps a sensor status list in step with the per-sensor .tgc files and offers column and colour
 * definitions for the list views. The constructor stores the two list views and the scx object,
 * initListViews builds identical columns in both, and initStats fills the per-status colour and
 * label table. getTgcPath must succeed before getTgcValues, because tgcPath is where each sensor's
 * one-line file is looked up. getTgcValues turns each line into a status symbol, a current value
 * and a retrigger text via setTgcInfoFromTgcLine. setFilterFromPara compiles a filter into
 * fltExpression, which sensMatchesFilter then applies; lst2ndSort is static and shared by all
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO.Ports;
using Parser;

namespace TG_RenreTra
{
    public class GSTstov
    {
        public static IntPtr hwndMySumm = System.IntPtr.Zero;                   // Window handle of Summary Window

        /// <summary>
        /// Static, so one set of startup parameters is shared by every instance and by static code.
        /// </summary>
        public static clsPrgParas prgParas = new clsPrgParas();

        public string tgcPath;
        public int lastIntervalMin;
        /// <summary>
        /// Poll interval in minutes; setTgcInfoFromTgcLine counts a line as stale once it is older
        /// than twice this value, e.g. 15 gives 30 minutes.
        /// </summary>
        public int tgIntervalMin;
        public const string cBaseRegKey = @"SOFTWARE\Sytefen\TG-RenreTra\";
        public const string cNA = "n/a";
        /// <summary>
        /// Used both as the tgcLine and as the status symbol of a sensor whose file is missing or
        /// unreadable.
        /// </summary>
        public const string cNfnd = "nf";
        public const string cDis = "dis";
        /// <summary>
        /// A filter that contains this character gets it matched against sensor text in which each
        /// space was swapped for it, see sensMatchesFilter.
        /// </summary>
        public const char cReplSpcInQuery = '·';
        /// <summary>
        /// These four markers are searched case-insensitively anywhere in a tgc line and take
        /// precedence over numeric parsing.
        /// </summary>
        public const string cRelAlarm = "RelAlarm";
        public const string cRelOK = "RelOK";
        public const string cSwOpen = "Open";
        public const string cSwClosed = "Closed";

        /// <summary>
        /// Shared by dHds and CreateLst2ndSort, so the sort key reads the same columns the header
        /// defines.
        /// </summary>
        const int colNoLocation = 2;
        const int colNoLabel = 1;

        public const string cRegKeyWinPos = "winPosSensStat";
        public const string cRegKeySortCol = "WinSensStatSortColumn";
        public const string cRegKeySortOrder = "WinSensStatSortOrder";
        public const string cRegKeyColOrder = "WinSensStatColOrder";
        public const string cRegKeyColWidths = "WinSensStatColWidths";
        public const string cRegKeyShowBar = "WinSensStatShowStatBar";
        public const string cRegKeyWinPosSumm = "winPosSummary";
        public const string cRegKeyShowSumm = "WinSensStatShowSumm";

        /// <summary>
        /// hA is left at its default, HorizontalAlignment.Left, unless set; a column takes part in
        /// filtering unless supportsFilter is cleared.
        /// </summary>
        class aHdDef
        {
            public int colNo;
            public string name;
            public HorizontalAlignment hA;
            public bool supportsFilter = true;
        }

        /// <summary>
        /// Keys are the upper-case column names that unsupportedFieldname looks up
        /// case-sensitively; initListViewCore adds the columns in this dictionary's enumeration
        /// order and does not read colNo.
        /// </summary>
        private Dictionary<string, aHdDef> dHds = new Dictionary<string, aHdDef>() {
            { "STATUS", new aHdDef () { name = "Status", colNo = 0, supportsFilter = false }},
            { "LABEL", new aHdDef () { name = "Label", colNo = colNoLabel }},
            { "LOCATION", new aHdDef () { name = "Location", colNo = colNoLocation }},
            { "DATE TIME", new aHdDef () { name = "Date Time", colNo = 3, supportsFilter = false }},
            { "CURRVALUE <", new aHdDef () { name = "currValue <", colNo = 4, hA = HorizontalAlignment.Right, supportsFilter = false }},
            { "LOLIM", new aHdDef () { name = "LoLim", colNo = 5, hA = HorizontalAlignment.Right }},
            { "<= CURRVALUE <=", new aHdDef () { name = "<= currValue <=", colNo = 6, hA = HorizontalAlignment.Right, supportsFilter = false }},
            { "HILIM", new aHdDef () { name = "HiLim", colNo = 7, hA = HorizontalAlignment.Right }},
            { "< CURRVALUE", new aHdDef () { name = "< currValue", colNo = 8, hA = HorizontalAlignment.Right, supportsFilter = false }},
            { "RETR.", new aHdDef () { name = "Retr.", colNo = 9, supportsFilter = false }},
            { "DESCRIPTION", new aHdDef () { name = "Description", colNo = 10 }},
            { "SOURCE", new aHdDef () { name = "Source", colNo = 11 }},
            { "IP-ADDRESS", new aHdDef () { name = "IP-Address", colNo = 12 }},
        };

        /// <summary>
        /// One change flag per column, sized by numCols (13), which matches the thirteen entries of
        /// dHds.
        /// </summary>
        public bool[] anyChangeInCol = new bool[numCols];

        private ListView lv;
        private ListView lv1;
        private clsSCX scx;

        public Color colG = Color.LightGreen;
        public Color colTooLow = Color.CornflowerBlue;
        public Color colTooHi = Color.FromArgb(255, 80, 80);
        const int numCols = 13;
        public int[] allStatsCnt = new int[10];
        /// <summary>
        /// Five status slots, empty until initStats runs.
        /// </summary>
        public aStat[] stats = new aStat[5];

        public static List<string> lst2ndSort = new List<string>();

        /// <summary>
        /// Null means no filter, so sensMatchesFilter lets every sensor through.
        /// </summary>
        public IExpression<Element> fltExpression;

        /// <summary>
        /// One entry per status class: the label that shows its count and the colours used for it.
        /// </summary>
        public class aStat
        {
            public Label sumLbl;
            public Color colFG;
            public Color colBG;
            public int cnt;
        }
        /// <summary>
        /// Only lv is walked by getTgcValues; lv1 just receives the same columns.
        /// </summary>
        public GSTstov(ListView _lv, ListView _lv1, clsSCX _scx)
        {
            lv = _lv;
            lv1 = _lv1;
            scx = _scx;
        }
        /// <summary>
        /// Calls to this method are compiled in only in DEBUG builds, and its body does nothing.
        /// </summary>
        [Conditional("DEBUG")]
        void dbgi(string s)
        {
        }

        private void initListViewCore(ListView lvw)
        {
            // Clearing first lets the method run again without doubling the columns.
            if (lvw.Columns.Count > 0)
            {
                lvw.Columns.Clear();
            }

            foreach (var hDef in dHds)
            {
                lvw.Columns.Add(hDef.Value.name, 100, hDef.Value.hA);
            }
        }

        public void initListViews()
        {
            initListViewCore(lv);
            initListViewCore(lv1);
        }

        /// <summary>
        /// Each slot's count starts at zero; the index of each slot is what the status symbol
        /// lookup returns for that class.
        /// </summary>
        public void initStats(Label lblO, Label lblE, Label lblR, Label lblY, Label lblG)
        {
            stats[4] = new aStat() // offline
            { 
                sumLbl = lblO,
                colFG = Color.Black,
                colBG = Color.Tan,
                cnt = 0
            };
            stats[3] = new aStat()
            {
                sumLbl = lblE,
                colFG = Color.Black,
                colBG = Color.FromArgb(252, 180, 253),  // Pink
                cnt = 0
            };
            stats[2] = new aStat()
            {
                sumLbl = lblR,
                colFG = Color.Black,
                colBG = Color.FromArgb(255, 128, 160),   // Red
                cnt = 0
            };

            stats[1] = new aStat()
            {
                sumLbl = lblY,
                colFG = Color.Black,
                colBG = Color.FromArgb(245, 245, 128),   // Yellow
                cnt = 0
            };

            stats[0] = new aStat()
            {
                sumLbl = lblG,
                colFG = Color.Navy,
                colBG = Color.White,
                cnt = 0
            };
        }


        // lst2ndSort: helperList to find a valid sort index for the ListView sort function
        // from Column1 plus Column2 (as String)
        public void CreateLst2ndSort(ListView.ListViewItemCollection itms)
        {
            // Rebuilt from scratch each time, so it reflects only the items passed in.
            lst2ndSort.Clear();
            foreach (ListViewItem itm in itms)
            {
                // Key is Location:Label with '-' turned into '*', e.g. location "Hall 1" and label
                // "T-01" give "Hall 1:T*01"; GetIndexFromLst2ndSort applies the same swap, so both
                // sides must stay in step.
                lst2ndSort.Add((string.Concat(
                    itm.SubItems[colNoLocation].Text, 
                    ":",
                    itm.SubItems[colNoLabel].Text)).Replace('-', '*'));
            }
            lst2ndSort.Sort();
        }

        /// <summary>
        /// Returns the position of the key in the sorted list, the first one if it occurs more than
        /// once, or -1 if absent or the list was never built.
        /// </summary>
        public static int GetIndexFromLst2ndSort(string sKey)
        {
            // '-' bugfix
            sKey = sKey.Replace('-', '*');
            // '-' bugfix

            return lst2ndSort.FindIndex(x => x.Equals(sKey));
        }

        /// <summary>
        /// Only exact one-letter symbols match: "n" shares the error index and "d" the green one,
        /// while longer symbols such as "Rhi" or "OLD" and the "nf" marker return -1.
        /// </summary>
        public int statSymbIDToIdx (string symbID)
        {
            switch (symbID)
            {
                case "O": return (int) statOffset._Off;         // offline
                case "n":                                       // offline
                case "E": return (int) statOffset._Err;         // errors
                case "R": return (int) statOffset._Red;
                case "Y": return (int) statOffset._Yellow;
                case "d":                                       // disabled
                case "G": return (int) statOffset._Green;
            }
            return -1;
        }

        /// <summary>
        /// On any failure it shows a message and ends the process, so tgcPath is always set when
        /// the method returns.
        /// </summary>
        public void getTgcPath(clsIni iniTGuard)
        {
            var tgPath = iniTGuard.ReadStr("TgFiles", "TgPath", null);
            if (string.IsNullOrEmpty(tgPath))
            {
                MessageBox.Show($"Could not read tgPath from {iniTGuard.fnIni}.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);
            }
            if (!Directory.Exists(tgPath))
            {
                MessageBox.Show($"tgPath {tgPath.quot()} can not be accessed.\r\n\r\n" +
                    $"Probably the entry [TgFiles]/TgPath in\r\n" +
                    $"{iniTGuard.fnIni}\r\n" +
                    $"must be changed to a share name.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);
            }
            // The tgc folder is a sibling of TgPath: e.g. "C:\TG\data\" trims to "C:\TG\data",
            // cuts at the last backslash to "C:\TG" and gives "C:\TG\tgc"; a path without any
            // backslash is used whole.
            var tgPathTrimmed = tgPath.TrimEnd('\\');
            var iL = tgPathTrimmed.LastIndexOf('\\');
            var TGFolder = "";
            if (iL > -1)
            {
                TGFolder = tgPathTrimmed.Substring(0, iL);
            }
            else
            {
                TGFolder = tgPathTrimmed;
            }
            tgcPath = TGFolder + @"\tgc";
            if (!Directory.Exists(tgcPath))
            {
                MessageBox.Show($"tgc Path {tgcPath} not found. Are you running the latest Sytefen main software version?", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);
            }
        }

        /// <summary>
        /// Returns -1 when PollMode is not "0" or when PollIntervalMin is missing or not an
        /// integer.
        /// </summary>
        public int getTGPollIntervalMin(clsIni iniTGuard)
        {
            var pm = iniTGuard.ReadStr("Poll", "PollMode");
            var punm = -1;
            if (pm == "0")
            {   // interval
                try
                {
                    punm = Convert.ToInt32(iniTGuard.ReadStr("Poll", "PollIntervalMin"));
                }
                catch (Exception) { }
            }
            return punm;
        }

        /// <summary>
        /// True when the upper-case field name is not a column at all or the column is marked as
        /// not filterable.
        /// </summary>
        private bool unsupportedFieldname(string fldName)
        {
            aHdDef hDef;
            if (!dHds.TryGetValue(fldName, out hDef))
                return true;
            if (!hDef.supportsFilter)
                return true;
            return false;
        }

        /// <summary>
        /// Returns an empty string on success or an error text; empty input and either failing
        /// stage leave the previous fltExpression in place.
        /// </summary>
        public string setFilterFromPara(string flt)
        {
            if (string.IsNullOrEmpty(flt))
                return string.Empty;
            var lexer = new LexAnalyzer();
            try
            {
                lexer.Parse(flt);
            }
            catch (Exception ex)
            {
                return $"Exception trying to parse filter:\r\n{ex.Message}";
            }
            try {
                // The lexer's token stream is analysed by an LL analyzer with a Finder into an
                // expression tested against Element objects.
                var analyzer = new LLAnalyzer<Element>(lexer, new Finder());
                fltExpression = analyzer.Analyze();
            }
            catch (Exception ex)
            {
                return $"Exception trying to anaylze filter:\r\n{ex.Message}";
            }
            return string.Empty;
        }

        public bool sensMatchesFilter (clsSCX.aSensor sens)
        {
            if (fltExpression == null)
                return true;
            Element element = new Element 
            {
                Source = scx.scxPort2Str(sens.SCPort),
                IPAddress = sens.IPAddr
            };
            // When the filter contains '·', spaces in label, location, description and source are
            // swapped for '·'. This lets a query match values containing spaces. The IP address is
            // never swapped.
            if (fltExpression.ToString().Contains(cReplSpcInQuery.ToString()))
            {   // then replace the spaces in the Values for query with cReplSpcInQuery
                element.Label = sens.Label.Replace(' ', cReplSpcInQuery);
                element.Location = sens.Location.Replace(' ', cReplSpcInQuery);
                element.Description = sens.Description.Replace(' ', cReplSpcInQuery);
                element.Source = element.Source.Replace(' ', cReplSpcInQuery);
            }
            else
            {
                element.Label = sens.Label;
                element.Location = sens.Location;
                element.Description = sens.Description;
            }
            return fltExpression.TestValidity(element);
        }

        /// <summary>
        /// Fields of the line are tab-separated and the first one is its date-time. Checks run in a
        /// fixed order, Open, RelAlarm, Closed, RelOK, failure words, then the numeric value, and
        /// the first match returns. A stale line keeps the symbol "OLD", because every later branch
        /// sets a symbol only when the line is not old.
        /// </summary>
        private clsSCX.clsTgcInfo setTgcInfoFromTgcLine (clsSCX.aSensor sens, String newTgcLine)
        {
            var tgcInfo = new clsSCX.clsTgcInfo
            {
                tgcLine = newTgcLine
            };
            var tgcLU = newTgcLine.ToUpper();
            var tgcSpl = newTgcLine.Split('\t');
            tgcInfo.tgcDateTime = tgcSpl[0];
            tgcInfo.tgcRetr = String.Empty;
            var isOld = GST.dtIsOlderThanXminutes(tgcInfo.tgcDateTime, tgIntervalMin*2);
            if (isOld)
            {
                tgcInfo.tgcStatSymbol = "OLD";
            }
            if (tgcLU.Contains(cSwOpen.ToUpper()))
            {
                if (!isOld)
                    tgcInfo.tgcStatSymbol = "Rhi"; // Special case for switch!
                tgcInfo.tgcCurrValue = cSwOpen; // Special case for switch!
                return tgcInfo;
            }
            if (tgcLU.Contains(cRelAlarm.ToUpper()))
            {
                if (!isOld)
                    tgcInfo.tgcStatSymbol = "Rhi"; // Special case for e.g. GR or analog MultiOut groups
                tgcInfo.tgcCurrValue = cRelAlarm; // Special case for e.g. GR or analog MultiOut groups
                return tgcInfo;
            }
            if (tgcLU.Contains(cSwClosed.ToUpper()))
            {
                if (!isOld)
                    tgcInfo.tgcStatSymbol = "G"; // Special case for switch!
                tgcInfo.tgcCurrValue = cSwClosed; // Special case for switch!
                return tgcInfo;
            }
            if (tgcLU.Contains(cRelOK.ToUpper()))
            {
                if (!isOld)
                    tgcInfo.tgcStatSymbol = "G"; // Special case for switch!
                tgcInfo.tgcCurrValue = cRelOK; // Special case for e.g. GR or analog MultiOut groups
                return tgcInfo;
            }

            // Everything after the first tab; with no tab IndexOf gives -1, so the whole line is
            // used.
            var remPart = newTgcLine.Substring(newTgcLine.IndexOf('\t') + 1);
            // Plain substring tests on the upper-cased line, so any field containing one of these
            // words marks the sensor as an error.
            if (tgcLU.Contains("FAIL")  || tgcLU.Contains("ERR")  || tgcLU.Contains("NOSENS")  || tgcLU.Contains("AOF") )
            {
                if (!isOld)
                    tgcInfo.tgcStatSymbol = "E"; // Special case for OF connections with sensor failure
                tgcInfo.tgcCurrValue = remPart.Split('|')[0];
                return tgcInfo;
            }

            // Example: "dt\t21,5\t°C|x" gives cVTpart "21,5\t°C", the number "21,5" and the unit
            // "°C".
            var cVTpart = remPart.Split('|')[0];
            string sVal = cVTpart.Split('\t')[0];
            // Both comma and dot are replaced with what GST.decSep returns, so either spelling is
            // converted the same way.
            sVal = sVal.Replace(",", GST.decSep());
            sVal = sVal.Replace(".", GST.decSep());
            float fSensVal;
            try
            {
                fSensVal = Convert.ToSingle(sVal);
            }
            catch (Exception)
            {
                // A text that does not convert still yields a value, so the line is shown instead
                // of failing.
                fSensVal = 8888.8f;
            }
            tgcInfo.tgcCurrValueF = fSensVal;

            var tmpSpl = cVTpart.Split('\t');
            string unt;
            // Without a tab after the number the unit is shown as "??".
            if (tmpSpl.Length < 2)
                unt = "??";
            else
                unt = tmpSpl[1];
            tgcInfo.tgcCurrValue = GST.fmtVal(fSensVal) + " " + unt;

            // analog sensor types...
            var retrPart = String.Empty;
            // Searched case-sensitively over the whole line; a line with both markers is treated
            // as "A+" because that test runs last.
            if (newTgcLine.Contains("A-"))
                retrPart = "A-";
            if (newTgcLine.Contains("A+"))
                retrPart = "A+";
            if (!String.IsNullOrEmpty(retrPart))
            {   // values passsed MIN max
                var tparts = newTgcLine.Split('\t');
                foreach (var tp in tparts)
                {
                    // The first tab field containing '/' becomes the retrigger text, followed by
                    // the marker.
                    if (tp.Contains('/'))
                    {
                        tgcInfo.tgcRetr = tp.Trim() + " " + retrPart;
                        break;
                    }
                }
                if (!isOld)
                {
                    if (retrPart == "A-")
                        tgcInfo.tgcStatSymbol = "Rlo";
                    if (retrPart == "A+")
                        tgcInfo.tgcStatSymbol = "Rhi";
                }
                return tgcInfo;
            }
            // A field such as "3/5+" holds a pass count, a maximum and a direction sign as its
            // last character.
            if (newTgcLine.Contains('/'))
            {   // values not passsed MIN max
                var tparts = newTgcLine.Split('\t');
                foreach (var tp in tparts)
                {
                    {
                        if (tp.Contains('/'))
                        {
                            var nRparts = tp.Trim();
                            if (nRparts.Contains('|'))
                                nRparts = nRparts.Split('|')[0];
                            tgcInfo.tgcRetr = nRparts;
                            // Example: "3/5+" gives lchr '+', then "3/5", num 3 and maxPasses 5; 3
                            // is not above 5, so "Y" plus "hi" gives "Yhi", while "6/5-" gives
                            // "Rlo".
                            var lchr = nRparts[nRparts.Length - 1];
                            nRparts = nRparts.Substring(0, nRparts.Length - 1);
                            int num;
                            try
                            {
                                // A part that is not an integer counts as 0, so "x/5" is read as
                                // 0/5.
                                num = Convert.ToInt32(nRparts.Split('/')[0]);
                            }
                            catch (Exception)
                            {
                                num = 0;
                            }
                            int maxPasses;
                            try
                            {
                                maxPasses = Convert.ToInt32(nRparts.Split('/')[1]);
                            }
                            catch (Exception)
                            {
                                maxPasses = 0;
                            }

                            string statSymbol = String.Empty;
                            if(num > maxPasses)
                            {
                                statSymbol="R";
                            }
                            else
                            { // 50 / 55  Y
                                statSymbol="Y";
                            }
                            if (lchr == '-')
                            {
                                statSymbol += "lo";
                            }
                            else
                            {
                                statSymbol += "hi";
                            }
                            // Compares with the symbol from the previous read, still on sens, so a
                            // sensor that reached red stays red while its count is back within the
                            // maximum.
                            if (statSymbol == "Ylo"
                                && sens.tgcInfo.tgcStatSymbol == "Rlo")
                            { // upgrade Ylo to Rlo if previous sens.tgcInfo was Rlo
                                statSymbol = "Rlo";
                                tgcInfo.tgcRetr += " (upgraded from Ylo)";
                            }
                            if (statSymbol == "Yhi"
                                && sens.tgcInfo.tgcStatSymbol == "Rhi")
                            { // upgrade Yhi to Rhi if previous sens.tgcInfo was Rhi
                                statSymbol = "Rhi";
                                tgcInfo.tgcRetr += " (upgraded from Yhi)";
                            }
                            // A stale line still returns the new retrigger text but keeps "OLD" as
                            // its symbol.
                            if (!isOld)
                            { 
                                tgcInfo.tgcStatSymbol = statSymbol;
                            }
                            return tgcInfo;
                        }
                    }
                }
            }
            // A value with no alarm marker and no retrigger field counts as green.
            if (!isOld)
            {
                tgcInfo.tgcStatSymbol = "G";
            }
            return tgcInfo;
        }

        /// <summary>
        /// Every listed sensor is refreshed from &lt;tgcPath&gt;\&lt;Label&gt;.tgc. A missing file,
        /// a failed read or a line that cannot be parsed marks the sensor "nf" with "n/a" fields.
        /// Any other exception stops the loop quietly, so sensors later in the list keep their
        /// earlier values.
        /// </summary>
        public void getTgcValues(clsIni iniTGuard)
        {   // Current values are in Tgc folder:
            // one line in file
            try
            {
                foreach (ListViewItem item in lv.Items)
                {
                    var sens = (clsSCX.aSensor) item.Tag;
                    // Alias to the current object: the failure branches change it in place, while
                    // a successful parse replaces sens.tgcInfo, which lets setTgcInfoFromTgcLine
                    // still read the previous symbol through sens.
                    var tgcInfo = sens.tgcInfo;
                    // Needs tgcPath from getTgcPath; the file name is the sensor label plus
                    // ".tgc".
                    var tgcFn = System.IO.Path.Combine(tgcPath, sens.Label + ".tgc");
                    if (!File.Exists(tgcFn))
                    {   // tgcInfo.tgcXX initialized to default values
                        tgcInfo.tgcLine = cNfnd;
                        tgcInfo.tgcDateTime = cNA;
                        tgcInfo.tgcCurrValue = $"!Err: File {System.IO.Path.GetFileName(tgcFn).quot()} not found!";
                        tgcInfo.tgcStatSymbol = cNfnd;
                        tgcInfo.tgcRetr = cNA;
                    }
                    else
                    {
                        // Trimming drops the trailing line break so the markers and the last field
                        // parse cleanly.
                        var tgcLine = GST.FileToStr(tgcFn, Encoding.Default).Trim();
                        // GST.FileToStr reports a read failure as text starting with this marker;
                        // the sensor is then handled like a missing file, with the error text as
                        // its value.
                        if (tgcLine.StartsWith("!ERROR in FileToStr"))
                        {
                            tgcInfo.tgcLine = cNfnd;
                            tgcInfo.tgcDateTime = cNA;
                            tgcInfo.tgcCurrValue = tgcLine;
                            tgcInfo.tgcStatSymbol = cNfnd;
                            tgcInfo.tgcRetr = cNA;
                        }
                        else
                        {
                            try
                            {
                                sens.tgcInfo = setTgcInfoFromTgcLine(sens, tgcLine);
                            }
                            catch (Exception ex)
                            {   // a line that cannot be parsed counts as a failed read of this sensor only
                                tgcInfo.tgcLine = cNfnd;
                                tgcInfo.tgcDateTime = cNA;
                                tgcInfo.tgcCurrValue = $"!Err: Line of {System.IO.Path.GetFileName(tgcFn).quot()} not readable: {GST.msgEx(ex)}";
                                tgcInfo.tgcStatSymbol = cNfnd;
                                tgcInfo.tgcRetr = cNA;
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        // We want to reset ColWidths when values change in these columns
        public bool ResizeColAfterChange(int colIdx)
        {
            // Hint: this has to be repeated if ListView type will be changed!
            switch (colIdx)
            {
                case 0: return true;
                case 4: return true;
                case 6: return true;
                case 8: return true;
                case 9: return true;
            }
            return false;
        }

        // Class for transportation of 
        // startupparameters
        public class clsPrgParas
        {
            /// <summary>
            /// Every field starts as false or empty, so a parameter that was not given reads as
            /// empty.
            /// </summary>
            public bool _HideGreen = false;
            public string _tgCfgDir = string.Empty;
            public string _Filter = string.Empty;
            public string _WinTitle = string.Empty;
            public string _ID = string.Empty;
        }

    }

}
