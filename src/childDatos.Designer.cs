namespace BRADERIA
{
    partial class childDatos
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
            this.gridResults = new System.Windows.Forms.DataGridView();
            this.tmrUpdate = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridResults)).BeginInit();
            this.SuspendLayout();
            // 
            // gridResults
            // 
            this.gridResults.AllowUserToDeleteRows = false;
            this.gridResults.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gridResults.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.gridResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridResults.Location = new System.Drawing.Point(0, 0);
            this.gridResults.Margin = new System.Windows.Forms.Padding(4);
            this.gridResults.Name = "gridResults";
            this.gridResults.ReadOnly = true;
            this.gridResults.RowHeadersWidth = 30;
            this.gridResults.Size = new System.Drawing.Size(1198, 397);
            this.gridResults.TabIndex = 10;
            // 
            // tmrUpdate
            // 
            this.tmrUpdate.Enabled = true;
            this.tmrUpdate.Tick += new System.EventHandler(this.tmrUpdate_Tick);
            // 
            // childDatos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(1198, 397);
            this.ControlBox = false;
            this.Controls.Add(this.gridResults);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "childDatos";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ULTIMOS ANALISIS REALIZADOS";
            this.Load += new System.EventHandler(this.childDatos_Load);
            this.Resize += new System.EventHandler(this.childDatos_Resize);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.childDatos_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.gridResults)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView gridResults;
        private System.Windows.Forms.Timer tmrUpdate;
    }
}
