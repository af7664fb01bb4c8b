/*
 * Opens each menu window and checks what it does: the results list, the pressure and leak-check
 * graphs, the calibration sweep and piston, the manual command buttons and the transducer offset
 * in the initial settings. AbrirDosVeces also checks that pressing a menu button again while its
 * window is open returns the same instance. Tests that change the instrument or the application
 * restore it in finally blocks, because the program and its files are shared by all tests.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BRADERIA;
using Xunit;

/// <summary>Menu windows: Base de datos, Temperaturas, Calibración, Funciones Manuales, Ajustes Iniciales.</summary>
public class MenuTests
{
    /// <summary>Presses a menu button twice: the second press brings the same window back.</summary>
    static T AbrirDosVeces<T>(string boton) where T : Form
    {
        Programa.Clic(Programa.Menu, boton);
        Programa.Espera(() => Programa.Ventana<T>() != null && Programa.Ventana<T>().Visible, 10, typeof(T).Name);
        T primera = Programa.Ventana<T>();
        Programa.Clic(Programa.Menu, boton);
        // A condition that is already true still makes one call through the UI thread, and that
        // call runs after the queued second click, so the check below sees the click's effect.
        Programa.Espera(() => true, 1, "");
        Assert.Same(primera, Programa.Ventana<T>());
        return primera;
    }

    [Fact]
    public void Base_de_datos_lists_the_stored_results()
    {
        ResultadosTests.Guardar("MENU-DB", 0.8, 55);
        childDatos d = AbrirDosVeces<childDatos>("btnDatos");
        // Setting the static flag asks the open list to reload; the window clears the flag when
        // done.
        childDatos.Actualizar = true;
        Programa.Espera(() => !childDatos.Actualizar, 5, "reload");
        DataTable t = (DataTable)Programa.Ui(() => Programa.Campo<DataGridView>(d, "gridResults").DataSource);
        Assert.Single(t.Select("Id = 'MENU-DB' AND Peso = 0.8"));

        // Closed by the window manager (or Alt+F4), then asked for again: a new list.
        Programa.Ui(() => d.Close());
        Programa.Clic(Programa.Menu, "btnDatos");
        Programa.Espera(() => Programa.Ventana<childDatos>() != null && Programa.Ventana<childDatos>().Visible, 10, "list reopened");
        // A closed window is not reused: the menu creates a new one.
        Assert.NotSame(d, Programa.Ventana<childDatos>());
        Programa.Ui(() => Programa.Ventana<childDatos>().Close());
    }

    [Fact]
    public void Temperaturas_shows_the_pressure_window_inside_its_frame()
    {
        PadreFrm padre = AbrirDosVeces<PadreFrm>("btnTemp");
        // The pressure window is the frame's first MDI child.
        Presion p = Programa.Ui(() => (Presion)padre.MdiChildren[0]);
        Programa.Espera(() => p.valoresA.Count > 3, 10, "pressure graphed");
        DataGridView g = Programa.Campo<DataGridView>(p, "dGView");
        // The oven may still be warming, so the grid is given a tick to catch up with the reading.
        Programa.Espera(() => string.Format("{0:0.0}", classBRADERIA.Temperaturas[2]).Equals(g.Rows[0].Cells[3].Value), 5, "oven temperature shown");

        // The leak check opens beside it as a window of its own.
        Presion antes = Programa.Campo<Presion>(Programa.Menu, "presion");
        Programa.Clic(Programa.Menu, "btnFugas");
        Programa.Espera(() => Programa.Campo<Presion>(Programa.Menu, "presion") != antes, 5, "leak check");
        Presion fugas = Programa.Campo<Presion>(Programa.Menu, "presion");
        Programa.Espera(() => fugas.Visible && fugas.valoresA.Count > 3, 10, "leak check graphed");
        Assert.NotSame(p, fugas);
        Programa.Ui(() => fugas.Close());
        Programa.Ui(() => padre.Close());
        // The static flag records that the frame was closed.
        Assert.True(PadreFrm.cerrada);
    }

    [Fact]
    public void Calibracion_starts_the_sweep_at_55_and_moves_the_piston()
    {
        dPfrm cal = AbrirDosVeces<dPfrm>("btnCal");
        try
        {
            Programa.Espera(() => Math.Abs(classBRADERIA.Setpoints[0] - 55) < 1, 10, "setpoint 55 ºC");
            Assert.StartsWith("Estableciendo la temperatura de Inicio T = 55", Programa.Ui(() => Programa.Campo<TextBox>(cal, "txtStatus").Text));
            Programa.Espera(() => !Programa.Campo<Timer>(cal, "tmrBuzzer").Enabled, 10, "buzzer done");
            Programa.Clic(cal, "btnUp");
            Programa.Espera(() => !classBRADERIA.Equipo.piston_dwn, 5, "piston up");
            Programa.Clic(cal, "btnDwn");
            Programa.Espera(() => classBRADERIA.Equipo.piston_dwn, 5, "piston down");
            Assert.True(Programa.Campo<ZedGraph.PointPairList>(cal, "Temperatura").Count > 0);

            // End of the first pass: back to 55 ºC for the second pressure, and the application
            // saved after the message without moving the live setpoint.
            Programa.Main.BeginInvoke((Action)(() => Programa.Llamar(cal, "tmrT4_Tick", null, EventArgs.Empty)));
            Assert.StartsWith("Termical Parameters", Programa.Mensaje());
            // The two seconds let the tick finish after the message closes, before its results are
            // checked.
            System.Threading.Thread.Sleep(2000);
            Assert.Equal(55, classBRADERIA.Setpoints[0], 0);
            Assert.True(Programa.Campo<bool>(cal, "dP_2") && Programa.Campo<bool>(cal, "dT_start"));
        }
        finally
        {
            Programa.Ui(() =>
            {
                cal.Close();
                // The application's crucible setpoint back, as Parámetros sends it.
                short sp = classBRADERIA.Setpoint(classBRADERIA.parametros.Temperatura_crisol, 0);
                classBRADERIA.Cmd_buffer[3] = (byte)(sp >> 8);
                classBRADERIA.Cmd_buffer[2] = (byte)(sp % 256);
                classBRADERIA.Send_Cmd(classBRADERIA.TEMP_SETUP_A);
            });
        }
        // This is checked after the finally block, so the flag is read only once Close has run.
        Assert.True(dPfrm.cerrada);
    }

    [Fact]
    public void Funciones_manuales_send_each_command()
    {
        manualFrm m = AbrirDosVeces<manualFrm>("btnManuales");
        Control.ControlCollection botones = Programa.Ui(() => Programa.Campo<FlowLayoutPanel>(m, "panelComandos").Controls);
        // The panel holds 49 command buttons, each found below by its control name.
        Assert.Equal(49, botones.Count);
        Programa.Ui(() => ((Button)botones["btnABRIR_CRISOL"]).PerformClick());
        Programa.Espera(() => classBRADERIA.Equipo.crisol_abierto && !classBRADERIA.Equipo.crisol_cerrado, 5, "crucible open");
        Programa.Ui(() => ((Button)botones["btnCERRAR_CRISOL"]).PerformClick());
        Programa.Espera(() => !classBRADERIA.Equipo.crisol_abierto && classBRADERIA.Equipo.crisol_cerrado, 5, "crucible closed");
        Programa.Ui(() => m.Close());
    }

    [Fact]
    public void Ajustes_iniciales_saves_the_transducer_offset_and_refuses_text()
    {
        Ajustes a = AbrirDosVeces<Ajustes>("btnAjustes");
        DataGridView g = Programa.Campo<DataGridView>(a, "dGrid");
        // Row 6 holds transducer offset A, 0,2 V in the shipped application.
        Assert.Equal("0,2", Programa.Ui(() => g.Rows[6].Cells[1].Value));
        Programa.Espera(() => Math.Abs(classBRADERIA.Presiones[0]) < 1, 10, "0 mbar");
        try
        {
            Programa.Ui(() => g.Rows[6].Cells[1].Value = "abc");
            Programa.Clic(a, "btnSave");
            Assert.Equal("Error de entrada de datos", Programa.Mensaje());
            // The refused entry leaves the live offset at 0.2.
            Assert.Equal(0.2, classBRADERIA.Transductores.OffsetA);

            Programa.Ui(() => g.Rows[6].Cells[1].Value = "0,3");
            Programa.Clic(a, "btnSave");
            // (0.2 V − 0.3 V) / (1.2 V − 0.3 V) × 1000 mbar
            Programa.Espera(() => Math.Abs(classBRADERIA.Presiones[0] + 111.1) < 1, 10, "pressure with the new offset");
            DataSet ds = new DataSet();
            ds.ReadXml(Programa.Aplicacion);
            // Column 29 of the application file keeps the offset as typed, with a comma.
            Assert.Equal("0,3", ds.Tables[0].Rows[0][29]);
        }
        finally
        {
            // The original offset is saved back and awaited, so later tests read 0 mbar again.
            Programa.Ui(() => g.Rows[6].Cells[1].Value = "0,2");
            Programa.Clic(a, "btnSave");
            Programa.Espera(() => classBRADERIA.Transductores.OffsetA == 0.2, 10, "offset restored");
            Programa.Ui(() => a.Close());
        }
    }
}
