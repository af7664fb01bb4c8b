/*
 * A window of command buttons built by reflection when it is constructed. Each public const byte
 * field of classBRADERIA, bar one limit, becomes a button whose Tag holds the constant's value.
 * All the buttons share btnComando_Click, which sends that value. Load only sets the title by
 * language and the back colour, and the static cerrada flag is false while a window is open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace BRADERIA
{
    /// <summary>
    /// Manual functions: one button for each instrument command that classBRADERIA names, labelled
    /// with its name. A button sends its command with Send_Cmd, with whatever payload bytes
    /// Cmd_buffer holds at that moment.
    /// </summary>
    public class manualFrm : Form
    {
        public static bool cerrada = true;
        private FlowLayoutPanel panelComandos;
        private IContainer components = null;

        public manualFrm()
        {
            InitializeComponent();
            // The commands are the byte constants of classBRADERIA; MAX_CRISOL_TEMP is a limit,
            // not a command.
            foreach (FieldInfo f in typeof(classBRADERIA).GetFields())
            {
                // IsLiteral keeps only const fields, so a static readonly byte gets no button.
                if (!f.IsLiteral || f.FieldType != typeof(byte) || f.Name == "MAX_CRISOL_TEMP") continue;
                Button b = new Button();
                b.Name = "btn" + f.Name;
                b.Text = f.Name;
                // GetValue(null) works because const fields are static. The boxed byte is unboxed
                // by the (byte) cast in the click handler, which needs the exact type that the
                // FieldType check ensures.
                b.Tag = f.GetValue(null);
                b.Size = new Size(150, 40);
                b.BackColor = Color.White;
                b.Click += new EventHandler(this.btnComando_Click);
                panelComandos.Controls.Add(b);
            }
        }

        private void manualFrm_Load(object sender, EventArgs e)
        {
            cerrada = false;
            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.Español)
                Text = "Funciones Manuales";
            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.English)
                Text = "Manual Functions";
            BackColor = classBRADERIA.color;
        }

        private void btnComando_Click(object sender, EventArgs e)
        {
            classBRADERIA.Send_Cmd((byte)((Button)sender).Tag);
        }

        private void manualFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            cerrada = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelComandos = new FlowLayoutPanel();
            this.SuspendLayout();
            this.panelComandos.AutoScroll = true;
            this.panelComandos.Dock = DockStyle.Fill;
            this.panelComandos.Name = "panelComandos";
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(640, 580);
            this.Controls.Add(this.panelComandos);
            this.Name = "manualFrm";
            this.Text = "Funciones Manuales";
            this.FormClosed += new FormClosedEventHandler(this.manualFrm_FormClosed);
            this.Load += new EventHandler(this.manualFrm_Load);
            this.ResumeLayout(false);
        }
    }
}
