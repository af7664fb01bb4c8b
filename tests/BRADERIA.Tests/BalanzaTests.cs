/*
 * Drives the balance through the process Programa starts on COM1. Weights written to that
 * process's input appear in the stack window and in the Balance class, whose tare, disconnect and
 * connect calls are then checked in turn. The window shows weights with a comma because the thread
 * culture is es-ES.
 */
using System;
using System.Windows.Forms;
using BRADERIA;
using Xunit;

/// <summary>Sample table fed by the balance, balance library calls.</summary>
public class BalanzaTests
{
    [Fact]
    public void Balanza_button_fills_the_first_empty_row_with_Id_and_weight()
    {
        childStack stack = Programa.Ventana<childStack>();
        TextBox peso = Programa.Campo<TextBox>(stack, "txtPeso");
        TextBox id = Programa.Campo<TextBox>(stack, "txtId");
        // The grid is static and shared with other tests, so it is emptied first and again at the
        // end.
        Programa.Ui(() => childStack.dGrid.Rows.Clear());

        Programa.Pesar(1.2345);
        Programa.Espera(() => peso.Text == "1,2345", 10, "weight shown");
        Programa.Ui(() => id.Text = "M1");
        Programa.Clic(stack, "btnBalanza");
        Programa.Pesar(0.75);
        Programa.Espera(() => peso.Text == "0,75", 10, "second weight shown");
        Programa.Ui(() => id.Text = "M2");
        Programa.Clic(stack, "btnBalanza");
        Programa.Ui(() => id.Text = "");
        // Pressing with an empty Id still fills a row, holding an empty Id and the last weight
        // shown, 0,75.
        Programa.Clic(stack, "btnBalanza");

        // Grid cells are read on the UI thread that owns them; the first column numbers the rows
        // from 1.
        Programa.Ui(() =>
        {
            DataGridViewRowCollection filas = childStack.dGrid.Rows;
            Assert.Equal(new object[] { 1, "M1", "1,2345" }, new[] { filas[0].Cells[0].Value, filas[0].Cells[1].Value, filas[0].Cells[2].Value });
            Assert.Equal(new object[] { 2, "M2", "0,75" }, new[] { filas[1].Cells[0].Value, filas[1].Cells[1].Value, filas[1].Cells[2].Value });
            Assert.Equal("", filas[2].Cells[1].Value);
            Assert.Equal("0,75", filas[2].Cells[2].Value);
            childStack.dGrid.Rows.Clear();
        });
    }

    [Fact]
    public void Balance_reads_weighs_tares_and_reconnects()
    {
        // Lines end with CR alone; those without "stable" are read while the pan settles.
        Programa.Pesar(2.5);
        Programa.Espera(() => Balance.Weight == 2.5 && Balance.GetStatus == Balance.Status.Ok, 10, "settling weight");
        Programa.Espera(() => Balance.IsStable, 10, "stable weight");
        // The text ends in the weight with a dot and four decimals, 2.5 as 2.5000, unlike the
        // comma shown in the stack window.
        Assert.EndsWith("2.5000 g stable", Balance.Text);

        Programa.Ui(() => Balance.Tare());
        Programa.Espera(() => Balance.Weight == 0, 10, "tare");

        Programa.Ui(() => Balance.Disconnect());
        Assert.Equal(Balance.Status.Unknown, Balance.GetStatus);
        // Connect answers false for a port that does not exist and false again for COM1 while it
        // is already open; only the first connection to COM1 returns true.
        Assert.False(Programa.Ui(() => Balance.Connect("NO_HAY_PUERTO")));
        Assert.True(Programa.Ui(() => Balance.Connect("COM1")));
        Assert.False(Programa.Ui(() => Balance.Connect("COM1")));
        Programa.Pesar(1.5);
        // The new weight arriving shows that readings resume after the reconnection.
        Programa.Espera(() => Balance.Weight == 1.5, 10, "weight after reconnecting");
    }
}
