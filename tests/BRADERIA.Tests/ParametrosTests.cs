/*
 * Edits the grid of the parameters window and checks what saving and the combos change: the live
 * parameters, the command buffer sent to the instrument and the XML files of the applications.
 * Switching application, language or unit writes only to the selected application's file.
 * Afterwards the tests select Carburo again, delete the added files and reload the parameters from
 * disk, so the next test starts from the shipped ones.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using BRADERIA;
using Xunit;

/// <summary>Parameters window.</summary>
public class ParametrosTests
{
    static parametrosFrm Abrir()
    {
        Programa.Clic(Programa.Menu, "btnConfig");
        Programa.Espera(() => Programa.Ventana<parametrosFrm>() != null, 10, "parameters window");
        return Programa.Ventana<parametrosFrm>();
    }

    static void Escribir(parametrosFrm f, int fila, string valor)
    {
        DataGrid g = Programa.Campo<DataGrid>(f, "dGrid");
        // Cells are addressed by row and column; column 1 holds the values.
        Programa.Ui(() => g[new DataGridCell(fila, 1)] = valor);
    }

    /// <summary>Moves to the row's value cell, which opens its combo, and picks the item.</summary>
    static void Elegir(parametrosFrm f, int fila, string combo, string item)
    {
        DataGrid g = Programa.Campo<DataGrid>(f, "dGrid");
        ComboBox c = Programa.Campo<ComboBox>(f, combo);
        // Making the value cell current shows that row's combo, and only then is the item chosen.
        Programa.Ui(() => g.CurrentCell = new DataGridCell(fila, 1));
        Programa.Ui(() => c.SelectedIndex = c.Items.IndexOf(item));
    }

    static DataRow Archivo(string nombre)
    {
        DataSet ds = new DataSet();
        ds.ReadXml(Path.Combine(Programa.Carpeta, "Config", "Aplicaciones", nombre + ".xml"));
        // ReadXml without a schema gives string columns, so cells are compared as text.
        return ds.Tables[0].Rows[0];
    }

    [Fact]
    public void Parameters_are_saved_and_applications_language_and_unit_switched()
    {
        parametrosFrm f = Abrir();
        DataGrid g = Programa.Campo<DataGrid>(f, "dGrid");
        Assert.Equal("Carburo", Programa.Ui(() => g[new DataGridCell(18, 1)]));

        Escribir(f, 4, "12");
        Escribir(f, 8, "300");
        Programa.Clic(f, "btnSave");
        // This is awaited because Clic only queues the click; the value then comes back from the
        // saved file.
        Programa.Espera(() => classBRADERIA.parametros.Tiempo_blanco == 12, 10, "saved and read back");
        Assert.Equal("12", Archivo("Carburo")[4]);
        Assert.Equal(300, classBRADERIA.parametros.Tiempo_lavado);
        // The profile carries both setpoints intact after the command byte.
        byte[] b = classBRADERIA.Cmd_buffer;
        // Bytes 2 and 3 hold the oven setpoint of channel 1 and bytes 4 and 5 the crucible
        // setpoint of channel 0, each with its low byte first.
        Assert.Equal(classBRADERIA.Setpoint(classBRADERIA.parametros.Temperatura_oven, 1), (short)(b[2] | b[3] << 8));
        Assert.Equal(classBRADERIA.Setpoint(classBRADERIA.parametros.Temperatura_crisol, 0), (short)(b[4] | b[5] << 8));
        // Saving rewrites Carburo.xml and adds no file.
        Assert.Single(Directory.GetFiles(Path.Combine(Programa.Carpeta, "Config", "Aplicaciones")));

        string otra = Path.Combine(Programa.Carpeta, "Config", "Aplicaciones", "Otra.xml");
        DataSet ds = new DataSet();
        ds.ReadXml(Programa.Aplicacion);
        ds.Tables[0].Rows[0][4] = "33";
        // Column 32 is the flag that becomes "true" in the chosen application and "false" in
        // Carburo; column 33 is the application's name.
        ds.Tables[0].Rows[0][32] = "false";
        ds.Tables[0].Rows[0][33] = "Otra";
        ds.WriteXml(otra);
        // More than ten applications in the folder.
        string[] extras = new string[10];
        for (int i = 0; i < extras.Length; i++)
            ds.WriteXml(extras[i] = Path.Combine(Programa.Carpeta, "Config", "Aplicaciones", "Extra" + i + ".xml"));
        try
        {
            Programa.Ui(() => f.Close());
            f = Abrir();
            // Twelve items: Carburo, Otra and the ten extra files. The list is read when the
            // window opens, hence the reopening.
            Assert.Equal(12, Programa.Ui(() => Programa.Campo<ComboBox>(f, "comboApp").Items.Count));
            Elegir(f, 18, "comboApp", "Otra");
            Assert.Equal(33, classBRADERIA.parametros.Tiempo_blanco);
            Assert.Equal("true", Archivo("Otra")[32]);
            Assert.Equal("false", Archivo("Carburo")[32]);

            Elegir(f, 20, "comboLeng", "English");
            Assert.Equal(classBRADERIA.Lenguaje.English, classBRADERIA.parametros.leng);
            // The language is written only to the selected application's file.
            Assert.Equal("English", Archivo("Otra")[34]);
            Assert.Equal("Español", Archivo("Carburo")[34]);
            Assert.False(File.Exists(Path.Combine(Programa.Carpeta, "Config", "Aplicaciones", "60.xml")));
            Programa.Ui(() => f.Close());
            f = Abrir();
            // The title follows the language chosen before the window was reopened.
            Assert.Equal("ANALYZER PARAMETERS", Programa.Ui(() => f.Text));

            Elegir(f, 19, "comboUnit", "Litraje");
            Assert.Equal("Litraje", Archivo("Otra")[35]);
            Analisis an = Programa.Ventana<Analisis>();
            an.Offset = classBRADERIA.Presiones[0] - 50;   // a pressure above the blank, which is shown
            // One sampling tick is run directly, so the result label takes the Litraje unit at
            // once.
            Programa.Ui(() => Programa.Llamar(an, "tmrMuestreo_Tick", null, EventArgs.Empty));
            Assert.EndsWith(" L / Kg", Programa.Ui(() => Programa.Campo<Label>(an, "lblRes").Text));
        }
        finally
        {
            Programa.Ui(() => f.Close());
            f = Abrir();
            Elegir(f, 18, "comboApp", "Carburo");
            File.Delete(otra);
            foreach (string e in extras) File.Delete(e);
            Programa.Ui(() =>
            {
                classBRADERIA.parametros.leng = classBRADERIA.Lenguaje.Español;
                // StartupPath is the program folder because Programa sets the program's arguments
                // to point there.
                classBRADERIA.Read_params_from_disk(Application.StartupPath + @"\Config\Aplicaciones");
                f.Close();
            });
        }
        Assert.Equal(classBRADERIA.Lenguaje.Español, classBRADERIA.parametros.leng);
        Assert.Equal("Carburo", classBRADERIA.ApplicationParameters.Rows[18][1]);
    }

    [Fact]
    public void Save_refuses_a_stirrer_speed_out_of_range_and_text_in_a_number_row()
    {
        parametrosFrm f = Abrir();
        string antes = File.ReadAllText(Programa.Aplicacion);
        // Row 13 is the stirrer speed; 30 is refused as out of range, while the 70 below passes
        // that check.
        Escribir(f, 13, "30");
        Programa.Clic(f, "btnSave");
        Assert.Equal("Error. Valor fuera de márgen", Programa.Mensaje());
        // The file is compared as text, so a refused save must leave it unchanged byte for byte.
        Assert.Equal(antes, File.ReadAllText(Programa.Aplicacion));

        Escribir(f, 13, "70");
        Escribir(f, 2, "abc");
        Programa.Clic(f, "btnSave");
        Assert.Equal("Error de entrada de datos", Programa.Mensaje());
        Assert.Equal(antes, File.ReadAllText(Programa.Aplicacion));
        Programa.Ui(() =>
        {
            f.Close();
            // Reading the parameters from disk again after closing brings back the values of the
            // unchanged file.
            classBRADERIA.Read_params_from_disk(Application.StartupPath + @"\Config\Aplicaciones");
        });
    }
}
