/*
 * Shows sensor counts per status, one row per index 0–9, each row made of a lblPre, lblDescr and
 * lblCnt label with that index. Update writes the counts, then colLine colours each row by finding
 * its labels by name. The window position is restored from the current user's registry on Load and
 * saved on FormClosing, keyed by instanceID.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace TG_RenreTra
{
    public partial class frmSummary : System.Windows.Forms.Form
    {
        private GSTstov gS;
        private string instanceID;

        [Conditional("DEBUG")] void dbg(string s) { }

        public frmSummary(GSTstov _gS, string _instanceID)
        {
            InitializeComponent();

            this.gS = _gS;
            this.instanceID = _instanceID;
        }

        private void BtnCancel_Click(object sender, EventArgs e) { Close(); }

        private void BtnOK_Click(object sender, EventArgs e) { Close(); }

        /// <summary>
        /// Returns the first Label in grp whose name has this prefix and ends with the index text,
        /// or null if none matches.
        /// </summary>
        Label LblFromIdx(string startsWith, string endsWithIdx)
        {
            foreach (Control c in grp.Controls)
                if (c.GetType() == typeof(Label))
                {
                    Label l = c as Label;
                    if (l.Name.StartsWith(startsWith) && l.Name.EndsWith(endsWithIdx)) return l;
                }
            return null;
        }

        void colLine(int idx, Color? colOverride = null)
        {
            Label lblLeft = LblFromIdx("lblPre", idx.ToString());
            Label lblRight = LblFromIdx("lblDescr", idx.ToString());
            Label lblCnt = LblFromIdx("lblCnt", idx.ToString());
            // Rows with a zero count go back to white, so stale colours from an earlier Update are
            // cleared.
            if (Convert.ToInt32(lblCnt.Text) > 0)
            {
                // The colour comes from the status whose symbol is the row's lblPre Tag, e.g. row
                // 3 has Tag "R".
                Color col = colOverride != null ? (Color)colOverride : gS.stats[gS.statSymbIDToIdx((string)lblLeft.Tag)].colBG;
                lblLeft.BackColor = col;
                lblRight.BackColor = col;
                lblCnt.BackColor = col;
            }
            else
            {
                lblLeft.BackColor = Color.White;
                lblRight.BackColor = Color.White;
                lblCnt.BackColor = Color.White;
            }
        }

        /// <summary>
        /// allCnt may have at most ten entries, since only lblCnt0 to lblCnt9 exist.
        /// </summary>
        public void Update(int[] allCnt, int cntInScx, int cntInLstView)
        {
            for (int i = 0; i < allCnt.Length; i++)
            {
                Label lblCnt = LblFromIdx("lblCnt", i.ToString());
                lblCnt.Text = allCnt[i].ToString();
            }
            // Excluded means counted in total but absent from the list, e.g. 120 total and 95
            // listed gives 25.
            lblExclCnt.Text = (cntInScx - cntInLstView).ToString();
            lblTotScxCnt.Text = cntInScx.ToString();

            // Only rows 0 to 7 are recoloured; row 7 takes gS.colG instead of a status colour.
            for (int i = 0; i <= 6; i++) colLine(i);
            colLine(7, gS.colG);
        }

        private void frmSummary_Load(object sender, EventArgs e)
        {
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

            btnOK.DialogResult = System.Windows.Forms.DialogResult.None;

            string wpSC = GST.GetRegKey(Registry.CurrentUser, @"SOFTWARE\Sytefen\EVDEFEN-RenreTra\", instanceID + GSTstov.cRegKeyWinPosSumm);
            if (!string.IsNullOrEmpty(wpSC))
            {
                string[] coords = wpSC.Split(',');
                // The stored "top,left" pair is in 96-DPI units and is scaled to the current DPI
                // here.
                this.Top = GSTgraph.cp(this, Convert.ToInt32(coords[0]));
                this.Left = GSTgraph.cp(this, Convert.ToInt32(coords[1]));
            }
        }

        private void frmSummary_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Restoring first means the saved position is that of the normal window, not the
            // minimized one.
            if (this.WindowState == FormWindowState.Minimized)
                this.WindowState = FormWindowState.Normal;
            GST.SetRegKey(Registry.CurrentUser, @"SOFTWARE\Sytefen\EVDEFEN-RenreTra\", instanceID + GSTstov.cRegKeyWinPosSumm, GSTgraph.cpTo96(this, this.Top) + "," + GSTgraph.cpTo96(this, this.Left));

            GSTstov.hwndMySumm = IntPtr.Zero;
        }
    }
}
