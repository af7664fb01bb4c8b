using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BRADERIA
{
    /// <summary>
    /// Main window, MDI parent of the menu, the sample table and the analysis window. Load sets
    /// the instrument going before the windows are made, because they read what it loads.
    /// </summary>
    public class MainContainer : Form
    {
        private childMenu menu;
        private childStack stack;
        private Analisis analisis;
        /// <summary>
        /// Places and sizes of the three windows. It lies in Config, not in Config\Aplicaciones,
        /// where every file is read as an application.
        /// </summary>
        private string VentanasPath;
        private IContainer components = null;

        public MainContainer()
        {
            InitializeComponent();
        }

        private void MainContainer_Load(object sender, EventArgs e)
        {
            classBRADERIA.class_Init();
            classBRADERIA.Read_params_from_disk(Application.StartupPath + @"\Config\Aplicaciones");
            classBRADERIA.muestreo_On();
            VentanasPath = Application.StartupPath + @"\Config\Ventanas.xml";

            menu = new childMenu(this);
            stack = new childStack(this);
            analisis = new Analisis(this);
            Form[] ventanas = { menu, stack, analisis };

            DataSet ds = new DataSet();
            if (File.Exists(VentanasPath)) ds.ReadXml(VentanasPath);
            int x = 0;
            for (int i = 0; i < ventanas.Length; i++)
            {
                ventanas[i].MdiParent = this;
                ventanas[i].StartPosition = FormStartPosition.Manual;
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > i)
                {
                    DataRow r = ds.Tables[0].Rows[i];
                    ventanas[i].Location = new Point(Convert.ToInt32(r["X"]), Convert.ToInt32(r["Y"]));
                    ventanas[i].Size = new Size(Convert.ToInt32(r["Ancho"]), Convert.ToInt32(r["Alto"]));
                }
                else
                {
                    // Plain default: side by side from the left, the analysis window taking the
                    // rest of the width.
                    ventanas[i].Location = new Point(x, 0);
                    if (ventanas[i] == analisis)
                        analisis.Size = new Size(Math.Max(ClientSize.Width - x - 8, 400), Math.Max(ClientSize.Height - 8, 300));
                    x += ventanas[i].Width;
                }
                ventanas[i].Show();
            }
        }

        /// <summary>
        /// Writes the current place and size of the three windows, in the order Load reads them.
        /// </summary>
        public void Save_Ventanas_to_disk()
        {
            DataSet ds = new DataSet("Ventanas");
            DataTable dt = ds.Tables.Add("Ventana");
            dt.Columns.Add("Nombre");
            dt.Columns.Add("X");
            dt.Columns.Add("Y");
            dt.Columns.Add("Ancho");
            dt.Columns.Add("Alto");
            foreach (Form f in new Form[] { menu, stack, analisis })
                dt.Rows.Add(new object[] { f.Name, f.Left, f.Top, f.Width, f.Height });
            ds.WriteXml(VentanasPath);
        }

        private void MainContainer_FormClosed(object sender, FormClosedEventArgs e)
        {
            classBRADERIA.muestreo_Off();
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
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.ClientSize = new Size(1280, 800);
            this.IsMdiContainer = true;
            this.Name = "MainContainer";
            this.Text = "BRADERIA";
            this.WindowState = FormWindowState.Maximized;
            this.FormClosed += new FormClosedEventHandler(this.MainContainer_FormClosed);
            this.Load += new EventHandler(this.MainContainer_Load);
            this.ResumeLayout(false);
        }
    }
}
