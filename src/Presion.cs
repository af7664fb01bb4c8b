/*
 * Plots the crucible pressure over time and runs a timed pressure check, using static arrays and
 * commands from classBRADERIA. tmrGraph ticks every 300 ms: it adds the current pressure to the
 * plotted point list, re-lays out the window, redraws the graph and rebuilds the temperature and
 * pressure grid. A check starts at btnCheck, which sends a pressure setpoint and starts tmrEstabA.
 * Five seconds later tmrEstabA records PA_max and starts tmrCheckA, which opens the waste valve
 * once the chosen minutes have passed. LenguajeSet must run before CreateGraph, because the axis
 * titles and curve name come from the strings it sets.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using ZedGraph;
using Label = System.Windows.Forms.Label;
using System.Drawing.Imaging;
using System.Drawing.Printing;

namespace BRADERIA
{
    /// <summary>
    /// Summary description for Presion.
    /// </summary>
    /// 

    public class Presion : System.Windows.Forms.Form
    {
        #region Variables Locales
        #region constantes
        private const int SEPARACION = 10;
        #endregion Constantes

        private ZedGraph.ZedGraphControl Graph;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer tmrGraph;

        /// <summary>
        /// Points of the plotted curve: X is the sample time as an OLE Automation date and Y is
        /// classBRADERIA.Presiones[0]; tmrGraph_Tick adds one point per tick.
        /// </summary>
        public ZedGraph.PointPairList valoresA;
        public ZedGraph.PointPairList valoresB;
        public double PA_actual;
        /// <summary>
        /// Pressure read when the stabilisation timer fires, which is 5 s after the setpoint is
        /// sent.
        /// </summary>
        public double PA_max;
        public double PB_actual;
        public double PB_max;
        /// <summary>
        /// Check time in whole minutes, parsed from txtTime.
        /// </summary>
        int chkTime;
        int Crisol;
        string dataPath;
        static ArrayList list;
        string _time, _title, _presion, _curva1, _curva2, msg1, msg2, msg3;
        /// <summary>
        /// Static, so it is shared by every instance: Fugas_Load sets it to false and Fugas_Closed
        /// sets it back to true.
        /// </summary>
        public static bool cerrada = true;
        /// <summary>
        /// data and list are static, and each constructor call replaces them with new, empty ones.
        /// </summary>
        static Tabla[] data;
        private Panel panel1;
        private DataGridView dGView;
        private Panel panel2;
        private Button btnCheck;
        private Timer tmrCheckA;
        private Timer tmrEstabA;
        private Button btnOpen;
        private TextBox txtTime;
        private Label label1;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column3;
        private System.Diagnostics.EventLog eventLog1;
        #endregion Variables Locales

        #region Codigo para la Forma
        public Presion()
        {

            InitializeComponent();
            valoresA = new ZedGraph.PointPairList();
            valoresB = new ZedGraph.PointPairList();
            data = new Tabla[3];
            list = new ArrayList();
        }

        #region struct Tabla

        /// <summary>
        /// One grid row: T1 holds the row label and T2 to T4 hold the crucible, second-crucible and
        /// oven values as text.
        /// </summary>
        private struct Tabla
        {
            public int n;
            public string T1;
            public string T2;
            public string T3;
            public string T4;

        }
        #endregion

        #region class BindingObject
        /// <summary>
        /// The grid generates one column per public property, so Grid_fill's column indexes 0 to 3
        /// map to Parametro, Crisol_A, Crisol_B and Oven.
        /// </summary>
        public class BindingObject
        {
            private string T1;
            private string T2;
            private string T3;
            private string T4;
            public BindingObject(string str1, string str2, string str3, string str4)
            {
                this.T1 = str1;
                this.T2 = str2;
                this.T3 = str3;
                this.T4 = str4;
            }

            public string Parametro
            {
                get
                {
                    return T1;
                }
            }
            public string Crisol_A
            {
                get
                {
                    return T2;
                }
            }
            public string Crisol_B
            {
                get
                {
                    return T3;
                }
            }

            public string Oven
            {
                get
                {
                    return T4;
                }
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Presion));
            this.Graph = new ZedGraph.ZedGraphControl();
            this.tmrGraph = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.dGView = new System.Windows.Forms.DataGridView();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txtTime = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnCheck = new System.Windows.Forms.Button();
            this.tmrCheckA = new System.Windows.Forms.Timer(this.components);
            this.tmrEstabA = new System.Windows.Forms.Timer(this.components);
            this.eventLog1 = new System.Diagnostics.EventLog();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dGView)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).BeginInit();
            this.SuspendLayout();
            // 
            // Graph
            // 
            this.Graph.Location = new System.Drawing.Point(5, 14);
            this.Graph.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Graph.Name = "Graph";
            this.Graph.ScrollGrace = 0;
            this.Graph.ScrollMaxX = 0;
            this.Graph.ScrollMaxY = 0;
            this.Graph.ScrollMaxY2 = 0;
            this.Graph.ScrollMinX = 0;
            this.Graph.ScrollMinY = 0;
            this.Graph.ScrollMinY2 = 0;
            this.Graph.Size = new System.Drawing.Size(877, 544);
            this.Graph.TabIndex = 0;
            this.Graph.Load += new System.EventHandler(this.Graph_Load);
            this.Graph.DoubleClick += new System.EventHandler(this.Graph_DoubleClick);
            // 
            // tmrGraph
            // 
            this.tmrGraph.Enabled = true;
            this.tmrGraph.Interval = 300;
            this.tmrGraph.Tick += new System.EventHandler(this.tmrGraph_Tick);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.CornflowerBlue;
            this.panel1.Controls.Add(this.dGView);
            this.panel1.Location = new System.Drawing.Point(5, 571);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(877, 143);
            this.panel1.TabIndex = 26;
            // 
            // dGView
            // 
            this.dGView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dGView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column5,
            this.Column1,
            this.Column3});
            this.dGView.Location = new System.Drawing.Point(10, 15);
            this.dGView.Name = "dGView";
            this.dGView.Size = new System.Drawing.Size(678, 99);
            this.dGView.TabIndex = 25;
            // 
            // Column5
            // 
            this.Column5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Column5.HeaderText = "Parámetro";
            this.Column5.MinimumWidth = 130;
            this.Column5.Name = "Column5";
            this.Column5.Width = 130;
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Column1.HeaderText = "Crisol ";
            this.Column1.MinimumWidth = 130;
            this.Column1.Name = "Column1";
            this.Column1.Width = 130;
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Column3.HeaderText = "Oven";
            this.Column3.MinimumWidth = 130;
            this.Column3.Name = "Column3";
            this.Column3.Width = 130;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.CornflowerBlue;
            this.panel2.Controls.Add(this.txtTime);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.btnOpen);
            this.panel2.Controls.Add(this.btnCheck);
            this.panel2.Location = new System.Drawing.Point(911, 14);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(219, 700);
            this.panel2.TabIndex = 27;
            // 
            // txtTime
            // 
            this.txtTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTime.Location = new System.Drawing.Point(136, 490);
            this.txtTime.Name = "txtTime";
            this.txtTime.Size = new System.Drawing.Size(46, 23);
            this.txtTime.TabIndex = 5;
            this.txtTime.Text = "5";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 472);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(186, 17);
            this.label1.TabIndex = 4;
            this.label1.Text = "Tiempo de chequeo, min";
            // 
            // btnOpen
            // 
            this.btnOpen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpen.Location = new System.Drawing.Point(38, 624);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(146, 48);
            this.btnOpen.TabIndex = 3;
            this.btnOpen.Text = "Liberar Presión";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnCheck
            // 
            this.btnCheck.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCheck.Location = new System.Drawing.Point(38, 540);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(146, 47);
            this.btnCheck.TabIndex = 2;
            this.btnCheck.Text = "Chequear";
            this.btnCheck.UseVisualStyleBackColor = true;
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // tmrCheckA
            // 
            this.tmrCheckA.Interval = 30000;
            this.tmrCheckA.Tick += new System.EventHandler(this.tmrCheck_Tick);
            // 
            // tmrEstabA
            // 
            this.tmrEstabA.Interval = 5000;
            this.tmrEstabA.Tick += new System.EventHandler(this.tmrEstabA_Tick);
            // 
            // eventLog1
            // 
            this.eventLog1.SynchronizingObject = this;
            this.eventLog1.EntryWritten += new System.Diagnostics.EntryWrittenEventHandler(this.eventLog1_EntryWritten);
            // 
            // Presion
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(1318, 741);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.Graph);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Presion";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Gráfico de evolución de la presión en el tiempo";
            this.Closed += new System.EventHandler(this.Fugas_Closed);
            this.Load += new System.EventHandler(this.Fugas_Load);
            this.Resize += new System.EventHandler(this.Fugas_Resize);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dGView)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion Codigo para la Forma

        #region Graficacion de las fugas
        private void Fugas_Load(object sender, System.EventArgs e)
        {
            LenguajeSet();
            CreateGraph(Graph);
            SetSize();
            cerrada = false;
            dataPath = Application.StartupPath + @"\Resultados";
            dGView.Font = new Font(dGView.Font, FontStyle.Bold);

            // Each load starts with empty point lists, so the curve begins at the moment the form
            // opens.
            valoresA.Clear();
            valoresB.Clear();
        }
        private void SetSize()
        {
            Graph.Location = new Point(5, 5);
            // The graph leaves 200 px on the right for panel2 and 180 px at the bottom for panel1,
            // and both panels are placed SEPARACION px away from it.
            Graph.Size = new System.Drawing.Size(this.ClientRectangle.Width - 200, this.ClientRectangle.Height - 180);

            panel1.Location = new Point(5, (Graph.Height + SEPARACION));
            panel1.Width = Graph.Width;

            panel2.Location = new Point(Graph.Width + SEPARACION, 5);
            panel2.Height = Graph.Height + 5 + panel1.Height;
        }

        private void Fugas_Resize(object sender, System.EventArgs e) { SetSize(); }

        private void CreateGraph(ZedGraph.ZedGraphControl zg1)
        {
            GraphPane myPane = zg1.GraphPane;
            myPane.CurveList.Clear();

            // Asignar atributos basicos ()
            myPane.Title.Text = System.DateTime.Now.ToShortDateString();
            myPane.XAxis.Title.Text = _time;
            myPane.YAxis.Title.Text = _presion;
            // A Date axis reads X values as OLE Automation dates, which matches the ToOADate
            // values added in tmrGraph_Tick.
            myPane.XAxis.Type = ZedGraph.AxisType.Date;

            //Crear las curvas 
            LineItem Curve1 = myPane.AddCurve(
                 _curva1, // Nombre
                 valoresA, // Lista de puntos xy
                 System.Drawing.Color.Red, // color de las lineas
                 ZedGraph.SymbolType.None // Tipo de simbolo de las marcas de Datos
                 );
            Curve1.Symbol.Size = 2.0F;
            Curve1.Symbol.Fill = new ZedGraph.Fill(System.Drawing.Color.Green);

            myPane.XAxis.MajorGrid.IsVisible = true;
            myPane.YAxis.MinorGrid.IsVisible = true;
            myPane.XAxis.MajorGrid.Color = Color.LightGray;
            myPane.YAxis.MinorGrid.Color = Color.LightGray;

            // Recomputes the axis ranges from the current points.
            zg1.AxisChange();
        }

        private void tmrGraph_Tick(object sender, System.EventArgs e)
        {
            // Readings within ±0.01 are set to 0 in the shared array itself, so other readers of
            // Presiones[0] also see 0; 0.004 becomes 0, while -0.02 is kept.
            if (Math.Abs(classBRADERIA.Presiones[0]) < .01) classBRADERIA.Presiones[0] = 0;
            valoresA.Add(System.DateTime.Now.ToOADate(), classBRADERIA.Presiones[0]);

            SetSize();

            Graph.ScrollMinX = 0;
            Graph.ScrollMinY = 0;
            // AxisChange rescales the axes to include the new point before Refresh repaints.
            Graph.AxisChange();
            Graph.Refresh();
            Graph.Update();

            Grid_fill();
        }
        #endregion

        #region Eventos

        /// <summary>
        /// The pane is also built on the control's Load event; CreateGraph clears the curve list
        /// first, so the curve is added once.
        /// </summary>
        private void Graph_Load(object sender, System.EventArgs e) { CreateGraph(Graph); }

        private void Fugas_Closed(object sender, System.EventArgs e)
        {
            cerrada = true;
        }

        private void btnOVO_Click(object sender, EventArgs e)
        {
            classBRADERIA.Send_Cmd(classBRADERIA.WASTE_OPEN);
        }

        private void btnOVC_Click(object sender, EventArgs e)
        {
            classBRADERIA.Send_Cmd(classBRADERIA.WASTE_CLOSE);
        }
        #endregion

        #region metodos
        /// <summary>
        /// Builds two rows: temperatures with one decimal, and pressure rounded to a whole number
        /// in the crucible column only. data[1].T3 and T4 are never assigned, so those cells show
        /// empty.
        /// </summary>
        private void Grid_fill()
        {
            list.Clear();

            data[0].T1 = "Temperature, ºC";
            // "{0:0.0}" rounds to one decimal, for example 23.456 gives "23.5".
            data[0].T2 = string.Format("{0:0.0}", classBRADERIA.Temperaturas[0]);
            data[0].T3 = string.Format("{0:0.0}", classBRADERIA.Temperaturas[1]);
            data[0].T4 = string.Format("{0:0.0}", classBRADERIA.Temperaturas[2]);

            data[1].T1 = _presion;
            // "{0:0}" rounds to a whole number, for example 1699.6 gives "1700".
            data[1].T2 = string.Format("{0:0}", classBRADERIA.Presiones[0]);

            for (int i = 0; i < 2; i++)
            {
                list.Add(new BindingObject(data[i].T1, data[i].T2, data[i].T3, data[i].T4));
            }

            // The same ArrayList instance is bound on every tick, so DataSource is cleared first
            // to force the columns to be regenerated from the new contents.
            dGView.DataSource = null;
            dGView.Rows.Clear();
            dGView.Columns.Clear();
            dGView.DataSource = list;

            // The columns are regenerated on each bind, so their widths, hidden column and headers
            // must be applied again every time.
            dGView.Columns[0].Width = 130;   // Parámetro
            dGView.Columns[1].Width = 130;   // Crisol A
            dGView.Columns[2].Visible = false; // Crisol B
            dGView.Columns[3].Width = 130;    // Oven

            // Only English and Español set headers; with any other language the headers keep the
            // generated property names.
            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.English)
            {
                dGView.Columns[0].HeaderText = "Parameter";
                dGView.Columns[1].HeaderText = "Crucible";
            }

            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.Español)
            {
                dGView.Columns[0].HeaderText = "Parámetro";
                dGView.Columns[1].HeaderText ="Crisol";
            }

            dGView.Refresh();
        }
        #endregion

        private void eventLog1_EntryWritten(object sender, System.Diagnostics.EntryWrittenEventArgs e)
        {
        }

        private void Graph_DoubleClick(object sender, System.EventArgs e)
        {
            TomarOffset();
        }
        private void TomarOffset()
        {
        }

        private void btnCheck_Click(object sender, EventArgs e)
        {
            // Whole minutes become the timer's interval in milliseconds, so "5" gives 5 * 60 *
            // 1000 = 300000 ms. Non-numeric text, 0 or a negative value is refused with msg2
            // before any command is sent.
            try
            {
                chkTime = Convert.ToInt16(txtTime.Text);
                tmrCheckA.Interval = chkTime * 60 * 1000;
            }
            catch
            {
                MessageBox.Show(msg2);
                return;
            }
            // 1700 is split into two bytes, low byte first: 1700 = 6 * 256 + 164, so Cmd_buffer[2]
            // = 164 and Cmd_buffer[3] = 6.
            Int16 P1 = 1700;
            classBRADERIA.Cmd_buffer[3] = (byte)(P1 >> 8);
            classBRADERIA.Cmd_buffer[2] = (byte)(P1 % 256);
            // The buffer must be filled before SET_PRESION is sent, because bytes 2 and 3 are what
            // this command carries.
            classBRADERIA.Send_Cmd(classBRADERIA.SET_PRESION);
            // tmrEstabA starts the 5 s stabilisation wait, whose tick records PA_max.
            tmrEstabA.Enabled = true;
        }

        private void tmrCheck_Tick(object sender, EventArgs e)
        {
            // Disabling the timer first makes it one-shot, so the valve opens once per check.
            tmrCheckA.Enabled = false;
            classBRADERIA.Send_Cmd(classBRADERIA.WASTE_OPEN);
        }

        private void tmrEstabA_Tick(object sender, EventArgs e)
        {
            // This timer is also one-shot; tmrCheckA starts counting only from here, so the valve
            // opens 5 s plus chkTime minutes after btnCheck.
            tmrEstabA.Enabled = false;
            PA_max = classBRADERIA.Presiones[0];
            tmrCheckA.Enabled = true;
        }

        


        /// <summary>
        /// Sets the window, button, axis and message strings for English or Español; for any other
        /// language these strings stay unset.
        /// </summary>
        private void LenguajeSet()
        {
            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.Español)
            {
                this.Text = "Evolución de la presión en el tiempo";
                btnCheck.Text = "Chequear";
                _time = "Tiempo"; _presion = "Presión, mBares";
                _curva1 = "Presión en Crisol"; msg1 = "No se ha detectado el Crisol";
                msg2 = "Tiempo en minutos no válido";
            }
            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.English)
            {
                this.Text = "Pressure Evolution";
                btnCheck.Text = "Check";
                _time = "Time"; _presion = "Pressure, mBars";
                _curva1 = "Pressure in Crucible"; msg1 = "Crucible  not detected";
                msg2 = "Invalid time in minutes";
            }
        }

        /// <summary>
        /// Opens the waste valve at once without stopping tmrEstabA or tmrCheckA, so a check
        /// already running still sends WASTE_OPEN when its timer fires.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            classBRADERIA.Send_Cmd(classBRADERIA.WASTE_OPEN);
        }
    }
}
#endregion
