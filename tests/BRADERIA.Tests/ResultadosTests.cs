/*
 * Seeds two results through the analysis window's own insert method, a second apart, then checks
 * them in two places. The results window should list them newest first, with the pressure samples
 * packed into one text column. The linearisation window should offer the older one as a standard
 * with its weight and a real date. Guardar fills slot 0 of the shared static arrays on the UI
 * thread before the insert reads them.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using BRADERIA;
using Xunit;

/// <summary>Results database (through the OleDb stand-in): saving, "Base de datos", listing.</summary>
public class ResultadosTests
{
    /// <summary>Stores a result through Analisis's own insert, as the end of a run does.</summary>
    public static void Guardar(string id, double peso, double presion)
    {
        Analisis an = Programa.Ventana<Analisis>();
        Programa.Ui(() =>
        {
            classBRADERIA.Analisis.MuestraId[0] = id;
            classBRADERIA.Analisis.Peso[0] = peso;
            classBRADERIA.Analisis.P[0] = presion;
            classBRADERIA.Analisis.Temperatura[0] = 70;
            // For R-nuevo this is 240.25 / 1.0 = 240.25, the value checked in column 3.
            classBRADERIA.Analisis.Resultado[0] = presion / peso;
            classBRADERIA.Analisis.Litraje[0] = 0;
            classBRADERIA.Analisis.data_points[0].muestreos = 2;
            // Two samples at half and full pressure, for example 120.125 and 240.25, give the
            // expected text "2*120,125*240,25*": the count, then each pressure with comma decimals
            // followed by '*'.
            classBRADERIA.Analisis.data_points[0].Presiones[0] = presion / 2;
            classBRADERIA.Analisis.data_points[0].Presiones[1] = presion;
            Programa.Llamar(an, "InsertRecordInTableResults");
        });
    }

    [Fact]
    public void Stored_results_are_listed_newest_first_and_as_standards()
    {
        Guardar("R-antiguo", 0.5, 120.5);
        // Puts the two saves in different seconds, so the newest-first order does not rest on a
        // tie.
        Thread.Sleep(1100);
        Guardar("R-nuevo", 1.0, 240.25);

        Programa.Clic(Programa.Menu, "btnDatos");
        Programa.Espera(() => Programa.Ventana<childDatos>() != null, 10, "results window");
        childDatos datos = Programa.Ventana<childDatos>();
        // Asks the window to refresh; the wait below ends only once it has cleared the flag and
        // listed at least two rows.
        childDatos.Actualizar = true;
        DataGridView g = Programa.Campo<DataGridView>(datos, "gridResults");
        Programa.Espera(() => !childDatos.Actualizar && g.Rows.Count >= 2, 10, "results listed");
        Programa.Ui(() =>
        {
            int nuevo = -1, antiguo = -1;
            // Finds both rows by the id in column 0; an index left at -1 fails the order
            // assertion.
            for (int i = 0; i < g.Rows.Count; i++)
            {
                if ("R-nuevo".Equals(g.Rows[i].Cells[0].Value)) nuevo = i;
                if ("R-antiguo".Equals(g.Rows[i].Cells[0].Value)) antiguo = i;
            }
            Assert.True(nuevo >= 0 && antiguo > nuevo, "newest first");
            Assert.Equal(240.25, g.Rows[nuevo].Cells[3].Value);
            Assert.Equal("2*120,125*240,25*", g.Rows[nuevo].Cells[6].Value);
        });

        Programa.Clic(Programa.Menu, "btnLin");
        Programa.Espera(() => Programa.Ventana<linFrm>() != null, 10, "linearisation window");
        DataGridView p = Programa.Campo<DataGridView>(Programa.Ventana<linFrm>(), "dataGridViewPatrones");
        Programa.Ui(() =>
        {
            // Reads the table bound to the grid, which must hold exactly one row for the older id.
            DataRow[] filas = ((DataTable)p.DataSource).Select("Id = 'R-antiguo'");
            Assert.Single(filas);
            Assert.Equal(0.5, filas[0]["Peso"]);
            Assert.IsType<DateTime>(filas[0]["Fecha"]);
        });
        Programa.Ui(() => Programa.Ventana<linFrm>().Close());
    }
}
