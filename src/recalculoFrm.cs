/*
 * Load reads every row of the Results table, newest date first, into a DataTable. It adds a column
 * holding Recalcula of each row's Presion and Peso, and binds the table to a read-only grid.
 * Formats and headers are set afterwards by column index, so they follow the query's column order:
 * Id, Fecha, Peso, Presion, Resultado, then Recalculado. Recalcula reads only the shared
 * calibration parameters, so its values reflect them as they were when the window loaded.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;

namespace BRADERIA
{
    /// <summary>
    /// The stored analyses, each with its result recalculated from its stored pressure and weight
    /// by the current calibration, beside the result that was stored.
    /// </summary>
    public class recalculoFrm : Form
    {
        private DataGridView gridRecalculo;
        private IContainer components = null;

        public recalculoFrm()
        {
            InitializeComponent();
        }

        private void recalculoFrm_Load(object sender, EventArgs e)
        {
            // Must run first: the grid columns formatted below exist only once the table is bound.
            LeerTableResults();
            // Peso gets four decimals; Presion, Resultado and Recalculado get two; Id and Fecha
            // keep their default display.
            gridRecalculo.Columns[2].DefaultCellStyle.Format = "0.0000";
            gridRecalculo.Columns[3].DefaultCellStyle.Format = "0.00";
            gridRecalculo.Columns[4].DefaultCellStyle.Format = "0.00";
            gridRecalculo.Columns[5].DefaultCellStyle.Format = "0.00";
            LenguajeSet();
        }

        private void LeerTableResults()
        {
            // The relative Data Source resolves against the current working directory.
            string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=Resultados\\datos.mdb;Persist Security Info=True";
            string queryString = "SELECT Id, Fecha, Peso, Presion, Resultado FROM Results ORDER BY Fecha DESC";

            OleDbConnection cnn = new OleDbConnection(connectionString);
            OleDbDataAdapter da = new OleDbDataAdapter(queryString, cnn);
            DataSet ds = new DataSet();
            da.FillSchema(ds, SchemaType.Source, "Tabla");
            da.Fill(ds, "Tabla");
            cnn.Close();

            DataTable dt = ds.Tables["Tabla"];
            // The added column lives only in this DataTable; nothing is written back to the
            // database.
            dt.Columns.Add("Recalculado", typeof(double));
            foreach (DataRow r in dt.Rows)
                r["Recalculado"] = Recalcula(Convert.ToDouble(r["Presion"]), Convert.ToDouble(r["Peso"]));
            gridRecalculo.DataSource = dt;
        }

        /// <summary>
        /// The model linFrm fits: Coeff_calibracion times the cubic of the pressure above the
        /// blank, divided by the weight. Coeficientes[0] is the cubic term and [3] the constant.
        /// </summary>
        public static double Recalcula(double presion, double peso)
        {
            // Example: Blanco 10 and presion 110 give p = 100; with coefficients {0, 0, 0.01, 0},
            // Coeff_calibracion 1 and peso 0.5, the result is 0.01 × 100 / 0.5 = 2. A peso of 0
            // gives infinity or NaN, not an exception.
            double p = presion - classBRADERIA.parametros.Blanco;
            // Coeficientes needs at least four entries.
            double[] c = classBRADERIA.parametros.Coeficientes;
            return classBRADERIA.parametros.Coeff_calibracion * (c[0] * Math.Pow(p, 3) + c[1] * Math.Pow(p, 2) + c[2] * p + c[3]) / peso;
        }

        private void LenguajeSet()
        {
            // If leng is neither language, the headers keep the data column names.
            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.Español)
            {
                this.Text = "Recálculo de los análisis con la calibración actual";
                gridRecalculo.Columns[1].HeaderText = "Fecha";
                gridRecalculo.Columns[2].HeaderText = "Peso";
                gridRecalculo.Columns[3].HeaderText = "Presión";
                gridRecalculo.Columns[4].HeaderText = "Resultado";
                gridRecalculo.Columns[5].HeaderText = "Recalculado";
            }
            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.English)
            {
                this.Text = "Analyses recalculated with the current calibration";
                gridRecalculo.Columns[1].HeaderText = "Date";
                gridRecalculo.Columns[2].HeaderText = "Weight";
                gridRecalculo.Columns[3].HeaderText = "Pressure";
                gridRecalculo.Columns[4].HeaderText = "Result";
                gridRecalculo.Columns[5].HeaderText = "Recalculated";
            }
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
            this.gridRecalculo = new DataGridView();
            ((ISupportInitialize)(this.gridRecalculo)).BeginInit();
            this.SuspendLayout();
            this.gridRecalculo.AllowUserToAddRows = false;
            this.gridRecalculo.AllowUserToDeleteRows = false;
            this.gridRecalculo.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.gridRecalculo.Dock = DockStyle.Fill;
            this.gridRecalculo.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.gridRecalculo.Name = "gridRecalculo";
            this.gridRecalculo.ReadOnly = true;
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(760, 420);
            this.Controls.Add(this.gridRecalculo);
            this.Name = "recalculoFrm";
            this.Text = "Recálculo";
            this.Load += new EventHandler(this.recalculoFrm_Load);
            ((ISupportInitialize)(this.gridRecalculo)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
