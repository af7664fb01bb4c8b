/*
 * Checks the program as Programa starts it: the three MDI children of the main window, the
 * selected application, live readings from the instrument, the standby toggle and the saving of
 * window positions. A click is only queued on the UI thread, so each test polls with Espera for
 * the state the click leads to instead of asserting straight after it.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BRADERIA;
using Xunit;

/// <summary>Start, standby, window layout.</summary>
public class ArranqueTests
{
    [Fact]
    public void Start_shows_the_three_windows_and_reads_the_instrument()
    {
        Form[] hijas = Programa.Ui(() => Programa.Main.MdiChildren);
        Assert.Contains(hijas, f => f is childMenu);
        Assert.Contains(hijas, f => f is childStack);
        Assert.Contains(hijas, f => f is Analisis);
        Assert.Equal("Carburo", classBRADERIA.ApplicationParameters.Rows[18][1]);

        // The stand-in's transducer sits at 0 mbar; its crucible heats toward the stored 70 ºC.
        Programa.Espera(() => classBRADERIA.Setpoints[0] > 69 && classBRADERIA.Setpoints[0] < 71, 10, "setpoint");
        // The first reading is kept so the next wait can see a rise; if it is already above 69 ºC
        // the crucible may have reached its setpoint, and no rise is required.
        double t1 = classBRADERIA.Temperaturas[0];
        Programa.Espera(() => Math.Abs(classBRADERIA.Presiones[0]) < 1, 10, "pressure at 0 mbar");
        Programa.Espera(() => classBRADERIA.Temperaturas[0] > t1 || t1 > 69, 10, "crucible heating");
        Assert.InRange(classBRADERIA.Temperaturas[2], 20, 41);
    }

    [Fact]
    public void Standby_button_switches_the_instrument_mode()
    {
        childMenu menu = Programa.Menu;
        Button stby = Programa.Campo<Button>(menu, "btnStby");
        Programa.Clic(menu, "btnStby");
        Programa.Espera(() => classBRADERIA.Stby && stby.Text == "Standby", 5, "standby");
        // The second press puts the instrument back in normal mode, so the tests after this one do
        // not run in standby.
        Programa.Clic(menu, "btnStby");
        Programa.Espera(() => !classBRADERIA.Stby && stby.Text == "Modo Normal", 5, "normal mode");
    }

    [Fact]
    public void Double_click_on_the_menu_saves_the_window_layout()
    {
        childStack stack = Programa.Ventana<childStack>();
        Programa.Ui(() => stack.Location = new System.Drawing.Point(210, 33));
        // Calling the double-click handler through reflection on the UI thread makes the save
        // finish before Ventanas.xml is read below.
        Programa.Ui(() => Programa.Llamar(Programa.Menu, "tlpMenu_DoubleClick", null, EventArgs.Empty));

        DataSet ds = new DataSet();
        // ReadXml without a schema gives string columns, hence the positions compared as "210" and
        // "33"; row 1 is expected to hold the stack window moved above.
        ds.ReadXml(Path.Combine(Programa.Carpeta, "Config", "Ventanas.xml"));
        Assert.Equal(3, ds.Tables[0].Rows.Count);
        Assert.Equal("210", ds.Tables[0].Rows[1]["X"]);
        Assert.Equal("33", ds.Tables[0].Rows[1]["Y"]);
        // The number of files in the Aplicaciones folder must match the count of applications the
        // program holds.
        Assert.Equal(Directory.GetFiles(Path.Combine(Programa.Carpeta, "Config", "Aplicaciones")).Length, classBRADERIA.Aplicaciones.n);
    }
}
