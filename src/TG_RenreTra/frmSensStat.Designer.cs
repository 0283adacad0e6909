namespace TG_RenreTra
{
    partial class frmSensStat
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lv = new System.Windows.Forms.ListView();
            this.lv1 = new System.Windows.Forms.ListView();
            this.cms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSummary = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStatBar = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlStatBar = new System.Windows.Forms.Panel();
            this.lblSort = new System.Windows.Forms.Label();
            this.lblO = new System.Windows.Forms.Label();
            this.lblE = new System.Windows.Forms.Label();
            this.lblR = new System.Windows.Forms.Label();
            this.lblY = new System.Windows.Forms.Label();
            this.lblG = new System.Windows.Forms.Label();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.cms.SuspendLayout();
            this.pnlStatBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // lv
            // 
            this.lv.AllowColumnReorder = true;
            this.lv.ContextMenuStrip = this.cms;
            this.lv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lv.FullRowSelect = true;
            this.lv.GridLines = true;
            this.lv.HideSelection = false;
            this.lv.Location = new System.Drawing.Point(0, 0);
            this.lv.Name = "lv";
            this.lv.Size = new System.Drawing.Size(1184, 537);
            this.lv.TabIndex = 0;
            this.lv.UseCompatibleStateImageBehavior = false;
            this.lv.View = System.Windows.Forms.View.Details;
            this.lv.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lv_ColumnClick);
            // 
            // lv1: not shown, it keeps the rows hidden by HideGreen
            // 
            this.lv1.Name = "lv1";
            this.lv1.View = System.Windows.Forms.View.Details;
            // 
            // cms
            // 
            this.cms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuReport,
            this.mnuSummary,
            this.mnuStatBar});
            this.cms.Name = "cms";
            this.cms.Size = new System.Drawing.Size(260, 70);
            // 
            // mnuReport
            // 
            this.mnuReport.Name = "mnuReport";
            this.mnuReport.Size = new System.Drawing.Size(259, 22);
            this.mnuReport.Text = "&Report of selected sensors";
            this.mnuReport.Click += new System.EventHandler(this.mnuReport_Click);
            // 
            // mnuSummary
            // 
            this.mnuSummary.Name = "mnuSummary";
            this.mnuSummary.Size = new System.Drawing.Size(259, 22);
            this.mnuSummary.Text = "&Summary";
            this.mnuSummary.Click += new System.EventHandler(this.mnuSummary_Click);
            // 
            // mnuStatBar
            // 
            this.mnuStatBar.Checked = true;
            this.mnuStatBar.CheckOnClick = true;
            this.mnuStatBar.Name = "mnuStatBar";
            this.mnuStatBar.Size = new System.Drawing.Size(259, 22);
            this.mnuStatBar.Text = "Status &bar";
            this.mnuStatBar.Click += new System.EventHandler(this.mnuStatBar_Click);
            // 
            // pnlStatBar
            // 
            this.pnlStatBar.Controls.Add(this.lblSort);
            this.pnlStatBar.Controls.Add(this.lblO);
            this.pnlStatBar.Controls.Add(this.lblE);
            this.pnlStatBar.Controls.Add(this.lblR);
            this.pnlStatBar.Controls.Add(this.lblY);
            this.pnlStatBar.Controls.Add(this.lblG);
            this.pnlStatBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlStatBar.Location = new System.Drawing.Point(0, 537);
            this.pnlStatBar.Name = "pnlStatBar";
            this.pnlStatBar.Size = new System.Drawing.Size(1184, 24);
            this.pnlStatBar.TabIndex = 1;
            // 
            // lblSort
            // 
            this.lblSort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSort.Name = "lblSort";
            this.lblSort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblO, lblE, lblR, lblY, lblG: counts of offline, error, red, yellow and green sensors
            // 
            this.lblO.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblO.Name = "lblO";
            this.lblO.Size = new System.Drawing.Size(60, 24);
            this.lblO.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblE.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblE.Name = "lblE";
            this.lblE.Size = new System.Drawing.Size(60, 24);
            this.lblE.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblR.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblR.Name = "lblR";
            this.lblR.Size = new System.Drawing.Size(60, 24);
            this.lblR.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblY.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblY.Name = "lblY";
            this.lblY.Size = new System.Drawing.Size(60, 24);
            this.lblY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblG.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblG.Name = "lblG";
            this.lblG.Size = new System.Drawing.Size(60, 24);
            this.lblG.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timer
            // 
            this.timer.Interval = 10000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // frmSensStat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1184, 561);
            this.Controls.Add(this.lv);
            this.Controls.Add(this.pnlStatBar);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "frmSensStat";
            this.Text = "Sensor Status";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSensStat_FormClosing);
            this.Load += new System.EventHandler(this.frmSensStat_Load);
            this.cms.ResumeLayout(false);
            this.pnlStatBar.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView lv;
        private System.Windows.Forms.ListView lv1;
        private System.Windows.Forms.ContextMenuStrip cms;
        private System.Windows.Forms.ToolStripMenuItem mnuReport;
        private System.Windows.Forms.ToolStripMenuItem mnuSummary;
        private System.Windows.Forms.ToolStripMenuItem mnuStatBar;
        private System.Windows.Forms.Panel pnlStatBar;
        private System.Windows.Forms.Label lblSort;
        private System.Windows.Forms.Label lblO;
        private System.Windows.Forms.Label lblE;
        private System.Windows.Forms.Label lblR;
        private System.Windows.Forms.Label lblY;
        private System.Windows.Forms.Label lblG;
        private System.Windows.Forms.Timer timer;
    }
}
