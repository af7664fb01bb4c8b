/*
 * Side menu form whose buttons each open one tool form. Each button keeps the instance in a field
 * and creates a new one only when that form's static cerrada flag is true, then shows it. The
 * standby button sends a mode command to the device through classBRADERIA. A 500 ms timer keeps
 * the button's colour and text in step with classBRADERIA.Stby. Double-clicking asks the
 * MainContainer to save the window layout to disk.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRADERIA
{
    public partial class childMenu : Form
    {
        /// <summary>
        /// Receives the layout-save requests sent on double-click.
        /// </summary>
        MainContainer mc;
        /// <summary>
        /// Each form field stays null until its button is first pressed, and it is replaced after
        /// that form reports itself closed.
        /// </summary>
        parametrosFrm parametros;
        manualFrm manual;
        Ajustes ajustes;
        linFrm calibra;
        childDatos data;
        PadreFrm temperature;
        Presion presion;
        dPfrm cal;
        public childMenu(MainContainer m)
        {
            InitializeComponent();
            mc = m;
        }

        /// <summary>
        /// tlpMenu fills the whole form, so tlpMenu_DoubleClick does the same save when the click
        /// lands on the panel.
        /// </summary>
        private void childMenu_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            mc.Save_Ventanas_to_disk();
        }
        private void lblMb_Click(object sender, EventArgs e)
        {
            if (manualFrm.cerrada)
                manual = new manualFrm();
            manual.Show();
            manual.BringToFront();
        }

        private void Resise()
        {
            int w = Screen.GetBounds(new Point(0, 0)).Width;
            int h = Screen.GetBounds(new Point(0, 0)).Height;
        }

        /// <summary>
        /// Uses the same Stby-to-colour and text mapping as tmr_Tick, so the button is correct
        /// before the first tick.
        /// </summary>
        private void childMenu_Load(object sender, EventArgs e)
        {
            if (classBRADERIA.Stby==false)
            {
                btnStby.BackColor = Color.DarkGreen;
                btnStby.Text = "Modo Normal";
            }
            else
            {
                btnStby.BackColor = Color.DarkOrange;
                btnStby.Text = "Standby";
            }
            LenguajeSet();
            // The colour from classBRADERIA replaces the colours set in the designer.
            this.BackColor = classBRADERIA.color;
            tlpMenu.BackColor = classBRADERIA.color;
        }

        /// <summary>
        /// childDatos.cerrada is false from that form's Load until its FormClosed. While it is
        /// false, the open instance is shown again instead of a new one being created.
        /// </summary>
        private void btnDatos_Click(object sender, EventArgs e)
        {
            if (childDatos.cerrada)
                data = new childDatos();
            data.Show();
            data.BringToFront();
        }

        private void btnConfig_Click(object sender, EventArgs e)
        {
            if (parametrosFrm.cerrada)
                parametros = new parametrosFrm();
            parametros.Show();
            parametros.BringToFront();
        }

        private void btnFugas_Click(object sender, EventArgs e)
        {
            // This button also creates a new form when no instance exists yet or the old one has
            // been disposed. It does not bring the form to the front.
            if (Presion.cerrada || presion == null || presion.IsDisposed)
                presion = new Presion();
            presion.Show();
        }

        private void btnCal_Click(object sender, EventArgs e)
        {
            if (dPfrm.cerrada)
                cal = new dPfrm();
            cal.Show();
        }

        private void btnManuales_Click(object sender, EventArgs e)
        {
            if (manualFrm.cerrada)
                manual = new manualFrm();
            manual.Show();
            manual.BringToFront();
        }

        private void btnLin_Click(object sender, EventArgs e)
        {
            if (linFrm.cerrada)
                calibra = new linFrm();
            calibra.Show();
            calibra.BringToFront();
        }

        private void btnAjustes_Click(object sender, EventArgs e)
        {
            if (Ajustes.cerrada)
                ajustes = new Ajustes();
            ajustes.Show();
            ajustes.BringToFront();
        }

        private void btnTemp_Click(object sender, EventArgs e)
        {
            if (PadreFrm.cerrada)
                temperature = new PadreFrm();
            temperature.Show();
            temperature.BringToFront();
        }
        /// <summary>
        /// btnStby is not translated. In Spanish, btnManuales gets a carriage return between its
        /// two words.
        /// </summary>
        private void LenguajeSet()
        {
            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.Español)
            {
                btnAjustes.Text = "Ajustes Iniciales";
                btnCal.Text = "Calibración";
                btnConfig.Text = "Parámetros";
                btnDatos.Text = "Base de datos";
                btnLin.Text = "Linealización";
                btnManuales.Text = "Funciones \r Manuales";
                btnFugas.Text = "Chequeo de Fugas";
                btnTemp.Text = "Temperaturas";
            }
            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.English)
            {
                btnAjustes.Text = "Initial Settings";
                btnCal.Text = "Calibration";
                btnConfig.Text = "Parameters";
                btnDatos.Text = "Database";
                btnLin.Text = "Linearization";
                btnManuales.Text = "Manual Functions";
                btnFugas.Text = "Leak Test";
                btnTemp.Text = "Temperatures";
            }
        }

        private void tlpMenu_DoubleClick(object sender, EventArgs e)
        {
            mc.Save_Ventanas_to_disk();
        }

        /// <summary>
        /// Ignored while classBRADERIA.Analizando is true. The button shows the requested mode at
        /// once, but tmr_Tick overwrites it from classBRADERIA.Stby within 500 ms. So the shown
        /// mode reverts if Stby does not change.
        /// </summary>
        private void btnStby_Click(object sender, EventArgs e)
        {
            if (classBRADERIA.Analizando) return;
            if (classBRADERIA.Stby)
            {
                // Leaving standby sends the Temperatura_crisol setpoint with SET_NORMAL_MODE. The low
                // byte goes in Cmd_buffer[2] and the high byte in [3]. For example, 1000 (0x03E8)
                // gives [2] = 0xE8 and [3] = 0x03.
                ushort temp = (ushort)classBRADERIA.Setpoint(classBRADERIA.parametros.Temperatura_crisol, 0);
                classBRADERIA.Cmd_buffer[3] = (byte)(temp >> 8);
                classBRADERIA.Cmd_buffer[2] = (byte)(temp % 256);
                classBRADERIA.Send_Cmd(classBRADERIA.SET_NORMAL_MODE);
                btnStby.BackColor = Color.DarkGreen;
                btnStby.Text = "Modo Normal";

            }
            else
            {
                // SET_STANDBY_MODE requests standby and sends no setpoint.
                classBRADERIA.Send_Cmd(classBRADERIA.SET_STANDBY_MODE);
                btnStby.BackColor = Color.DarkOrange;
                btnStby.Text = "Standby";
            }
        }

        /// <summary>
        /// Runs every 500 ms and is the only place that keeps btnStby in step with
        /// classBRADERIA.Stby after Load.
        /// </summary>
        private void tmr_Tick(object sender, EventArgs e)
        {
            if (classBRADERIA.Stby == false)
            {
                btnStby.BackColor = Color.DarkGreen;
                btnStby.Text = "Modo Normal";
            }
            else
            {
                btnStby.BackColor = Color.DarkOrange;
                btnStby.Text = "Standby";
            }
        }

    }
}
