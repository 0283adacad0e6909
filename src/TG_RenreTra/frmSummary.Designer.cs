namespace TG_RenreTra
{
    partial class frmSummary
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSummary));
            this.btnOK = new System.Windows.Forms.Button();
            this.grp = new System.Windows.Forms.GroupBox();
            this.lblPre9 = new System.Windows.Forms.Label();
            this.lblPre8 = new System.Windows.Forms.Label();
            this.lblPre7 = new System.Windows.Forms.Label();
            this.lblPre6 = new System.Windows.Forms.Label();
            this.lblPre5 = new System.Windows.Forms.Label();
            this.lblPre4 = new System.Windows.Forms.Label();
            this.lblPre3 = new System.Windows.Forms.Label();
            this.lblPre2 = new System.Windows.Forms.Label();
            this.lblPre1 = new System.Windows.Forms.Label();
            this.lblPre0 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.lblTotScxCnt = new System.Windows.Forms.Label();
            this.lblTotScx = new System.Windows.Forms.Label();
            this.lblExclCnt = new System.Windows.Forms.Label();
            this.lblExcl = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.lblCnt8 = new System.Windows.Forms.Label();
            this.lblCnt9 = new System.Windows.Forms.Label();
            this.lblDescr9 = new System.Windows.Forms.Label();
            this.lblDescr8 = new System.Windows.Forms.Label();
            this.lblCnt6 = new System.Windows.Forms.Label();
            this.lblCnt7 = new System.Windows.Forms.Label();
            this.lblDescr7 = new System.Windows.Forms.Label();
            this.lblDescr6 = new System.Windows.Forms.Label();
            this.lblCnt4 = new System.Windows.Forms.Label();
            this.lblCnt5 = new System.Windows.Forms.Label();
            this.lblDescr5 = new System.Windows.Forms.Label();
            this.lblDescr4 = new System.Windows.Forms.Label();
            this.lblCnt2 = new System.Windows.Forms.Label();
            this.lblCnt3 = new System.Windows.Forms.Label();
            this.lblDescr3 = new System.Windows.Forms.Label();
            this.lblDescr2 = new System.Windows.Forms.Label();
            this.lblCnt0 = new System.Windows.Forms.Label();
            this.lblCnt1 = new System.Windows.Forms.Label();
            this.lblDescr1 = new System.Windows.Forms.Label();
            this.lblDescr0 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.grp.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(292, 8);
            this.btnOK.Margin = new System.Windows.Forms.Padding(8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(116, 58);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "&Close";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // grp
            // 
            this.grp.Controls.Add(this.lblPre9);
            this.grp.Controls.Add(this.lblPre8);
            this.grp.Controls.Add(this.lblPre7);
            this.grp.Controls.Add(this.lblPre6);
            this.grp.Controls.Add(this.lblPre5);
            this.grp.Controls.Add(this.lblPre4);
            this.grp.Controls.Add(this.lblPre3);
            this.grp.Controls.Add(this.lblPre2);
            this.grp.Controls.Add(this.lblPre1);
            this.grp.Controls.Add(this.lblPre0);
            this.grp.Controls.Add(this.label27);
            this.grp.Controls.Add(this.lblTotScxCnt);
            this.grp.Controls.Add(this.lblTotScx);
            this.grp.Controls.Add(this.lblExclCnt);
            this.grp.Controls.Add(this.lblExcl);
            this.grp.Controls.Add(this.label22);
            this.grp.Controls.Add(this.label21);
            this.grp.Controls.Add(this.lblCnt8);
            this.grp.Controls.Add(this.lblCnt9);
            this.grp.Controls.Add(this.lblDescr9);
            this.grp.Controls.Add(this.lblDescr8);
            this.grp.Controls.Add(this.lblCnt6);
            this.grp.Controls.Add(this.lblCnt7);
            this.grp.Controls.Add(this.lblDescr7);
            this.grp.Controls.Add(this.lblDescr6);
            this.grp.Controls.Add(this.lblCnt4);
            this.grp.Controls.Add(this.lblCnt5);
            this.grp.Controls.Add(this.lblDescr5);
            this.grp.Controls.Add(this.lblDescr4);
            this.grp.Controls.Add(this.lblCnt2);
            this.grp.Controls.Add(this.lblCnt3);
            this.grp.Controls.Add(this.lblDescr3);
            this.grp.Controls.Add(this.lblDescr2);
            this.grp.Controls.Add(this.lblCnt0);
            this.grp.Controls.Add(this.lblCnt1);
            this.grp.Controls.Add(this.lblDescr1);
            this.grp.Controls.Add(this.lblDescr0);
            this.grp.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F);
            this.grp.Location = new System.Drawing.Point(12, 4);
            this.grp.Margin = new System.Windows.Forms.Padding(4);
            this.grp.Name = "grp";
            this.grp.Padding = new System.Windows.Forms.Padding(4);
            this.grp.Size = new System.Drawing.Size(396, 560);
            this.grp.TabIndex = 0;
            this.grp.TabStop = false;
            // 
            // lblPre9
            // 
            this.lblPre9.Location = new System.Drawing.Point(12, 390);
            this.lblPre9.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblPre9.Name = "lblPre9";
            this.lblPre9.Size = new System.Drawing.Size(90, 31);
            this.lblPre9.TabIndex = 96;
            this.lblPre9.Tag = "";
            this.lblPre9.Text = "\"n/a\"";
            // 
            // lblPre8
            // 
            this.lblPre8.Location = new System.Drawing.Point(12, 350);
            this.lblPre8.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblPre8.Name = "lblPre8";
            this.lblPre8.Size = new System.Drawing.Size(90, 31);
            this.lblPre8.TabIndex = 97;
            this.lblPre8.Tag = "";
            this.lblPre8.Text = "\"dis\"";
            // 
            // lblPre7
            // 
            this.lblPre7.Location = new System.Drawing.Point(12, 310);
            this.lblPre7.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblPre7.Name = "lblPre7";
            this.lblPre7.Size = new System.Drawing.Size(90, 31);
            this.lblPre7.TabIndex = 94;
            this.lblPre7.Tag = "G";
            this.lblPre7.Text = "\"G\"";
            // 
            // lblPre6
            // 
            this.lblPre6.Location = new System.Drawing.Point(12, 270);
            this.lblPre6.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblPre6.Name = "lblPre6";
            this.lblPre6.Size = new System.Drawing.Size(90, 31);
            this.lblPre6.TabIndex = 95;
            this.lblPre6.Tag = "Y";
            this.lblPre6.Text = "\"Ylo\"";
            // 
            // lblPre5
            // 
            this.lblPre5.Location = new System.Drawing.Point(12, 230);
            this.lblPre5.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblPre5.Name = "lblPre5";
            this.lblPre5.Size = new System.Drawing.Size(90, 31);
            this.lblPre5.TabIndex = 92;
            this.lblPre5.Tag = "Y";
            this.lblPre5.Text = "\"Yhi\"";
            // 
            // lblPre4
            // 
            this.lblPre4.Location = new System.Drawing.Point(12, 190);
            this.lblPre4.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblPre4.Name = "lblPre4";
            this.lblPre4.Size = new System.Drawing.Size(90, 31);
            this.lblPre4.TabIndex = 93;
            this.lblPre4.Tag = "R";
            this.lblPre4.Text = "\"Rlo\"";
            // 
            // lblPre3
            // 
            this.lblPre3.Location = new System.Drawing.Point(12, 150);
            this.lblPre3.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblPre3.Name = "lblPre3";
            this.lblPre3.Size = new System.Drawing.Size(90, 31);
            this.lblPre3.TabIndex = 90;
            this.lblPre3.Tag = "R";
            this.lblPre3.Text = "\"Rhi\"";
            // 
            // lblPre2
            // 
            this.lblPre2.Location = new System.Drawing.Point(12, 110);
            this.lblPre2.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblPre2.Name = "lblPre2";
            this.lblPre2.Size = new System.Drawing.Size(90, 31);
            this.lblPre2.TabIndex = 91;
            this.lblPre2.Tag = "E";
            this.lblPre2.Text = "\"E\"";
            // 
            // lblPre1
            // 
            this.lblPre1.BackColor = System.Drawing.Color.White;
            this.lblPre1.Location = new System.Drawing.Point(12, 70);
            this.lblPre1.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblPre1.Name = "lblPre1";
            this.lblPre1.Size = new System.Drawing.Size(90, 31);
            this.lblPre1.TabIndex = 88;
            this.lblPre1.Tag = "E";
            this.lblPre1.Text = "\"nF\"";
            // 
            // lblPre0
            // 
            this.lblPre0.BackColor = System.Drawing.Color.White;
            this.lblPre0.Location = new System.Drawing.Point(12, 30);
            this.lblPre0.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblPre0.Name = "lblPre0";
            this.lblPre0.Size = new System.Drawing.Size(90, 31);
            this.lblPre0.TabIndex = 89;
            this.lblPre0.Tag = "O";
            this.lblPre0.Text = "\"OLD\"";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Lucida Console", 6F);
            this.label27.Location = new System.Drawing.Point(18, 530);
            this.label27.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(368, 16);
            this.label27.TabIndex = 87;
            this.label27.Text = "====================================";
            // 
            // lblTotScxCnt
            // 
            this.lblTotScxCnt.ForeColor = System.Drawing.Color.Navy;
            this.lblTotScxCnt.Location = new System.Drawing.Point(324, 496);
            this.lblTotScxCnt.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblTotScxCnt.Name = "lblTotScxCnt";
            this.lblTotScxCnt.Size = new System.Drawing.Size(64, 31);
            this.lblTotScxCnt.TabIndex = 86;
            this.lblTotScxCnt.Text = "888";
            this.lblTotScxCnt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTotScx
            // 
            this.lblTotScx.AutoSize = true;
            this.lblTotScx.Location = new System.Drawing.Point(18, 496);
            this.lblTotScx.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblTotScx.Name = "lblTotScx";
            this.lblTotScx.Size = new System.Drawing.Size(259, 31);
            this.lblTotScx.TabIndex = 85;
            this.lblTotScx.Text = "Total sensors in EVDEFEN:";
            // 
            // lblExclCnt
            // 
            this.lblExclCnt.ForeColor = System.Drawing.Color.Navy;
            this.lblExclCnt.Location = new System.Drawing.Point(324, 444);
            this.lblExclCnt.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblExclCnt.Name = "lblExclCnt";
            this.lblExclCnt.Size = new System.Drawing.Size(64, 31);
            this.lblExclCnt.TabIndex = 84;
            this.lblExclCnt.Text = "888";
            this.lblExclCnt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblExcl
            // 
            this.lblExcl.AutoSize = true;
            this.lblExcl.Location = new System.Drawing.Point(18, 444);
            this.lblExcl.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblExcl.Name = "lblExcl";
            this.lblExcl.Size = new System.Drawing.Size(228, 31);
            this.lblExcl.TabIndex = 83;
            this.lblExcl.Text = "Excluded by filter:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Lucida Console", 6F);
            this.label22.Location = new System.Drawing.Point(18, 482);
            this.label22.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(368, 16);
            this.label22.TabIndex = 82;
            this.label22.Text = "------------------------------------";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Lucida Console", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.Location = new System.Drawing.Point(18, 428);
            this.label21.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(368, 16);
            this.label21.TabIndex = 81;
            this.label21.Text = "------------------------------------";
            // 
            // lblCnt8
            // 
            this.lblCnt8.ForeColor = System.Drawing.Color.Navy;
            this.lblCnt8.Location = new System.Drawing.Point(324, 350);
            this.lblCnt8.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblCnt8.Name = "lblCnt8";
            this.lblCnt8.Size = new System.Drawing.Size(64, 31);
            this.lblCnt8.TabIndex = 80;
            this.lblCnt8.Tag = "8";
            this.lblCnt8.Text = "888";
            this.lblCnt8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCnt9
            // 
            this.lblCnt9.ForeColor = System.Drawing.Color.Navy;
            this.lblCnt9.Location = new System.Drawing.Point(324, 390);
            this.lblCnt9.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblCnt9.Name = "lblCnt9";
            this.lblCnt9.Size = new System.Drawing.Size(64, 31);
            this.lblCnt9.TabIndex = 79;
            this.lblCnt9.Tag = "9";
            this.lblCnt9.Text = "888";
            this.lblCnt9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDescr9
            // 
            this.lblDescr9.Location = new System.Drawing.Point(98, 390);
            this.lblDescr9.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblDescr9.Name = "lblDescr9";
            this.lblDescr9.Size = new System.Drawing.Size(226, 31);
            this.lblDescr9.TabIndex = 77;
            this.lblDescr9.Tag = "9";
            this.lblDescr9.Text = "(Not available):";
            // 
            // lblDescr8
            // 
            this.lblDescr8.Location = new System.Drawing.Point(98, 350);
            this.lblDescr8.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblDescr8.Name = "lblDescr8";
            this.lblDescr8.Size = new System.Drawing.Size(226, 31);
            this.lblDescr8.TabIndex = 78;
            this.lblDescr8.Tag = "8";
            this.lblDescr8.Text = "(Deactivated): ";
            // 
            // lblCnt6
            // 
            this.lblCnt6.ForeColor = System.Drawing.Color.Navy;
            this.lblCnt6.Location = new System.Drawing.Point(324, 270);
            this.lblCnt6.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblCnt6.Name = "lblCnt6";
            this.lblCnt6.Size = new System.Drawing.Size(64, 31);
            this.lblCnt6.TabIndex = 76;
            this.lblCnt6.Tag = "6";
            this.lblCnt6.Text = "888";
            this.lblCnt6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCnt7
            // 
            this.lblCnt7.ForeColor = System.Drawing.Color.Navy;
            this.lblCnt7.Location = new System.Drawing.Point(324, 310);
            this.lblCnt7.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblCnt7.Name = "lblCnt7";
            this.lblCnt7.Size = new System.Drawing.Size(64, 31);
            this.lblCnt7.TabIndex = 75;
            this.lblCnt7.Tag = "7";
            this.lblCnt7.Text = "888";
            this.lblCnt7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDescr7
            // 
            this.lblDescr7.Location = new System.Drawing.Point(98, 310);
            this.lblDescr7.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblDescr7.Name = "lblDescr7";
            this.lblDescr7.Size = new System.Drawing.Size(226, 31);
            this.lblDescr7.TabIndex = 73;
            this.lblDescr7.Tag = "7";
            this.lblDescr7.Text = "(\"Green\"):";
            // 
            // lblDescr6
            // 
            this.lblDescr6.Location = new System.Drawing.Point(98, 270);
            this.lblDescr6.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblDescr6.Name = "lblDescr6";
            this.lblDescr6.Size = new System.Drawing.Size(226, 31);
            this.lblDescr6.TabIndex = 74;
            this.lblDescr6.Tag = "6";
            this.lblDescr6.Text = "(Warning Low):";
            // 
            // lblCnt4
            // 
            this.lblCnt4.ForeColor = System.Drawing.Color.Navy;
            this.lblCnt4.Location = new System.Drawing.Point(324, 190);
            this.lblCnt4.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblCnt4.Name = "lblCnt4";
            this.lblCnt4.Size = new System.Drawing.Size(64, 31);
            this.lblCnt4.TabIndex = 72;
            this.lblCnt4.Tag = "4";
            this.lblCnt4.Text = "888";
            this.lblCnt4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCnt5
            // 
            this.lblCnt5.ForeColor = System.Drawing.Color.Navy;
            this.lblCnt5.Location = new System.Drawing.Point(324, 230);
            this.lblCnt5.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblCnt5.Name = "lblCnt5";
            this.lblCnt5.Size = new System.Drawing.Size(64, 31);
            this.lblCnt5.TabIndex = 71;
            this.lblCnt5.Tag = "5";
            this.lblCnt5.Text = "888";
            this.lblCnt5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDescr5
            // 
            this.lblDescr5.Location = new System.Drawing.Point(98, 230);
            this.lblDescr5.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblDescr5.Name = "lblDescr5";
            this.lblDescr5.Size = new System.Drawing.Size(226, 31);
            this.lblDescr5.TabIndex = 69;
            this.lblDescr5.Tag = "5";
            this.lblDescr5.Text = "(Warning High):";
            // 
            // lblDescr4
            // 
            this.lblDescr4.Location = new System.Drawing.Point(98, 190);
            this.lblDescr4.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblDescr4.Name = "lblDescr4";
            this.lblDescr4.Size = new System.Drawing.Size(226, 31);
            this.lblDescr4.TabIndex = 70;
            this.lblDescr4.Tag = "4";
            this.lblDescr4.Text = "(Alarm Low):";
            // 
            // lblCnt2
            // 
            this.lblCnt2.ForeColor = System.Drawing.Color.Navy;
            this.lblCnt2.Location = new System.Drawing.Point(324, 110);
            this.lblCnt2.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblCnt2.Name = "lblCnt2";
            this.lblCnt2.Size = new System.Drawing.Size(64, 31);
            this.lblCnt2.TabIndex = 68;
            this.lblCnt2.Tag = "2";
            this.lblCnt2.Text = "888";
            this.lblCnt2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCnt3
            // 
            this.lblCnt3.ForeColor = System.Drawing.Color.Navy;
            this.lblCnt3.Location = new System.Drawing.Point(324, 150);
            this.lblCnt3.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblCnt3.Name = "lblCnt3";
            this.lblCnt3.Size = new System.Drawing.Size(64, 31);
            this.lblCnt3.TabIndex = 67;
            this.lblCnt3.Tag = "3";
            this.lblCnt3.Text = "888";
            this.lblCnt3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDescr3
            // 
            this.lblDescr3.Location = new System.Drawing.Point(98, 150);
            this.lblDescr3.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblDescr3.Name = "lblDescr3";
            this.lblDescr3.Size = new System.Drawing.Size(226, 31);
            this.lblDescr3.TabIndex = 65;
            this.lblDescr3.Tag = "3";
            this.lblDescr3.Text = "(Alarm High):";
            // 
            // lblDescr2
            // 
            this.lblDescr2.Location = new System.Drawing.Point(98, 110);
            this.lblDescr2.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblDescr2.Name = "lblDescr2";
            this.lblDescr2.Size = new System.Drawing.Size(226, 31);
            this.lblDescr2.TabIndex = 66;
            this.lblDescr2.Tag = "2";
            this.lblDescr2.Text = "(Other errors): ";
            // 
            // lblCnt0
            // 
            this.lblCnt0.BackColor = System.Drawing.Color.White;
            this.lblCnt0.ForeColor = System.Drawing.Color.Navy;
            this.lblCnt0.Location = new System.Drawing.Point(324, 30);
            this.lblCnt0.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblCnt0.Name = "lblCnt0";
            this.lblCnt0.Size = new System.Drawing.Size(64, 31);
            this.lblCnt0.TabIndex = 64;
            this.lblCnt0.Tag = "0";
            this.lblCnt0.Text = "888";
            this.lblCnt0.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCnt1
            // 
            this.lblCnt1.BackColor = System.Drawing.Color.White;
            this.lblCnt1.ForeColor = System.Drawing.Color.Navy;
            this.lblCnt1.Location = new System.Drawing.Point(324, 70);
            this.lblCnt1.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblCnt1.Name = "lblCnt1";
            this.lblCnt1.Size = new System.Drawing.Size(64, 31);
            this.lblCnt1.TabIndex = 63;
            this.lblCnt1.Tag = "1";
            this.lblCnt1.Text = "888";
            this.lblCnt1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDescr1
            // 
            this.lblDescr1.BackColor = System.Drawing.Color.White;
            this.lblDescr1.Location = new System.Drawing.Point(98, 70);
            this.lblDescr1.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblDescr1.Name = "lblDescr1";
            this.lblDescr1.Size = new System.Drawing.Size(226, 31);
            this.lblDescr1.TabIndex = 61;
            this.lblDescr1.Tag = "1";
            this.lblDescr1.Text = "(Not found error):";
            // 
            // lblDescr0
            // 
            this.lblDescr0.BackColor = System.Drawing.Color.White;
            this.lblDescr0.Location = new System.Drawing.Point(98, 30);
            this.lblDescr0.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.lblDescr0.Name = "lblDescr0";
            this.lblDescr0.Size = new System.Drawing.Size(226, 31);
            this.lblDescr0.TabIndex = 62;
            this.lblDescr0.Tag = "0";
            this.lblDescr0.Text = "(Error): ";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 572);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(422, 74);
            this.panel1.TabIndex = 1;
            // 
            // frmSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(422, 646);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.grp);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(8);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSummary";
            this.Text = "Sensor Status Summary";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSummary_FormClosing);
            this.Load += new System.EventHandler(this.frmSummary_Load);
            this.grp.ResumeLayout(false);
            this.grp.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox grp;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label lblTotScxCnt;
        private System.Windows.Forms.Label lblTotScx;
        private System.Windows.Forms.Label lblExclCnt;
        private System.Windows.Forms.Label lblExcl;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label lblCnt8;
        private System.Windows.Forms.Label lblCnt9;
        private System.Windows.Forms.Label lblDescr9;
        private System.Windows.Forms.Label lblDescr8;
        private System.Windows.Forms.Label lblCnt6;
        private System.Windows.Forms.Label lblCnt7;
        private System.Windows.Forms.Label lblDescr7;
        private System.Windows.Forms.Label lblDescr6;
        private System.Windows.Forms.Label lblCnt4;
        private System.Windows.Forms.Label lblCnt5;
        private System.Windows.Forms.Label lblDescr5;
        private System.Windows.Forms.Label lblDescr4;
        private System.Windows.Forms.Label lblCnt2;
        private System.Windows.Forms.Label lblCnt3;
        private System.Windows.Forms.Label lblDescr3;
        private System.Windows.Forms.Label lblDescr2;
        private System.Windows.Forms.Label lblCnt0;
        private System.Windows.Forms.Label lblCnt1;
        private System.Windows.Forms.Label lblDescr1;
        private System.Windows.Forms.Label lblDescr0;
        private System.Windows.Forms.Label lblPre9;
        private System.Windows.Forms.Label lblPre8;
        private System.Windows.Forms.Label lblPre7;
        private System.Windows.Forms.Label lblPre6;
        private System.Windows.Forms.Label lblPre5;
        private System.Windows.Forms.Label lblPre4;
        private System.Windows.Forms.Label lblPre3;
        private System.Windows.Forms.Label lblPre2;
        private System.Windows.Forms.Label lblPre1;
        private System.Windows.Forms.Label lblPre0;
    }
}
