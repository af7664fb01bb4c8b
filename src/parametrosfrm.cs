/*
 * Loads the active application's parameter set from the Config\Aplicaciones folder under the
 * startup path and binds it to a two-column grid where only the value column can be edited. On
 * save, each value cell is read by a fixed row index, converted to the field's type, and stored in
 * classBRADERIA.parametros and in a fixed column of XML_params row 0. Temperature and stirrer
 * setpoints are packed into Cmd_buffer and sent to the device before the set is written to disk.
 * Rows 18, 19 and 20 are edited through combo boxes placed over the cell, and each selection
 * writes the file and reloads the grid. The static cerrada flag records whether an instance is
 * open.
 */
using System;
using System.Windows.Forms;

namespace BRADERIA
{
    /// <summary>
    /// Parameter editor for the active application. The value column of each grid row is copied
    /// into classBRADERIA.parametros and XML_params, temperature and stirrer setpoints go to the
    /// device, and the set is written to its XML file.
    /// </summary>
    public class parametrosFrm : Form
    {
        /// <summary>
        /// Set in Load and used to build every read and save path, so no other handler works before
        /// Load has run.
        /// </summary>
        private string ApplDirPath;
        /// <summary>
        /// Written by dGrid_CurrentCellChanged when the user enters row 18, 19 or 20;
        /// comboApp_SelectedIndexChanged reads it to pick the cell it overwrites.
        /// </summary>
        private int ComboRow;
        private DataGrid dGrid;
        private Button btnSave;
        private ComboBox comboApp;
        private ComboBox comboLeng;
        private ComboBox comboUnit;
        private TableLayoutPanel tlpRes;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Static, so all instances share it: it is false from Load until FormClosed sets it back
        /// to true.
        /// </summary>
        public static bool cerrada = true;

        public parametrosFrm()
        {
            InitializeComponent();
        }

        private void parametrosFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            cerrada = true;
        }


        /// <summary>
        /// If leng is neither language, the designer's captions stay. These captions are set only
        /// here, so a later language change shows on the next Load.
        /// </summary>
        private void parametrosFrm_Load(object sender, EventArgs e)
        {           
            cerrada = false;
//****************** LENGUAJE *************************************************************
            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.Español)
            {
                Text = "RELACION DE PARAMETROS DEL EQUIPO";
                btnSave.Text = "Activar y guardar cambios";
            }
            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.English)
            {
                Text = "ANALYZER PARAMETERS";
                btnSave.Text = "Enable and Save Changes";
            }
//**************** Read configurations from disk ******************************************
            ApplDirPath = Application.StartupPath + @"\Config\Aplicaciones";
            // The grid binding and the comboApp list below both read classBRADERIA state after
            // this call.
            classBRADERIA.Read_params_from_disk(ApplDirPath);
            dGrid.DataSource = classBRADERIA.ApplicationParameters;
            // A DataGrid uses a table style only when its MappingName equals the bound table's
            // TableName, which is why the name is copied from the table itself.
            DataGridTableStyle dT = new DataGridTableStyle();
            dT.DataGrid = dGrid;
            dT.MappingName = classBRADERIA.ApplicationParameters.TableName;
            dT.ColumnHeadersVisible = true;
            dT.RowHeadersVisible = true; dT.RowHeaderWidth = 4;
            dT.PreferredRowHeight = 21;
            dT.SelectionBackColor = System.Drawing.Color.Blue;
            dT.AllowSorting = false;


            DataGridTextBoxColumn Tc = new DataGridTextBoxColumn();
            // Column styles map by column name; the Caption is used here and matches the name
            // unless a caption has been set separately.
            Tc.MappingName = classBRADERIA.ApplicationParameters.Columns[0].Caption;
            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.Español)  Tc.HeaderText = "Parámetro";
            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.English)  Tc.HeaderText = "Parametr";
            Tc.TextBox.Enabled = true;
            // A read-only name column leaves only the value column (index 1) editable, and
            // SalvarCambios reads only that column.
            Tc.Width = 180;Tc.ReadOnly = true; 
            dT.GridColumnStyles.Add(Tc);


            DataGridTextBoxColumn Te = new DataGridTextBoxColumn();
            Te.MappingName = classBRADERIA.ApplicationParameters.Columns[1].Caption;
            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.Español)  Te.HeaderText = "Valores";
            if (classBRADERIA.parametros.leng == classBRADERIA.Lenguaje.English)  Te.HeaderText = "Values";
            Te.TextBox.Enabled = true; Te.Width = 160;
            dT.GridColumnStyles.Add(Te);
//**********************************************************************
            dGrid.TableStyles.Add(dT);
            dGrid.Refresh();
            comboApp.Items.Clear();
            // Fills the list from the first Aplicaciones.n entries of nombres.
            for (int i = 0; i < classBRADERIA.Aplicaciones.n; i++)
                comboApp.Items.Add(classBRADERIA.Aplicaciones.nombres[i].ToString());
//*********************** Lenguaje ***********************************************
            comboLeng.Items.Clear();
            // Insertion order matters: comboLeng_SelectedIndexChanged treats index 0 as Español
            // and index 1 as English.
            comboLeng.Items.Add("Español");
            comboLeng.Items.Add("English");
//************************************************************************
            comboUnit.Items.Clear();
            // Index 0 and index 1 match the two branches in comboUnit_SelectedIndexChanged.
            comboUnit.Items.Add("% CaC2");
            comboUnit.Items.Add("Litraje");
            BackColor = classBRADERIA.color;
        }


        /// <summary>
        /// Double-clicking the form background closes it, which fires FormClosed and sets cerrada.
        /// </summary>
        private void parametrosFrm_DoubleClick(object sender, EventArgs e)
        {
            Close();
        }

        private void btnSave_Click_1(object sender, EventArgs e)
        {
            SalvarCambios();
        }

        /// <summary>
        /// Grid rows 0–10 go to the XML columns with the same index. After that the mapping
        /// changes: 11→13, 12→14, 13→15, 14–17→18–21, 19→35, 21→12 and 22→16. Rows 18 and 20 are
        /// not read here. Values and device commands handled before a failing conversion stay
        /// applied, because the catch only reports the error.
        /// </summary>
        private void SalvarCambios()
        {
            ushort SPb; DataGridCell DGC = new DataGridCell();
            // SACAR PARAMETROS DEL EDITABLE MALLAPARAMETROS DE INTERVALOS
            try
            {
                DataGridCell DGCel = new DataGridCell(); DGCel.ColumnNumber = 1; 
                DGCel.RowNumber = 0;
                // Row 0 is kept as text; all other rows go through Convert, which throws on bad
                // text.
                classBRADERIA.parametros.BalancePort = dGrid[DGCel].ToString();
                classBRADERIA.XML_params.Tables[0].Rows[0][0] = classBRADERIA.parametros.BalancePort;
                DGCel.RowNumber = 1;
                classBRADERIA.parametros.Blanco = Convert.ToDouble(dGrid[DGCel]);
                classBRADERIA.XML_params.Tables[0].Rows[0][1] = classBRADERIA.parametros.Blanco;
                DGCel.RowNumber = 2;
                classBRADERIA.parametros.Coeff_calibracion = Convert.ToDouble(dGrid[DGCel]);
                // Rounds to six decimals, for example 0.12345678 becomes 0.123457. The rounded
                // value is the one stored in the XML.
                classBRADERIA.parametros.Coeff_calibracion = Math.Round(classBRADERIA.parametros.Coeff_calibracion, 6);             
                classBRADERIA.XML_params.Tables[0].Rows[0][2] = classBRADERIA.parametros.Coeff_calibracion;
                DGCel.RowNumber = 3;
                // Convert.ToUInt16 throws OverflowException below 0 or above 65535, and the catch
                // below handles it.
                classBRADERIA.parametros.Tiempo_analisis = Convert.ToUInt16(dGrid[DGCel]);
                classBRADERIA.XML_params.Tables[0].Rows[0][3] = classBRADERIA.parametros.Tiempo_analisis;
                DGCel.RowNumber = 4;
                classBRADERIA.parametros.Tiempo_blanco = Convert.ToUInt16(dGrid[DGCel]);
                classBRADERIA.XML_params.Tables[0].Rows[0][4] = classBRADERIA.parametros.Tiempo_blanco;
                DGCel.RowNumber = 5;
                classBRADERIA.parametros.Tiempo_dosif_Reactivo = Convert.ToUInt16(dGrid[DGCel]);
                classBRADERIA.XML_params.Tables[0].Rows[0][5] = classBRADERIA.parametros.Tiempo_dosif_Reactivo;
                DGCel.RowNumber = 6;
                classBRADERIA.parametros.Tiempo_limpieza = Convert.ToUInt16(dGrid[DGCel]);
                classBRADERIA.XML_params.Tables[0].Rows[0][6] = classBRADERIA.parametros.Tiempo_limpieza;
                DGCel.RowNumber = 7;
                classBRADERIA.parametros.Tiempo_despresurizacion = Convert.ToUInt16(dGrid[DGCel]);
                classBRADERIA.XML_params.Tables[0].Rows[0][7] = classBRADERIA.parametros.Tiempo_despresurizacion;
                DGCel.RowNumber = 8;
                classBRADERIA.parametros.Tiempo_lavado = Convert.ToUInt16(dGrid[DGCel]);
                classBRADERIA.XML_params.Tables[0].Rows[0][8] = classBRADERIA.parametros.Tiempo_lavado;                
                DGCel.RowNumber = 9;
                classBRADERIA.parametros.Tiempo_secado = Convert.ToUInt16(dGrid[DGCel]);
                classBRADERIA.XML_params.Tables[0].Rows[0][9] = classBRADERIA.parametros.Tiempo_secado;
                DGCel.RowNumber = 10;
                classBRADERIA.parametros.Tiempo_retardo_agitacion = Convert.ToUInt16(dGrid[DGCel]);
                classBRADERIA.XML_params.Tables[0].Rows[0][10] = classBRADERIA.parametros.Tiempo_retardo_agitacion;


                DGCel.RowNumber = 11;
                // Convert.ToByte rejects values above 255, and the next line limits the value to
                // MAX_CRISOL_TEMP before it is stored or sent.
                classBRADERIA.parametros.Temperatura_crisol = Convert.ToByte(dGrid[DGCel]);
                if (classBRADERIA.parametros.Temperatura_crisol > classBRADERIA.MAX_CRISOL_TEMP) classBRADERIA.parametros.Temperatura_crisol = classBRADERIA.MAX_CRISOL_TEMP;
                classBRADERIA.XML_params.Tables[0].Rows[0][13] = classBRADERIA.parametros.Temperatura_crisol;
                // The Setpoint result is split into high byte Cmd_buffer[3] and low byte
                // Cmd_buffer[2]; for example, 0x1234 gives [3]=0x12 and [2]=0x34. Cmd_buffer is
                // shared, so both bytes are set immediately before each Send_Cmd.
                SPb = (ushort)classBRADERIA.Setpoint(classBRADERIA.parametros.Temperatura_crisol, 0);
                classBRADERIA.Cmd_buffer[3] = (byte)((SPb) >> 8);
                classBRADERIA.Cmd_buffer[2] = (byte)((SPb) % 256);
                classBRADERIA.Send_Cmd(classBRADERIA.TEMP_SETUP_A);
              

                DGCel.RowNumber = 12;
                classBRADERIA.parametros.Temperatura_oven = Convert.ToByte(dGrid[DGCel]);
                classBRADERIA.XML_params.Tables[0].Rows[0][14] = classBRADERIA.parametros.Temperatura_oven;
                // Same packing as the crucible setpoint, with 1 as Setpoint's second argument and
                // TEMP_SETUP_OVEN as the command.
                SPb = (ushort)classBRADERIA.Setpoint(classBRADERIA.parametros.Temperatura_oven, 1);
                classBRADERIA.Cmd_buffer[3] = (byte)((SPb) >> 8);
                classBRADERIA.Cmd_buffer[2] = (byte)((SPb) % 256);
                classBRADERIA.Send_Cmd(classBRADERIA.TEMP_SETUP_OVEN);

                DGCel.RowNumber = 13;
                // Stirrer value must be 40–100. Outside that range the method returns before rows
                // 14 onward are read and before any file is saved.
                SPb = Convert.ToByte(dGrid[DGCel]);
                if ((SPb > 100) || (SPb < 40))
                    {
                    MessageBox.Show("Error. Valor fuera de márgen");
                    return;
                }
                
                classBRADERIA.parametros.V_agitador = Convert.ToByte(SPb);
                classBRADERIA.XML_params.Tables[0].Rows[0][15] = classBRADERIA.parametros.V_agitador;                 
                // Reverses the scale and multiplies by 200: 40 becomes 100*200=20000 (0x4E20), 70
                // becomes 14000, and 100 becomes 40*200=8000. The largest result, 20000, fits in a
                // ushort.
                SPb = (ushort)(100 - SPb + 40);
                SPb *= 200;
                classBRADERIA.Cmd_buffer[3] = (byte)((SPb) >> 8);
                classBRADERIA.Cmd_buffer[2] = (byte)((SPb) % 256);
                classBRADERIA.Send_Cmd(classBRADERIA.AGITADOR_SETUP);

                DGCel.RowNumber = 14;
                // Rows 14–17 fill Coeficientes[0..3] and XML columns 18–21 in the same order.
                classBRADERIA.parametros.Coeficientes[0] = Convert.ToDouble(dGrid[DGCel]);
                classBRADERIA.XML_params.Tables[0].Rows[0][18] = classBRADERIA.parametros.Coeficientes[0];

                DGCel.RowNumber = 15;
                classBRADERIA.parametros.Coeficientes[1] = Convert.ToDouble(dGrid[DGCel]);
                classBRADERIA.XML_params.Tables[0].Rows[0][19] = classBRADERIA.parametros.Coeficientes[1];

                DGCel.RowNumber = 16;
                classBRADERIA.parametros.Coeficientes[2] = Convert.ToDouble(dGrid[DGCel]);
                classBRADERIA.XML_params.Tables[0].Rows[0][20] = classBRADERIA.parametros.Coeficientes[2];

                DGCel.RowNumber = 17;
                classBRADERIA.parametros.Coeficientes[3] = Convert.ToDouble(dGrid[DGCel]);
                classBRADERIA.XML_params.Tables[0].Rows[0][21] = classBRADERIA.parametros.Coeficientes[3];
 
                DGCel.RowNumber = 19;
                classBRADERIA.parametros.unidad_medida = Convert.ToString(dGrid[DGCel]);
                classBRADERIA.XML_params.Tables[0].Rows[0][35] = classBRADERIA.parametros.unidad_medida;

                DGCel.RowNumber = 21;
                // Row 21 goes to column 12, which is earlier than the columns written above.
                classBRADERIA.parametros.Temperatura_secado = Convert.ToByte(dGrid[DGCel]);
                classBRADERIA.XML_params.Tables[0].Rows[0][12] = classBRADERIA.parametros.Temperatura_secado;

                DGCel.RowNumber = 22;
                classBRADERIA.parametros.Tiempo_llenado_trampa = Convert.ToByte(dGrid[DGCel]);
                classBRADERIA.XML_params.Tables[0].Rows[0][16] = classBRADERIA.parametros.Tiempo_llenado_trampa;
                // Saved under the active application's name, column 33. The line after the try
                // saves again under the name in grid row 18.
                classBRADERIA.Save_Applications_to_disk(ApplDirPath + @"\"+classBRADERIA.XML_params.Tables[0].Rows[0][33] + ".xml");
                
                
                // PARA QUE SE ACTUALICEN LOS CAMBIOS ENSEGUIDA
                classBRADERIA.Read_params_from_disk(ApplDirPath);
                // Rebinding to the reloaded table makes the grid show the stored values, such as
                // the rounded coefficient and the clamped crucible temperature.
                dGrid.DataSource = classBRADERIA.ApplicationParameters;
                dGrid.Refresh();
            }
            catch
            {
                // Catches any exception in the try, including conversion, device-command and disk
                // errors, and skips the second save below.
                MessageBox.Show("Error de entrada de datos");
                return;
            }
            // The grid has just been rebound, so row 18 is read from the reloaded data.
            DGC.ColumnNumber = 1;
            DGC.RowNumber = 18;
            classBRADERIA.Save_Applications_to_disk(ApplDirPath + @"\" +dGrid[DGC].ToString()+ ".xml");
        }

        /// <summary>
        /// Each click opens a new non-modal manualFrm window; earlier windows stay open.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            manualFrm manual = new manualFrm();
            manual.Show();
        }

        /// <summary>
        /// Same behaviour as button1_Click.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            manualFrm manual = new manualFrm();
            manual.Show();
        }


/// <summary>
/// Writes the chosen name into the cell, hides the combo, and marks that application as active. At
/// that point XML_params holds the chosen file's data, so the save below writes the same set back
/// under its own name before the grid reloads.
/// </summary>
private void comboApp_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataGridCell DGC = new DataGridCell();
            DGC.RowNumber = ComboRow;
            DGC.ColumnNumber = 1;
            dGrid[DGC] = comboApp.Text;
            comboApp.Visible = false;
            Activar_Applicacion(comboApp.Text);

            classBRADERIA.Save_Applications_to_disk(ApplDirPath + @"\" + comboApp.Text + ".xml");
            classBRADERIA.Read_params_from_disk(ApplDirPath);
            dGrid.DataSource = classBRADERIA.ApplicationParameters;
            dGrid.Refresh();
        }

        /// <summary>
        /// Any cell change hides comboApp. The unit and language combos are hidden only by their
        /// own selection handlers. A combo opens only for column 1 of rows 18, 19 and 20.
        /// </summary>
        private void dGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            if (comboApp.Visible) comboApp.Visible = false;           
            if (dGrid.CurrentCell.ColumnNumber != 1) return;

          
            if (dGrid.CurrentCell.RowNumber == 18)
            {
                ComboRow = dGrid.CurrentCell.RowNumber;
                // GetCellBounds is relative to the grid. Adding dGrid.Left and Top places the
                // combo correctly because the grid sits in tlpRes at the form's origin.
                int h = dGrid.GetCellBounds(dGrid.CurrentCell.RowNumber, dGrid.CurrentCell.ColumnNumber).Height;
                int w = dGrid.GetCellBounds(dGrid.CurrentCell.RowNumber, dGrid.CurrentCell.ColumnNumber).Width;
                int ax = dGrid.GetCellBounds(dGrid.CurrentCell.RowNumber, dGrid.CurrentCell.ColumnNumber).X + dGrid.Left;
                int ay = dGrid.GetCellBounds(dGrid.CurrentCell.RowNumber, dGrid.CurrentCell.ColumnNumber).Y + dGrid.Top;
                if (ComboRow == 18)
                {
                    comboApp.Left = ax;
                    comboApp.Top = ay;
                    comboApp.Height = h;
                    comboApp.Width = w;
                    comboApp.Visible = true;
                    // Dropping the list open right away lets a single click pick the value.
                    comboApp.DroppedDown = true;
                }      
            }
            if (dGrid.CurrentCell.RowNumber == 19)
            {
                ComboRow = dGrid.CurrentCell.RowNumber;
                int h = dGrid.GetCellBounds(dGrid.CurrentCell.RowNumber, dGrid.CurrentCell.ColumnNumber).Height;
                int w = dGrid.GetCellBounds(dGrid.CurrentCell.RowNumber, dGrid.CurrentCell.ColumnNumber).Width;
                int ax = dGrid.GetCellBounds(dGrid.CurrentCell.RowNumber, dGrid.CurrentCell.ColumnNumber).X + dGrid.Left;
                int ay = dGrid.GetCellBounds(dGrid.CurrentCell.RowNumber, dGrid.CurrentCell.ColumnNumber).Y + dGrid.Top;
                if (ComboRow == 19)
                {
                    comboUnit.Left = ax;
                    comboUnit.Top = ay;
                    comboUnit.Height = h;
                    comboUnit.Width = w;
                    comboUnit.Visible = true;
                    comboUnit.DroppedDown = true;
                }
            }
            if (dGrid.CurrentCell.RowNumber == 20)
            {
                ComboRow = dGrid.CurrentCell.RowNumber;
                int h = dGrid.GetCellBounds(dGrid.CurrentCell.RowNumber, dGrid.CurrentCell.ColumnNumber).Height;
                int w = dGrid.GetCellBounds(dGrid.CurrentCell.RowNumber, dGrid.CurrentCell.ColumnNumber).Width;
                int ax = dGrid.GetCellBounds(dGrid.CurrentCell.RowNumber, dGrid.CurrentCell.ColumnNumber).X + dGrid.Left;
                int ay = dGrid.GetCellBounds(dGrid.CurrentCell.RowNumber, dGrid.CurrentCell.ColumnNumber).Y + dGrid.Top;
                if (ComboRow == 20)
                {
                    comboLeng.Left = ax;
                    comboLeng.Top = ay;
                    comboLeng.Height = h;
                    comboLeng.Width = w;
                    comboLeng.Visible = true;
                    comboLeng.DroppedDown = true;
                }
            }
        }

   /// <summary>
   /// Every file in the folder is read as XML and its column 32 is set to "false". Then only
   /// ApplName's file is set to "true", so exactly one file ends up flagged active. This also sets
   /// Aplicaciones.n to the number of files and leaves XML_params holding the chosen application's
   /// data.
   /// </summary>
   private void Activar_Applicacion(string ApplName)
        {
            int i = 0;
            string[] files;
            string r;
            files = System.IO.Directory.GetFiles(ApplDirPath);
            i=System.IO.Directory.GetFiles(ApplDirPath).Length; classBRADERIA.Aplicaciones.n = i; 
            for (int j = 0; j < i; j++)
            {
                r = files[j];
                // Without Clear, ReadXml would add to the rows already loaded, and Rows[0] would
                // still be the first file's row.
                classBRADERIA.XML_params.Clear();
                classBRADERIA.XML_params.ReadXml(r);
                classBRADERIA.XML_params.Tables[0].Rows[0][32]="false";
                classBRADERIA.XML_params.WriteXml(r);
            }
            classBRADERIA.XML_params.Clear();
            classBRADERIA.XML_params.ReadXml(ApplDirPath+@"\"+ApplName+".xml");
            classBRADERIA.XML_params.Tables[0].Rows[0][32] ="true";
            classBRADERIA.XML_params.WriteXml(ApplDirPath + @"\" + ApplName + ".xml");
        }

        /// <summary>
        /// Updates leng and XML column 34 as soon as the user selects. This form's captions change
        /// only on its next Load.
        /// </summary>
        private void comboLeng_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataGridCell DGC = new DataGridCell();
            DGC.RowNumber = 20;
            DGC.ColumnNumber = 1;
            dGrid[DGC] = comboLeng.Text;
            comboLeng.Visible = false;

            if (comboLeng.SelectedIndex == 0)
            {
                classBRADERIA.parametros.leng = classBRADERIA.Lenguaje.Español;
                classBRADERIA.XML_params.Tables[0].Rows[0][34] = "Español";
            }
            if (comboLeng.SelectedIndex == 1)
            {
                classBRADERIA.parametros.leng = classBRADERIA.Lenguaje.English;
                classBRADERIA.XML_params.Tables[0].Rows[0][34] = "English";
            }
            // The file name is the application's name, column 33 of the loaded set.
            classBRADERIA.Save_Applications_to_disk(ApplDirPath + @"\" + Convert.ToString(classBRADERIA.XML_params.Tables[0].Rows[0][33]) + ".xml");
            classBRADERIA.Read_params_from_disk(ApplDirPath);
            dGrid.DataSource = classBRADERIA.ApplicationParameters;
            dGrid.Refresh();
        }

        /// <summary>
        /// Index 0 stores "% CaC2" and index 1 stores "Litraje", in both parametros and XML column
        /// 35. SalvarCambios also reads this value from grid row 19.
        /// </summary>
        private void comboUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataGridCell DGC = new DataGridCell();
            DGC.RowNumber = 19;
            DGC.ColumnNumber = 1;
            dGrid[DGC] = comboUnit.Text;
            comboUnit.Visible = false;

            if (comboUnit.SelectedIndex == 0)
            {
                classBRADERIA.parametros.unidad_medida = "% CaC2";
                classBRADERIA.XML_params.Tables[0].Rows[0][35] = "% CaC2";
            }
            if (comboUnit.SelectedIndex == 1)
            {
                classBRADERIA.parametros.unidad_medida = "Litraje";
                classBRADERIA.XML_params.Tables[0].Rows[0][35] = "Litraje";
            }
            // Saved under the active application's name, column 33, as the language handler does.
            classBRADERIA.Save_Applications_to_disk(ApplDirPath + @"\" + classBRADERIA.XML_params.Tables[0].Rows[0][33] + ".xml");
            classBRADERIA.Read_params_from_disk(ApplDirPath);
            dGrid.DataSource = classBRADERIA.ApplicationParameters;
            dGrid.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout is a one-column table with the grid in the 90% row and the save button in the
        /// 10% row. The three combos start hidden at fixed positions until dGrid_CurrentCellChanged
        /// moves them over a cell.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(parametrosFrm));
            this.dGrid = new System.Windows.Forms.DataGrid();
            this.btnSave = new System.Windows.Forms.Button();
            this.comboApp = new System.Windows.Forms.ComboBox();
            this.comboLeng = new System.Windows.Forms.ComboBox();
            this.comboUnit = new System.Windows.Forms.ComboBox();
            this.tlpRes = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.dGrid)).BeginInit();
            this.tlpRes.SuspendLayout();
            this.SuspendLayout();
            // 
            // dGrid
            // 
            this.dGrid.AllowSorting = false;
            this.dGrid.AlternatingBackColor = System.Drawing.Color.White;
            this.dGrid.BackColor = System.Drawing.Color.White;
            this.dGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dGrid.CaptionBackColor = System.Drawing.Color.Teal;
            this.dGrid.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.dGrid.CaptionForeColor = System.Drawing.Color.White;
            this.dGrid.DataMember = "";
            this.dGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dGrid.FlatMode = true;
            this.dGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dGrid.ForeColor = System.Drawing.Color.Black;
            this.dGrid.GridLineColor = System.Drawing.Color.Silver;
            this.dGrid.HeaderBackColor = System.Drawing.Color.Black;
            this.dGrid.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.dGrid.HeaderForeColor = System.Drawing.Color.White;
            this.dGrid.LinkColor = System.Drawing.Color.Purple;
            this.dGrid.Location = new System.Drawing.Point(4, 4);
            this.dGrid.Margin = new System.Windows.Forms.Padding(4);
            this.dGrid.Name = "dGrid";
            this.dGrid.ParentRowsBackColor = System.Drawing.Color.Gray;
            this.dGrid.ParentRowsForeColor = System.Drawing.Color.White;
            this.dGrid.PreferredColumnWidth = 170;
            this.dGrid.PreferredRowHeight = 21;
            this.dGrid.RowHeadersVisible = false;
            this.dGrid.RowHeaderWidth = 4;
            this.dGrid.SelectionBackColor = System.Drawing.Color.Maroon;
            this.dGrid.SelectionForeColor = System.Drawing.Color.White;
            this.dGrid.Size = new System.Drawing.Size(549, 669);
            this.dGrid.TabIndex = 0;
            this.dGrid.CurrentCellChanged += new System.EventHandler(this.dGrid_CurrentCellChanged);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.Black;
            this.btnSave.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(4, 681);
            this.btnSave.Margin = new System.Windows.Forms.Padding(4);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(549, 68);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Activar y guardar cambios";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click_1);
            // 
            // comboApp
            // 
            this.comboApp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboApp.FormattingEnabled = true;
            this.comboApp.Location = new System.Drawing.Point(261, 485);
            this.comboApp.Margin = new System.Windows.Forms.Padding(4);
            this.comboApp.Name = "comboApp";
            this.comboApp.Size = new System.Drawing.Size(132, 28);
            this.comboApp.TabIndex = 4;
            this.comboApp.Visible = false;
            this.comboApp.SelectedIndexChanged += new System.EventHandler(this.comboApp_SelectedIndexChanged);
            // 
            // comboLeng
            // 
            this.comboLeng.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboLeng.FormattingEnabled = true;
            this.comboLeng.Location = new System.Drawing.Point(261, 508);
            this.comboLeng.Margin = new System.Windows.Forms.Padding(4);
            this.comboLeng.Name = "comboLeng";
            this.comboLeng.Size = new System.Drawing.Size(132, 28);
            this.comboLeng.TabIndex = 5;
            this.comboLeng.Visible = false;
            this.comboLeng.SelectedIndexChanged += new System.EventHandler(this.comboLeng_SelectedIndexChanged);
            // 
            // comboUnit
            // 
            this.comboUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboUnit.FormattingEnabled = true;
            this.comboUnit.Location = new System.Drawing.Point(261, 544);
            this.comboUnit.Margin = new System.Windows.Forms.Padding(4);
            this.comboUnit.Name = "comboUnit";
            this.comboUnit.Size = new System.Drawing.Size(132, 28);
            this.comboUnit.TabIndex = 6;
            this.comboUnit.Visible = false;
            this.comboUnit.SelectedIndexChanged += new System.EventHandler(this.comboUnit_SelectedIndexChanged);
            // 
            // tlpRes
            // 
            this.tlpRes.ColumnCount = 1;
            this.tlpRes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRes.Controls.Add(this.btnSave, 0, 1);
            this.tlpRes.Controls.Add(this.dGrid, 0, 0);
            this.tlpRes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpRes.Location = new System.Drawing.Point(0, 0);
            this.tlpRes.Name = "tlpRes";
            this.tlpRes.RowCount = 2;
            this.tlpRes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 90F));
            this.tlpRes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tlpRes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpRes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpRes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpRes.Size = new System.Drawing.Size(557, 753);
            this.tlpRes.TabIndex = 7;
            // 
            // parametrosFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(557, 753);
            this.Controls.Add(this.tlpRes);
            this.Controls.Add(this.comboUnit);
            this.Controls.Add(this.comboLeng);
            this.Controls.Add(this.comboApp);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "parametrosFrm";
            this.Text = "Parámetros de configuración del equipo";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.parametrosFrm_FormClosed);
            this.Load += new System.EventHandler(this.parametrosFrm_Load);
            this.DoubleClick += new System.EventHandler(this.parametrosFrm_DoubleClick);
            ((System.ComponentModel.ISupportInitialize)(this.dGrid)).EndInit();
            this.tlpRes.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
