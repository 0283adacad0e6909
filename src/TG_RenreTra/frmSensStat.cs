/*
 * Shows one list row per sensor of the scx file that the filter accepts and keeps its status
 * current. Load reads TGuard.scx and TGuard.ini, builds empty rows, restores layout and sort from
 * the registry and calls RefreshList. The timer repeats RefreshList every 10 seconds to rewrite
 * the rows from the tgc values, count statuses, move green rows into lv1 under HideGreen and
 * update the summary. FormClosing writes the registry values back in the formats Load parses.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TG_RenreTra
{
    /// <summary>
    /// The main window: one row per sensor of TGuard.scx that the filter accepts, with its live
    /// status from the tgc files, refreshed on a timer.
    /// </summary>
    public partial class frmSensStat : System.Windows.Forms.Form
    {
        /// <summary>Status symbols in the order of allStatsCnt, i.e. frmSummary's rows 0..9.</summary>
        static readonly string[] cntSymbols = { "OLD", GSTstov.cNfnd, "E", "Rhi", "Rlo", "Yhi", "Ylo", "G", GSTstov.cDis, GSTstov.cNA };

        private GSTstov gS;
        private clsSCX scx;
        private clsIni iniTGuard;
        private clsLstVwRenreTra lvR;
        private clsTGRsupport tgr;
        /// <summary>
        /// Set only by ShowSummary; the code touches it only while GSTstov.hwndMySumm is non-zero.
        /// </summary>
        private frmSummary frmSumm;

        public frmSensStat()
        {
            InitializeComponent();

            var p = GSTstov.prgParas;
            this.Text = string.IsNullOrEmpty(p._WinTitle) ? GST.ShowVersion() : p._WinTitle;
            scx = new clsSCX(Path.Combine(p._tgCfgDir, "TGuard.scx"));
            iniTGuard = new clsIni(Path.Combine(p._tgCfgDir, "TGuard.ini"));
            gS = new GSTstov(lv, lv1, scx);
            lvR = new clsLstVwRenreTra(lv);
            tgr = new clsTGRsupport(this, lv, iniTGuard, p._tgCfgDir);
            gS.initStats(lblO, lblE, lblR, lblY, lblG);
            foreach (var st in gS.stats)
            {
                st.sumLbl.ForeColor = st.colFG;
                st.sumLbl.BackColor = st.colBG;
            }
        }

        // Every setting is stored under HKCU cBaseRegKey, its name prefixed with the instance ID.
        static string getReg(string name) => GST.GetRegKey(Registry.CurrentUser, GSTstov.cBaseRegKey, GSTstov.prgParas._ID + name);

        static void setReg(string name, string value) => GST.SetRegKey(Registry.CurrentUser, GSTstov.cBaseRegKey, GSTstov.prgParas._ID + name, value);

        private void frmSensStat_Load(object sender, EventArgs e)
        {
            // ReadAll returns an error text, empty on success; the error is only shown and loading
            // goes on.
            string err = scx.ReadAll();
            if (!string.IsNullOrEmpty(err))
                MessageBox.Show(err, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            gS.getTgcPath(iniTGuard);
            gS.tgIntervalMin = gS.getTGPollIntervalMin(iniTGuard);
            // A bad filter also only gives a message; FilterTests shows that sensMatchesFilter
            // then accepts every sensor.
            err = gS.setFilterFromPara(GSTstov.prgParas._Filter);
            if (!string.IsNullOrEmpty(err))
                MessageBox.Show(err, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            gS.initListViews();
            // Rows follow the scx file order (posInSCX) and start with one empty text per column
            // of lv. fillRow compares against these texts, so the first refresh flags every column
            // that gets a non-empty value as changed.
            foreach (var sens in scx.allSensors.Values.OrderBy(s => s.posInSCX))
            {
                if (gS.sensMatchesFilter(sens))
                    lv.Items.Add(new ListViewItem(Enumerable.Repeat(string.Empty, lv.Columns.Count).ToArray()) { Tag = sens });
            }

            // Saved layout; positions and widths are stored in 96-dpi units.
            string s = getReg(GSTstov.cRegKeyWinPos);
            if (!string.IsNullOrEmpty(s))
            {
                int[] v = s.Split(',').Select(x => GSTgraph.cp(this, Convert.ToInt32(x))).ToArray();
                this.Top = v[0];
                this.Left = v[1];
                this.Width = v[2];
                this.Height = v[3];
            }
            s = getReg(GSTstov.cRegKeySortCol);
            // With nothing stored the list sorts ascending on column 0; the order is stored by
            // name, as SortOrder.ToString writes it on closing, e.g. "Descending".
            lvR.lvCS.SortColumn = string.IsNullOrEmpty(s) ? 0 : Convert.ToInt32(s);
            s = getReg(GSTstov.cRegKeySortOrder);
            lvR.lvCS.SortOrder = string.IsNullOrEmpty(s) ? SortOrder.Ascending : (SortOrder)Enum.Parse(typeof(SortOrder), s);
            s = getReg(GSTstov.cRegKeyColWidths);
            if (!string.IsNullOrEmpty(s))
            {
                string[] w = s.Split(',');
                for (int i = 0; i < w.Length; i++)
                    lv.Columns[i].Width = GSTgraph.cp(this, Convert.ToInt32(w[i]));
            }
            s = getReg(GSTstov.cRegKeyColOrder);
            if (!string.IsNullOrEmpty(s))
            {
                // Placing the columns from the first display position on keeps the ones already
                // placed where they are.
                int[] order = s.Split(',').Select(x => Convert.ToInt32(x)).ToArray();
                // order[c] is the display position of column c, so IndexOf(order, d) finds the
                // column shown at position d; e.g. "2,0,1" puts column 1 first, column 2 second
                // and column 0 last.
                for (int d = 0; d < order.Length; d++)
                    lv.Columns[Array.IndexOf(order, d)].DisplayIndex = d;
            }
            // Only a stored "0" hides the bar, so a first start with nothing stored shows it.
            pnlStatBar.Visible = mnuStatBar.Checked = getReg(GSTstov.cRegKeyShowBar) != "0";

            // The first refresh runs before the summary opens, so the summary gets real counts,
            // and the timer starts last so no tick comes before it.
            RefreshList();
            if (getReg(GSTstov.cRegKeyShowSumm) == "1")
                ShowSummary();
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e) { RefreshList(); }

        /// <summary>
        /// Reads the tgc files again and rewrites every row, its colours and the counts, then
        /// sorts as before and updates the summary.
        /// </summary>
        public void RefreshList()
        {
            lv.BeginUpdate();
            // Rows hidden by HideGreen come back first, so that getTgcValues reads them too.
            foreach (ListViewItem itm in lv1.Items.Cast<ListViewItem>().ToList())
            {
                // The loop walks a ToList copy because the collection changes inside it. Each item
                // leaves lv1 before lv takes it, since a ListViewItem can belong to only one
                // ListView at a time.
                lv1.Items.Remove(itm);
                lv.Items.Add(itm);
            }
            gS.getTgcValues(iniTGuard);

            Array.Clear(gS.allStatsCnt, 0, gS.allStatsCnt.Length);
            foreach (var st in gS.stats)
                st.cnt = 0;
            foreach (ListViewItem itm in lv.Items)
                fillRow(itm);
            for (int i = 0; i < gS.anyChangeInCol.Length; i++)
            {
                // A column is fitted to its content only when one of its texts changed in this
                // pass and ResizeColAfterChange allows it; the flag is cleared either way.
                if (gS.anyChangeInCol[i] && gS.ResizeColAfterChange(i))
                    lv.AutoResizeColumn(i, ColumnHeaderAutoResizeStyle.ColumnContent);
                gS.anyChangeInCol[i] = false;
            }
            if (GSTstov.prgParas._HideGreen)
            {
                // Only rows whose status text is exactly "G" are hidden, and only after fillRow
                // counted them, so the labels and the summary still include them.
                foreach (ListViewItem itm in lv.Items.Cast<ListViewItem>().Where(i => i.Text == "G").ToList())
                {
                    lv.Items.Remove(itm);
                    lv1.Items.Add(itm);
                }
            }

            gS.CreateLst2ndSort(lv.Items);
            lblSort.Text = lvR.SortColumnCore(lvR.lvCS.SortColumn, false);
            lv.EndUpdate();

            foreach (var st in gS.stats)
                st.sumLbl.Text = st.cnt.ToString();
            UpdateSummary();
        }

        /// <summary>Writes the 13 columns of one row (GSTstov.dHds order), colours and counts it.</summary>
        private void fillRow(ListViewItem itm)
        {
            var sens = (clsSCX.aSensor)itm.Tag;
            var ti = sens.tgcInfo;
            string stat = sens.ParticipateInPoll == 0 ? GSTstov.cDis : ti.tgcStatSymbol;
            // The value goes in the column of its side: below LoLim, between the limits, above HiLim.
            int valCol = (stat == "Rlo" || stat == "Ylo") ? 4 : (stat == "Rhi" || stat == "Yhi") ? 8 : 6;
            string unit = " " + scx.getUnit(sens);
            // The current value fills one of columns 4, 6 and 8 and the other two get empty text,
            // so a value that changes side leaves no old text behind.
            string[] txt =
            {
                stat, sens.Label, sens.Location, ti.tgcDateTime,
                valCol == 4 ? ti.tgcCurrValue : string.Empty, GST.fmtVal(sens.LoLimitDeg) + unit,
                valCol == 6 ? ti.tgcCurrValue : string.Empty, GST.fmtVal(sens.HiLimitDeg) + unit,
                valCol == 8 ? ti.tgcCurrValue : string.Empty,
                ti.tgcRetr, sens.Description, scx.scxPort2Str(sens.SCPort), sens.IPAddr
            };
            for (int i = 0; i < txt.Length; i++)
            {
                if (itm.SubItems[i].Text != txt[i])
                {
                    itm.SubItems[i].Text = txt[i];
                    gS.anyChangeInCol[i] = true;
                }
            }

            // The row colour comes from the first letter of the symbol, so "Rhi" and "Rlo" share
            // one stats entry. allStatsCnt below keeps them apart by the full symbol: "Rhi" adds
            // to index 3, "Ylo" to index 6.
            var stt = gS.stats[gS.statSymbIDToIdx(stat.Substring(0, 1))];
            GST.SetLvItmColor(itm, stt.colFG, stt.colBG);
            // After the whole row gets the status colours, the value cell alone gets colTooLow,
            // colTooHi or colG as background, by its side.
            GST.SetLvItmColor(itm, stt.colFG, valCol == 4 ? gS.colTooLow : valCol == 8 ? gS.colTooHi : gS.colG, valCol);
            stt.cnt++;
            gS.allStatsCnt[Array.IndexOf(cntSymbols, stat)]++;
        }

        private void lv_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            lblSort.Text = lvR.SortColumnCore(e.Column);
        }

        private void ShowSummary()
        {
            // GSTstov.hwndMySumm is static and tells whether a summary window already exists; if
            // one does, it is only brought to front and refreshed.
            if (GSTstov.hwndMySumm == IntPtr.Zero)
            {
                frmSumm = new frmSummary(gS, GSTstov.prgParas._ID);
                frmSumm.Show();
                GSTstov.hwndMySumm = frmSumm.Handle;
            }
            frmSumm.Activate();
            UpdateSummary();
        }

        private void UpdateSummary()
        {
            // The last number counts the rows the filter accepts, shown or hidden by HideGreen,
            // against all sensors of the scx.
            if (GSTstov.hwndMySumm != IntPtr.Zero)
                frmSumm.Update(gS.allStatsCnt, scx.allSensors.Count, lv.Items.Count + lv1.Items.Count);
        }

        private void mnuSummary_Click(object sender, EventArgs e) { ShowSummary(); }

        private void mnuReport_Click(object sender, EventArgs e) { tgr.OpenTGR(); }

        /// <summary>
        /// With CheckOnClick set in the designer, Checked already holds the new state when Click
        /// runs.
        /// </summary>
        private void mnuStatBar_Click(object sender, EventArgs e) { pnlStatBar.Visible = mnuStatBar.Checked; }

        private void frmSensStat_FormClosing(object sender, FormClosingEventArgs e)
        {
            timer.Stop();
            // A minimized window does not report its normal position, so it is restored first.
            if (this.WindowState != FormWindowState.Normal)
                this.WindowState = FormWindowState.Normal;
            setReg(GSTstov.cRegKeyWinPos, string.Join(",", new[] { Top, Left, Width, Height }.Select(v => GSTgraph.cpTo96(this, v))));
            setReg(GSTstov.cRegKeySortCol, lvR.lvCS.SortColumn.ToString());
            setReg(GSTstov.cRegKeySortOrder, lvR.lvCS.SortOrder.ToString());
            // Each column stores its DisplayIndex and width by its own index, which is how
            // frmSensStat_Load reads both back.
            setReg(GSTstov.cRegKeyColOrder, string.Join(",", lv.Columns.Cast<ColumnHeader>().Select(c => c.DisplayIndex)));
            setReg(GSTstov.cRegKeyColWidths, string.Join(",", lv.Columns.Cast<ColumnHeader>().Select(c => GSTgraph.cpTo96(this, c.Width))));
            setReg(GSTstov.cRegKeyShowBar, GST.boolTo01(mnuStatBar.Checked));
            setReg(GSTstov.cRegKeyShowSumm, GST.boolTo01(GSTstov.hwndMySumm != IntPtr.Zero));
            // Closed here, after its state is saved, so that it saves its own position.
            if (GSTstov.hwndMySumm != IntPtr.Zero)
                frmSumm.Close();
            tgr.CloseTGR();
        }
    }
}
