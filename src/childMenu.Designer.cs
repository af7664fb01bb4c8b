namespace BRADERIA
{
    partial class childMenu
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
            this.btnDatos = new System.Windows.Forms.Button();
            this.btnCal = new System.Windows.Forms.Button();
            this.btnConfig = new System.Windows.Forms.Button();
            this.btnManuales = new System.Windows.Forms.Button();
            this.btnFugas = new System.Windows.Forms.Button();
            this.btnLin = new System.Windows.Forms.Button();
            this.btnAjustes = new System.Windows.Forms.Button();
            this.btnTemp = new System.Windows.Forms.Button();
            this.tlpMenu = new System.Windows.Forms.TableLayoutPanel();
            this.btnStby = new System.Windows.Forms.Button();
            this.tmr = new System.Windows.Forms.Timer(this.components);
            this.tlpMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDatos
            // 
            this.btnDatos.BackColor = System.Drawing.Color.DarkRed;
            this.btnDatos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDatos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnDatos.ForeColor = System.Drawing.Color.White;
            this.btnDatos.Location = new System.Drawing.Point(4, 662);
            this.btnDatos.Margin = new System.Windows.Forms.Padding(4);
            this.btnDatos.Name = "btnDatos";
            this.btnDatos.Size = new System.Drawing.Size(150, 69);
            this.btnDatos.TabIndex = 10;
            this.btnDatos.Text = "Base deDatos";
            this.btnDatos.UseVisualStyleBackColor = false;
            this.btnDatos.Click += new System.EventHandler(this.btnDatos_Click);
            // 
            // btnCal
            // 
            this.btnCal.BackColor = System.Drawing.Color.DarkRed;
            this.btnCal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnCal.ForeColor = System.Drawing.Color.White;
            this.btnCal.Location = new System.Drawing.Point(4, 286);
            this.btnCal.Margin = new System.Windows.Forms.Padding(4);
            this.btnCal.Name = "btnCal";
            this.btnCal.Size = new System.Drawing.Size(150, 69);
            this.btnCal.TabIndex = 11;
            this.btnCal.Text = "Calibrar";
            this.btnCal.UseVisualStyleBackColor = false;
            this.btnCal.Click += new System.EventHandler(this.btnCal_Click);
            // 
            // btnConfig
            // 
            this.btnConfig.BackColor = System.Drawing.Color.DarkRed;
            this.btnConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnConfig.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnConfig.ForeColor = System.Drawing.Color.White;
            this.btnConfig.Location = new System.Drawing.Point(4, 98);
            this.btnConfig.Margin = new System.Windows.Forms.Padding(4);
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.Size = new System.Drawing.Size(150, 69);
            this.btnConfig.TabIndex = 12;
            this.btnConfig.Text = "Parámetros";
            this.btnConfig.UseVisualStyleBackColor = false;
            this.btnConfig.Click += new System.EventHandler(this.btnConfig_Click);
            // 
            // btnManuales
            // 
            this.btnManuales.BackColor = System.Drawing.Color.DarkRed;
            this.btnManuales.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnManuales.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnManuales.ForeColor = System.Drawing.Color.White;
            this.btnManuales.Location = new System.Drawing.Point(4, 474);
            this.btnManuales.Margin = new System.Windows.Forms.Padding(4);
            this.btnManuales.Name = "btnManuales";
            this.btnManuales.Size = new System.Drawing.Size(150, 69);
            this.btnManuales.TabIndex = 13;
            this.btnManuales.Text = "Funciones manuales";
            this.btnManuales.UseVisualStyleBackColor = false;
            this.btnManuales.Click += new System.EventHandler(this.btnManuales_Click);
            // 
            // btnFugas
            // 
            this.btnFugas.BackColor = System.Drawing.Color.DarkRed;
            this.btnFugas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnFugas.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnFugas.ForeColor = System.Drawing.Color.White;
            this.btnFugas.Location = new System.Drawing.Point(4, 380);
            this.btnFugas.Margin = new System.Windows.Forms.Padding(4);
            this.btnFugas.Name = "btnFugas";
            this.btnFugas.Size = new System.Drawing.Size(150, 69);
            this.btnFugas.TabIndex = 14;
            this.btnFugas.Text = "Chequeo de Fugas";
            this.btnFugas.UseVisualStyleBackColor = false;
            this.btnFugas.Click += new System.EventHandler(this.btnFugas_Click);
            // 
            // btnLin
            // 
            this.btnLin.BackColor = System.Drawing.Color.DarkRed;
            this.btnLin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnLin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnLin.ForeColor = System.Drawing.Color.White;
            this.btnLin.Location = new System.Drawing.Point(4, 192);
            this.btnLin.Margin = new System.Windows.Forms.Padding(4);
            this.btnLin.Name = "btnLin";
            this.btnLin.Size = new System.Drawing.Size(150, 69);
            this.btnLin.TabIndex = 15;
            this.btnLin.Text = "Linealizar";
            this.btnLin.UseVisualStyleBackColor = false;
            this.btnLin.Click += new System.EventHandler(this.btnLin_Click);
            // 
            // btnAjustes
            // 
            this.btnAjustes.BackColor = System.Drawing.Color.DarkRed;
            this.btnAjustes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAjustes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnAjustes.ForeColor = System.Drawing.Color.White;
            this.btnAjustes.Location = new System.Drawing.Point(4, 4);
            this.btnAjustes.Margin = new System.Windows.Forms.Padding(4);
            this.btnAjustes.Name = "btnAjustes";
            this.btnAjustes.Size = new System.Drawing.Size(150, 69);
            this.btnAjustes.TabIndex = 16;
            this.btnAjustes.Text = "Ajustes Iniciales";
            this.btnAjustes.UseVisualStyleBackColor = false;
            this.btnAjustes.Click += new System.EventHandler(this.btnAjustes_Click);
            // 
            // btnTemp
            // 
            this.btnTemp.BackColor = System.Drawing.Color.DarkRed;
            this.btnTemp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnTemp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnTemp.ForeColor = System.Drawing.Color.White;
            this.btnTemp.Location = new System.Drawing.Point(4, 568);
            this.btnTemp.Margin = new System.Windows.Forms.Padding(4);
            this.btnTemp.Name = "btnTemp";
            this.btnTemp.Size = new System.Drawing.Size(150, 69);
            this.btnTemp.TabIndex = 17;
            this.btnTemp.Text = "Temperaturas";
            this.btnTemp.UseVisualStyleBackColor = false;
            this.btnTemp.Click += new System.EventHandler(this.btnTemp_Click);
            // 
            // tlpMenu
            // 
            this.tlpMenu.BackColor = System.Drawing.Color.Red;
            this.tlpMenu.ColumnCount = 1;
            this.tlpMenu.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMenu.Controls.Add(this.btnStby, 0, 17);
            this.tlpMenu.Controls.Add(this.btnAjustes, 0, 1);
            this.tlpMenu.Controls.Add(this.btnDatos, 0, 15);
            this.tlpMenu.Controls.Add(this.btnTemp, 0, 13);
            this.tlpMenu.Controls.Add(this.btnConfig, 0, 3);
            this.tlpMenu.Controls.Add(this.btnManuales, 0, 11);
            this.tlpMenu.Controls.Add(this.btnFugas, 0, 9);
            this.tlpMenu.Controls.Add(this.btnLin, 0, 5);
            this.tlpMenu.Controls.Add(this.btnCal, 0, 7);
            this.tlpMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMenu.Location = new System.Drawing.Point(0, 0);
            this.tlpMenu.Margin = new System.Windows.Forms.Padding(4);
            this.tlpMenu.Name = "tlpMenu";
            this.tlpMenu.RowCount = 18;
            this.tlpMenu.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.280053F));
            this.tlpMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2.060172F));
            this.tlpMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.280053F));
            this.tlpMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2.060172F));
            this.tlpMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.280053F));
            this.tlpMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2.060172F));
            this.tlpMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.280053F));
            this.tlpMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2.060172F));
            this.tlpMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.280053F));
            this.tlpMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2.060172F));
            this.tlpMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.280053F));
            this.tlpMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2.060172F));
            this.tlpMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.280053F));
            this.tlpMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2.060172F));
            this.tlpMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.280053F));
            this.tlpMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2.060172F));
            this.tlpMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.278198F));
            this.tlpMenu.Size = new System.Drawing.Size(158, 833);
            this.tlpMenu.TabIndex = 18;
            this.tlpMenu.DoubleClick += new System.EventHandler(this.tlpMenu_DoubleClick);
            // 
            // btnStby
            // 
            this.btnStby.BackColor = System.Drawing.Color.DarkGreen;
            this.btnStby.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnStby.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnStby.ForeColor = System.Drawing.Color.White;
            this.btnStby.Location = new System.Drawing.Point(4, 756);
            this.btnStby.Margin = new System.Windows.Forms.Padding(4);
            this.btnStby.Name = "btnStby";
            this.btnStby.Size = new System.Drawing.Size(150, 73);
            this.btnStby.TabIndex = 19;
            this.btnStby.Text = "Modo normal";
            this.btnStby.UseVisualStyleBackColor = false;
            this.btnStby.Click += new System.EventHandler(this.btnStby_Click);
            // 
            // tmr
            // 
            this.tmr.Enabled = true;
            this.tmr.Interval = 500;
            this.tmr.Tick += new System.EventHandler(this.tmr_Tick);
            // 
            // childMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(158, 833);
            this.ControlBox = false;
            this.Controls.Add(this.tlpMenu);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "childMenu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.childMenu_Load);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.childMenu_MouseDoubleClick);
            this.tlpMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnDatos;
        private System.Windows.Forms.Button btnCal;
        private System.Windows.Forms.Button btnConfig;
        private System.Windows.Forms.Button btnManuales;
        private System.Windows.Forms.Button btnFugas;
        private System.Windows.Forms.Button btnLin;
        private System.Windows.Forms.Button btnAjustes;
        private System.Windows.Forms.Button btnTemp;
        private System.Windows.Forms.TableLayoutPanel tlpMenu;
        private System.Windows.Forms.Button btnStby;
        private System.Windows.Forms.Timer tmr;
    }
}
