/*
 * Shows rows from the Results table in an Access database, opened through Jet OLE DB from the
 * relative path Resultados\datos.mdb, in a read-only grid, limited to a window of dates around
 * today. Load computes the window, binds the query result to the grid, and then sets column
 * widths, formats and sort before LenguajeSet renames the headers. tmrUpdate runs at the timer's
 * default interval and reloads only when the shared static flag Actualizar is true. Resize
 * rescales the controls to the screen size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;

namespace BRADERIA
{
    public partial class childDatos : Form
    {
        /// <summary>
        /// Public static, so it is shared by every instance of this form: false from Load until FormClosed.
        /// </summary>
        public static Boolean cerrada = true;
        /// <summary>
        /// Static, so one request reloads every open instance. tmrUpdate_Tick clears it before
        /// reloading, so each request causes one reload.
        /// </summary>
        public static Boolean Actualizar = false;
        /// <summary>
        /// Replaced with a new DataSet on each LeerTableResults call.
        /// </summary>
        DataSet ds;
        /// <summary>
        /// Set to two days and one day in Load and reused by tmrUpdate_Tick to recompute the
        /// window.
        /// </summary>
        TimeSpan dt;
        TimeSpan dt1;
        /// <summary>
        /// Both are midnight-based: if today is day D, desde is D-2 at 00:00 and hasta is D+1 at
        /// 00:00. BETWEEN includes both ends, so the window covers the two previous days, today,
        /// and a row stamped exactly D+1 00:00.
        /// </summary>
        DateTime desde, hasta; // fecha sys menos 2 dias

        public childDatos()
        {
            InitializeComponent();
        }


        private void childDatos_Load(object sender, EventArgs e)
        {
            cerrada = false;
            dt = new TimeSpan(2, 0, 0, 0);
            dt1 = new TimeSpan(1, 0, 0, 0);
            desde = DateTime.Today - dt;
            hasta = DateTime.Today + dt1;
            gridResults.Rows.Clear();

            // Must run before the column setup below. The grid builds its columns from the bound
            // table in query order: 0 Id, 1 Fecha, 2 Peso, 3 Presion, 4 Temperatura, 5 Resultado,
            // 6 Presiones, 7 Litraje.
            LeerTableResults();
            gridResults.Columns[0].Width = 200;
            gridResults.Columns[1].Width = 140;
            gridResults.Columns[2].Width = 90;
            gridResults.Columns[3].Width = 90;
            gridResults.Columns[4].Width = 90;
            gridResults.Columns[5].Width = 100;
            gridResults.Columns[7].Width = 100;
            gridResults.Columns[6].Visible = false;

            // Peso shows four decimals, the three measurement columns two, and Litraje none.
            gridResults.Columns[2].DefaultCellStyle.Format = "0.0000";
            gridResults.Columns[3].DefaultCellStyle.Format = "0.00";
            gridResults.Columns[4].DefaultCellStyle.Format = "0.00";
            gridResults.Columns[5].DefaultCellStyle.Format = "0.00";
            gridResults.Columns[7].DefaultCellStyle.Format = "0";

            gridResults.Font = new System.Drawing.Font(gridResults.Font, FontStyle.Bold);
            gridResults.Columns[0].SortMode = DataGridViewColumnSortMode.Automatic;
            gridResults.Columns[1].SortMode = DataGridViewColumnSortMode.Automatic;
            gridResults.Columns[2].SortMode = DataGridViewColumnSortMode.Automatic;
            gridResults.Columns[3].SortMode = DataGridViewColumnSortMode.Automatic;
            gridResults.Columns[4].SortMode = DataGridViewColumnSortMode.Automatic;
            gridResults.Columns[5].SortMode = DataGridViewColumnSortMode.Automatic;
            // Sorting on Fecha descending puts the newest analysis at the top.
            gridResults.Sort(gridResults.Columns[1], System.ComponentModel.ListSortDirection.Descending);
            gridResults.ScrollBars = ScrollBars.Vertical;
            gridResults.Refresh();
            // Runs last because it renames the headers of the columns created by the binding.
            LenguajeSet();
        }

        /// <summary>
        /// Fills the grid with the rows whose Fecha lies between desde and hasta. Inside this
        /// method, dt is the local DataTable and hides the TimeSpan field of the same name.
        /// </summary>
        private void LeerTableResults()
        {
            DataTable dt;
            string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=Resultados\\datos.mdb;" +
                "Persist Security Info=True";

            // Datos que se presentan en la tabla que muestra los resultados
            string queryString =
                "SELECT        Id, Fecha, Peso , Presion, Temperatura, Resultado, Presiones, Litraje\r\n" +
                "FROM       Results WHERE Fecha BETWEEN ? AND ? ";

            OleDbConnection cnn = new OleDbConnection(connectionString);
            OleDbDataAdapter da = new OleDbDataAdapter(queryString, cnn);

            // OLE DB binds the ? markers by position and ignores the names, so the first parameter
            // added must be desde and the second hasta.
            da.SelectCommand.Parameters.Add("@Fecha", OleDbType.DBDate, 1).Value = desde;
            da.SelectCommand.Parameters.Add("@Fecha", OleDbType.DBDate, 1).Value = hasta;

            ds = new DataSet();
            // FillSchema loads column types and keys from the source before Fill adds the rows.
            da.FillSchema(ds, SchemaType.Source, "Tabla");
            da.Fill(ds, "Tabla");
            dt = ds.Tables["Tabla"];
            cnn.Close();
            gridResults.DataSource = dt;
        }

        /// <summary>
        /// Recomputing desde and hasta before reloading moves the window forward when the form
        /// stays open past midnight. The sort is reapplied so the newest rows stay on top after the
        /// reload.
        /// </summary>
        private void tmrUpdate_Tick(object sender, EventArgs e)
        {
            if(Actualizar)
            {
                Actualizar = false;
                desde = DateTime.Today - dt;
                hasta = DateTime.Today + dt1;
                LeerTableResults();
                gridResults.Columns[0].SortMode = DataGridViewColumnSortMode.Automatic;
                gridResults.Columns[1].SortMode = DataGridViewColumnSortMode.Automatic;
                gridResults.Columns[2].SortMode = DataGridViewColumnSortMode.Automatic;
                gridResults.Columns[3].SortMode = DataGridViewColumnSortMode.Automatic;
                gridResults.Columns[4].SortMode = DataGridViewColumnSortMode.Automatic;
                gridResults.Columns[5].SortMode = DataGridViewColumnSortMode.Automatic;
                gridResults.Sort(gridResults.Columns[1], System.ComponentModel.ListSortDirection.Descending);
                gridResults.Refresh();
            }
        }

        /// <summary>
        /// Multiplies each control's position and size by the ratio of the screen at (0,0) to
        /// classBRADERIA.W_DISPLAY and H_DISPLAY, multiplying before the integer division. On a
        /// screen twice W_DISPLAY wide, a width of 1198 becomes 2396. The scaling is applied again
        /// on every Resize event. The grid is then set to the form size minus 50.
        /// </summary>
        private void Resise()
        {
            int w = Screen.GetBounds(new Point(0, 0)).Width;
            int h = Screen.GetBounds(new Point(0, 0)).Height;
            foreach (Control c in this.Controls)
            {
                c.Location = new Point(c.Location.X * w / classBRADERIA.W_DISPLAY, c.Location.Y * h / classBRADERIA.H_DISPLAY);
                c.Width = c.Width * w / classBRADERIA.W_DISPLAY;
                c.Height = c.Height * h / classBRADERIA.H_DISPLAY;
            }
            gridResults.Width = this.Width - 50;
            gridResults.Height = this.Height - 50;
        }
        /// <summary>
        /// Only Español and English change the text. Any other language keeps the designer title
        /// and the database column names. Columns 0 and 7 keep their database names in both
        /// languages.
        /// </summary>
        private void LenguajeSet()
        {
            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.Español)
            {
                this.Text = "Últimos análisis realizados";
                gridResults.Columns[1].HeaderText = "Fecha";
                gridResults.Columns[2].HeaderText = "Peso";
                gridResults.Columns[3].HeaderText = "Presión";
                gridResults.Columns[4].HeaderText = "Temperatura";
                gridResults.Columns[5].HeaderText = "Pureza [%]";
            }
            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.English)
            {
                this.Text = "Last Analysis";
                gridResults.Columns[1].HeaderText = "Date";
                gridResults.Columns[2].HeaderText = "Weight";
                gridResults.Columns[3].HeaderText = "Pressure";
                gridResults.Columns[4].HeaderText = "Temperature";
                gridResults.Columns[5].HeaderText = "Purity [%]";
            }
        }
            private void childDatos_Resize(object sender, EventArgs e)
        {
            Resise();
        }

        /// <summary>
        /// Setting cerrada back to true makes childMenu create a new instance on the next Base de
        /// datos click.
        /// </summary>
        private void childDatos_FormClosed(object sender, FormClosedEventArgs e)
        {
            cerrada = true;
        }

    }
}
