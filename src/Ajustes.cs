/*
 * A window for editing nine numeric settings held in the first row of the shared parameter table.
 * Load writes the row names into the first grid column, and LeerValores then copies each matching
 * table cell into the second column. Saving parses the edited cells, writes them into that same
 * row, saves and reloads, and refills the grid. The static cerrada flag is false from Load until
 * FormClosed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BRADERIA
{
    /// <summary>
    /// Initial settings: the thermal correction and transducer values of the active application
    /// (columns 23-31 of its file), which Read_params_from_disk loads and no other window edits.
    /// </summary>
    public class Ajustes : Form
    {
        public static bool cerrada = true;
        /// <summary>
        /// Column of the application file shown in grid row 0; row i shows column 23 + i.
        /// </summary>
        const int PRIMERA_COLUMNA = 23;
        private string ApplDirPath;
        private DataGridView dGrid;
        private Button btnSave;
        private TableLayoutPanel tlpAjustes;
        private IContainer components = null;

        public Ajustes()
        {
            InitializeComponent();
        }

        private void Ajustes_Load(object sender, EventArgs e)
        {
            cerrada = false;
            ApplDirPath = Application.StartupPath + @"\Config\Aplicaciones";
            // When leng is neither language, the title and button keep the Spanish texts set in
            // InitializeComponent.
            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.Español)
            {
                Text = "Ajustes Iniciales";
                btnSave.Text = "Guardar cambios";
            }
            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.English)
            {
                Text = "Initial Settings";
                btnSave.Text = "Save Changes";
            }
            // The order is the column order: row i shows column 23 + i, so row 6, the transducer
            // offset, shows column 29. These names are not translated.
            string[] nombres = { "Térmicos P1", "Térmicos P2", "Térmicos T1, ºC", "Térmicos T2, ºC", "Térmicos kT", "Térmicos T0, ºC",
                                 "Transductor Offset, V", "Transductor V calibración, V", "Transductor P calibración, mbar" };
            for (int i = 0; i < nombres.Length; i++)
                dGrid.Rows.Add(new object[] { nombres[i] });
            // Must follow the row adds, because it walks dGrid.Rows.Count; with AllowUserToAddRows
            // off there is no blank extra row.
            LeerValores();
            BackColor = classBRADERIA.color;
        }

        private void LeerValores()
        {
            for (int i = 0; i < dGrid.Rows.Count; i++)
                dGrid.Rows[i].Cells[1].Value = classBRADERIA.XML_params.Tables[0].Rows[0][PRIMERA_COLUMNA + i].ToString();
        }

        /// <summary>
        /// Every row is parsed before any is stored, so a bad value changes nothing. The active
        /// application is written and read back, which loads the new values.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            double[] valores = new double[dGrid.Rows.Count];
            try
            {
                for (int i = 0; i < valores.Length; i++)
                    valores[i] = Convert.ToDouble(dGrid.Rows[i].Cells[1].Value);
            }
            catch
            {
                MessageBox.Show("Error de entrada de datos");
                return;
            }
            for (int i = 0; i < valores.Length; i++)
                classBRADERIA.XML_params.Tables[0].Rows[0][PRIMERA_COLUMNA + i] = valores[i];
            // Column 33 holds the application's name, which also names its file: a name N is saved
            // as N.xml in ApplDirPath.
            string aplicacion = classBRADERIA.XML_params.Tables[0].Rows[0][33].ToString();
            classBRADERIA.Save_Applications_to_disk(ApplDirPath + @"\" + aplicacion + ".xml");
            classBRADERIA.Read_params_from_disk(ApplDirPath);
            // Refills from the reloaded table, so the grid shows what was read back rather than
            // what was typed.
            LeerValores();
        }

        private void Ajustes_FormClosed(object sender, FormClosedEventArgs e)
        {
            cerrada = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dGrid = new DataGridView();
            this.btnSave = new Button();
            this.tlpAjustes = new TableLayoutPanel();
            ((ISupportInitialize)(this.dGrid)).BeginInit();
            this.tlpAjustes.SuspendLayout();
            this.SuspendLayout();
            this.dGrid.AllowUserToAddRows = false;
            this.dGrid.AllowUserToDeleteRows = false;
            this.dGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dGrid.Columns.Add("Parametro", "Parámetro");
            this.dGrid.Columns.Add("Valor", "Valor");
            this.dGrid.Columns[0].ReadOnly = true;
            this.dGrid.Dock = DockStyle.Fill;
            this.dGrid.Name = "dGrid";
            this.btnSave.BackColor = Color.Black;
            this.btnSave.Dock = DockStyle.Fill;
            this.btnSave.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            this.btnSave.ForeColor = Color.White;
            this.btnSave.Name = "btnSave";
            this.btnSave.Text = "Guardar cambios";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.tlpAjustes.ColumnCount = 1;
            this.tlpAjustes.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpAjustes.Controls.Add(this.dGrid, 0, 0);
            this.tlpAjustes.Controls.Add(this.btnSave, 0, 1);
            this.tlpAjustes.Dock = DockStyle.Fill;
            this.tlpAjustes.Name = "tlpAjustes";
            this.tlpAjustes.RowCount = 2;
            this.tlpAjustes.RowStyles.Add(new RowStyle(SizeType.Percent, 85F));
            this.tlpAjustes.RowStyles.Add(new RowStyle(SizeType.Percent, 15F));
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(480, 380);
            this.Controls.Add(this.tlpAjustes);
            this.MaximizeBox = false;
            this.Name = "Ajustes";
            this.Text = "Ajustes Iniciales";
            this.FormClosed += new FormClosedEventHandler(this.Ajustes_FormClosed);
            this.Load += new EventHandler(this.Ajustes_Load);
            ((ISupportInitialize)(this.dGrid)).EndInit();
            this.tlpAjustes.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
