/*
 * Collects sample weighings into a grid. A timer copies the balance's current weight into txtPeso,
 * and each Balanza click writes that weight and the current Id into the next row that has no
 * weight. The grid is built in code after InitializeComponent, docked into the middle row of
 * tlpStack, and kept in a static field. txtId's text is mirrored into LastId, which the add-row
 * paths copy into column 1. Column 0 is kept numbered 1..n by the grid's change and delete
 * handlers. Load connects the balance and applies the language and color settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRADERIA
{
    public partial class childStack : Form
    {
        MainContainer mc;
        /// <summary>
        /// Mirrors txtId. It is empty until the user types, so rows added before then get an empty
        /// Id.
        /// </summary>
        private string LastId="";
        
        public childStack(MainContainer m)
        {
            // dgridInit uses tlpStack, so InitializeComponent must run first.
            InitializeComponent();
            mc = m;
            dgridInit();
            // Row 0 is the grid's new-row placeholder, which exists because AllowUserToAddRows
            // keeps its default of true.
            dGrid.Rows[0].Cells[0].Value = 1;
        }

        /// <summary>
        /// Finds the first row whose weight cell is null, adds a row, then fills the found row's
        /// weight and Id, so each click adds one row. Row_Add runs before the write: when the found
        /// row is the placeholder at the end, Rows.Add inserts before it, so index i becomes the
        /// inserted row and that row receives the values.
        /// </summary>
        private void btnBalanza_Click(object sender, EventArgs e)
        {
            int RowsCount = dGrid.Rows.Count;

            for (int i = 0; i < RowsCount; i++)
            {
                if (dGrid.Rows[i].Cells[2].Value == null)
                {
                    Row_Add();
                    dGrid.Rows[i].Cells[2].Value = txtPeso.Text;
                    dGrid.Rows[i].Cells[1].Value = LastId;
                    return;
                }
            }

            // Reached only if no row had a null weight. A row is added first so that an empty one
            // exists to fill.
            Row_Add();

            RowsCount = dGrid.Rows.Count;

            for (int i = 0; i < RowsCount; i++)
            {
                if (dGrid.Rows[i].Cells[2].Value == null)
                {
                    dGrid.Rows[i].Cells[2].Value = txtPeso.Text;
                    dGrid.Rows[i].Cells[1].Value = LastId;
                    break;
                }

           }
        }

        private void Row_Add()
        {
            dGrid.Rows.Add();
            int RowsCount = dGrid.Rows.Count;
            // RowsAdded also fires for this Add and writes the same Id into the last row.
            dGrid.Rows[RowsCount - 1].Cells[1].Value = LastId;
        }

        /// <summary>
        /// Renumbers column 0 as 1..n after any change, so numbers stay in sequence after edits.
        /// Each set raises this event again, so only numbers that differ are set, and the new row,
        /// whose cells keep no value, is passed over.
        /// </summary>
        private void dGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            int RowsCount = dGrid.Rows.Count;

            for (int i = 0; i < RowsCount; i++)
                if (!dGrid.Rows[i].IsNewRow && !Equals(dGrid.Rows[i].Cells[0].Value, i + 1)) dGrid.Rows[i].Cells[0].Value = i + 1;
        }

        /// <summary>
        /// Renumbers every row, the placeholder included. Each set raises CellValueChanged, which
        /// then changes only numbers that differ.
        /// </summary>
        private void dGrid_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            int RowsCount = dGrid.Rows.Count;

            for (int i = 0; i < RowsCount; i++)
                dGrid.Rows[i].Cells[0].Value = i + 1;
        }

        private void dGrid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            int RowsCount = dGrid.Rows.Count;
            // Ignores e's index and count and always writes into the last row of the grid.
            dGrid.Rows[RowsCount-1].Cells[1].Value = LastId;
        }

        private void txtId_TextChanged(object sender, EventArgs e)
        {
            LastId = txtId.Text;
        }

        /// <summary>
        /// Scales each direct child control from the W_DISPLAY by H_DISPLAY design size to the
        /// screen that contains (0,0). Multiplying before dividing keeps integer precision: on a
        /// screen twice W_DISPLAY wide, X = 100 becomes 100 * 2W / W = 200, and fractions are
        /// truncated.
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
        }

        private void childStack_Load(object sender, EventArgs e)
        {
            Balance.SetInvoke(this);
            Balance.Connect(classBRADERIA.parametros.BalancePort);
            LenguajeSet();
            // Replaces the black back colors set in the designer with classBRADERIA.color.
            tlpStackB.BackColor = classBRADERIA.color;
            tlpStack.BackColor = classBRADERIA.color;
        }

        /// <summary>
        /// Runs on the UI thread at the Timer's default 100 ms interval, because the designer
        /// enables tmr without setting Interval.
        /// </summary>
        private void tmr_Tick(object sender, EventArgs e)
        {
            txtPeso.Text =Convert.ToString(Balance.Weight);
        }

        private void LenguajeSet()
        {
            // Only Español and English are handled. Any other value leaves the texts from the
            // designer and dgridInit in place.
            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.Español)
            {
                this.Text = "Introducción de datos de las muestras";
                btnBalanza.Text = "Balanza";
                dGrid.Columns[2].HeaderText = "Peso";
            }

            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.English)
            {
                this.Text = "Samples Data Input";
                btnBalanza.Text ="Balance";
                dGrid.Columns[2].HeaderText = "Weight";
            }
        }
        /// <summary>
        /// Static, so it belongs to the type: each new childStack replaces it, and other code
        /// reaches the latest form's grid through it.
        /// </summary>
        public static DataGridView dGrid;
        private void dgridInit()
        {
            DataGridViewTextBoxColumn dgvcNo = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn dgvcId = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn dgvcPeso = new DataGridViewTextBoxColumn();

            dgvcNo.HeaderText = "No.";
            dgvcNo.Name = "Column1";
            dgvcId.HeaderText = "Id";
            dgvcId.Name = "Column2";
            dgvcPeso.HeaderText = "Peso";
            dgvcPeso.Name = "Column3";

            dGrid = new DataGridView();
            dGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dGrid.Columns.Add(dgvcNo);
            dGrid.Columns.Add(dgvcId);
            dGrid.Columns.Add(dgvcPeso);
            dGrid.Location = new System.Drawing.Point(0, 78);
            dGrid.Name = "dGrid";
            dGrid.Size = new System.Drawing.Size(293, 397);
            dGrid.TabIndex = 0;
            dGrid.CellValueChanged += new DataGridViewCellEventHandler(dGrid_CellValueChanged);
            dGrid.RowsAdded += new DataGridViewRowsAddedEventHandler(dGrid_RowsAdded);
            dGrid.UserDeletedRow += new DataGridViewRowEventHandler(dGrid_UserDeletedRow);
            dGrid.Dock = DockStyle.Fill;
            dGrid.Columns[0].Width = 50;
            dGrid.Columns[2].Width = 80;
            dGrid.BackgroundColor = classBRADERIA.color;
            this.Controls.Add(dGrid);
            // A control has only one parent, so adding the grid here moves it out of the form's
            // own collection into the 70% middle row.
            tlpStack.Controls.Add(dGrid, 0, 1);
        }

        private void chkAl_CheckedChanged(object sender, EventArgs e)
        {
            // Copies the checkbox state into the shared classBRADERIA.Al_standard flag on every
            // change.
            if (chkAl.Checked)
                classBRADERIA.Al_standard = true;
            else
                classBRADERIA.Al_standard = false;
        }
    }
}
