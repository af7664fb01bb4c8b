/*
 * Runs a staged temperature and pressure test on one crucible through the static classBRADERIA
 * helpers and charts it live. On load the form sends a start setpoint, and a 300 ms sampling timer
 * plots temperature, setpoint and pressure against time. When the crucible comes within dT of the
 * current target, the sampler starts a one-shot 15-minute stabilization timer. Each stabilization
 * tick records one (temperature, pressure) point on the curve for the active pressure level and
 * sends the next setpoint: 55, 65, 75, 85, then back to 55. The four dT flags and three dP flags
 * are the shared state that sequences the ramp over pressure levels I, II and III in turn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ZedGraph;

namespace BRADERIA
{
    public partial class dPfrm : Form
    {

        /// <summary>
        /// Kernel32 Beep takes a frequency in hertz and a duration in milliseconds; MakeSound is
        /// its only caller here.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = false)]
        static extern void Beep(uint f, uint tiempo);
        const uint SOUND_BEEP = 4294967295;

        /// <summary>
        /// Time-series data for the upper-right and lower-right charts; x values are OLE automation
        /// dates so they fit the Date-type X axes.
        /// </summary>
        PointPairList Temperatura;
        PointPairList SetPoint;
        PointPairList Presion;

        /// <summary>
        /// One temperature-versus-pressure curve per pressure level, each point taken at the end of
        /// a stabilization period.
        /// </summary>
        PointPairList dP_low;
        PointPairList dP_media;
        PointPairList dP_alta;

        /// <summary>
        /// Targets are reached in this order: START, 2, 3, 4, then START again before the next
        /// pressure level.
        /// </summary>
        const double T_OVEN = 40.00;
        const double T_CRISOL_START = 55.00;
        const double T_CRISOL_2 = 65.00;
        const double T_CRISOL_3 = 75.00;
        const double T_CRISOL_4 = 85.00; 
        const double T_CRISOL_5 = 95.00 ;
        /// <summary>
        /// Tolerance for counting a target as reached, with a strict less-than: at 54.0 °C, |54.0 -
        /// 55| = 1.0 passes; at 53.5 °C, 1.5 does not.
        /// </summary>
        const double dT = 1.5;

        const int T_ESTABILIZACION = 15; // DURACION DE ESTABILIZACIÓN DE TEMPERATURAS EN MINUTOS.
        /// <summary>
        /// Each flag means the crucible is heading to that target and the sampler should watch for
        /// arrival; it is cleared on arrival so its timer is started only once.
        /// </summary>
        bool dT_start;
        bool dT2;
        bool dT3;
        bool dT4;

        /// <summary>
        /// Active pressure level. Exactly one is true during a run, since Load sets dP_1 and
        /// tmrT4_Tick hands the flag on; after level III all are false.
        /// </summary>
        bool dP_1;
        bool dP_2;
        bool dP_3;

        /// <summary>
        /// Pressure commands, sent as a low byte in Cmd_buffer[2] and a high byte in Cmd_buffer[3]:
        /// 1300 gives 1300 &gt;&gt; 8 = 5 and 1300 % 256 = 20.
        /// </summary>
        const short P_1 = 400;
        const short P_2 = 800;
        const short P_3 = 1300;
        bool subir;
        /// <summary>
        /// Crucible index written to Cmd_buffer[1] and used to read Temperaturas and Presiones;
        /// Load sets it to 0 and nothing here changes it.
        /// </summary>
        byte Crisol;
        /// <summary>
        /// Static, so it can be read without a form instance: false while the form is open, true
        /// after it closes.
        /// </summary>
        public static bool cerrada = true;

        public dPfrm()
        {
            InitializeComponent();

            // The lists must exist before Load, because the CreateGraph methods bind the curves to
            // them and later points are drawn from these same lists.
            Temperatura = new PointPairList();
            SetPoint = new PointPairList();
            Presion = new PointPairList();

            dP_low = new PointPairList();
            dP_media = new PointPairList();
            dP_alta = new PointPairList();

            
        }

        /// <summary>
        /// Fills the buffer, then sends the start setpoint and starts sampling, so the sampler's
        /// first arrival check has a target to compare against.
        /// </summary>
        private void dPfrm_Load(object sender, EventArgs e)
        {
            cerrada = false;

            // 15 * 60 * 1000 = 900000 ms, overriding the designer's 100000 so each stabilization
            // lasts 15 minutes.
            tmrStart.Interval = (T_ESTABILIZACION * 60 * 1000);
            tmrT2.Interval = (T_ESTABILIZACION * 60 * 1000);
            tmrT3.Interval = (T_ESTABILIZACION * 60 * 1000);
            tmrT4.Interval = (T_ESTABILIZACION * 60 * 1000);
            tmrT5.Interval = (T_ESTABILIZACION * 60 * 1000);

            CreateGraph1(zedGraphControl1);
            CreateGraph2(zedGraphControl2);
            CreateGraph3(zedGraphControl3);

            dP_1 = true ;
            short sp = classBRADERIA.Setpoint(T_CRISOL_START, 0);
            // Bytes 2 and 3 must be filled before Send_Cmd, which gets only a command code; a
            // 16-bit value is split low byte first, as with the pressures.
            classBRADERIA.Cmd_buffer[3] = (byte)(sp >> 8);
            classBRADERIA.Cmd_buffer[2] = (byte)(sp % 256);
            Crisol = 0;
            classBRADERIA.Cmd_buffer[1] = Crisol;
            classBRADERIA.Send_Cmd(classBRADERIA.TEMP_SETUP_A);

            // Starts the sampler's watch for arrival at T_CRISOL_START.
            dT_start = true;

            txtStatus.Text = "Estableciendo la temperatura de Inicio T = " + Convert.ToString(T_CRISOL_START) + " ºC";
            tmrMuestreo.Enabled = true;
            subir = false;
            // The buzzer timer then fires once after 3000 ms to move the piston.
            MakeSound();
            tmrBuzzer.Enabled = true;
            
        }

		/// <summary>
		/// Sets up the temperature chart with a measured curve and a dotted setpoint curve over a
		/// date axis.
		/// </summary>
		private void CreateGraph1(ZedGraphControl zg1)
		{

			GraphPane myPane = zg1.GraphPane;

            myPane.Title.Text = DateTime.Now.ToShortDateString() ;

			// *** Establecemos las escalas ***
			myPane.XAxis.Title.Text = "tiempo";
			myPane.YAxis.Title.Text = "Temperatura, oC";
			// Date axis to match the ToOADate x values added in GraficarTemperaturas.
			myPane.XAxis.Type = AxisType.Date;


			LineItem myCurve = myPane.AddCurve("Temperatura del Crisol ",
			Temperatura, Color.Red, SymbolType.Star);
			myCurve.Symbol.Size = 2;
			myCurve.Symbol.Fill = new Fill(Color.Green);

            LineItem myCurve2 = myPane.AddCurve("Consigna de temperatura",
                SetPoint, Color.Blue, SymbolType.Star);
            myCurve2.Line.Width = 2;
            myCurve2.Line.Style = System.Drawing.Drawing2D.DashStyle.Dot;
           
           
			myPane.YAxis.MinorGrid.IsVisible = true;
			myPane.YAxis.MajorGrid.IsVisible = true;

			myPane.XAxis.MinorGrid.IsVisible = true;
			myPane.XAxis.MajorGrid.IsVisible = true;
			myPane.XAxis.MinorGrid.Color = System.Drawing.Color.LightGray;
			myPane.YAxis.MinorGrid.Color = System.Drawing.Color.LightGray;

			zg1.AxisChange();
		}

        /// <summary>
        /// Sets up the pressure-versus-time chart with a single curve.
        /// </summary>
        private void CreateGraph2(ZedGraphControl zg1)
        {

            GraphPane myPane = zg1.GraphPane;

            myPane.Title.Text = DateTime.Now.ToShortDateString();

            // *** Establecemos las escalas ***
            myPane.XAxis.Title.Text = "tiempo";
            myPane.YAxis.Title.Text = "Presión, mBares";
            myPane.XAxis.Type = AxisType.Date;

            LineItem myCurve = myPane.AddCurve("Presión  ",
                                                          Presion, Color.Blue, SymbolType.Star);
            myCurve.Symbol.Size = 2;
            myCurve.Symbol.Fill = new Fill(Color.Green);

            myPane.YAxis.MinorGrid.IsVisible = true;
            myPane.YAxis.MajorGrid.IsVisible = true;

            myPane.XAxis.MinorGrid.IsVisible = true;
            myPane.XAxis.MajorGrid.IsVisible = true;
            myPane.XAxis.MinorGrid.Color = System.Drawing.Color.LightGray;
            myPane.YAxis.MinorGrid.Color = System.Drawing.Color.LightGray;

            zg1.AxisChange();
        }

        /// <summary>
        /// Sets up the temperature-versus-pressure chart with one curve per pressure level.
        /// </summary>
        private void CreateGraph3(ZedGraphControl zg1)
        {

            GraphPane myPane = zg1.GraphPane;

            myPane.Title.Text = DateTime.Now.ToShortDateString();

            // *** Establecemos las escalas ***
            myPane.XAxis.Title.Text = "Temperatura";
            myPane.YAxis.Title.Text = "Presión, mBares";
            // Linear axis, since x values here are temperatures, not dates.
            myPane.XAxis.Type = AxisType.Linear;

            LineItem myCurve = myPane.AddCurve("Presión_Low  ",
                                                          dP_low, Color.Red, SymbolType.Star);
            myCurve.Symbol.Size = 2;
            myCurve.Symbol.Fill = new Fill(Color.Green);

            LineItem myCurve2 = myPane.AddCurve("Presión_Media  ",
                                                          dP_media, Color.Black, SymbolType.Star);
            myCurve2.Symbol.Size = 2;
            myCurve2.Symbol.Fill = new Fill(Color.Green);

            LineItem myCurve3 = myPane.AddCurve("Presión_Alta  ",
                                                          dP_alta, Color.Blue, SymbolType.Star);
            myCurve3.Symbol.Size = 2;
            myCurve3.Symbol.Fill = new Fill(Color.Green);

            myPane.YAxis.MinorGrid.IsVisible = true;
            myPane.YAxis.MajorGrid.IsVisible = true;

            myPane.XAxis.MinorGrid.IsVisible = true;
            myPane.XAxis.MajorGrid.IsVisible = true;
            myPane.XAxis.MinorGrid.Color = System.Drawing.Color.LightGray;
            myPane.YAxis.MinorGrid.Color = System.Drawing.Color.LightGray;

            zg1.AxisChange();
        }

        /// <summary>
        /// Every 300 ms, plots new samples and checks each armed target flag. An arrival clears its
        /// flag and enables the matching one-shot stabilization timer.
        /// </summary>
        private void tmrMuestreo_Tick(object sender, EventArgs e)
        {

            GraficarTemperaturas();
            GraficarPresion();

            if (dT_start)
            {
                // Arrival test; see dT for the tolerance.
                if (Math.Abs(classBRADERIA.Temperaturas[Crisol] - T_CRISOL_START) < dT)
                {
                    dT_start = false; // paramos la rampa.
                    // Only one dP flag is true, so exactly one pressure command goes out, using
                    // the same byte layout as the setpoints.
                    if ((dP_1))
                    {
                        txtStatus.Text = "Presión I y Esperando por estabilización T = " + Convert.ToString(T_CRISOL_START) + " ºC";
                
                        classBRADERIA.Cmd_buffer[1] = Crisol;
                        classBRADERIA.Cmd_buffer[3] = (byte)(P_1 >> 8);
                        classBRADERIA.Cmd_buffer[2] = (byte)(P_1 % 256);

                        classBRADERIA.Send_Cmd(classBRADERIA.SET_PRESION);

                    }
                    if ((dP_2))
                    {
                        txtStatus.Text = "Presión II y Esperando por estabilización T = " + Convert.ToString(T_CRISOL_START) + " ºC";                        

                        classBRADERIA.Cmd_buffer[1] = Crisol;
                        classBRADERIA.Cmd_buffer[3] = (byte)(P_2 >> 8);
                        classBRADERIA.Cmd_buffer[2] = (byte)(P_2 % 256);

                        classBRADERIA.Send_Cmd(classBRADERIA.SET_PRESION);

                    }
                    if ((dP_3))
                    {
                        txtStatus.Text = "Presión III y Esperando por estabilización T = " + Convert.ToString(T_CRISOL_START) + " ºC";                        

                        classBRADERIA.Cmd_buffer[1] = Crisol;
                        classBRADERIA.Cmd_buffer[3] = (byte)(P_3 >> 8);
                        classBRADERIA.Cmd_buffer[2] = (byte)(P_3 % 256);

                        classBRADERIA.Send_Cmd(classBRADERIA.SET_PRESION);

                    }
                    // The first stabilization begins only after the pressure for this level has
                    // been sent.
                    tmrStart.Enabled = true;
                }
            }


            // Same arrival pattern for targets 2 to 4, but no pressure command, since the pressure
            // stays at this level's value.
            if (dT2)
            {
                if (Math.Abs(classBRADERIA.Temperaturas[Crisol] - T_CRISOL_2) < dT)
                {

                    dT2 = false;
                    txtStatus.Text = "Estabilizando temperatura a  T = " + Convert.ToString(T_CRISOL_2) + " ºC";
                    tmrT2.Enabled = true;
                }
            }

            if (dT3)
            {
                if (Math.Abs(classBRADERIA.Temperaturas[Crisol] - T_CRISOL_3) < dT)
                {

                    dT3 = false;
                    txtStatus.Text = "Estabilizando temperatura a T = " + Convert.ToString(T_CRISOL_3) + " ºC";
                    tmrT3.Enabled = true;
                }
            }

            if (dT4)
            {
                if (Math.Abs(classBRADERIA.Temperaturas[Crisol] - T_CRISOL_4) < dT)
                {

                    dT4 = false;
                    txtStatus.Text = "Estabilizando temperatura a T = " + Convert.ToString(T_CRISOL_4) + " ºC";
                    tmrT4.Enabled = true ;
                } 
            }
        }

        /// <summary>
        /// Ends the stabilization at T_CRISOL_START: records a point, then sends T_CRISOL_2 and
        /// arms dT2.
        /// </summary>
        private void tmrStart_Tick(object sender, EventArgs e)
        {
            // Disabled first so the timer acts as a one-shot instead of firing again every 15
            // minutes.
            tmrStart.Enabled = false;

            // The point is taken before the new setpoint is sent, so it reflects the stabilized
            // temperature.
            if (dP_1) dP_low.Add(classBRADERIA.Temperaturas[Crisol], classBRADERIA.Presiones[Crisol]);
            if (dP_2) dP_media.Add(classBRADERIA.Temperaturas[Crisol], classBRADERIA.Presiones[Crisol]);
            if (dP_3) dP_alta.Add(classBRADERIA.Temperaturas[Crisol], classBRADERIA.Presiones[Crisol]);
            zedGraphControl3.AxisChange();
            zedGraphControl3.Refresh();

            short sp = classBRADERIA.Setpoint(T_CRISOL_2, 0);
            classBRADERIA.Cmd_buffer[3] = (byte)(sp >> 8);
            classBRADERIA.Cmd_buffer[2] = (byte)(sp % 256);
            classBRADERIA.Cmd_buffer[1] = Crisol;
            classBRADERIA.Send_Cmd(classBRADERIA.TEMP_SETUP_A);

            txtStatus.Text = "Subiendo la temperatura del Crisol T = " + Convert.ToString(T_CRISOL_2) + " ºC";

            // Arming dT2 after the setpoint is sent makes the sampler wait for the crucible to
            // reach 65 °C.
            dT2 = true;
        }

        /// <summary>
        /// Same step as tmrStart_Tick for the next target: records at T_CRISOL_2, then sends
        /// T_CRISOL_3 and arms dT3.
        /// </summary>
        private void tmrT2_Tick(object sender, EventArgs e)
        {
            tmrT2.Enabled = false;

            if (dP_1) dP_low.Add(classBRADERIA.Temperaturas[Crisol], classBRADERIA.Presiones[Crisol]);
            if (dP_2) dP_media.Add(classBRADERIA.Temperaturas[Crisol], classBRADERIA.Presiones[Crisol]);
            if (dP_3) dP_alta.Add(classBRADERIA.Temperaturas[Crisol], classBRADERIA.Presiones[Crisol]);
            zedGraphControl3.AxisChange();
            zedGraphControl3.Refresh();

            short sp = classBRADERIA.Setpoint(T_CRISOL_3, 0);
            classBRADERIA.Cmd_buffer[3] = (byte)(sp >> 8);
            classBRADERIA.Cmd_buffer[2] = (byte)(sp % 256);
            classBRADERIA.Cmd_buffer[1] = Crisol;
            classBRADERIA.Send_Cmd(classBRADERIA.TEMP_SETUP_A);

            txtStatus.Text = "Subiendo la temperatura del Crisol T = " + Convert.ToString(T_CRISOL_3) + " ºC";

            dT3 = true;

        }

        /// <summary>
        /// Records at T_CRISOL_3, then sends T_CRISOL_4 and arms dT4.
        /// </summary>
        private void tmrT3_Tick(object sender, EventArgs e)
        {
            tmrT3.Enabled = false;

            if (dP_1) dP_low.Add(classBRADERIA.Temperaturas[Crisol], classBRADERIA.Presiones[Crisol]);
            if (dP_2) dP_media.Add(classBRADERIA.Temperaturas[Crisol], classBRADERIA.Presiones[Crisol]);
            if (dP_3) dP_alta.Add(classBRADERIA.Temperaturas[Crisol], classBRADERIA.Presiones[Crisol]);
            zedGraphControl3.AxisChange();
            zedGraphControl3.Refresh();


            short sp = classBRADERIA.Setpoint(T_CRISOL_4, 0);
            classBRADERIA.Cmd_buffer[3] = (byte)(sp >> 8);
            classBRADERIA.Cmd_buffer[2] = (byte)(sp % 256);
            classBRADERIA.Cmd_buffer[1] = Crisol;
            classBRADERIA.Send_Cmd(classBRADERIA.TEMP_SETUP_A);

            txtStatus.Text = "Subiendo la temperatura del Crisol T = " + Convert.ToString(T_CRISOL_4) + " ºC";

            dT4 = true;

        }

        /// <summary>
        /// Ends a pressure level: records the 85 °C point, sends the start setpoint again, and
        /// either finishes or moves to the next level.
        /// </summary>
        private void tmrT4_Tick(object sender, EventArgs e)
        {
            tmrT4.Enabled = false;

            if (dP_1) dP_low.Add(classBRADERIA.Temperaturas[Crisol], classBRADERIA.Presiones[Crisol]);
            if (dP_2) dP_media.Add(classBRADERIA.Temperaturas[Crisol], classBRADERIA.Presiones[Crisol]);
            if (dP_3) dP_alta.Add(classBRADERIA.Temperaturas[Crisol], classBRADERIA.Presiones[Crisol]);
            zedGraphControl3.AxisChange();
            zedGraphControl3.Refresh();

            short sp = classBRADERIA.Setpoint(T_CRISOL_START, 0);
            classBRADERIA.Cmd_buffer[3] = (byte)(sp >> 8);
            classBRADERIA.Cmd_buffer[2] = (byte)(sp % 256);
            classBRADERIA.Cmd_buffer[1] = Crisol;
            classBRADERIA.Send_Cmd(classBRADERIA.TEMP_SETUP_A);

            String temp = Convert.ToString(T_CRISOL_START);
            txtStatus.Text = "Bajando la temperatura del Crisol T = " + temp + " ºC";

            zedGraphControl3.AxisChange();
            zedGraphControl3.Refresh();

            // Crisol is 0 as Load sets it, so WASTE_OPEN is sent at the end of each level.
            if (Crisol == 0) classBRADERIA.Send_Cmd(classBRADERIA.WASTE_OPEN);

            // After level III, all dP flags are false and dT_start stays false, so the sampler
            // keeps plotting but starts no further timers.
            if (dP_3)
            {
                dP_3 = false;
                // YA ACABAMOS
            }
            else
            {
                // dP_2 is checked before dP_1 on purpose. In the other order, setting dP_2 true
                // would make this same pass move on to level III at once.
                if (dP_2)
                {
                    dP_2 = false;
                    dP_3 = true;
                    dT_start = true;
                }
                if (dP_1)
                {
                    dP_1 = false;
                    dP_2 = true;
                    dT_start = true;
                }

                txtStatus.Text = "Estableciendo la temperatura de Inicio T = " + temp + " ºC";
                MessageBox.Show("Termical Parameters: K_P1 = 1.0164  ;  K_P2 = 1.0368 ;  KT = 0.0002476 ");


                String strAppPath = Application.StartupPath + @"\Config";
                // Column 33 is the application's name. Requires XML_params to have a first table
                // with a first row of at least 34 columns; otherwise the indexer throws.
                String strXmlFileName = classBRADERIA.XML_params.Tables[0].Rows[0][33].ToString();
                // Saves under the Config\Aplicaciones folder beside the executable, using the name
                // from the existing comment plus ".xml".
                classBRADERIA.Save_Applications_to_disk(strAppPath + @"\Aplicaciones\" + strXmlFileName + ".xml");
            }
            

        }

        

        /// <summary>
        /// Plots index 0 of Temperaturas and Setpoints against the current time; AxisChange
        /// rescales before Refresh redraws.
        /// </summary>
        private void GraficarTemperaturas()
        {

            Temperatura.Add(System.DateTime.Now.ToOADate(),classBRADERIA.Temperaturas[0]);
            SetPoint.Add(System.DateTime.Now.ToOADate(),classBRADERIA.Setpoints[0]);
            zedGraphControl1.AxisChange();
            zedGraphControl1.Refresh();
        }

        /// <summary>
        /// Plots index 0 of Presiones against the current time on the pressure chart.
        /// </summary>
        private void GraficarPresion()
        {

            Presion.Add(System.DateTime.Now.ToOADate(), classBRADERIA.Presiones[0]);
            zedGraphControl2.AxisChange();
            zedGraphControl2.Refresh();
        }

        /// <summary>
        /// One-shot, 3000 ms after Load.
        /// </summary>
        private void tmrBuzzer_Tick(object sender, EventArgs e)
        {
            tmrBuzzer.Enabled = false;
            // Load sets subir to false, so this branch sends BAJAR_PISTON.
            if (subir) classBRADERIA.Send_Cmd(classBRADERIA.SUBIR_PISTON);
            else classBRADERIA.Send_Cmd(classBRADERIA.BAJAR_PISTON);
        }

        private void MakeSound()
        {
            // 0x320 is 800 Hz, played for 700 ms.
            Beep(0x320, 700);
            
        }

        /// <summary>
        /// Manual piston commands, sent at once and separate from the timed sequence.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            classBRADERIA.Send_Cmd(classBRADERIA.SUBIR_PISTON);
        }

        private void btnDwn_Click(object sender, EventArgs e)
        {
            classBRADERIA.Send_Cmd(classBRADERIA.BAJAR_PISTON);
        }

        /// <summary>
        /// Marks the form as closed for code that reads the static flag.
        /// </summary>
        private void dPfrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            cerrada = true;
        }

        private void tmrT5_Tick(object sender, EventArgs e)
        {
            
        }
    }
}
