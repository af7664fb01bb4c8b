namespace BRADERIA
{
    partial class dPfrm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dPfrm));
            this.zedGraphControl1 = new ZedGraph.ZedGraphControl();
            this.zedGraphControl2 = new ZedGraph.ZedGraphControl();
            this.zedGraphControl3 = new ZedGraph.ZedGraphControl();
            this.tmrStart = new System.Windows.Forms.Timer(this.components);
            this.tmrT2 = new System.Windows.Forms.Timer(this.components);
            this.tmrT3 = new System.Windows.Forms.Timer(this.components);
            this.tmrT4 = new System.Windows.Forms.Timer(this.components);
            this.tmrT5 = new System.Windows.Forms.Timer(this.components);
            this.tmrMuestreo = new System.Windows.Forms.Timer(this.components);
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.tmrBuzzer = new System.Windows.Forms.Timer(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDwn = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // zedGraphControl1
            // 
            this.zedGraphControl1.Location = new System.Drawing.Point(653, 15);
            this.zedGraphControl1.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.zedGraphControl1.Name = "zedGraphControl1";
            this.zedGraphControl1.ScrollGrace = 0D;
            this.zedGraphControl1.ScrollMaxX = 0D;
            this.zedGraphControl1.ScrollMaxY = 0D;
            this.zedGraphControl1.ScrollMaxY2 = 0D;
            this.zedGraphControl1.ScrollMinX = 0D;
            this.zedGraphControl1.ScrollMinY = 0D;
            this.zedGraphControl1.ScrollMinY2 = 0D;
            this.zedGraphControl1.Size = new System.Drawing.Size(1019, 446);
            this.zedGraphControl1.TabIndex = 1;
            // 
            // zedGraphControl2
            // 
            this.zedGraphControl2.Location = new System.Drawing.Point(653, 468);
            this.zedGraphControl2.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.zedGraphControl2.Name = "zedGraphControl2";
            this.zedGraphControl2.ScrollGrace = 0D;
            this.zedGraphControl2.ScrollMaxX = 0D;
            this.zedGraphControl2.ScrollMaxY = 0D;
            this.zedGraphControl2.ScrollMaxY2 = 0D;
            this.zedGraphControl2.ScrollMinX = 0D;
            this.zedGraphControl2.ScrollMinY = 0D;
            this.zedGraphControl2.ScrollMinY2 = 0D;
            this.zedGraphControl2.Size = new System.Drawing.Size(1017, 405);
            this.zedGraphControl2.TabIndex = 2;
            // 
            // zedGraphControl3
            // 
            this.zedGraphControl3.Location = new System.Drawing.Point(16, 15);
            this.zedGraphControl3.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.zedGraphControl3.Name = "zedGraphControl3";
            this.zedGraphControl3.ScrollGrace = 0D;
            this.zedGraphControl3.ScrollMaxX = 0D;
            this.zedGraphControl3.ScrollMaxY = 0D;
            this.zedGraphControl3.ScrollMaxY2 = 0D;
            this.zedGraphControl3.ScrollMinX = 0D;
            this.zedGraphControl3.ScrollMinY = 0D;
            this.zedGraphControl3.ScrollMinY2 = 0D;
            this.zedGraphControl3.Size = new System.Drawing.Size(629, 446);
            this.zedGraphControl3.TabIndex = 3;
            // 
            // tmrStart
            // 
            this.tmrStart.Interval = 100000;
            this.tmrStart.Tick += new System.EventHandler(this.tmrStart_Tick);
            // 
            // tmrT2
            // 
            this.tmrT2.Interval = 100000;
            this.tmrT2.Tick += new System.EventHandler(this.tmrT2_Tick);
            // 
            // tmrT3
            // 
            this.tmrT3.Interval = 100000;
            this.tmrT3.Tick += new System.EventHandler(this.tmrT3_Tick);
            // 
            // tmrT4
            // 
            this.tmrT4.Interval = 100000;
            this.tmrT4.Tick += new System.EventHandler(this.tmrT4_Tick);
            // 
            // tmrT5
            // 
            this.tmrT5.Interval = 100000;
            this.tmrT5.Tick += new System.EventHandler(this.tmrT5_Tick);
            // 
            // tmrMuestreo
            // 
            this.tmrMuestreo.Interval = 300;
            this.tmrMuestreo.Tick += new System.EventHandler(this.tmrMuestreo_Tick);
            // 
            // txtStatus
            // 
            this.txtStatus.Location = new System.Drawing.Point(29, 337);
            this.txtStatus.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtStatus.Multiline = true;
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.Size = new System.Drawing.Size(491, 48);
            this.txtStatus.TabIndex = 6;
            this.txtStatus.Text = "Status";
            // 
            // tmrBuzzer
            // 
            this.tmrBuzzer.Interval = 3000;
            this.tmrBuzzer.Tick += new System.EventHandler(this.tmrBuzzer_Tick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnUp);
            this.groupBox1.Controls.Add(this.btnDwn);
            this.groupBox1.Controls.Add(this.txtStatus);
            this.groupBox1.Location = new System.Drawing.Point(16, 468);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox1.Size = new System.Drawing.Size(629, 409);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(29, 220);
            this.btnUp.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(232, 47);
            this.btnUp.TabIndex = 8;
            this.btnUp.Text = "Subir Pistón";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDwn
            // 
            this.btnDwn.Location = new System.Drawing.Point(289, 220);
            this.btnDwn.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnDwn.Name = "btnDwn";
            this.btnDwn.Size = new System.Drawing.Size(232, 47);
            this.btnDwn.TabIndex = 7;
            this.btnDwn.Text = "Bajar Pistón";
            this.btnDwn.UseVisualStyleBackColor = true;
            this.btnDwn.Click += new System.EventHandler(this.btnDwn_Click);
            // 
            // dPfrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1685, 891);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.zedGraphControl3);
            this.Controls.Add(this.zedGraphControl2);
            this.Controls.Add(this.zedGraphControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "dPfrm";
            this.Text = "dPfrm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.dPfrm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.dPfrm_FormClosed);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        private ZedGraph.ZedGraphControl zedGraphControl1;
        private ZedGraph.ZedGraphControl zedGraphControl2;
        private ZedGraph.ZedGraphControl zedGraphControl3;
        private System.Windows.Forms.Timer tmrStart;
        private System.Windows.Forms.Timer tmrT2;
        private System.Windows.Forms.Timer tmrT3;
        private System.Windows.Forms.Timer tmrT4;
        private System.Windows.Forms.Timer tmrT5;
        private System.Windows.Forms.Timer tmrMuestreo;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.Timer tmrBuzzer;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDwn;
    }
}
