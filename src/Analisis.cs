/*
 * Runs one crucible analysis on a Windows Forms screen as a chain of one-shot timers. Each phase's
 * Tick handler disables its own timer, sends a command through classBRADERIA.Send_Cmd and enables
 * the next phase: trap filling, temperature balancing (blank), offset reading, timed reagent
 * dosing with pulsed soda and pressure sampling, then depressurisation, drain washing, a second
 * depressurisation, washing and drying. btnStart_Click validates the first row of childStack's
 * grid and calls CondicionesIniciales, which sets most phase intervals from
 * classBRADERIA.parametros and starts the chain. During the analysis phase tmrMuestreo plots
 * offset-corrected pressure and shows a live result from a 12-sample moving average, and
 * InsertRecordInTableResults writes the final values to the Results table. The phase flags drive
 * tmrSeg's progress bar, tmrWatch cancels the run on over-pressure, and Cancelar_analisis stops
 * the chain from any phase.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;
using System.Threading;
using Timer = System.Windows.Forms.Timer;
using Label = System.Windows.Forms.Label;

using System.Data.OleDb; //BaseDatos

namespace BRADERIA
{
    public class Analisis : Form
    {
        MainContainer mc;
        /// <summary>
        /// Vertical gap, in pixels, between the graph and the buttons in SetSize.
        /// </summary>
        const int SEPARACION=10;
        /// <summary>
        /// Minimum analysis time, in minutes, before tmrWatch relabels btnFin from cancel to
        /// finish. For example, with Periodo 250 ms, ElapsedMinutes reaches 1 at Counter 240.
        /// </summary>
        const int MINUTOS_MIN_ANALISIS = 1;
        /// <summary>
        /// Points of the live curve. CreateGraph binds this list to the pane's curve, so the
        /// sampling timers only add points and refresh. X is seconds since sampling restarted, Y is
        /// pressure.
        /// </summary>
        public PointPairList valores;
        /// <summary>
        /// Latest offset-corrected pressure during the analysis phase; the finishing and
        /// depressurisation handlers overwrite it with the raw reading.
        /// </summary>
        public double P_actual;
        /// <summary>
        /// Raw pressure captured by TomarOffset when dosing starts, and subtracted from every later
        /// analysis sample.
        /// </summary>
        public double Offset;

        /// <summary>
        /// Count of soda pulses in the current run, reset by CondicionesIniciales and advanced by
        /// tmrBombaOFF_Tick.
        /// </summary>
        int Ciclo_sosa;
        /// <summary>
        /// Number of on/off soda pulses before tmrBombaOFF_Tick leaves the soda on until tmrSosaFF
        /// ends dosing.
        /// </summary>
        const int CICLOS_DOSIFICACION = 3;
        /// <summary>
        /// Set false by Analisis_Load; being static, it is shared by every instance of the form.
        /// </summary>
        public static bool cerrada;
        private string dataPath;
        private string ApplDirPath, AplicacionActual;
        /// <summary>
        /// Counter counts samples since its last reset and indexes data_points[0].Presiones;
        /// Minutos and Segundos hold the countdown shown in lblT.
        /// </summary>
        int Counter, Minutos, Segundos;
        double ElapsedMinutes;
        /// <summary>
        /// Phase flags: each is true while its phase runs, and tmrSeg_Tick advances the progress
        /// bar for every flag that is set.
        /// </summary>
        bool Sec_trampa, Sec_blanco, Sec_offset, Sec_dosificacion, Despresuriza, Lava, Limpia_desague, secado;
        bool mouseDown = false;
        Point mousePos;
        /// <summary>
        /// Last 12 samples for P_media, oldest at index 0; CondicionesIniciales zeroes it at each
        /// start.
        /// </summary>
        double[] buff_circular_presiones;
        string cabeceraA, _trampa, _time, _presion, _curva, _trestante, _analisend, _dosificando, _cancelar;
        string _dataerror, _iderror, _pesoerror, _result, _equilibra, _terminar, _offset, _despresuriza, _limpia_desague;
        string _lava, _secado, _nocrisol, _anacancelado;
        //Variables del arbitro
        bool alarma_activada=false;
        /// <summary>
        /// Over-pressure events handled by tmrWatch_Tick in the current run; CondicionesIniciales
        /// resets both counters to 0.
        /// </summary>
        int contador_averia = 0, contador_atascos = 0;

        private ZedGraph.ZedGraphControl Graph;
        private Timer tmrSosaFF;
        private Timer tmrAnalisis;
        private Timer tmrMuestreo;
        private Label lblRes;
        private Label lblT;
        private Button btnFin;
        private Timer tmrOffset;
        private Button btnStart;
        private Timer tmrWatch;
        private Timer tmrBlanco;
        private ProgressBar pBar;
        private Timer tmrSeg;
        private Timer tmrMuestreoB;
        private Timer tmrBombaON;
        private Timer tmrBombaOFF;
        private Timer tmrDespresuracion;
        private Timer tmrNaOH_FirstTime;
        private Panel panel_mobil;
        private Label lblPeso;
        private Label lblId;
        private Timer tmrPA_dwn;
        private Timer tmrLavado;
        private Timer tmrDesprSecundaria;
        private Timer tmrSecado;
        private Timer tmrDelayAgitador;
        private Timer tmrLavaDesague;
        private Timer tmrTrampa;
        private TableLayoutPanel tlpAnaA;
        private TableLayoutPanel tlpAnaB;
        private TableLayoutPanel tlpAna2;
        private Button btnAbrir;
        /// <summary>
        /// Container that owns every timer, so Dispose disposes them together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public Analisis(MainContainer m)
        {
            InitializeComponent();
            valores = new PointPairList();
            classBRADERIA.Cmd_buffer[7] = 0;//Para garantizar que la secuencia de inicio de análisis se realizará desde el principio
            mc = m;
        }

        private void Analisis_Load(object sender, EventArgs e)
        {
            // LenguajeSet runs first because CreateGraph reads the axis and curve captions that it
            // assigns.
            LenguajeSet();
            buff_circular_presiones = new double[12];
            
            btnFin.Enabled = false;
            CreateGraph(Graph);
            SetSize();
            cerrada = false;
            dataPath = Application.StartupPath + @"\Resultados";
        
            ApplDirPath=  Application.StartupPath + @"\Config\Aplicaciones";
            // The value in column 33 of the first parameter row follows the title prefix;
            // CondicionesIniciales reads it again at each start.
            AplicacionActual = classBRADERIA.XML_params.Tables[0].Rows[0][33].ToString();

            this.Text = cabeceraA + AplicacionActual;
            // Places the id/weight/result panel in the graph's top-right corner, 4 pixels in from
            // the edges.
            panel_mobil.Left = Graph.Left + Graph.Width - (panel_mobil.Width + 4);
            panel_mobil.Top = Graph.Top + 4;

            tlpAnaA.BackColor = classBRADERIA.color;
            tlpAnaB.BackColor = classBRADERIA.color;

            panel_mobil.BringToFront();
        }

        /// <summary>
        /// Graph fills the client area less 5 pixels in width and 60 in height, and both buttons
        /// sit SEPARACION below it: start on the left, finish flush with the graph's right edge.
        /// With a 1130×606 client area the graph is 1125×546, the buttons are at y 556, and btnFin
        /// is at x 1125 minus its width.
        /// </summary>
        private void SetSize()
        {    
            Graph.Location = new Point(5, 5);
            Graph.Size = new Size((ClientRectangle.Width - 5), (ClientRectangle.Height - 60));
            btnStart.Location = new Point(5, Graph.Height+SEPARACION);
            btnFin.Location = new Point(Graph.Width- btnFin.Width, Graph.Height + SEPARACION);
        }    

        /// <summary>
        /// Adds one curve bound to valores, with the captions from LenguajeSet and today's date as
        /// title. Calling it again without GraphClear adds a second curve over the same list, so
        /// tmrOffset_Tick and Cancelar_analisis run GraphClear first.
        /// </summary>
        private void CreateGraph(ZedGraphControl zg1)
        {
            GraphPane myPane = zg1.GraphPane;

            Color col = Color.Red;
            
            myPane.Title.Text = DateTime.Now.ToShortDateString();
            myPane.XAxis.Title.Text =_time;
            myPane.YAxis.Title.Text = _presion;
            myPane.XAxis.Type = AxisType.Linear;
            LineItem myCurve =  myPane.AddCurve(_curva, valores, col, SymbolType.None);

            myCurve.Symbol.Size = 2f;
            myCurve.Symbol.Fill = new Fill(Color.Green);
            myPane.XAxis.MajorGrid.IsVisible = true;
            myPane.YAxis.MinorGrid.IsVisible = true;
            myPane.XAxis.MajorGrid.Color = Color.LightGray;
            myPane.YAxis.MinorGrid.Color = Color.LightGray;
            // AxisChange recomputes the axis ranges from the current points.
            zg1.AxisChange();


        }

        private void Graph_Load(object sender, EventArgs e)
        {
            CreateGraph(Graph);
        }

        /// <summary>
        /// Analysis-phase sample, every Periodo ms. It updates the countdown, stores the
        /// temperature-corrected pressure at index Counter, refreshes the live result from the
        /// 12-sample average, plots the point and advances Counter.
        /// </summary>
        private void tmrMuestreo_Tick(object sender, EventArgs e)
        {
           ElapsedMinutes = Counter * classBRADERIA.Periodo / 60000;
            
            // Remaining seconds are the analysis minutes × 60 minus the elapsed seconds. Example:
            // Tiempo_analisis 10, Periodo 250 and Counter 400 give 600 − 100 = 500, shown as 08 :
            // 20.
            Segundos = classBRADERIA.parametros.Tiempo_analisis * 60 - (Counter * classBRADERIA.Periodo/1000);
            Minutos = Segundos / 60;
            Segundos %= 60;
            // While dosing, lblT keeps the dosing caption; once tmrSosaFF_Tick clears
            // Sec_dosificacion, the countdown appears from the next tick.
            if (!Sec_dosificacion) lblT.Text = _trestante + String.Format("{0:00}", Minutos) + " : " + String.Format("{0:00}", Segundos);

            // The Offset from tmrOffset_Tick makes the curve start near zero; for example, a raw
            // 0.50 with Offset 0.12 plots 0.38.
            P_actual = classBRADERIA.Presiones[0] - Offset;
            classBRADERIA.Analisis.data_points[0].Presiones[Counter]= classBRADERIA.Presion_corregida(P_actual,classBRADERIA.Temperaturas[0]);
                // P_media also pushes this sample into the moving-average buffer, so it must run
                // once per sample for the buffer to span the last 12 samples.
                classBRADERIA.Analisis.Resultado[0] = classBRADERIA.Resultado(P_media(P_actual), classBRADERIA.Temperaturas[0]);
            classBRADERIA.Analisis.Litraje[0] = classBRADERIA.Calculo_litraje(classBRADERIA.Analisis.Resultado[0], classBRADERIA.Analisis.Temperatura[0]);
            if (classBRADERIA.parametros.unidad_medida == "Litraje") lblRes.Text = String.Format("{0:0.00}", classBRADERIA.Analisis.Litraje[0]) + " L / Kg";
            else lblRes.Text = String.Format("{0:0.00}", classBRADERIA.Analisis.Resultado[0]) + " " + classBRADERIA.parametros.unidad_medida;
            // Below the Blanco threshold the label reads zero with the configured unit, overriding
            // both branches above, even in Litraje mode.
            if (P_actual < classBRADERIA.parametros.Blanco) lblRes.Text = " 0.00 " + classBRADERIA.parametros.unidad_medida;//To avoid natural convection

            //To avoid showing -0.0000
            if (Math.Abs(classBRADERIA.Presiones[0])<0.01) classBRADERIA.Presiones[0]=0;
            // X is elapsed seconds: with a 250 ms interval, Counter 8 plots at 2.0.
            valores.Add(tmrMuestreo.Interval/1000d * Counter, P_actual);
            Graph.AxisChange();
            Graph.Refresh();
            Counter++;
               
        }

        /// <summary>
        /// End of dosing: soda off. With Sec_dosificacion false, the pump cycle no longer switches
        /// soda on and the label goes back to the countdown. tmrDelayAgitador sends AGITADOR_ON after
        /// Tiempo_retardo_agitacion seconds.
        /// </summary>
        private void tmrSosaFF_Tick(object sender, EventArgs e)
        {
            tmrSosaFF.Enabled = false;
            Sec_dosificacion = false;
            classBRADERIA.Send_Cmd(classBRADERIA.NaOH_OFF);
            tmrDelayAgitador.Enabled = true;
        
            pBar.Visible = false;
        }

        /// <summary>
        /// End of the analysis phase. Sampling stops, the final filtered pressure and result are
        /// stored, the record is saved, then depressurisation starts. Saving comes before
        /// DESPRESURIZAR, so the saved values are all taken before depressurising begins.
        /// </summary>
        private void tmrAnalisis_Tick(object sender, EventArgs e)
        {
            classBRADERIA.Analizando = false;
            btnFin.Enabled = false;
            // The stored sample count bounds the loop in InsertRecordInTableResults, so it must be
            // set before the record is saved.
            classBRADERIA.Analisis.data_points[0].muestreos = Counter;
            Counter = 0;
            tmrAnalisis.Enabled = false;
            tmrMuestreo.Enabled = false;
            // This call shifts the buffer once more, adding the last P_actual again; the stored
            // pressure and result both use this average.
            double p_media = P_media(P_actual);
            // The pressure is stored temperature-corrected, while Resultado below receives the
            // uncorrected average together with the same temperature.
            classBRADERIA.Analisis.P[0] = classBRADERIA.Presion_corregida(p_media,classBRADERIA.Temperaturas[0]);
            classBRADERIA.Analisis.Temperatura[0]=classBRADERIA.Temperaturas[0];
            //recalcular resultado:
                classBRADERIA.Analisis.Resultado[0] = classBRADERIA.Resultado( p_media, classBRADERIA.Analisis.Temperatura[0]);

            classBRADERIA.Analisis.Litraje[0] = classBRADERIA.Calculo_litraje(classBRADERIA.Analisis.Resultado[0], classBRADERIA.Analisis.Temperatura[0]);

            if (classBRADERIA.parametros.unidad_medida == "Litraje") lblRes.Text = String.Format("{0:0.00}", classBRADERIA.Analisis.Litraje[0]) + " L / Kg";
            else lblRes.Text = String.Format("{0:0.00}", classBRADERIA.Analisis.Resultado[0]) + " " + classBRADERIA.parametros.unidad_medida;
            
            InsertRecordInTableResults(); //Almacena Datos en Resultados
            childDatos.Actualizar = true;
            classBRADERIA.Send_Cmd(classBRADERIA.DESPRESURIZAR);// Despresurizacion ON
            Despresuriza = true;
            lblT.Text = _despresuriza; 
            pBar.Value = 0;
            pBar.Visible = true;
            // The progress maximum in seconds matches the depressurisation interval; for example,
            // 6000 ms gives 6 ticks of tmrSeg.
            pBar.Maximum = tmrDespresuracion.Interval / 1000;
            tmrDespresuracion.Enabled = true;
        }
        private void TiempoRestante()
        {
            Segundos = classBRADERIA.parametros.Tiempo_analisis - (int)(Counter * 0.25);
        }

        /// <summary>
        /// One button with two roles. While its text is the cancel caption, a click cancels the
        /// run. Once tmrWatch_Tick has relabelled it after MINUTOS_MIN_ANALISIS, a click ends the
        /// analysis early with the same steps as tmrAnalisis_Tick, and also stops the blank and
        /// offset timers.
        /// </summary>
        private void btnFin_Click(object sender, EventArgs e)        {
            
            classBRADERIA.crisolA_busy = false;
            btnFin.Enabled = false;
            classBRADERIA.Analizando = false;
            // Compares against _cancelar, so LenguajeSet must have set it before any click.
            if (btnFin.Text == _cancelar) 
            {
                btnStart.Enabled = true;
                btnStart.BackColor = Color.DodgerBlue;
                Cancelar_analisis(0);
            }
            else
            {
                classBRADERIA.Analisis.data_points[0].muestreos = Counter;
                Counter = 0;
                tmrAnalisis.Enabled = false;
                tmrMuestreo.Enabled = false;
                tmrBlanco.Enabled = false;
                tmrOffset.Enabled = false;
                double p_media = P_media(P_actual);
                classBRADERIA.Analisis.P[0] =classBRADERIA.Presion_corregida( p_media,classBRADERIA.Temperaturas[0]);
                classBRADERIA.Analisis.Temperatura[0]=classBRADERIA.Temperaturas[0];
                //recalcular resultado:
                    classBRADERIA.Analisis.Resultado[0] = classBRADERIA.Resultado(p_media, classBRADERIA.Analisis.Temperatura[0]);
               
                classBRADERIA.Analisis.Litraje[0] = classBRADERIA.Calculo_litraje(classBRADERIA.Analisis.Resultado[0], classBRADERIA.Analisis.Temperatura[0]);
            
                if (classBRADERIA.parametros.unidad_medida == "Litraje") lblRes.Text = String.Format("{0:0.00}", classBRADERIA.Analisis.Litraje[0]) + " L / Kg";
                else lblRes.Text = String.Format("{0:0.00}", classBRADERIA.Analisis.Resultado[0]) + " " + classBRADERIA.parametros.unidad_medida;

                InsertRecordInTableResults(); //Almacena Datos en Resultados
                childDatos.Actualizar = true;
                // P_actual is replaced with the raw reading only after the record is saved, so the
                // stored values are not affected.
                P_actual = classBRADERIA.Presiones[0];
                classBRADERIA.Send_Cmd(classBRADERIA.DESPRESURIZAR);// Despresurizacion ON
                Despresuriza = true;
                lblT.Text = _despresuriza;
                pBar.Value = 0;
                pBar.Visible = true;
                pBar.Maximum = tmrDespresuracion.Interval / 1000;
                tmrDespresuracion.Enabled = true;
            }
        }
  
        /// <summary>
        /// End of the offset phase and start of dosing and measuring. The blank curve is discarded
        /// and Counter restarts at 0, so sample indexes and X values start fresh; the offset is
        /// read before WASTE_CLOSE is sent.
        /// </summary>
        private void tmrOffset_Tick(object sender, EventArgs e)
        {
            Sec_offset = false;
            classBRADERIA.Analizando = true;
            tmrOffset.Enabled = false;
            tmrMuestreoB.Enabled = false;
            GraphClear(Graph);
            valores.Clear();
            CreateGraph(Graph);
            Counter = 0;
            TomarOffset();
            classBRADERIA.Send_Cmd(classBRADERIA.WASTE_CLOSE);
            // The 20 ms pause keeps WASTE_CLOSE and the next command apart; Thread.Sleep blocks
            // the UI thread for that time.
            Thread.Sleep(20); 
            classBRADERIA.crisolA_busy = true;
            pBar.Value = 0;
            // The bar maximum equals the dosing time in seconds, the same span tmrSosaFF waits.
            pBar.Maximum = classBRADERIA.parametros.Tiempo_dosif_Reactivo;
            pBar.Visible = true;
            // tmrAnalisis starts together with sampling, so Tiempo_analisis counts from the start
            // of dosing.
            tmrAnalisis.Enabled = true;
            tmrMuestreo.Enabled = true;
            classBRADERIA.Send_Cmd(classBRADERIA.NaOH_FF); // SodaON
            tmrSosaFF.Enabled = true;
            // First soda pulse: tmrNaOH_FirstTime ends it after 4 s and hands over to the
            // tmrBombaOFF/tmrBombaON cycle.
            tmrNaOH_FirstTime.Enabled = true;
            Sec_dosificacion=true;
            lblT.Text = _dosificando;
        }

        /// <summary>
        /// Saves one row to Results. The pressure samples are packed as the count followed by each
        /// value, every item ended by '*': two samples a and b give "2*a*b*", each formatted by
        /// Convert.ToString in the current culture.
        /// </summary>
        private void InsertRecordInTableResults()
        {
            //Almacena datos en la tabla Results
            
            string presiones;
            presiones = Convert.ToString(classBRADERIA.Analisis.data_points[0].muestreos) + "*";
            for (int i = 0; i < classBRADERIA.Analisis.data_points[0].muestreos; i++)
            {
               presiones= presiones + Convert.ToString(classBRADERIA.Analisis.data_points[0].Presiones[i])+"*";
            } 
            //Creando el Path del archivo
            string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=Resultados\\datos.mdb;Persist Security Info=True";
            // OLE DB binds '?' markers by position, so the AddWithValue calls below must follow
            // this column order; the parameter names are not used for matching.
            string insertString = "Insert Into Results ( Id, Fecha, Peso, Presion, Temperatura, Resultado, Presiones, Litraje, Unidad) Values(?, ?, ?, ?, ?, ?, ?, ?, ?)";
                            
            //Crear la conexión
            OleDbConnection aConnection = new OleDbConnection(connectionString);

            //Crear el comando a ejecutar
            OleDbCommand aCommand = new OleDbCommand(insertString, aConnection);
            aCommand.CommandType = CommandType.Text;

            aCommand.Parameters.AddWithValue("Id", classBRADERIA.Analisis.MuestraId[0]);
            aCommand.Parameters.AddWithValue("Fecha", DateTime.Now);
            aCommand.Parameters.AddWithValue("Peso", classBRADERIA.Analisis.Peso[0]);
            aCommand.Parameters.AddWithValue("Presion", classBRADERIA.Analisis.P[0]);
            aCommand.Parameters.AddWithValue("Temperatura", classBRADERIA.Analisis.Temperatura[0]);
            aCommand.Parameters.AddWithValue("Resultado", classBRADERIA.Analisis.Resultado[0]);
            aCommand.Parameters.AddWithValue("Presiones", presiones);
            aCommand.Parameters.AddWithValue("Litraje", classBRADERIA.Analisis.Litraje[0]);
            aCommand.Parameters.AddWithValue("Unidad", classBRADERIA.parametros.unidad_medida);

            //Ejecutar los cambios
            try
            {
                aConnection.Open();
                aCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Failures are shown in a message box and not rethrown, so the sequence goes on to
                // depressurisation even if the row was not saved.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                //Cerrar la conexión
                aConnection.Close();
            }
            }

 
    

        /// <summary>
        /// Opens the crucible only when no analysis is running and pressure is under P_SAFE. The start
        /// button is enabled again either way.
        /// </summary>
        private void Graph_DoubleClick(object sender, EventArgs e)
        {
            if (classBRADERIA.Analizando) return;
            //Abre crisol
            if (classBRADERIA.Presiones[0] < classBRADERIA.P_SAFE)
            {
                classBRADERIA.Send_Cmd(classBRADERIA.ABRIR_CRISOL);
                btnStart.Enabled = true;
                classBRADERIA.crisolA_busy = false;

            }
            btnStart.Enabled = true;
            btnStart.BackColor = Color.DodgerBlue;
        }



        /// <summary>
        /// Takes the Id and weight from the first row of childStack.dGrid. The row is removed only
        /// after every check passes, so a rejected row stays in the grid for correction.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
         //Preparar las condiciones iniciales y arrancar el crisol A.
            string id;
            string pesotxt;
            id = (string)childStack.dGrid.Rows[0].Cells[1].Value;
            pesotxt = (string)childStack.dGrid.Rows[0].Cells[2].Value;
            // A null cell shows the missing-data message; an empty Id has its own message below.
            if ((id == null) | (pesotxt == null)) 
            {
                MessageBox.Show(_dataerror);
                return; 
            }
            if (id == "")
            {
                MessageBox.Show(_iderror);
                return;
            }
            // Example: in a comma-decimal culture, "1.5" becomes "1,5" and parses as 1.5; in a
            // dot-decimal culture, "1,5" becomes "1.5".
            try
            {
                // A dot or a comma is taken as the decimal separator of the machine's culture.
                classBRADERIA.Analisis.Peso[0] = Convert.ToDouble(pesotxt.Replace(".", ",").Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
            }
            catch
            {
                MessageBox.Show(_pesoerror);
                return;
            }
            // A zero weight is rejected with the same message as unparsable text; negative values
            // pass this check.
            if (classBRADERIA.Analisis.Peso[0] == 0)
            {
                MessageBox.Show(_pesoerror);
                return;
            }
            classBRADERIA.Analisis.MuestraId[0] = id;
        
            childStack.dGrid.Rows.Remove(childStack.dGrid.Rows[0]);

            // CondicionesIniciales starts the trap phase, and the labels are set afterwards so
            // lblT shows the trap caption.
            CondicionesIniciales();
            
            lblT.Text = _trampa;
            lblId.Text = id;
            lblPeso.Text = pesotxt+"   gr";

        }

        private void TomarOffset()
        {
            Offset = classBRADERIA.Presiones[0];
        }

        /// <summary>
        /// End of trap filling and start of the blank phase. tmrPA_dwn checks 8 s later (its
        /// designer interval) that the crucible is closed, tmrBlanco times the temperature
        /// balancing, and meanwhile tmrMuestreoB plots raw pressure with Counter continuing from 0.
        /// </summary>
        private void tmrTrampa_Tick(object sender, EventArgs e)
        {
            tmrTrampa.Enabled = false;
            classBRADERIA.Send_Cmd(classBRADERIA.CERRAR_TRAMPA);
            Sec_trampa = false;
            tmrPA_dwn.Enabled = true;
            tmrBlanco.Enabled = true;
            Sec_blanco = true;
            pBar.Value = 0;
            pBar.Maximum = tmrBlanco.Interval / 1000;

            tmrMuestreoB.Enabled = true;
            lblT.Text = "Equilibrando temperaturas";
            classBRADERIA.Send_Cmd(classBRADERIA.CERRAR_CRISOL);
            // Same 20 ms spacing between consecutive commands as in tmrOffset_Tick.
            Thread.Sleep(20); 
            classBRADERIA.Send_Cmd(classBRADERIA.WASTE_OPEN);// Equilibrado de temperaturas
        }

      

   
        /// <summary>
        /// Check after the second depressurisation. Washing starts only if pressure is at most P_DESPR
        /// and the piston reports down; otherwise the run is cancelled with a message.
        /// </summary>
        private void tmrDesprSecundaria_Tick(object sender, EventArgs e)
        {
            tmrDesprSecundaria.Enabled = false;
           
            Limpia_desague = false;
            P_actual = classBRADERIA.Presiones[0];
            if (P_actual <= classBRADERIA.P_DESPR)
            {
                if (classBRADERIA.Equipo.piston_dwn)   //Esperando a que se baje el pistón
                {
                    Lava = true;
                    lblT.Text = _lava;
                    tmrLavado.Enabled = true;
                    classBRADERIA.Send_Cmd(classBRADERIA.LAVAR);
                    pBar.Value = 0;
                    pBar.Maximum = tmrLavado.Interval / 1000;
                    Despresuriza= false ;
                }
                else
                {
                    Cancelar_analisis(0);
                    MessageBox.Show("Pistón abierto");
                }

            }
            else // Demasiada presión en el sistema
            {
                Cancelar_analisis(0);
                MessageBox.Show("Atasco en el sistema");
            }
        }

        /// <summary>
        /// Drain washing ends after the 10 s interval set in CondicionesIniciales. The second
        /// depressurisation is timed by tmrDesprSecundaria, whose interval also sets the bar
        /// maximum.
        /// </summary>
        private void tmrLavaDesague_Tick(object sender, EventArgs e)
        {
            tmrLavaDesague.Enabled = false;
            classBRADERIA.Send_Cmd(classBRADERIA.DESPRESURIZAR);// Despresurizacion ON
            Despresuriza = true;
            lblT.Text = _despresuriza;
            pBar.Value = 0;
            pBar.Visible = true;
            pBar.Maximum = tmrDesprSecundaria.Interval / 1000;
            tmrDesprSecundaria.Enabled = true;
            Limpia_desague = false;

           
        }

        /// <summary>
        /// Runs every 100 ms for the life of the form, being enabled in the designer. It greys the
        /// start button while the crucible is busy, handles over-pressure, and relabels btnFin once
        /// MINUTOS_MIN_ANALISIS has elapsed.
        /// </summary>
        private void tmrWatch_Tick(object sender, EventArgs e)
        {
            if (classBRADERIA.crisolA_busy)
            {
              btnStart.Enabled = false;
              btnStart.BackColor = Color.Gray;
            }
        
            // After more than two handled over-pressure events the timer switches itself off,
            // which ends all later checks and updates from this handler.
            if (contador_averia > 2) 
            {
                tmrWatch.Enabled = false;
                return;
            }


            // alarma_activada guards against re-entry: the MessageBox runs a modal message loop in
            // which this timer keeps ticking, and the flag stays true until the box is closed.
            // Over_pressure_A is cleared first so that each event is handled once.
            if ((classBRADERIA.Over_pressure_A)&(!alarma_activada))
            {
                classBRADERIA.Over_pressure_A=false;
                alarma_activada=true;
                Cancelar_analisis(0);
                MessageBox.Show("Presión máxima excedida, se ha activado la protección");
                alarma_activada = false;
                contador_averia++;
            }
            // ElapsedMinutes is advanced only by tmrMuestreo_Tick and reset by
            // CondicionesIniciales, so the relabel happens during the analysis phase.
            if (ElapsedMinutes >= MINUTOS_MIN_ANALISIS) btnFin.Text = _terminar;
        }

        /// <summary>
        /// Opening is refused while analysing. When the pressure is not strictly below P_SAFE, a
        /// warning is shown instead; unlike Graph_DoubleClick, this handler re-enables the start
        /// button only when the open command is sent.
        /// </summary>
        private void btnAbrir_Click_1(object sender, EventArgs e)
        {
            if (classBRADERIA.Analizando) return;
            //Abre crisol
            if (classBRADERIA.Presiones[0] < classBRADERIA.P_SAFE)
            {
                classBRADERIA.Send_Cmd(classBRADERIA.ABRIR_CRISOL);
                btnStart.Enabled = true;
                classBRADERIA.crisolA_busy = false;

            }
            else MessageBox.Show("¡¡Crisol presurizado!!");
           
        }


        /// <summary>
        /// End of temperature balancing: starts the 3 s offset phase while tmrMuestreoB keeps
        /// plotting until tmrOffset_Tick stops it. Analisis.P[0] receives the current P_actual here
        /// and is overwritten when the analysis ends.
        /// </summary>
        private void tmrBlanco_Tick(object sender, EventArgs e)
        {
            tmrBlanco.Enabled = false;
            Sec_blanco = false;
            Text = cabeceraA + AplicacionActual;
            tmrOffset.Enabled = true;
            Sec_offset = true;
            classBRADERIA.Analisis.P[0] = P_actual;
            lblT.Text = _offset;
            pBar.Value = 0;
            pBar.Maximum = tmrOffset.Interval/1000;
            
           
        }

        //  FUNCIONES

        private void CondicionesIniciales()
        {
            // Resets the per-run state: the plot, sample count, stored pressure and result,
            // moving-average buffer, countdown, and btnFin back to its cancel role.
            valores.Clear();
            P_actual = 0;
            classBRADERIA.Analisis.data_points[0].muestreos = 0;
            classBRADERIA.Analisis.P[0] = 0;
            classBRADERIA.Analisis.Resultado[0] = 0;
            for (int i = 0; i < buff_circular_presiones.Length; i++) buff_circular_presiones[i] = 0;
            lblRes.Text = _result;
            ElapsedMinutes = 0;
        
            btnFin.Text = _cancelar;
            btnFin.Enabled = true;
            Counter = 0;
            Ciclo_sosa = 0;
            // Parameters in seconds or minutes become milliseconds; for example, Tiempo_analisis
            // 10 gives 600000 and Tiempo_dosif_Reactivo 20 gives 20000. These values replace the
            // designer intervals, and each is set before the chain enables its timer.
            tmrTrampa.Interval = classBRADERIA.parametros.Tiempo_llenado_trampa * 1000;
            tmrAnalisis.Interval = classBRADERIA.parametros.Tiempo_analisis * 60 * 1000;
            tmrSosaFF.Interval = classBRADERIA.parametros.Tiempo_dosif_Reactivo * 1000;
            tmrMuestreo.Interval = classBRADERIA.Periodo;
            tmrMuestreoB.Interval = classBRADERIA.Periodo;
            tmrLavaDesague.Interval = 10000;
            tmrBlanco.Interval = classBRADERIA.parametros.Tiempo_blanco * 1000;
            
            tmrDelayAgitador.Interval = classBRADERIA.parametros.Tiempo_retardo_agitacion * 1000;
            tmrDespresuracion.Interval = classBRADERIA.parametros.Tiempo_despresurizacion * 1000;
            tmrLavado.Interval = classBRADERIA.parametros.Tiempo_lavado * 1000;
            tmrSecado.Interval = classBRADERIA.parametros.Tiempo_secado * 1000;
            // Pulse timing: each soda pulse after the first is on for 2 s (tmrBombaON) and off for
            // 3 s (tmrBombaOFF).
            tmrBombaOFF.Interval = 3000;
            tmrBombaON.Interval = 2000;
            tmrDesprSecundaria.Interval = classBRADERIA.parametros.Tiempo_despresurizacion * 1000;
            tmrNaOH_FirstTime.Interval = 4000;
            tmrOffset.Interval = 3000;
            tmrWatch.Interval = 100;
            // The application name is read again, so a change made since the form loaded shows in
            // the title.
            AplicacionActual = classBRADERIA.XML_params.Tables[0].Rows[0][33].ToString();
            this.Text = cabeceraA + AplicacionActual;
            // Start of the sequence. The trap timer and LLENAR_TRAMPA begin the chain, and each Tick
            // handler passes it on to the next phase.
            classBRADERIA.crisolA_busy = true;
            tmrTrampa.Enabled = true;
            Sec_trampa = true;
            classBRADERIA.Send_Cmd(classBRADERIA.LLENAR_TRAMPA); //Agitador y Ciclo de llenado de trampa
            pBar.Value = 0;
            pBar.Maximum = tmrTrampa.Interval / 1000;
            pBar.Visible = true;
            // The over-pressure and jam counters restart with each run.
            contador_averia = 0;
            contador_atascos = 0;
        }

        /// <summary>
        /// Stops the measuring, dosing and cleaning timers, clears the plot and frees the start
        /// button. Drying, once started, runs on to put back the crucible setpoint. Soda
        /// off (NaOH_OFF) is sent only if dosing was under way; DESPRESURIZAR is always sent.
        /// </summary>
        private void Cancelar_analisis(int crisol)
        {
            // The flags are cleared before the timers stop, so tmrSeg_Tick stops advancing the
            // bar. Sec_dosificacion is left as it is until the check below, which needs it to
            // decide whether to send NaOH_OFF.
            classBRADERIA.Analizando = false;
            Sec_blanco = false;
            Sec_offset = false;
            Sec_trampa = false;
            Despresuriza = false;
            Lava = false;
            Limpia_desague = false;
            secado = false;

            tmrTrampa.Enabled = false;
            tmrAnalisis.Enabled = false;
            tmrBlanco.Enabled = false;
            tmrMuestreo.Enabled = false;
            tmrSosaFF.Enabled = false;
            tmrOffset.Enabled = false;
            tmrMuestreoB.Enabled = false;
            tmrDespresuracion.Enabled = false;
            tmrBombaOFF.Enabled = false;
            tmrBombaON.Enabled = false;
            tmrNaOH_FirstTime.Enabled = false;
            tmrLavaDesague.Enabled = false;
            tmrDesprSecundaria.Enabled = false;
            tmrLavado.Enabled = false;
            tmrPA_dwn.Enabled = false;
            GraphClear(Graph);
            valores.Clear();
            CreateGraph(Graph);
            pBar.Visible = false;
            lblT.Text = _anacancelado;
          
                classBRADERIA.crisolA_busy = false;
                btnStart.Enabled = true;
                btnStart.BackColor = Color.DodgerBlue;
        
           
                if (Sec_dosificacion)
                {
                    Sec_dosificacion = false;
                    classBRADERIA.Send_Cmd(classBRADERIA.NaOH_OFF);
                }
                classBRADERIA.Send_Cmd(classBRADERIA.DESPRESURIZAR);
                
                pBar.Visible = false;
                lblT.Text = "Análisis cancelado";


        }

        /// <summary>
        /// Once per second, advances the bar by one for each phase flag that is set. Phases set
        /// Maximum to their length in seconds, so the bar fills as the phase timer fires. The Value
        /// &lt; Maximum test keeps Value in range, since ProgressBar rejects values above Maximum.
        /// </summary>
        private void tmrSeg_Tick(object sender, EventArgs e)
        {
            if (Sec_trampa)
            {
                if (pBar.Value < pBar.Maximum) pBar.Value = pBar.Value + 1;
            }
            if (Sec_blanco)
            {
                if (pBar.Value < pBar.Maximum) pBar.Value =pBar.Value+1;
            }
            if (Sec_offset)
            {
                if (pBar.Value < pBar.Maximum) pBar.Value = pBar.Value + 1;
            }
            if (Sec_dosificacion)
            {
                if (pBar.Value < pBar.Maximum) pBar.Value = pBar.Value + 1;
            }
            if (secado)
            {
                if (pBar.Value < pBar.Maximum) pBar.Value = pBar.Value + 1;
            }
            if (Lava)
            {
                if (pBar.Value < pBar.Maximum) pBar.Value = pBar.Value + 1;
            }
            if (Limpia_desague)
            {
                if (pBar.Value < pBar.Maximum) pBar.Value = pBar.Value + 1;
            }
            if (Despresuriza)
            {
                if (pBar.Value < pBar.Maximum) pBar.Value = pBar.Value + 1;
            }
        }
        /// <summary>
        /// Scales each top-level control from the design display size (W_DISPLAY × H_DISPLAY) to
        /// the screen containing point (0,0); multiplying before dividing keeps integer precision.
        /// Example: X 100 on a 1920-wide screen with W_DISPLAY 1280 becomes 150.
        /// </summary>
        private void Resise()
        {
            int largo;
            int alto;
            //Tamaño de la pantalla
            largo = Screen.GetBounds(new Point(0, 0)).Width;
            alto = Screen.GetBounds(new Point(0, 0)).Height;

            foreach (Control control in this.Controls)
            {
                control.Location = new Point(control.Location.X * largo / classBRADERIA.W_DISPLAY, control.Location.Y * alto / classBRADERIA.H_DISPLAY);
                control.Width = control.Width * largo / classBRADERIA.W_DISPLAY;
                control.Height = control.Height * alto / classBRADERIA.H_DISPLAY;
            }
            
        }

        /// <summary>
        /// Blank-phase plot of the raw, uncorrected pressure; nothing is stored or averaged. X uses
        /// tmrMuestreo's interval, which CondicionesIniciales sets equal to this timer's.
        /// </summary>
        private void tmrMuestreoB_Tick(object sender, EventArgs e)
        {
            valores.Add((tmrMuestreo.Interval/1000d) * Counter, classBRADERIA.Presiones[0]);
            Counter++;
            Graph.AxisChange();
            Graph.Refresh();
        }
        /// <summary>
        /// Removes the curves but leaves valores untouched; callers then clear the list and call
        /// CreateGraph to rebuild.
        /// </summary>
        private void GraphClear(ZedGraphControl zg1)
        {
            GraphPane myPane = zg1.GraphPane;
            myPane.CurveList.Clear();
            zg1.AxisChange();
            zg1.Invalidate();
        }

        /// <summary>
        /// End of an on-pulse: the soda is switched off and the off-time runs on tmrBombaOFF.
        /// </summary>
        private void tmrBombaON_Tick(object sender, EventArgs e)
        {
             classBRADERIA.Send_Cmd(classBRADERIA.NaOH_OFF);//SodaOFF
             tmrBombaON.Enabled = false;
             tmrBombaOFF.Enabled = true;
        }

        /// <summary>
        /// End of an off-pulse. Trace with CICLOS_DOSIFICACION 3: cycles 1 and 2 switch the soda on
        /// and restart tmrBombaON; cycle 3 does both and also sends NaOH_FF a second time; cycle 4
        /// only sends NaOH_FF, so the soda stays on until tmrSosaFF_Tick switches it off. Once
        /// Sec_dosificacion is false, nothing is sent and the cycle stops.
        /// </summary>
        private void tmrBombaOFF_Tick(object sender, EventArgs e)
        {          
            tmrBombaOFF.Enabled = false;
            Ciclo_sosa++;
            if (Ciclo_sosa <= CICLOS_DOSIFICACION && Sec_dosificacion)
            {
                classBRADERIA.Send_Cmd(classBRADERIA.NaOH_FF);//sosaON
                tmrBombaON.Enabled = true;
            }
            if (Ciclo_sosa >= CICLOS_DOSIFICACION && Sec_dosificacion) 
            {
                classBRADERIA.Send_Cmd(classBRADERIA.NaOH_FF);//SosaON
            }
        }

         /// <summary>
         /// End of the first depressurisation; drain cleaning starts with LAVAR_DESAGUE_A.
         /// </summary>
         private void tmrDespresuracion_Tick(object sender, EventArgs e)
        {
            tmrDespresuracion.Enabled = false;
            Despresuriza = false;
            P_actual = classBRADERIA.Presiones[0];
           
            Limpia_desague = true;
            lblT.Text = _limpia_desague;
            tmrLavaDesague.Enabled = true;
            classBRADERIA.Send_Cmd(classBRADERIA.LAVAR_DESAGUE_A);
            pBar.Value = 0;
            pBar.Maximum = tmrLavaDesague.Interval / 1000;
        }

         private void tmrNaOH_FirstTime_Tick(object sender, EventArgs e)
        {
         
            classBRADERIA.Send_Cmd(classBRADERIA.NaOH_OFF);//SodaOFF
         tmrNaOH_FirstTime.Enabled = false;
         tmrBombaOFF.Enabled = true;
        }

         /// <summary>
         /// One-shot check 8 s (its designer interval) after the trap closes: if the crucible still
         /// reports open, the run is cancelled and the start button freed.
         /// </summary>
         private void tmrPA_dwn_Tick(object sender, EventArgs e)
         {
             tmrPA_dwn.Enabled = false;
             if (classBRADERIA.Equipo.crisol_abierto)
             {
                 Cancelar_analisis(0);
                 MessageBox.Show(_nocrisol);

                 classBRADERIA.crisolA_busy = false;
                 btnStart.Enabled = true;
                 btnStart.BackColor = Color.DodgerBlue;
            
             }
         
         }

         /// <summary>
         /// Drag support for the info panel: while the left button is down, the grab point within
         /// the panel is kept in mousePos.
         /// </summary>
         private void panel_mobil_MouseDown(object sender, MouseEventArgs e)
         {
             if (e.Button == MouseButtons.Left)
             {
                 mouseDown = true;
                 mousePos = new Point(e.X, e.Y);
             }
         }
         /// <summary>
         /// Each move places the panel so the grab point stays under the cursor. The cursor's
         /// offset from the grab point is converted from panel to screen to form client coordinates
         /// and used as the new top-left.
         /// </summary>
         private void panel_mobil_MouseMove(object sender, MouseEventArgs e)
         {
             if (mouseDown)

                 panel_mobil.Location = PointToClient(panel_mobil.PointToScreen(new Point(e.X - mousePos.X, e.Y - mousePos.Y)));
         }
         private void panel_mobil_MouseUp(object sender, MouseEventArgs e)
         {
             if (mouseDown)
                 mouseDown = false;
         }
         /// <summary>
         /// Moving average of the last 12 values, used as the low-pass filter. Each call shifts the
         /// buffer one slot left, drops the oldest value, stores p at index 11 and averages all 12.
         /// The buffer starts zeroed, so early results are low: a first call with 12.0 returns 1.0,
         /// and only from the 12th call on does the average cover real samples alone.
         /// </summary>
         private double P_media(double p)
         {
             double m;
             //Filtro paso bajo
             for (int i = 0; i < 11; i++)
             {
                 buff_circular_presiones[i] = buff_circular_presiones[i + 1];
             }
             buff_circular_presiones[11] = p;
             m = 0;
             for (int i = 0; i < 12; i++)
             {
                 m += buff_circular_presiones[i];
             }
             m /= 12;
             return m;
         }

         /// <summary>
         /// Assigns captions for the two supported languages; any other value of leng leaves the
         /// caption fields unset. It must run before CreateGraph and before any caption comparison,
         /// such as the one in btnFin_Click.
         /// </summary>
         private void LenguajeSet()
         {
             if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.Español)
             {
                 cabeceraA = "Proceso de Análisis  en el Crisol.   Aplicación:  ";
                 btnStart.Text = "ANALIZAR";
                 btnFin.Text = "CANCELAR";
                 lblPeso.Text = "Peso";
                 lblRes.Text = "Resultado";
                 lblT.Text = "Tiempo Restante:  seg.";
                 _time="Tiempo";
                 _presion="Presión";
                 _curva = "Presión en circuito";
                 _trestante = "Tiempo restante:  ";
                 _analisend = "Análisis finalizado";
                 _dosificando = "Dosificando Reactivo";
                 _cancelar = "CANCELAR";
                 _dataerror = "Faltan datos en la Primera fila de la tabla de entrada";
                 _iderror = "La muestra no tiene Id";
                 _pesoerror = " Error en la entrada del Peso de la muestra";
                 _result = "Resultado";
                 _trampa="Llenando Trampa";
                 _equilibra = " Equilibrando temperaturas";
                 _terminar = "FINALIZAR";
                 _offset = "Tomando el Offset";
                 _despresuriza = "Despresurizando el circuito";
                 _nocrisol = " No se ha detectado El Crisol";
                 _anacancelado="Analisis cancelado";
                 _lava="Secuencia de Lavado";
                 _secado="Secuencia de secado";
                 _limpia_desague="Limpia vias de desague";
             }
             if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.English)
             {
                 cabeceraA = "Analysis process Crucible.   Application:  ";
                 btnStart.Text = "ANALYZE";
                 btnFin.Text = "CANCEL";
                 lblPeso.Text = "Weight";
                 lblRes.Text = "Result";
                 lblT.Text = "Remaining Time:  seg.";
                 _time = "Time";
                 _presion = "Pressure";
                 _curva = "Circuit Pressure";
                 _trestante = "Remaining Time:  ";
                 _analisend = "Analysis completed";
                 _dosificando = "Reagent dosing";
                 _cancelar = "CANCEL";
                 _dataerror = "Missing data in the first row of the input table";
                 _iderror = "Sample without Id";
                 _pesoerror = " Error in the input sample weight";
                 _result = "Result";
                 _trampa = "Llenando Trampa";
                 _equilibra = " Balancing temperatures";
                 _terminar = "FINALIZE";
                 _offset = "Reading the Offset";
                 _despresuriza = "Depressurizing the circuit";
                 _nocrisol = " No Crucible detected";
                 _anacancelado = "Analysis cancelled";
                 _lava = "Secuencia de Lavado";
                 _secado = "Secuencia de secado";
                 _limpia_desague = "Limpia vias de desague";
             }
         }
        
        /// <summary>
        /// End of washing and start of drying. The drying setpoint is written low byte first to
        /// Cmd_buffer[2] and [3] ahead of the SECAR command; for example, a setpoint of 300 stores
        /// 44 and 1.
        /// </summary>
        private void tmrLavado_Tick(object sender, EventArgs e)
        {
            Lava = false;
            secado = true;
            lblT.Text = _secado;
            tmrLavado.Enabled = false;
            tmrSecado.Enabled = true;
            short temp = classBRADERIA.Setpoint(classBRADERIA.parametros.Temperatura_secado, 0);        
            classBRADERIA.Cmd_buffer[2] = (byte)(temp % 256); //Temperatura interior del pistón
            classBRADERIA.Cmd_buffer[3] = (byte)(temp >> 8); //Temperatura interior pistón
            classBRADERIA.Send_Cmd(classBRADERIA.SECAR);
            pBar.Value = 0;
            pBar.Maximum = tmrSecado.Interval / 1000;

        }

        /// <summary>
        /// End of drying, the last phase: the setpoint goes back to Temperatura_crisol with
        /// FIN_SECADO.
        /// </summary>
        private void tmrSecado_Tick(object sender, EventArgs e)
        {
            secado = false;
            lblT.Text = _analisend;
            tmrSecado.Enabled = false;
            // Same byte layout as in tmrLavado_Tick, now with the crucible temperature.
            short temp = classBRADERIA.Setpoint(classBRADERIA.parametros.Temperatura_crisol, 0);        
            classBRADERIA.Cmd_buffer[2] = (byte)(temp % 256); //Temperatura interior del pistón
            classBRADERIA.Cmd_buffer[3] = (byte)(temp >> 8); //Temperatura interior pistón
            classBRADERIA.Send_Cmd(classBRADERIA.FIN_SECADO);
            pBar.Value = 0;
            pBar.Visible = false;
        }

        /// <summary>
        /// One-shot: sends AGITADOR_ON once, Tiempo_retardo_agitacion seconds after dosing ends.
        /// </summary>
        private void tmrDelayAgitador_Tick(object sender, EventArgs e)
        {
           tmrDelayAgitador.Enabled=false;
           classBRADERIA.Send_Cmd(classBRADERIA.AGITADOR_ON);
        }

        /// <summary>
        /// Same gate as Graph_DoubleClick: no opening during analysis or at P_SAFE and above, and
        /// the start button is re-enabled either way.
        /// </summary>
        private void btnAbrir_Click(object sender, EventArgs e)
        {
            if (classBRADERIA.Analizando) return;
            //Abre crisol
            if (classBRADERIA.Presiones[0] < classBRADERIA.P_SAFE)
            {
                classBRADERIA.Send_Cmd(classBRADERIA.ABRIR_CRISOL);
                btnStart.Enabled = true;
                classBRADERIA.crisolA_busy = false;

            }
            btnStart.Enabled = true;
            btnStart.BackColor = Color.DodgerBlue;
        }

        /// <summary>
        /// Disposing components also disposes every timer created with it in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: tlpAnaA stacks the graph (80 %), the status row with lblT and the bar
        /// (6 %) and the button row (14 %), and panel_mobil floats above it. CondicionesIniciales
        /// replaces the intervals set here, except those of tmrSeg (1 s) and tmrPA_dwn (8 s).
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Analisis));
            this.Graph = new ZedGraph.ZedGraphControl();
            this.tmrSosaFF = new Timer(this.components);
            this.tmrAnalisis = new Timer(this.components);
            this.tmrMuestreo = new Timer(this.components);
            this.lblRes = new Label();
            this.lblT = new Label();
            this.btnFin = new Button();
            this.tmrOffset = new Timer(this.components);
            this.btnStart = new Button();
            this.tmrWatch = new Timer(this.components);
            this.tmrBlanco = new Timer(this.components);
            this.pBar = new ProgressBar();
            this.tmrSeg = new Timer(this.components);
            this.tmrMuestreoB = new Timer(this.components);
            this.tmrBombaON = new Timer(this.components);
            this.tmrBombaOFF = new Timer(this.components);
            this.tmrDespresuracion = new Timer(this.components);
            this.tmrNaOH_FirstTime = new Timer(this.components);
            this.panel_mobil = new Panel();
            this.lblPeso = new Label();
            this.lblId = new Label();
            this.tmrPA_dwn = new Timer(this.components);
            this.tmrLavado = new Timer(this.components);
            this.tmrDesprSecundaria = new Timer(this.components);
            this.tmrSecado = new Timer(this.components);
            this.tmrDelayAgitador = new Timer(this.components);
            this.tmrLavaDesague = new Timer(this.components);
            this.tmrTrampa = new Timer(this.components);
            this.tlpAnaA = new TableLayoutPanel();
            this.tlpAna2 = new TableLayoutPanel();
            this.tlpAnaB = new TableLayoutPanel();
            this.btnAbrir = new Button();
            this.panel_mobil.SuspendLayout();
            this.tlpAnaA.SuspendLayout();
            this.tlpAna2.SuspendLayout();
            this.tlpAnaB.SuspendLayout();
            this.SuspendLayout();
            // 
            // Graph
            // 
            this.Graph.BorderStyle = BorderStyle.FixedSingle;
            this.Graph.Dock = DockStyle.Fill;
            this.Graph.Location = new Point(5, 5);
            this.Graph.Margin = new Padding(5);
            this.Graph.Name = "Graph";
            this.Graph.ScrollGrace = 0D;
            this.Graph.ScrollMaxX = 0D;
            this.Graph.ScrollMaxY = 0D;
            this.Graph.ScrollMaxY2 = 0D;
            this.Graph.ScrollMinX = 0D;
            this.Graph.ScrollMinY = 0D;
            this.Graph.ScrollMinY2 = 0D;
            this.Graph.Size = new Size(1120, 474);
            this.Graph.TabIndex = 1;
            this.Graph.DoubleClick += new EventHandler(this.Graph_DoubleClick);
            // 
            // tmrSosaFF
            // 
            this.tmrSosaFF.Interval = 20000;
            this.tmrSosaFF.Tick += new EventHandler(this.tmrSosaFF_Tick);
            // 
            // tmrAnalisis
            // 
            this.tmrAnalisis.Interval = 600000;
            this.tmrAnalisis.Tick += new EventHandler(this.tmrAnalisis_Tick);
            // 
            // tmrMuestreo
            // 
            this.tmrMuestreo.Interval = 250;
            this.tmrMuestreo.Tick += new EventHandler(this.tmrMuestreo_Tick);
            // 
            // lblRes
            // 
            this.lblRes.AutoSize = true;
            this.lblRes.BackColor = Color.Transparent;
            this.lblRes.Location = new Point(4, 68);
            this.lblRes.Margin = new Padding(4, 0, 4, 0);
            this.lblRes.Name = "lblRes";
            this.lblRes.Size = new Size(72, 17);
            this.lblRes.TabIndex = 26;
            this.lblRes.Text = "Resultado";
            // 
            // lblT
            // 
            this.lblT.AutoSize = true;
            this.lblT.BackColor = Color.White;
            this.lblT.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.lblT.Location = new Point(4, 0);
            this.lblT.Margin = new Padding(4, 0, 4, 0);
            this.lblT.Name = "lblT";
            this.lblT.Size = new Size(203, 24);
            this.lblT.TabIndex = 35;
            this.lblT.Text = "Tiempo Restante, segs";
            // 
            // btnFin
            // 
            this.btnFin.BackColor = Color.Black;
            this.btnFin.Dock = DockStyle.Fill;
            this.btnFin.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.btnFin.ForeColor = Color.White;
            this.btnFin.Location = new Point(756, 4);
            this.btnFin.Margin = new Padding(4);
            this.btnFin.Name = "btnFin";
            this.btnFin.Size = new Size(364, 72);
            this.btnFin.TabIndex = 36;
            this.btnFin.Text = "FINALIZAR";
            this.btnFin.UseVisualStyleBackColor = false;
            this.btnFin.Click += new EventHandler(this.btnFin_Click);
            // 
            // tmrOffset
            // 
            this.tmrOffset.Interval = 3000;
            this.tmrOffset.Tick += new EventHandler(this.tmrOffset_Tick);
            // 
            // btnStart
            // 
            this.btnStart.BackColor = Color.RoyalBlue;
            this.btnStart.Dock = DockStyle.Fill;
            this.btnStart.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.btnStart.ForeColor = Color.White;
            this.btnStart.Location = new Point(4, 4);
            this.btnStart.Margin = new Padding(4);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(362, 72);
            this.btnStart.TabIndex = 37;
            this.btnStart.Text = "ANALIZAR";
            this.btnStart.UseVisualStyleBackColor = false;
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            // 
            // tmrWatch
            // 
            this.tmrWatch.Enabled = true;
            this.tmrWatch.Tick += new EventHandler(this.tmrWatch_Tick);
            // 
            // tmrBlanco
            // 
            this.tmrBlanco.Interval = 1200;
            this.tmrBlanco.Tick += new EventHandler(this.tmrBlanco_Tick);
            // 
            // pBar
            // 
            this.pBar.BackColor = Color.White;
            this.pBar.Dock = DockStyle.Fill;
            this.pBar.Location = new Point(453, 4);
            this.pBar.Margin = new Padding(4);
            this.pBar.Name = "pBar";
            this.pBar.Size = new Size(667, 22);
            this.pBar.Step = 4;
            this.pBar.Style = ProgressBarStyle.Continuous;
            this.pBar.TabIndex = 38;
            this.pBar.Visible = false;
            // 
            // tmrSeg
            // 
            this.tmrSeg.Enabled = true;
            this.tmrSeg.Interval = 1000;
            this.tmrSeg.Tick += new EventHandler(this.tmrSeg_Tick);
            // 
            // tmrMuestreoB
            // 
            this.tmrMuestreoB.Interval = 250;
            this.tmrMuestreoB.Tick += new EventHandler(this.tmrMuestreoB_Tick);
            // 
            // tmrBombaON
            // 
            this.tmrBombaON.Interval = 1500;
            this.tmrBombaON.Tick += new EventHandler(this.tmrBombaON_Tick);
            // 
            // tmrBombaOFF
            // 
            this.tmrBombaOFF.Interval = 2000;
            this.tmrBombaOFF.Tick += new EventHandler(this.tmrBombaOFF_Tick);
            // 
            // tmrDespresuracion
            // 
            this.tmrDespresuracion.Interval = 6000;
            this.tmrDespresuracion.Tick += new EventHandler(this.tmrDespresuracion_Tick);
            // 
            // tmrNaOH_FirstTime
            // 
            this.tmrNaOH_FirstTime.Interval = 4000;
            this.tmrNaOH_FirstTime.Tick += new EventHandler(this.tmrNaOH_FirstTime_Tick);
            // 
            // panel_mobil
            // 
            this.panel_mobil.BackColor = Color.White;
            this.panel_mobil.BorderStyle = BorderStyle.FixedSingle;
            this.panel_mobil.Controls.Add(this.lblPeso);
            this.panel_mobil.Controls.Add(this.lblId);
            this.panel_mobil.Controls.Add(this.lblRes);
            this.panel_mobil.Location = new Point(65, 63);
            this.panel_mobil.Margin = new Padding(4);
            this.panel_mobil.Name = "panel_mobil";
            this.panel_mobil.Size = new Size(141, 100);
            this.panel_mobil.TabIndex = 39;
            this.panel_mobil.MouseDown += new MouseEventHandler(this.panel_mobil_MouseDown);
            this.panel_mobil.MouseMove += new MouseEventHandler(this.panel_mobil_MouseMove);
            this.panel_mobil.MouseUp += new MouseEventHandler(this.panel_mobil_MouseUp);
            // 
            // lblPeso
            // 
            this.lblPeso.AutoSize = true;
            this.lblPeso.BackColor = Color.Transparent;
            this.lblPeso.Location = new Point(4, 41);
            this.lblPeso.Margin = new Padding(4, 0, 4, 0);
            this.lblPeso.Name = "lblPeso";
            this.lblPeso.Size = new Size(40, 17);
            this.lblPeso.TabIndex = 40;
            this.lblPeso.Text = "Peso";
            // 
            // lblId
            // 
            this.lblId.AutoSize = true;
            this.lblId.BackColor = Color.Transparent;
            this.lblId.Location = new Point(5, 9);
            this.lblId.Margin = new Padding(4, 0, 4, 0);
            this.lblId.Name = "lblId";
            this.lblId.Size = new Size(19, 17);
            this.lblId.TabIndex = 40;
            this.lblId.Text = "Id";
            // 
            // tmrPA_dwn
            // 
            this.tmrPA_dwn.Interval = 8000;
            this.tmrPA_dwn.Tick += new EventHandler(this.tmrPA_dwn_Tick);
            // 
            // tmrLavado
            // 
            this.tmrLavado.Interval = 8000;
            this.tmrLavado.Tick += new EventHandler(this.tmrLavado_Tick);
            // 
            // tmrDesprSecundaria
            // 
            this.tmrDesprSecundaria.Interval = 6000;
            this.tmrDesprSecundaria.Tick += new EventHandler(this.tmrDesprSecundaria_Tick);
            // 
            // tmrSecado
            // 
            this.tmrSecado.Interval = 60000;
            this.tmrSecado.Tick += new EventHandler(this.tmrSecado_Tick);
            // 
            // tmrDelayAgitador
            // 
            this.tmrDelayAgitador.Interval = 30000;
            this.tmrDelayAgitador.Tick += new EventHandler(this.tmrDelayAgitador_Tick);
            // 
            // tmrLavaDesague
            // 
            this.tmrLavaDesague.Tick += new EventHandler(this.tmrLavaDesague_Tick);
            // 
            // tmrTrampa
            // 
            this.tmrTrampa.Tick += new EventHandler(this.tmrTrampa_Tick);
            // 
            // tlpAnaA
            // 
            this.tlpAnaA.ColumnCount = 1;
            this.tlpAnaA.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpAnaA.Controls.Add(this.tlpAna2, 0, 1);
            this.tlpAnaA.Controls.Add(this.tlpAnaB, 0, 2);
            this.tlpAnaA.Controls.Add(this.Graph, 0, 0);
            this.tlpAnaA.Dock = DockStyle.Fill;
            this.tlpAnaA.Location = new Point(0, 0);
            this.tlpAnaA.Name = "tlpAnaA";
            this.tlpAnaA.RowCount = 3;
            this.tlpAnaA.RowStyles.Add(new RowStyle(SizeType.Percent, 80F));
            this.tlpAnaA.RowStyles.Add(new RowStyle(SizeType.Percent, 6F));
            this.tlpAnaA.RowStyles.Add(new RowStyle(SizeType.Percent, 14F));
            this.tlpAnaA.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tlpAnaA.Size = new Size(1130, 606);
            this.tlpAnaA.TabIndex = 40;
            // 
            // tlpAna2
            // 
            this.tlpAna2.ColumnCount = 2;
            this.tlpAna2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            this.tlpAna2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
            this.tlpAna2.Controls.Add(this.lblT, 0, 0);
            this.tlpAna2.Controls.Add(this.pBar, 1, 0);
            this.tlpAna2.Dock = DockStyle.Fill;
            this.tlpAna2.Location = new Point(3, 487);
            this.tlpAna2.Name = "tlpAna2";
            this.tlpAna2.RowCount = 1;
            this.tlpAna2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpAna2.Size = new Size(1124, 30);
            this.tlpAna2.TabIndex = 41;
            // 
            // tlpAnaB
            // 
            this.tlpAnaB.ColumnCount = 3;
            this.tlpAnaB.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33F));
            this.tlpAnaB.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 34F));
            this.tlpAnaB.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33F));
            this.tlpAnaB.Controls.Add(this.btnStart, 0, 0);
            this.tlpAnaB.Controls.Add(this.btnFin, 2, 0);
            this.tlpAnaB.Controls.Add(this.btnAbrir, 1, 0);
            this.tlpAnaB.Dock = DockStyle.Fill;
            this.tlpAnaB.Location = new Point(3, 523);
            this.tlpAnaB.Name = "tlpAnaB";
            this.tlpAnaB.RowCount = 1;
            this.tlpAnaB.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpAnaB.Size = new Size(1124, 80);
            this.tlpAnaB.TabIndex = 0;
            // 
            // btnAbrir
            // 
            this.btnAbrir.BackColor = Color.Black;
            this.btnAbrir.Dock = DockStyle.Fill;
            this.btnAbrir.Font = new Font("Microsoft Sans Serif", 10.8F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.btnAbrir.ForeColor = Color.White;
            this.btnAbrir.Location = new Point(373, 3);
            this.btnAbrir.Name = "btnAbrir";
            this.btnAbrir.Size = new Size(376, 74);
            this.btnAbrir.TabIndex = 38;
            this.btnAbrir.Text = "ABRIR CRISOL";
            this.btnAbrir.UseVisualStyleBackColor = false;
            this.btnAbrir.Click += new EventHandler(this.btnAbrir_Click_1);
            // 
            // Analisis
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.ClientSize = new Size(1130, 606);
            this.ControlBox = false;
            this.Controls.Add(this.tlpAnaA);
            this.Controls.Add(this.panel_mobil);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(4);
            this.Name = "Analisis";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Proceso de Análisis";
            this.Load += new EventHandler(this.Analisis_Load);
            this.panel_mobil.ResumeLayout(false);
            this.panel_mobil.PerformLayout();
            this.tlpAnaA.ResumeLayout(false);
            this.tlpAna2.ResumeLayout(false);
            this.tlpAna2.PerformLayout();
            this.tlpAnaB.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }

}
