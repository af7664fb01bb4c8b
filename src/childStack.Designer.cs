namespace BRADERIA
{
    partial class childStack
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnBalanza = new System.Windows.Forms.Button();
            this.txtPeso = new System.Windows.Forms.TextBox();
            this.txtId = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tmr = new System.Windows.Forms.Timer(this.components);
            this.tlpStack = new System.Windows.Forms.TableLayoutPanel();
            this.tlpStackB = new System.Windows.Forms.TableLayoutPanel();
            this.panelBalanza = new System.Windows.Forms.Panel();
            this.chkAl = new System.Windows.Forms.CheckBox();
            this.tlpStack.SuspendLayout();
            this.tlpStackB.SuspendLayout();
            this.panelBalanza.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnBalanza
            // 
            this.btnBalanza.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBalanza.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBalanza.Location = new System.Drawing.Point(328, 4);
            this.btnBalanza.Margin = new System.Windows.Forms.Padding(4);
            this.btnBalanza.Name = "btnBalanza";
            this.btnBalanza.Size = new System.Drawing.Size(155, 82);
            this.btnBalanza.TabIndex = 1;
            this.btnBalanza.Text = "Balanza";
            this.btnBalanza.UseVisualStyleBackColor = true;
            this.btnBalanza.Click += new System.EventHandler(this.btnBalanza_Click);
            // 
            // txtPeso
            // 
            this.txtPeso.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPeso.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPeso.Location = new System.Drawing.Point(40, 38);
            this.txtPeso.Margin = new System.Windows.Forms.Padding(4);
            this.txtPeso.Name = "txtPeso";
            this.txtPeso.Size = new System.Drawing.Size(133, 30);
            this.txtPeso.TabIndex = 2;
            this.txtPeso.Text = "0,0000";
            // 
            // txtId
            // 
            this.txtId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtId.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtId.Location = new System.Drawing.Point(40, 1);
            this.txtId.Margin = new System.Windows.Forms.Padding(4);
            this.txtId.Name = "txtId";
            this.txtId.Size = new System.Drawing.Size(133, 30);
            this.txtId.TabIndex = 3;
            this.txtId.TextChanged += new System.EventHandler(this.txtId_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(4, 12);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 20);
            this.label1.TabIndex = 4;
            this.label1.Text = "Id";
            // 
            // tmr
            // 
            this.tmr.Enabled = true;
            this.tmr.Tick += new System.EventHandler(this.tmr_Tick);
            // 
            // tlpStack
            // 
            this.tlpStack.BackColor = System.Drawing.Color.Black;
            this.tlpStack.ColumnCount = 1;
            this.tlpStack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpStack.Controls.Add(this.tlpStackB, 0, 0);
            this.tlpStack.Controls.Add(this.chkAl, 0, 2);
            this.tlpStack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpStack.Location = new System.Drawing.Point(0, 0);
            this.tlpStack.Margin = new System.Windows.Forms.Padding(4);
            this.tlpStack.Name = "tlpStack";
            this.tlpStack.RowCount = 3;
            this.tlpStack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpStack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tlpStack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tlpStack.Size = new System.Drawing.Size(495, 491);
            this.tlpStack.TabIndex = 5;
            // 
            // tlpStackB
            // 
            this.tlpStackB.ColumnCount = 2;
            this.tlpStackB.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpStackB.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpStackB.Controls.Add(this.btnBalanza, 1, 0);
            this.tlpStackB.Controls.Add(this.panelBalanza, 0, 0);
            this.tlpStackB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpStackB.Location = new System.Drawing.Point(4, 4);
            this.tlpStackB.Margin = new System.Windows.Forms.Padding(4);
            this.tlpStackB.Name = "tlpStackB";
            this.tlpStackB.RowCount = 1;
            this.tlpStackB.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpStackB.Size = new System.Drawing.Size(487, 90);
            this.tlpStackB.TabIndex = 7;
            // 
            // panelBalanza
            // 
            this.panelBalanza.Controls.Add(this.txtPeso);
            this.panelBalanza.Controls.Add(this.label1);
            this.panelBalanza.Controls.Add(this.txtId);
            this.panelBalanza.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBalanza.Location = new System.Drawing.Point(4, 4);
            this.panelBalanza.Margin = new System.Windows.Forms.Padding(4);
            this.panelBalanza.Name = "panelBalanza";
            this.panelBalanza.Size = new System.Drawing.Size(235, 82);
            this.panelBalanza.TabIndex = 6;
            // 
            // chkAl
            // 
            this.chkAl.AutoSize = true;
            this.chkAl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkAl.Font = new System.Drawing.Font("Arial", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAl.ForeColor = System.Drawing.Color.White;
            this.chkAl.Location = new System.Drawing.Point(15, 444);
            this.chkAl.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.chkAl.Name = "chkAl";
            this.chkAl.Size = new System.Drawing.Size(477, 44);
            this.chkAl.TabIndex = 8;
            this.chkAl.Text = "Patron de Aluminio";
            this.chkAl.UseVisualStyleBackColor = true;
            this.chkAl.CheckedChanged += new System.EventHandler(this.chkAl_CheckedChanged);
            // 
            // childStack
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(495, 491);
            this.ControlBox = false;
            this.Controls.Add(this.tlpStack);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "childStack";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Introducción de datos de las Muestras";
            this.Load += new System.EventHandler(this.childStack_Load);
            this.tlpStack.ResumeLayout(false);
            this.tlpStack.PerformLayout();
            this.tlpStackB.ResumeLayout(false);
            this.panelBalanza.ResumeLayout(false);
            this.panelBalanza.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button btnBalanza;
        private System.Windows.Forms.TextBox txtPeso;
        private System.Windows.Forms.TextBox txtId;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer tmr;
        private System.Windows.Forms.TableLayoutPanel tlpStack;
        private System.Windows.Forms.Panel panelBalanza;
        private System.Windows.Forms.TableLayoutPanel tlpStackB;
        private System.Windows.Forms.CheckBox chkAl;
    }
}
