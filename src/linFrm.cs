/*
 * Lets the user build a cubic calibration curve of concentration against pressure from stored
 * results, preview it, and then apply or discard it. InterpolaFrm_Load binds the recent results to
 * a grid, shows the stored coefficients and saves the live calibration state in OldParameters. In
 * its Linearize mode, a click on btnLin reads the selected rows plus a zero point at the blank. It
 * sorts and shifts the pairs, computes P1..P4, writes the points into
 * classBRADERIA.parametros.LinPoints and plots them. The button then becomes Apply, which stores
 * P1..P4 in parametros and the application's XML file, while Discard copies the saved state back.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ZedGraph;
using System.Data.OleDb;

namespace BRADERIA
{
    public partial class linFrm : Form
    {
        /// <summary>
        /// Holds the latest form opened by double-clicking a results cell; each double click
        /// creates a new one and replaces this reference.
        /// </summary>
        recalculoFrm rc;

        /// <summary>
        /// Shared by every instance: InterpolaFrm_Load sets it false and InterpolaFrm_FormClosed
        /// sets it back to true.
        /// </summary>
        public static bool cerrada = true;
        /// <summary>
        /// Two parallel arrays: index i of presiones and index i of ConcReal together form one
        /// standard point. The constructor gives each array 40 slots.
        /// </summary>
        struct ParesOrdenados
        {
            public double [] presiones;
            public double[] ConcReal;
        }
        /// <summary>
        /// pares is the working set of one linearization. ReadPatronesFromTable fills it, and
        /// btnLin_Click sorts, shifts and fits it and copies it into parametros.LinPoints. Graficar
        /// then plots it. Only the first Puntos entries are valid.
        /// </summary>
        ParesOrdenados pares, p;
        /// <summary>
        /// Holds the measured points drawn by Graficar_puntos_, which clears the list before
        /// refilling it.
        /// </summary>
        PointPairList puntos;
        string configPath;
        double [] Abscisas;
        double [] Ordenadas;
        /// <summary>
        /// Number of valid pairs in pares: the selected rows plus the appended zero point.
        /// </summary>
        int Puntos;
        /// <summary>
        /// Standard value parsed from txtPatron. ReadPatronesFromTable multiplies each row's Peso
        /// by it to get the real concentration, so a value of 2 turns a Peso of 0.5 into 1.0.
        /// </summary>
        double dValor_Patron;
        /// <summary>
        /// Coefficients of the current curve, evaluated as P1*x^3 + P2*x^2 + P3*x + P4, with x the
        /// pressure above the blank. They are set on Linearize and written to parametros only on
        /// Apply.
        /// </summary>
        double P1, P2, P3,P4;
        /// <summary>
        /// valores_1 holds the marker points and valores_2 the sampled curve for Graficar and
        /// CreateGraph. Graficar only appends to them, so callers clear both first.
        /// </summary>
        PointPairList valores_1, valores_2;
        /// <summary>
        /// Texts for the current language, set by LenguajeSet. btnLin_Click compares btnLin.Text
        /// with _linealizar to choose between its Linearize and Apply modes.
        /// </summary>
        string _linealizar, _aplicar, _title, _presion, _concentracion, _curva, _puntos, msg1, msg2, msg3;
        /// <summary>
        /// Allocates the working arrays and lists. The OldParameters arrays are static, so each new
        /// form replaces those of any earlier form before its Load fills them.
        /// </summary>
        public linFrm()
        {
             InitializeComponent();
            valores_2 = new PointPairList();
            puntos = new PointPairList();
           
            Abscisas = new double[30];
            Ordenadas = new double[30];
            pares.ConcReal = new double[40];
            pares.presiones = new double[40];
            p.ConcReal = new double[40];
            p.presiones = new double[40];
            valores_1 = new PointPairList();
            valores_2 = new PointPairList();
            OldParameters.Coeficientes = new double[8];
            OldParameters.LinPoints.concs = new double[40];
            OldParameters.LinPoints.presiones = new double[40];
           


        }

        /// <summary>
        /// Loads the results table, formats its columns, shows the stored coefficients and saves
        /// the calibration state that btnCancel_Click restores. The column indices follow the
        /// SELECT in LeerTableResults: 1 Fecha, 2 Peso, 3 Presion, 4 Temperatura, 5 Resultado and 6
        /// Presiones.
        /// </summary>
        private void InterpolaFrm_Load(object sender, EventArgs  e)
        {

          configPath = Application.StartupPath +  "\\Config";

          cerrada = false;
          // Supplies the tooltip text for graph points, since IsShowPointValues is turned on when
          // a curve is drawn.
          Grafico.PointValueEvent += new ZedGraphControl.PointValueHandler(MyPointValueHandler);

          valores_2.Clear();
          puntos.Clear();


          GraphClear(Grafico);

          // Must run before the column settings below, because the grid columns exist only once
          // the table is bound.
          LeerTableResults();

          dataGridViewPatrones.Columns[6].Visible = false;
          dataGridViewPatrones.Columns[1].Width = 130;
          dataGridViewPatrones.Columns[2].Width = 90;
          dataGridViewPatrones.Columns[3].Width = 90;
          dataGridViewPatrones.Columns[4].Width = 80;
          dataGridViewPatrones.Columns[5].Width = 80;
          dataGridViewPatrones.RowHeadersWidth = 30;
          dataGridViewPatrones.Columns[2].DefaultCellStyle.Format = "0.0000";
          dataGridViewPatrones.Columns[3].DefaultCellStyle.Format = "0.0000";
          dataGridViewPatrones.Columns[4].DefaultCellStyle.Format = "0.0000";
          dataGridViewPatrones.Columns[5].DefaultCellStyle.Format = "0.0000";
          dataGridViewPatrones.Font = new System.Drawing.Font(dataGridViewPatrones.Font, FontStyle.Bold);
          dataGridViewPatrones.Columns[1].SortMode = DataGridViewColumnSortMode.Automatic;
          dataGridViewPatrones.Columns[2].SortMode = DataGridViewColumnSortMode.Automatic;
          dataGridViewPatrones.Columns[3].SortMode = DataGridViewColumnSortMode.Automatic;
          dataGridViewPatrones.Columns[4].SortMode = DataGridViewColumnSortMode.Automatic;
          dataGridViewPatrones.Columns[5].SortMode = DataGridViewColumnSortMode.Automatic;
          // Sorts by date, newest results first.
          dataGridViewPatrones.Sort(dataGridViewPatrones.Columns[1], ListSortDirection.Descending);

          if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.Español)
          {
              dGridCoefs.Columns[0].HeaderText = "Coeficientes";
              dGridCoefs.Columns[1].HeaderText = "Polinomio cúbico";
          }
          if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.English)
          {
              dGridCoefs.Columns[0].HeaderText = "Coefficients";
              dGridCoefs.Columns[1].HeaderText = "cubic Polynomial";
          }
         
          dGridCoefs.Columns[0].Width = 90;
          dGridCoefs.Columns[1].Width = 280;
          dGridCoefs.Font       = new System.Drawing.Font(dGridCoefs.Font, FontStyle.Bold);


          // Adds four fixed rows, P3 to P0 from top to bottom. dGridCoef_Update writes into these
          // rows by index, so they must exist before the first linearization.
          dGridCoefs.Rows.Add(new DataGridViewRow());
          dGridCoefs.Rows.Add(new DataGridViewRow());
          dGridCoefs.Rows.Add(new DataGridViewRow());
          dGridCoefs.Rows.Add(new DataGridViewRow());
          dGridCoefs.Rows[0].Cells[0].Value = "P3";
          dGridCoefs.Rows[1].Cells[0].Value = "P2";
          dGridCoefs.Rows[2].Cells[0].Value = "P1";
          dGridCoefs.Rows[3].Cells[0].Value = "P0";
          // Coeficientes[0..3] go to rows P3..P0 in order, the same layout dGridCoef_Update uses
          // for P1..P4.
          dGridCoefs.Rows[0].Cells[1].Value = classBRADERIA.parametros.Coeficientes[0];
          dGridCoefs.Rows[1].Cells[1].Value = classBRADERIA.parametros.Coeficientes[1];
          dGridCoefs.Rows[2].Cells[1].Value = classBRADERIA.parametros.Coeficientes[2];
          dGridCoefs.Rows[3].Cells[1].Value = classBRADERIA.parametros.Coeficientes[3];

          // Saved for btnCancel_Click, because Linearize resets the live factor to 1.0.
          OldParameters.Coeff_calibracion_A = classBRADERIA.parametros.Coeff_calibracion;

          OldParameters.Coeficientes = classBRADERIA.parametros.Coeficientes;

          // The points are copied, since linearizing overwrites the live arrays in place.
          classBRADERIA.parametros.LinPoints.concs.CopyTo(OldParameters.LinPoints.concs, 0);
          classBRADERIA.parametros.LinPoints.presiones.CopyTo(OldParameters.LinPoints.presiones, 0);
          OldParameters.LinPoints.n = classBRADERIA.parametros.LinPoints.n;
         
          // Runs last so its headers replace the ones set above, and so btnLin starts with the
          // Linearize text that btnLin_Click checks.
          LenguajeSet();

        }


        /// <summary>
        /// Toggles the graph between its normal size and the whole client area less a 10-pixel
        /// margin. With the designer size of 1081 x 582, a normal width of 420 is below 500, so the
        /// graph grows to 1061 x 562. That width is 500 or more, so the next call shrinks it back
        /// to 420 x 440.
        /// </summary>
        private void SetSize()
        {
          if (Grafico.Width < 500)
            {
                Grafico.Location = new System.Drawing.Point(10, 10);
                Grafico.Size = new Size(this.ClientRectangle.Width - 20, this.ClientRectangle.Height - 20);
                Grafico.BringToFront();

            }
            else
            {
                Grafico.Location = new System.Drawing.Point(12, 12);
                Grafico.Size = new Size(420, 440);
                Grafico.Show();
            }
        }


        /// <summary>
        /// Adds the red sampled curve from valores_2 and the black-ringed markers from valores_1 to
        /// the pane. It does not remove existing curves, so GraphClear has to run first.
        /// </summary>
        private void CreateGraph(ZedGraphControl zg1)
        {
      
            GraphPane myPane = zg1.GraphPane;
            myPane.Title.Text = _title; 
            myPane.XAxis.Title.Text = _presion;
            myPane.YAxis.Title.Text = _concentracion;
            Grafico.IsShowPointValues = true;
            LineItem curve8 = myPane.AddCurve("Cubic", valores_2, Color.Red, SymbolType.None);
            LineItem curve9 = myPane.AddCurve(_puntos, valores_1, Color.Transparent, SymbolType.Circle);
            curve9.Symbol.Border.Color = Color.Black;

            myPane.XAxis.MajorGrid.IsVisible = true;
            myPane.XAxis.MinorGrid.IsVisible = true;
            myPane.YAxis.MajorGrid.IsVisible = true;
            myPane.YAxis.MinorGrid.IsVisible = true;

            myPane.XAxis.MajorGrid.Color = Color.LightGray;
            myPane.XAxis.MinorGrid.Color = Color.LightGray;
            myPane.YAxis.MajorGrid.Color = Color.LightGray;
            myPane.YAxis.MinorGrid.Color = Color.LightGray;
            // Calculate the Axis Scale Ranges
            zg1.AxisChange();
        }

        private void Graph_Load(object sender, EventArgs e)
        {
            CreateGraph(Grafico);
        }

        /// <summary>
        /// Removes every curve, recomputes the axes and repaints; used on Load and before each
        /// redraw.
        /// </summary>
        private void GraphClear(ZedGraphControl zg1)
        {

            GraphPane myPane = zg1.GraphPane;
            myPane.CurveList.Clear();

            // Calculate the Axis Scale Ranges
            zg1.AxisChange();
            zg1.Invalidate();
        }


        /// <summary>
        /// Double-clicking the graph switches it between normal and enlarged.
        /// </summary>
        private void Grafico_MouseDoubleClick(object sender, MouseEventArgs e)
        {
      

           SetSize();

        }

        private void InterpolaFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            cerrada = true;
        }

        /// <summary>
        /// A double click on the form's own surface closes it.
        /// </summary>
        private void CalibraFrm_DoubleClick(object sender, EventArgs  e)
        {
            Close();
        }

        /// <summary>
        /// Polls the selection every 300 ms and enables btnLin only when two or more rows are
        /// selected. With the zero point that makes Puntos at least 3, the count btnLin_Click needs
        /// to fit a curve. The same check applies in Apply mode.
        /// </summary>
        private void tmr_Tick(object sender, EventArgs e)
        {
          if (dataGridViewPatrones.SelectedRows.Count > 1)
            btnLin.Enabled = true;
          else
            btnLin.Enabled = false;
        }

        private void btnBorrar_Click(object sender, EventArgs e)
        {
          
        }


        /// <summary>
        /// Fills pares from the selected rows, using Presion (cell 3) as the pressure and Peso
        /// (cell 2) times dValor_Patron as the concentration. The pairs follow SelectedRows order,
        /// so the caller sorts them afterwards. The (double) casts throw if a cell does not hold a
        /// double, such as an empty database value.
        /// </summary>
        private void ReadPatronesFromTable()
        {
            double BLANCO_H2O, Valor;
            var     TableCadenas = dataGridViewPatrones.SelectedRows;
            // The count includes one extra point with zero concentration at the blank pressure,
            // written after the loop. Two selected standards give Puntos = 3.
            Puntos              = TableCadenas.Count + 1;

            for (int i = 0; i < TableCadenas.Count; i++)
            {
                Valor = (double)TableCadenas[i].Cells[4].Value;
                pares.presiones[i] = (double)TableCadenas[i].Cells[3].Value;
                pares.ConcReal[i] = dValor_Patron * Convert.ToDouble(TableCadenas[i].Cells[2].Value);
            }
            // Adds the extra point, stored at index Count right after the last selected row:
            // concentration 0 here and, below, the blank pressure Blanco.
            pares.ConcReal[TableCadenas.Count] = 0;
            BLANCO_H2O = (classBRADERIA.Termicos.P2 - classBRADERIA.Termicos.P1) / (classBRADERIA.Termicos.T2 - classBRADERIA.Termicos.T1) * (70.0 - classBRADERIA.Termicos.T1) + classBRADERIA.Termicos.P1;
            BLANCO_H2O *= ((classBRADERIA.BLANCO_H2O.dP2-classBRADERIA.BLANCO_H2O.dP1)/(classBRADERIA.BLANCO_H2O.H2O_2 - classBRADERIA.BLANCO_H2O.H2O_1)*(classBRADERIA.parametros.Tiempo_dosif_Reactivo - classBRADERIA.BLANCO_H2O.H2O_1)+classBRADERIA.BLANCO_H2O.dP1);

            pares.presiones[TableCadenas.Count] = classBRADERIA.parametros.Blanco;
        }

        /** Read the stored results newer than the cutoff date */
        private void LeerTableResults()
        {
            // 240000 hours is 10000 days, so the query returns results dated after today minus
            // 10000 days.
            TimeSpan plazo = new TimeSpan(240000, 0, 0);
            DateTime desde = DateTime.Today;
            desde = desde - plazo;
            desde = DateTime.Parse(desde.ToString());
            string oledbConn = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=Resultados\datos.mdb;Persist Security Info=True";

            String SQLSelect = "SELECT        Id, Fecha, Peso , Presion   , Temperatura, Resultado, Presiones\r\n" +
      "FROM       Results WHERE Fecha > ? ";


            // create a connection object
            OleDbConnection conn = new OleDbConnection(oledbConn);

            // create a DataAdapter command object
            OleDbDataAdapter myDataAdapter = new OleDbDataAdapter(SQLSelect, conn);
            // OleDb binds parameters to the ? placeholders by position, so the order of the
            // parameters matters, not their names.
            myDataAdapter.SelectCommand.Parameters.Add("@Fecha", OleDbType.DBDate, 1).Value = desde;
            // create myDataSet and fill, including setting up the schema
            // to get correct data types
            DataSet myDataSet = new DataSet();
            // Reads the column types from the database before filling, so the grid cells hold
            // typed values that the casts in ReadPatronesFromTable can unbox.
            myDataAdapter.FillSchema(myDataSet, SchemaType.Source, "Tabla");
            myDataAdapter.Fill(myDataSet, "Tabla");

            // refer to the table in the dataset
            DataTable myDataTable = myDataSet.Tables["Tabla"];
            conn.Close();
         

            // bind a DataGrid control
            dataGridViewPatrones.DataSource = myDataTable;
        }

      
          /// <summary>
          /// Exchange sort of the first puntos pairs by ascending pressure, moving each
          /// concentration with its pressure. Pressures 40, 12, 25 with concentrations 2, 0, 1
          /// become 12, 25, 40 with 0, 1, 2.
          /// </summary>
          private void OrdenarPares(int puntos)

          {
               double save,saveAbs;
               for (int i = 0; i < puntos - 1; i++)
                    for (int j = i + 1; j < puntos; j++)
                         if ( pares.presiones[j] <  pares.presiones[i])
                         {
                              save = pares.ConcReal[j];
                              saveAbs = pares.presiones[j];
                              pares.ConcReal[j] = pares.ConcReal[i];
                              pares.presiones[j] = pares.presiones[i];
                              pares.ConcReal[i] = save;
                              pares.presiones[i] = saveAbs;
                         }          

          }

          /// <summary>
          /// Clears the pane and redraws the measured points together with the curve evaluated at
          /// those same pressures, in blue with no symbols. Unlike Graficar, it plots
          /// pares.presiones as they stand, with no Blanco added.
          /// </summary>
          private void Graficar_puntos_()
          {
            valores_2.Clear();
            puntos.Clear();

            GraphPane myPane = Grafico.GraphPane;
            myPane.Title.Text = _title;
            myPane.XAxis.Title.Text = _presion;
            myPane.YAxis.Title.Text = _concentracion;
            GraphClear(Grafico);

          Grafico.IsShowPointValues = true;

          for (int i = 0; i < Puntos; i++)
            {
                puntos.Add(pares.presiones[i], pares.ConcReal[i]);
                valores_2.Add(pares.presiones[i], P1 * Math.Pow(pares.presiones[i],3) + P2* Math.Pow(pares.presiones[i],2)+ P3* pares.presiones[i] +P4);
            }
          LineItem  curve1 = myPane.AddCurve(_curva, valores_2, Color.Blue, SymbolType.Circle);
          curve1.Symbol.Type = SymbolType.None;

          curve1.Line.Width = 2F;
          LineItem curve9 = myPane.AddCurve(_puntos, puntos, Color.Transparent, SymbolType.Circle);
          curve9.Symbol.Border.Color = Color.Black;
          Grafico.AxisChange();

          Grafico.Refresh();
     
        }


         /// <summary>
         /// Fills valores_2 with the curve and valores_1 with the points, both on the measured
         /// pressure scale, then draws them and toggles the graph size through SetSize. The curve
         /// is evaluated at the shifted pressure x and plotted at x + Blanco. With Blanco 12.0,
         /// step 28 gives P1*28^3 + P2*28^2 + P3*28 + P4, drawn at 40.0.
         /// </summary>
         private void Graficar()

          {
               double valor=0, BLANCO    = 0; 
               double Incremento = 1.0;
               // Samples the curve 1300 times at steps of 1.0 above the blank, so it is drawn from
               // the blank pressure on.
               for (int i = 0; i < 1300; i++)
                    {
                         valor = (P1 * Math.Pow(BLANCO, 3) + P2 * Math.Pow(BLANCO, 2) + P3 * (BLANCO) + P4);
                         valores_2.Add(BLANCO+classBRADERIA.parametros.Blanco, valor);
                         BLANCO += Incremento;
                    }
               // The zero point is added here at the blank pressure, and the loop below starts at
               // 1 to skip it in slot 0. Each shifted pressure gets Blanco added back.
               valores_1.Add(classBRADERIA.parametros.Blanco, 0);
               for (int i = 1; i < Puntos; i++)
                    {
                       valor = pares.ConcReal[i];
                       double pres = pares.presiones[i];
                       BLANCO = pres+ classBRADERIA.parametros.Blanco;
                       valores_1.Add(BLANCO, valor);
               }
                    
               CreateGraph(Grafico);
               SetSize();
          }



          /// <summary>
          /// Acts according to the button text. In Linearize mode it validates the input, builds
          /// and fits the points, updates the live calibration factor and points, shows the
          /// coefficients and curve, and turns itself into Apply. In Apply mode it saves P1..P4 to
          /// parametros and the application's XML file, then returns to Linearize mode.
          /// </summary>
          private void btnLin_Click(object sender, EventArgs e)
          {

              if (btnLin.Text == _linealizar)
              {
                  // An empty box stops here; text that cannot be converted, such as blanks, is
                  // caught below.
                  if (txtPatron.Text == "")
                  {
                      MessageBox.Show(msg1);
                      return;
                  }
                  try
                  {
                       // A typed dot or comma is taken as the decimal separator of the current
                       // culture, so "1.5" and "1,5" are both read as 1.5.
                       dValor_Patron = Convert.ToDouble(txtPatron.Text.Replace(".", ",").Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                  }
                  catch 
                  {
                      MessageBox.Show(msg2);
                      return;
                  }

                  // Puntos counts the zero point, so this allows at most 15 selected standards,
                  // which matches msg3. It is checked before the table is read into the 40-slot
                  // arrays and before the calibration factor is reset.
                  if (dataGridViewPatrones.SelectedRows.Count + 1 > 16)
                  {
                      MessageBox.Show(msg3);
                      return;


                  }

                  ReadPatronesFromTable();

                  // The live factor changes now, before Apply; btnCancel_Click restores it from
                  // OldParameters.
                  classBRADERIA.parametros.Coeff_calibracion = 1.0;

                  configPath = Application.StartupPath + "\\Config";

                  // Sorting by ascending pressure puts the appended zero point at index 0 when no
                  // measured pressure is below the blank. Graficar relies on that slot.
                  OrdenarPares(Puntos);
                  for (int i = 0; i < Puntos; i++)
                  {

                      // The fit works on pressure above the blank. With Blanco 12.0, a reading of
                      // 40.0 becomes 28.0 and the appended zero point, at the blank, becomes 0.
                      // LinPoints below stores these shifted pressures.
                      pares.presiones[i] -= classBRADERIA.parametros.Blanco;
                  }


              
                  // With fewer than three points the stored coefficients are kept, so the curve
                  // drawn is the current one.
                  if (Puntos >= 3)
                    {
                      leastSquare ls = new leastSquare();

                      // Four coefficients give a cubic least-squares fit over the first Puntos
                      // pairs, with pressure taken relative to Blanco. Three points give the
                      // quadratic through them, and the cubic term x[4] stays 0.
                      ls.Aproxima(pares.presiones, pares.ConcReal, Puntos, Math.Min(Puntos, 4));

                      // The coefficients come out lowest order first, from x[1]: x[1] is the
                      // constant and x[4] the cubic term. P1 holds the cubic term and P4 the
                      // constant. The grid rows labelled P3..P0 therefore show P1..P4 in that
                      // order, and Coeficientes[0] stores the cubic term.
                      P1 = ls.x[4];
                      P2 = ls.x[3];
                      P3 = ls.x[2];
                      P4 = ls.x[1];

                  }
                  else
                  {
                      P1 = classBRADERIA.parametros.Coeficientes[0];
                      P2 = classBRADERIA.parametros.Coeficientes[1];
                      P3 = classBRADERIA.parametros.Coeficientes[2];
                      P4 = classBRADERIA.parametros.Coeficientes[3];
                  }

                  // The live points are overwritten now, not on Apply. Only the first Puntos slots
                  // change, and btnCancel_Click copies the saved arrays back.
                  classBRADERIA.parametros.LinPoints.n = Puntos;
                  for (int i = 0; i < Puntos; i++)
                  {
                      classBRADERIA.parametros.LinPoints.concs[i] = pares.ConcReal[i];
                      classBRADERIA.parametros.LinPoints.presiones[i] = pares.presiones[i];
                  }

                  dGridCoef_Update();


                  // Graficar appends to both lists and CreateGraph adds curves without removing
                  // any, so both lists and the pane are cleared first.
                  valores_1.Clear();
                  valores_2.Clear();


                  GraphClear(Grafico);
                  Graficar();

                  // From here on, the same button applies the fit, and Discard can undo it.
                  btnLin.Text    = _aplicar;
                  btnCancel.Visible = true;

              }
              else
              {

                  // Writes into the existing coefficient array in place rather than replacing it.
                  classBRADERIA.parametros.Coeficientes[0] = P1;
                  classBRADERIA.parametros.Coeficientes[1] = P2;
                  classBRADERIA.parametros.Coeficientes[2] = P3;
                  classBRADERIA.parametros.Coeficientes[3] = P4;


                  // Columns 18 to 21 of the first parameter row hold the four coefficients in the
                  // same order. Column 33 gives the name of the file
                  // Config\Aplicaciones\<name>.xml that is written. Neither WriteXml nor
                  // Read_params_from_disk is guarded here, so an exception from either leaves the
                  // button in Apply mode.
                  classBRADERIA.XML_params.Tables[0].Rows[0][18] = P1;
                  classBRADERIA.XML_params.Tables[0].Rows[0][19] = P2;
                  classBRADERIA.XML_params.Tables[0].Rows[0][20] = P3;
                  classBRADERIA.XML_params.Tables[0].Rows[0][21] = P4;
                  string NombreAplicacion = classBRADERIA.XML_params.Tables[0].Rows[0][33].ToString();
                  classBRADERIA.XML_params.WriteXml(configPath + "\\Aplicaciones\\"+NombreAplicacion+".xml");
                  classBRADERIA.Read_params_from_disk(configPath + "\\Aplicaciones");

                  // Clearing the selection makes tmr disable btnLin until two or more rows are
                  // selected again.
                  dataGridViewPatrones.ClearSelection();
                  btnCancel.Visible = false;
                  btnLin.Text = _linealizar;
              }

          }

          /// <summary>
          /// Restores the calibration factor, coefficients and points saved by InterpolaFrm_Load
          /// and returns btnLin to Linearize mode. P1..P4, the coefficient grid and the graph are
          /// left as they are.
          /// </summary>
          private void btnCancel_Click(object sender, EventArgs e)
        {
           dataGridViewPatrones.ClearSelection();
           btnCancel.Visible = false;
           btnLin.Text      = _linealizar;
           classBRADERIA.parametros.Coeff_calibracion  = OldParameters.Coeff_calibracion_A;
           classBRADERIA.parametros.Coeficientes       = OldParameters.Coeficientes; 
           OldParameters.LinPoints.concs.CopyTo(classBRADERIA.parametros.LinPoints.concs, 0);
           OldParameters.LinPoints.presiones.CopyTo(classBRADERIA.parametros.LinPoints.presiones, 0);
           classBRADERIA.parametros.LinPoints.n        = OldParameters.LinPoints.n;
        }

        /// <summary>
        /// Holds only static fields, so the saved state is shared by every instance and outlives
        /// the form.
        /// </summary>
        struct OldParameters
        {
            public static double  Coeff_calibracion_A;
            public static double  Coeff_calibracion_B;
            public static double [] Coeficientes;
            public struct LinPoints
            {
                 public static double [] presiones;
                 public static double [] concs;
                 public static int n;
            }
        }

        /// <summary>
        /// Text shown over a point of the graph: its pressure and its concentration.
        /// </summary>
        private string MyPointValueHandler(ZedGraphControl sender, GraphPane pane, CurveItem curve, int iPt)
        {
            // The X value is shown with two decimals and Y with four, for example 40.00 and
            // 1.2500.
            PointPair pt = curve[iPt];
            return _presion + ": " + pt.X.ToString("0.00") + "\r\n" + _concentracion + ": " + pt.Y.ToString("0.0000");
        }

        /// <summary>
        /// Rows 0 to 3, labelled P3 to P0, receive P1 to P4.
        /// </summary>
        private void dGridCoef_Update()
        {
            dGridCoefs.Rows[0].Cells[1].Value = P1;
            dGridCoefs.Rows[1].Cells[1].Value = P2;
            dGridCoefs.Rows[2].Cells[1].Value = P3;
            dGridCoefs.Rows[3].Cells[1].Value = P4;
        }

        /// <summary>
        /// Any cell opens a new, non-modal recalculoFrm; the clicked row and cell are not used.
        /// </summary>
        private void dataGridViewPatrones_CellMouseDoubleClick(object sender, 
            DataGridViewCellMouseEventArgs e)
        {
            rc = new recalculoFrm();
            rc.Show();
        }

        /// <summary>
        /// Applies the Spanish or English texts to the form, the graph labels, the messages and
        /// result columns 1 to 5. Setting btnLin.Text to _linealizar also puts the button back in
        /// Linearize mode.
        /// </summary>
        private void LenguajeSet()
        {
            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.Español)
            {
                this.Text           ="Formulario de Linealización del Equipo";
                label1.Text         = "Valor del Patrón";
                _linealizar         = "Linealizar"; 
                btnLin.Text         = _linealizar;
                _aplicar            = "Aplicar"; 
                btnCancel.Text      = "Descartar"; 
                _title              = "Curva de Linealización"; 
                _presion            = "Presión, mBares"; 
                _concentracion      = "Concentración Al, %"; 
                _curva              = "Curva"; 
                _puntos             = "Puntos";
                msg3     ="No se puede linearizar con más de 15 patrones ";
                msg2     ="Error de datos en el valor del Patrón";
                msg1     ="Introduzca el valor del Patrón";
                dataGridViewPatrones.Columns[1].HeaderText = "Fecha";
                dataGridViewPatrones.Columns[2].HeaderText = "Peso";
                dataGridViewPatrones.Columns[3].HeaderText = "Presion";
                dataGridViewPatrones.Columns[4].HeaderText = "Temperatura";
                dataGridViewPatrones.Columns[5].HeaderText = "%";


            }

            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.English)
            {
                this.Text           = "Linearization Form";
                label1.Text         = "Standard Value";
                _linealizar         = "Linearize";
                btnLin.Text         = _linealizar;
                _aplicar            = "Apply";
                btnCancel.Text      = "Discard";
                _title              = "Linearization Curve";
                _presion            = "Pressure, mBars";
                _concentracion      = "Al Concentration, %";
                _curva              = "Curve";
                _puntos             = "Points";
                msg3                = "The number of Standards must  be less than 16 ";
                msg2                = "Data Input Error";
                msg1                ="Enter a Standard Value";
                dataGridViewPatrones.Columns[1].HeaderText = "Date";
                dataGridViewPatrones.Columns[2].HeaderText = "Weight";
                dataGridViewPatrones.Columns[3].HeaderText = "Pressure";
                dataGridViewPatrones.Columns[4].HeaderText = "Temperature";
                dataGridViewPatrones.Columns[5].HeaderText = "%";
            }
        }

    }

}
