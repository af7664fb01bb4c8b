/*
 * xUnit tests that drive the program's windows and its shared classBRADERIA state. A sample is
 * placed in the first row of childStack.dGrid, buttons of the analysis or leak-check window are
 * clicked, and then shared fields, labels, timers and the Results rows that Leer reads are
 * checked. TiemposCortos shortens the phase times so a run ends quickly. Each test that can start
 * a run calls Restaurar in a finally, which cancels a run still going and reloads the application
 * files. Each test uses its own sample Id, since Leer selects rows by Id.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BRADERIA;
using Mono.Data.Sqlite;
using Xunit;
using Timer = System.Windows.Forms.Timer;

/// <summary>Analysis run, over-pressure protection, leak check.</summary>
public class AnalisisTests
{
    static void Muestra(string id, string peso)
    {
        Programa.Ui(() =>
        {
            // The first grid row is the sample the analysis takes: column 0 holds a number, column
            // 1 the Id, and column 2 the weight as text with a decimal comma.
            childStack.dGrid.Rows.Clear();
            childStack.dGrid.Rows.Add(new object[] { 1, id, peso });
        });
    }

    static void TiemposCortos()
    {
        Programa.Ui(() =>
        {
            // Only the in-memory parameters change; Restaurar undoes this by reading the
            // application files again.
            classBRADERIA.parametros.Tiempo_llenado_trampa = 1;
            classBRADERIA.parametros.Tiempo_blanco = 1;
            classBRADERIA.parametros.Tiempo_dosif_Reactivo = 8;
            classBRADERIA.parametros.Tiempo_analisis = 1;
            classBRADERIA.parametros.Tiempo_despresurizacion = 1;
            classBRADERIA.parametros.Tiempo_lavado = 1;
            classBRADERIA.parametros.Tiempo_secado = 1;
            classBRADERIA.parametros.Tiempo_retardo_agitacion = 1;
        });
    }

    /// <summary>Brings the circuit to 1900 mbar, over the protection limit.</summary>
    static void SobrePresion()
    {
        Programa.Ui(() =>
        {
            // The payload is sent low byte first: 1900 % 256 = 108 and 1900 >> 8 = 7, and 7 × 256
            // + 108 = 1900.
            classBRADERIA.Cmd_buffer[2] = 1900 % 256;
            classBRADERIA.Cmd_buffer[3] = 1900 >> 8;
            classBRADERIA.Send_Cmd(classBRADERIA.SET_PRESION);
        });
    }

    /// <summary>Puts back the application's times, and cancels a run a failed test left going.</summary>
    static void Restaurar(Analisis an)
    {
        Programa.Ui(() =>
        {
            // Cancels only while crisolA_busy is still set, so a finished run is left alone.
            if (classBRADERIA.crisolA_busy) Programa.Llamar(an, "Cancelar_analisis", 0);
            classBRADERIA.Read_params_from_disk(Application.StartupPath + @"\Config\Aplicaciones");
        });
    }

    [Fact]
    public void A_run_goes_through_every_phase_and_stores_its_result()
    {
        Analisis an = Programa.Ventana<Analisis>();
        Label lblT = Programa.Campo<Label>(an, "lblT");
        TiemposCortos();
        try
        {
            Muestra("RUN-1", "0,5000");
            Programa.Clic(an, "btnStart");
            // Three stages in order: the analysis phase starts, the pressure passes 20, and then
            // the label shows the end text.
            Programa.Espera(() => classBRADERIA.Analizando, 20, "analysis phase");
            Programa.Espera(() => classBRADERIA.Presiones[0] > 20, 20, "soda raises the pressure");
            Programa.Espera(() => lblT.Text == "Análisis finalizado", 150, "end of the run");
        }
        finally { Restaurar(an); }

        // After the run, the pressure reading is back within ±1 of zero.
        Assert.InRange(classBRADERIA.Presiones[0], -1, 1);
        Assert.Equal(0, Programa.Ui(() => childStack.dGrid.Rows.Count - 1));
        DataTable t = Leer("RUN-1");
        Assert.Equal(1, t.Rows.Count);
        double presion = (double)t.Rows[0]["Presion"];
        Assert.InRange(presion, 20, 400);
        // Typed as 0,5000 and stored as 0.5, so the comma was read as the decimal separator.
        Assert.Equal(0.5, t.Rows[0]["Peso"]);
        // Exact equality with the in-memory result shows that the value is stored unrounded.
        Assert.Equal(classBRADERIA.Analisis.Resultado[0], t.Rows[0]["Resultado"]);
        Assert.True((double)t.Rows[0]["Resultado"] > 0);
        Assert.Equal("% CaC2", t.Rows[0]["Unidad"]);
        // The label shows the stored result with two decimals in the current culture, then the
        // unit.
        Assert.Equal(String.Format("{0:0.00}", t.Rows[0]["Resultado"]) + " % CaC2", Programa.Campo<Label>(an, "lblRes").Text);
    }

    public static DataTable Leer(string id)
    {
        // Reads the SQLite file directly with a named parameter, not through the OleDb classes,
        // using a path relative to the working directory.
        SqliteDataAdapter da = new SqliteDataAdapter("SELECT Peso, Presion, Resultado, Unidad FROM Results WHERE Id = @id", "Data Source=Resultados/datos.mdb");
        da.SelectCommand.Parameters.AddWithValue("@id", id);
        DataTable t = new DataTable();
        da.Fill(t);
        return t;
    }

    [Fact]
    public void ANALIZAR_refuses_a_bad_first_row_with_its_message_and_starts_nothing()
    {
        Analisis an = Programa.Ventana<Analisis>();
        Programa.Ui(() => childStack.dGrid.Rows.Clear());
        Programa.Clic(an, "btnStart");
        Assert.Equal("Faltan datos en la Primera fila de la tabla de entrada", Programa.Mensaje());

        // The cases are an empty Id, a weight that is not a number, and a zero weight; both weight
        // cases expect the same message, leading space included.
        string[,] casos = { { "", "0,5" }, { "M-abc", "abc" }, { "M-cero", "0" } };
        string[] mensajes = { "La muestra no tiene Id", " Error en la entrada del Peso de la muestra", " Error en la entrada del Peso de la muestra" };
        for (int i = 0; i < mensajes.Length; i++)
        {
            Muestra(casos[i, 0], casos[i, 1]);
            Programa.Clic(an, "btnStart");
            Assert.Equal(mensajes[i], Programa.Mensaje());
            // The row stays as typed, and no run starts.
            Assert.Equal(casos[i, 0], Programa.Ui(() => childStack.dGrid.Rows[0].Cells[1].Value));
            Assert.False(classBRADERIA.crisolA_busy);
        }
        Programa.Ui(() => childStack.dGrid.Rows.Clear());
    }

    [Fact]
    public void ANALIZAR_reads_a_weight_with_a_dot_in_an_English_culture()
    {
        Analisis an = Programa.Ventana<Analisis>();
        try
        {
            Muestra("EN-1", "1.25");
            Programa.Ui(() =>
            {
                // The culture is switched to en-US only around the direct call to the handler,
                // where the dot must give 1.25.
                CultureInfo antes = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                Programa.Llamar(an, "btnStart_Click", null, EventArgs.Empty);
                Thread.CurrentThread.CurrentCulture = antes;
            });
            Assert.Equal(1.25, classBRADERIA.Analisis.Peso[0]);
        }
        finally { Restaurar(an); }
    }

    [Fact]
    public void FINALIZAR_saves_and_cleans_up_with_ANALIZAR_off_and_over_pressure_stops_the_cleanup()
    {
        Analisis an = Programa.Ventana<Analisis>();
        Label lblT = Programa.Campo<Label>(an, "lblT");
        Button start = Programa.Campo<Button>(an, "btnStart");
        TiemposCortos();
        try
        {
            Muestra("FIN-1", "0,5000");
            Programa.Clic(an, "btnStart");
            Programa.Espera(() => classBRADERIA.Analizando, 20, "analysis phase");
            // The button text is set to FINALIZAR before the click, the state in which this test
            // expects a save and cleanup.
            Programa.Ui(() => Programa.Campo<Button>(an, "btnFin").Text = "FINALIZAR");
            Programa.Clic(an, "btnFin");
            Programa.Espera(() => lblT.Text == "Limpia vias de desague", 20, "drain cleaning");
            Assert.False(Programa.Ui(() => start.Enabled));
            Assert.Equal(1, Leer("FIN-1").Rows.Count);

            SobrePresion();
            Assert.Equal("Presión máxima excedida, se ha activado la protección", Programa.Mensaje(30));
            // None of the three cleanup timers may still be running after the protection trips;
            // the timer's name is the assert message.
            foreach (string t in new[] { "tmrLavaDesague", "tmrDesprSecundaria", "tmrLavado" })
                Assert.False(Programa.Ui(() => Programa.Campo<Timer>(an, t).Enabled), t);
        }
        finally { Restaurar(an); }
        // After Restaurar, waits for the circuit to fall below 100 before closing the remaining
        // messages.
        Programa.Espera(() => classBRADERIA.Presiones[0] < 100, 20, "vented");
        Programa.CerrarMensajes();
    }

    [Fact]
    public void A_result_that_cannot_be_stored_is_reported()
    {
        Analisis an = Programa.Ventana<Analisis>();
        string db = Path.Combine("Resultados", "datos.mdb");
        bool habia = File.Exists(db);
        if (habia) File.Move(db, db + ".bak");
        try
        {
            // 1024 bytes of 'x' are not an SQLite file, so storing a result fails. Any existing
            // database was moved aside first and is put back in the finally.
            File.WriteAllText(db, new string('x', 1024));
            // BeginInvoke posts the call and returns at once, so the test thread goes on to read
            // the message while the call runs.
            Programa.Main.BeginInvoke((Action)(() => Programa.Llamar(an, "InsertRecordInTableResults")));
            Assert.Contains("not a database", Programa.Mensaje());
        }
        finally
        {
            File.Delete(db);
            if (habia) File.Move(db + ".bak", db);
        }
    }

    [Fact]
    public void Over_pressure_depressurises_and_cancels_the_run()
    {
        Analisis an = Programa.Ventana<Analisis>();
        TiemposCortos();
        try
        {
            Muestra("OVER-1", "1,0");
            Programa.Clic(an, "btnStart");
            Programa.Espera(() => classBRADERIA.Analizando, 20, "analysis phase");
            SobrePresion();
            Assert.Equal("Presión máxima excedida, se ha activado la protección", Programa.Mensaje(30));
        }
        finally { Restaurar(an); }
        Assert.False(classBRADERIA.crisolA_busy);
        Assert.Equal("Análisis cancelado", Programa.Ui(() => Programa.Campo<Label>(an, "lblT").Text));
        // Frames over the limit while it vents trip the protection again.
        Programa.Espera(() => classBRADERIA.Presiones[0] < 100, 20, "vented");
        Programa.CerrarMensajes();
        // A cancelled run stores nothing under its Id.
        Assert.Equal(0, Leer("OVER-1").Rows.Count);
    }

    [Fact]
    public void Leak_check_pressurises_keeps_the_pressure_and_releases()
    {
        Programa.Clic(Programa.Menu, "btnFugas");
        Programa.Espera(() => Programa.Ventana<Presion>() != null, 10, "leak check window");
        Presion p = Programa.Ventana<Presion>();
        // A non-number and zero minutes are both refused with the same message, and the settling
        // timer stays off.
        foreach (string minutos in new[] { "abc", "0" })
        {
            Programa.Ui(() => Programa.Campo<TextBox>(p, "txtTime").Text = minutos);
            Programa.Clic(p, "btnCheck");
            Assert.Equal("Tiempo en minutos no válido", Programa.Mensaje());
            Assert.False(Programa.Ui(() => Programa.Campo<Timer>(p, "tmrEstabA").Enabled));
        }
        Programa.Ui(() => Programa.Campo<TextBox>(p, "txtTime").Text = "1");
        Programa.Clic(p, "btnCheck");
        Timer check = Programa.Campo<Timer>(p, "tmrCheckA");
        Programa.Espera(() => check.Enabled, 10, "pressure taken after settling");
        // One minute typed gives a check interval of 1 × 60000 ms; the pressure taken must be 1500
        // ± 50.
        Assert.InRange(p.PA_max, 1450, 1550);
        Assert.Equal(60000, check.Interval);
        // The grid's second row shows the current pressure rounded to whole units.
        Programa.Ui(() => Assert.Equal(string.Format("{0:0}", classBRADERIA.Presiones[0]), Programa.Campo<DataGridView>(p, "dGView").Rows[1].Cells[1].Value));
        Assert.True(p.valoresA.Count > 10);
        // ABRIR CRISOL refuses while the circuit is under pressure.
        Analisis an = Programa.Ventana<Analisis>();
        Programa.Clic(an, "btnAbrir");
        Assert.Equal("¡¡Crisol presurizado!!", Programa.Mensaje());
        Assert.True(classBRADERIA.Equipo.crisol_cerrado);

        Programa.Clic(p, "btnOpen");
        Programa.Espera(() => classBRADERIA.Presiones[0] < 1, 10, "released");
        Programa.Clic(an, "btnAbrir");
        // Once the pressure is under 1, the same button opens the crucible.
        Programa.Espera(() => classBRADERIA.Equipo.crisol_abierto, 5, "crucible opened");
        Programa.Ui(() =>
        {
            // Closes the crucible again and closes the leak-check window.
            classBRADERIA.Send_Cmd(classBRADERIA.CERRAR_CRISOL);
            p.Close();
        });
    }
}
