/*
 * An MDI container window that, on load, opens one Presion child pinned at the top-left and sized
 * to the parent minus 10 pixels each way; mouse moves and double clicks over the parent reapply
 * that size. The static cerrada flag is false from load until the window closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BRADERIA
{
    public class PadreFrm : Form
    {
        /// <summary>
        /// Static, so it is shared by every instance, and true before any instance has loaded.
        /// </summary>
        public static bool cerrada = true;
        private Presion opresion;
        private IContainer components = null;

        public PadreFrm()
        {
            InitializeComponent();
        }

        private void PadreFrm_Load(object sender, EventArgs e)
        {
            cerrada = false;
            opresion = new Presion();
            opresion.StartPosition = FormStartPosition.Manual;
            opresion.Location = new Point(0, 0);
            // For example, a 1000x600 parent gives a 990x590 child.
            opresion.Size = new Size(this.Width - 10, this.Height - 10);
            opresion.MdiParent = this;
            opresion.Show();
        }
        /// <summary>
        /// Uses the opresion created in PadreFrm_Load.
        /// </summary>
        private void FrmResize()
        {
            opresion.StartPosition = FormStartPosition.Manual;
            opresion.Location = new Point(0, 0);
            opresion.Size = new Size(this.Width - 10, this.Height - 10);
            opresion.Show();
        }
        private void PadreFrm_MouseMove(object sender, MouseEventArgs e)
        {
            FrmResize();
        }

        private void PadreFrm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            FrmResize();
        }

        private void PadreFrm_FormClosed(object sender, FormClosedEventArgs e)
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

        /// <summary>
        /// Hooks up the four event handlers above; without it none of them runs.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PadreFrm));
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1149, 640);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.IsMdiContainer = true;
            this.Margin = new Padding(4, 4, 4, 4);
            this.Name = "PadreFrm";
            this.Text = "Formulario de monitorización de los controladores";
            this.WindowState = FormWindowState.Maximized;
            this.FormClosed += new FormClosedEventHandler(this.PadreFrm_FormClosed);
            this.Load += new EventHandler(this.PadreFrm_Load);
            this.MouseDoubleClick += new MouseEventHandler(this.PadreFrm_MouseDoubleClick);
            this.MouseMove += new MouseEventHandler(this.PadreFrm_MouseMove);
            this.ResumeLayout(false);
        }
    }
}
