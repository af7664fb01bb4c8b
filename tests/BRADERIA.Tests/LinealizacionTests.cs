/*
 * Checks the least-squares fit on exact cubic data, then drives the linearisation window.
 * Selecting stored standards enables Linealizar, and a fit switches the button to Aplicar until
 * the fit is applied or discarded. Applying writes the four coefficients to the application file
 * and the live parameters, and a double click recalculates the stored analyses. The standards are
 * saved through ResultadosTests.Guardar with an Id, a weight and a pressure. The forty MAX rows
 * are deleted from the results database once used, so other tests do not see them.
 */
using System;
using System.Data;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using BRADERIA;
using Mono.Data.Sqlite;
using Xunit;

/// <summary>Linearisation, recalculation, and the fit they rest on.</summary>
public class LinealizacionTests
{
    [Fact]
    public void Fit_of_exact_cubic_points_returns_their_coefficients()
    {
        double[] x = { -2, -1, 0, 1, 2.5 };
        double[] y = new double[5];
        for (int i = 0; i < 5; i++) y[i] = 2 * Math.Pow(x[i], 3) - Math.Pow(x[i], 2) + 0.5 * x[i] + 3;
        leastSquare ls = new leastSquare();
        // Five points and four coefficients: the fit is overdetermined, but the points lie on the
        // cubic, so it must return the cubic exactly. Results are read from ls.x[1], the constant,
        // up to ls.x[4], the cubic term.
        ls.Aproxima(x, y, 5, 4);
        Assert.Equal(3, ls.x[1], 9);
        Assert.Equal(0.5, ls.x[2], 9);
        Assert.Equal(-1, ls.x[3], 9);
        Assert.Equal(2, ls.x[4], 9);
        // 2·8 − 4 + 1 + 3 = 16, the cubic at x = 2.
        Assert.Equal(2 * 8 - 4 + 1 + 3, ls.ValorAprox(2), 9);
    }

    static linFrm Abrir()
    {
        Programa.Clic(Programa.Menu, "btnLin");
        Programa.Espera(() => Programa.Ventana<linFrm>() != null, 10, "linearisation window");
        return Programa.Ventana<linFrm>();
    }

    static void Seleccionar(DataGridView g, params string[] ids)
    {
        Programa.Ui(() =>
        {
            // ClearSelection comes first, so only the listed Ids stay selected; rows are matched
            // on the Id in their first cell.
            g.ClearSelection();
            foreach (DataGridViewRow r in g.Rows)
                if (Array.IndexOf(ids, r.Cells[0].Value) >= 0) r.Selected = true;
        });
    }

    [Fact]
    public void Linearise_apply_discard_and_recalculate()
    {
        // Pressures 40, 80 and 120 with weights 0.5, 1 and 1.5: at standard value 2.5 the
        // concentrations lie on 2.5 / 80 × pressure.
        ResultadosTests.Guardar("LIN-1", 0.5, 40);
        ResultadosTests.Guardar("LIN-2", 1.0, 80);
        ResultadosTests.Guardar("LIN-3", 1.5, 120);
        ResultadosTests.Guardar("LIN-4", 1.0, 160);
        string[] muchos = new string[40];
        for (int i = 0; i < muchos.Length; i++) ResultadosTests.Guardar(muchos[i] = "MAX-" + i, 1.0, 100 + i);
        // These are copies, so the discard below can be compared with the values held before the
        // window opened.
        double[] antes = (double[])classBRADERIA.parametros.Coeficientes.Clone();
        double[] puntosAntes = (double[])classBRADERIA.parametros.LinPoints.presiones.Clone();
        linFrm f = Abrir();
        DataGridView g = Programa.Campo<DataGridView>(f, "dataGridViewPatrones");
        Button lin = Programa.Campo<Button>(f, "btnLin");
        TextBox patron = Programa.Campo<TextBox>(f, "txtPatron");

        Seleccionar(g, "LIN-1");
        Programa.Espera(() => !lin.Enabled, 5, "one standard leaves Linealizar disabled");
        Seleccionar(g, "LIN-1", "LIN-2", "LIN-3");
        Programa.Espera(() => lin.Enabled, 5, "Linealizar enabled");

        Programa.Ui(() => patron.Text = "");
        Programa.Clic(f, "btnLin");
        // An empty and a non-numeric standard value are each refused with a message, which Mensaje
        // closes before the next click.
        Assert.Equal("Introduzca el valor del Patrón", Programa.Mensaje());
        Programa.Ui(() => patron.Text = "x");
        Programa.Clic(f, "btnLin");
        Assert.Equal("Error de datos en el valor del Patrón", Programa.Mensaje());

        // Two standards and the zero point at a blank of 10 mbar, the value typed with a dot in an
        // English culture: the quadratic through the three, on pressure above the blank. Then
        // Descartar: the old calibration and points stay.
        Seleccionar(g, "LIN-1", "LIN-4");
        Programa.Espera(() => lin.Enabled, 5, "Linealizar enabled with two standards");
        Programa.Ui(() =>
        {
            patron.Text = "2.5";
            classBRADERIA.parametros.Blanco = 10;
            CultureInfo cultura = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // The handler runs inside the same UI call, so the blank of 10 and the en-US culture
            // apply to it alone and are restored before any other UI work runs.
            Programa.Llamar(f, "btnLin_Click", null, EventArgs.Empty);
            Thread.CurrentThread.CurrentCulture = cultura;
            classBRADERIA.parametros.Blanco = 0;
        });
        Assert.Equal("Aplicar", lin.Text);
        double[] q = { Programa.Campo<double>(f, "P1"), Programa.Campo<double>(f, "P2"), Programa.Campo<double>(f, "P3"), Programa.Campo<double>(f, "P4") };
        // With three points the cubic coefficient is 0, and the other three form the quadratic.
        Assert.Equal(0, q[0]);
        // Pressures 40 and 160 minus the blank give 30 and 150. The expected concentrations, 1.25
        // and 2.5, are 2.5 times the weights 0.5 and 1, and the blank itself maps to 0.
        foreach (double[] pc in new[] { new double[] { 0, 0 }, new double[] { 30, 1.25 }, new double[] { 150, 2.5 } })
            Assert.Equal(pc[1], q[1] * pc[0] * pc[0] + q[2] * pc[0] + q[3], 9);
        Programa.Clic(f, "btnCancel");
        Programa.Espera(() => lin.Text == "Linealizar", 10, "discarded");
        Assert.Equal(antes, classBRADERIA.parametros.Coeficientes);
        Assert.Equal(1.0, classBRADERIA.parametros.Coeff_calibracion);
        Assert.Equal(puntosAntes, classBRADERIA.parametros.LinPoints.presiones);

        // Forty standards are refused with msg3, and the live calibration factor is kept.
        Seleccionar(g, muchos);
        Programa.Espera(() => lin.Enabled, 5, "Linealizar enabled with forty standards");
        // The factor is set to 1.1 so that a refused run resetting it would show; it goes back to
        // 1.0 afterwards.
        Programa.Ui(() => classBRADERIA.parametros.Coeff_calibracion = 1.1);
        Programa.Clic(f, "btnLin");
        Assert.Equal("No se puede linearizar con más de 15 patrones ", Programa.Mensaje());
        Assert.Equal(1.1, classBRADERIA.parametros.Coeff_calibracion);
        Programa.Ui(() => classBRADERIA.parametros.Coeff_calibracion = 1.0);
        // The relative path resolves against the program folder, which Programa makes the current
        // directory.
        using (SqliteConnection con = new SqliteConnection("Data Source=Resultados/datos.mdb"))
        {
            con.Open();
            new SqliteCommand("DELETE FROM Results WHERE Id LIKE 'MAX-%'", con).ExecuteNonQuery();
        }

        Seleccionar(g, "LIN-1", "LIN-2", "LIN-3");
        Programa.Espera(() => lin.Enabled, 5, "Linealizar enabled");
        Programa.Clic(f, "btnLin");
        Programa.Espera(() => lin.Text == "Aplicar", 10, "fitted");
        double[] c = { Programa.Campo<double>(f, "P1"), Programa.Campo<double>(f, "P2"), Programa.Campo<double>(f, "P3"), Programa.Campo<double>(f, "P4") };
        // With the blank at 0, the three standards and the origin lie on one line, so the cubic
        // must reproduce 2.5 / 80 × p, for example 1.25 at 40 mbar.
        foreach (double p in new double[] { 0, 40, 80, 120 })
            Assert.Equal(2.5 / 80 * p, c[0] * p * p * p + c[1] * p * p + c[2] * p + c[3], 9);
        // The coefficients grid lists the cubic term first, in column 1 of row 0.
        Assert.Equal(c[0], Programa.Ui(() => Programa.Campo<DataGridView>(f, "dGridCoefs").Rows[0].Cells[1].Value));
        ZedGraph.ZedGraphControl grafico = Programa.Campo<ZedGraph.ZedGraphControl>(f, "Grafico");
        Programa.Ui(() =>
        {
            ZedGraph.CurveItem puntos = grafico.GraphPane.CurveList["Puntos"];
            // Four points: the three standards plus the zero point.
            Assert.Equal(4, puntos.Points.Count);
            // Point 2 is LIN-2, after the origin and LIN-1; the tooltip shows pressure with two
            // decimals and concentration with four, using the es-ES comma.
            Assert.Equal("Presión, mBares: 80,00\r\nConcentración Al, %: 2,5000", Programa.Llamar(f, "MyPointValueHandler", grafico, grafico.GraphPane, puntos, 2));
        });

        Programa.Clic(f, "btnLin");
        Programa.Espera(() => lin.Text == "Linealizar", 10, "applied");
        DataSet ds = new DataSet();
        ds.ReadXml(Programa.Aplicacion);
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(c[i], Convert.ToDouble(ds.Tables[0].Rows[0][18 + i]), 12);
            Assert.Equal(c[i], classBRADERIA.parametros.Coeficientes[i], 12);
            Assert.Equal(ds.Tables[0].Rows[0][18 + i], classBRADERIA.ApplicationParameters.Rows[14 + i][1]);
        }

        // Double-click a standard: every stored analysis recalculated by the new calibration.
        Programa.Ui(() => Programa.Llamar(f, "dataGridViewPatrones_CellMouseDoubleClick", g, null));
        Programa.Espera(() => Programa.Ventana<recalculoFrm>() != null, 10, "recalculation window");
        DataTable t = (DataTable)Programa.Ui(() => Programa.Campo<DataGridView>(Programa.Ventana<recalculoFrm>(), "gridRecalculo").DataSource);
        // The expected values are the new curve at the stored pressure divided by the weight:
        // LIN-3 gives 3.75 / 1.5 = 2.5 and LIN-1 gives 1.25 / 0.5 = 2.5, while Resultado keeps 40
        // / 0.5 = 80.
        Assert.Equal(2.5, (double)t.Select("Id = 'LIN-3'")[0]["Recalculado"], 9);
        Assert.Equal(2.5, (double)t.Select("Id = 'LIN-1'")[0]["Recalculado"], 9);
        Assert.Equal(40 / 0.5, (double)t.Select("Id = 'LIN-1'")[0]["Resultado"], 9);
        Programa.Ui(() => { Programa.Ventana<recalculoFrm>().Close(); f.Close(); });
    }
}
