namespace BRADERIA
{
    partial class linFrm
    {
        /// <summary>
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(linFrm));
            this.Grafico = new ZedGraph.ZedGraphControl();
            this.tmr = new System.Windows.Forms.Timer(this.components);
            this.otoolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnLin = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.dataGridViewPatrones = new System.Windows.Forms.DataGridView();
            this.txtPatron = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dGridCoefs = new System.Windows.Forms.DataGridView();
            this.Coeficientes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CurvaA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPatrones)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dGridCoefs)).BeginInit();
            this.SuspendLayout();
            // 
            // Grafico
            // 
            this.Grafico.Location = new System.Drawing.Point(12, 12);
            this.Grafico.Name = "Grafico";
            this.Grafico.ScrollGrace = 0D;
            this.Grafico.ScrollMaxX = 0D;
            this.Grafico.ScrollMaxY = 0D;
            this.Grafico.ScrollMaxY2 = 0D;
            this.Grafico.ScrollMinX = 0D;
            this.Grafico.ScrollMinY = 0D;
            this.Grafico.ScrollMinY2 = 0D;
            this.Grafico.Size = new System.Drawing.Size(421, 440);
            this.Grafico.TabIndex = 0;
            this.otoolTip.SetToolTip(this.Grafico, "Doble Click para aumentar");
            this.Grafico.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Grafico_MouseDoubleClick);
            // 
            // tmr
            // 
            this.tmr.Enabled = true;
            this.tmr.Interval = 300;
            this.tmr.Tick += new System.EventHandler(this.tmr_Tick);
            // 
            // btnLin
            // 
            this.btnLin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLin.Location = new System.Drawing.Point(450, 484);
            this.btnLin.Name = "btnLin";
            this.btnLin.Size = new System.Drawing.Size(136, 43);
            this.btnLin.TabIndex = 12;
            this.btnLin.Text = "Linealizar";
            this.otoolTip.SetToolTip(this.btnLin, "Elimina el patrón seleccionado");
            this.btnLin.UseVisualStyleBackColor = true;
            this.btnLin.Click += new System.EventHandler(this.btnLin_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(450, 533);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(136, 43);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "Descartar";
            this.otoolTip.SetToolTip(this.btnCancel, "Elimina el patrón seleccionado");
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // dataGridViewPatrones
            // 
            this.dataGridViewPatrones.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPatrones.Location = new System.Drawing.Point(450, 12);
            this.dataGridViewPatrones.Name = "dataGridViewPatrones";
            this.dataGridViewPatrones.Size = new System.Drawing.Size(604, 466);
            this.dataGridViewPatrones.TabIndex = 9;
            this.dataGridViewPatrones.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewPatrones_CellMouseDoubleClick);
            // 
            // txtPatron
            // 
            this.txtPatron.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPatron.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPatron.Location = new System.Drawing.Point(944, 501);
            this.txtPatron.Name = "txtPatron";
            this.txtPatron.Size = new System.Drawing.Size(110, 22);
            this.txtPatron.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(818, 507);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 16);
            this.label1.TabIndex = 11;
            this.label1.Text = "Valor del Patrón";
            // 
            // dGridCoefs
            // 
            this.dGridCoefs.AllowUserToAddRows = false;
            this.dGridCoefs.AllowUserToDeleteRows = false;
            this.dGridCoefs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dGridCoefs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Coeficientes,
            this.CurvaA});
            this.dGridCoefs.Location = new System.Drawing.Point(12, 458);
            this.dGridCoefs.Name = "dGridCoefs";
            this.dGridCoefs.ReadOnly = true;
            this.dGridCoefs.Size = new System.Drawing.Size(421, 120);
            this.dGridCoefs.TabIndex = 16;
            // 
            // Coeficientes
            // 
            this.Coeficientes.HeaderText = "Coeficientes";
            this.Coeficientes.Name = "Coeficientes";
            this.Coeficientes.ReadOnly = true;
            this.Coeficientes.Width = 90;
            // 
            // CurvaA
            // 
            this.CurvaA.HeaderText = "Polinomio cúbico";
            this.CurvaA.Name = "CurvaA";
            this.CurvaA.ReadOnly = true;
            this.CurvaA.Width = 140;
            // 
            // linFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1081, 582);
            this.Controls.Add(this.dGridCoefs);
            this.Controls.Add(this.btnLin);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtPatron);
            this.Controls.Add(this.dataGridViewPatrones);
            this.Controls.Add(this.Grafico);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "linFrm";
            this.Text = "Formulario de calibración y linearización del equipo";
            this.Load += new System.EventHandler(this.InterpolaFrm_Load);
            this.DoubleClick += new System.EventHandler(this.CalibraFrm_DoubleClick);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.InterpolaFrm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPatrones)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dGridCoefs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ZedGraph.ZedGraphControl Grafico;
        private System.Windows.Forms.Timer tmr;
        private System.Windows.Forms.ToolTip otoolTip;
        private System.Windows.Forms.DataGridView dataGridViewPatrones;
        private System.Windows.Forms.TextBox txtPatron;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnLin;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.DataGridView dGridCoefs;
        private System.Windows.Forms.DataGridViewTextBoxColumn Coeficientes;
        private System.Windows.Forms.DataGridViewTextBoxColumn CurvaA;
    }
}
