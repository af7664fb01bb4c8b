/*
 * Runs the host side of a USB HID instrument: it holds the command codes, device state,
 * calibration parameters and the maths that turn raw ADC counts into pressures, temperatures and
 * results, all as static members shared across the program. class_Init must run first, since it
 * allocates every buffer, builds both timers and opens the device. muestreo_On then starts a
 * cycle: the sampling timer sends a poll and arms the read timer, whose handler reads the 64-byte
 * report, decodes it and refreshes the shared arrays, flags and controller structs.
 * Read_params_from_disk loads the active application from XML files into parametros, Termicos and
 * Transductores and into a two-column display table. Save_Applications_to_disk writes that dataset
 * back and sends the two temperature setpoints to the device. Both timer handlers run on pool
 * threads, so the shared fields are written off the caller's thread, and only Send_Cmd takes a
 * lock.
 */
using System;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;

using System.Data;

namespace BRADERIA
{
    public static class classBRADERIA
    {
        public static Color color = Color.Black;

        // Comandos para el micro del equipo
        public const byte NaOH_FF		= 4;
        public const byte NaOH_BACK		= 5;
        public const byte NaOH_OFF      = 6;
        public const byte AGITADOR_SETUP= 7;
        public const byte AGITADOR_ON	= 8;
        public const byte AGITADOR_OFF	= 9;
        public const byte LAVADO_OPEN	= 10;
        public const byte LAVADO_CLOSE	= 11;
        public const byte PRESION_OPEN	= 12;
        public const byte PRESION_CLOSE	= 13;
        public const byte SET_PRESION	= 14;
        public const byte LAVAR			= 15;
        public const byte FIN_LAVADO	= 16;
        public const byte WASTE_OPEN	= 18;
        public const byte WASTE_CLOSE	= 19;
        public const byte SECAR			= 20;
        public const byte FIN_SECADO	= 21;
        public const byte DESPRESURIZAR	= 22;
        public const byte LAVAR_DESAGUE_A=23;
        public const byte LAVAR_DESAGUE_B=24;
        public const byte FIN_LAV_DESAGUE=25;
        public const byte REACTIVO_OPEN	=26;
        public const byte REACTIVO_CLOSE=27;

        /// <summary>
        /// These codes, like those above, are written into byte 1 of Cmd_buffer by Send_Cmd. The
        /// sampling timer sends 0 as its poll, and no code in this list is 0.
        /// </summary>
        public const byte BAJAR_PISTON	= 34;
        public const byte SUBIR_PISTON	= 35;
        public const byte LIBERAR_PISTON= 36;
        public const byte ABRIR_MESA	= 37;
        public const byte CERRAR_MESA	= 38;
        public const byte LIBERAR_MESA	= 39;
        public const byte ABRIR_CRISOL	= 40;
        public const byte CERRAR_CRISOL	= 41;
        public const byte LLENAR_TRAMPA	= 42;
        public const byte CERRAR_TRAMPA	= 43;
        public const byte SET_STANDBY_MODE=44;
        public const byte SET_NORMAL_MODE= 45;

        public const byte TEMP_SETUP_A  = 50;
        public const byte KP_SETUP_A    = 51;
        public const byte KI_SETUP_A    = 52;
        public const byte KD_SETUP_A    = 53;
        public const byte PID_ON_A      = 54;
        public const byte PID_OFF_A     = 55;

        public const byte TEMP_SETUP_OVEN= 60;
        public const byte KP_SETUP_OVEN = 61;
        public const byte KI_SETUP_OVEN = 62;
        public const byte KD_SETUP_OVEN = 63;
        public const byte PID_ON_OVEN   = 64;
        public const byte PID_OFF_OVEN  = 65;

        public const byte ENTER_BOOTLOADER = 150;
        /// <summary>
        /// SET_PERFIL is the one code sent with a payload: Save_Applications_to_disk fills bytes
        /// 2-5 with the oven and crucible setpoints before sending it.
        /// </summary>
        public const byte SET_PERFIL    = 155;


        /// <summary>
        /// Raw ADC words for the two controllers, rewritten on every read: A from report bytes 4-7
        /// and 38-45, C from bytes 8-11 and 48-55.
        /// </summary>
        public static TCONTROLLER tcontrolA, tcontrolC;

        public const int W_DISPLAY = 1280;      // ancho de la pantalla
        public const int H_DISPLAY = 800;       // alto de la pantalla

        public const byte MAX_CRISOL_TEMP = 140;
        public const double P_LIMITE = 400.0;
        public const double P_SAFE = 50.0;
        public const double P_DESPR = 100.0;
        /// <summary>
        /// The check repeats on every read, so DESPRESURIZAR is resent each frame for as long as
        /// Presiones[0] stays above 1600.
        /// </summary>
        public const double P_PROTECCION = 1600; // 1.6K por encima de este valor se despresuriza

        private const int TIEMPO_LLENADO = 3000; //ms
        private const int TIEMPO_FRENO_ON = 5000;

        /// <summary>
        /// BufferCircularA has this size, but V_PMedia only uses its first 10 slots; the two
        /// temperature buffers use all 30.
        /// </summary>
        private const int T_CIRC_BUFFER_SIZE = 30;//define el tamaño de los buffer circulares para promedios

        /// <summary>
        /// With the 2048 divisor in VoltiosP and VoltiosT, one count is 1 mV, so 1500 counts is 1.5
        /// V; Setpoint does the reverse.
        /// </summary>
        public const double ADC_REF = 2.048;

        /// <summary>
        /// Two calibration points, (T1,P1) and (T2,P2), that Blanco interpolates linearly in
        /// temperature. They are loaded from XML columns 23-26, with kT and T0 from 27-28. These
        /// structs hold only static fields, so they act as named groups rather than values.
        /// </summary>
        public struct  Termicos
        {
                public static double P1,P2;
                public static double T1,T2;
                public static double kT = 0.0;
                public static double T0 = 60.0;
        }

        /// <summary>
        /// Two points, (H2O_1, dP1) and (H2O_2, dP2), that Blanco interpolates between using the
        /// reagent dosing time; with these defaults the slope is 0.125/20 = 0.00625 per second.
        /// </summary>
        public struct  BLANCO_H2O
        {
            public static double dP1 = 1.0;
            public static double dP2 = 1.125;
            public static double H2O_1 = 40.0;
            public static double H2O_2 = 60.0;
        }
        
        /// <summary>
        /// The corrected pressures of one analysis, one per sample, and how many were taken.
        /// </summary>
        public struct DataPoints
        {
            public double[] Presiones;
            public int muestreos;
        }

        /// <summary>
        /// Two slots of each array, allocated in class_Init; Resultado always divides by Peso[0].
        /// </summary>
        public struct Analisis
        {
            public static string[] MuestraId;
            public static double[] Peso;
            public static double[] P;
            public static double[] Resultado;
            public static double[] Litraje;
            public static double[] Temperatura;
            /// <summary>
            /// class_Init gives each entry room for 10000 pressures.
            /// </summary>
            public static DataPoints[] data_points;

        }

        /// <summary>
        /// Filled by Read_params_from_disk: n is the file count and nombres holds the file names
        /// without folder or extension.
        /// </summary>
        public struct Aplicaciones
        {
                public static string[] nombres;
                public static int n;
        }

        // estados del equipo
        public struct Equipo
        {
                /// <summary>
                /// Set on every read from report bytes 12, 13 and 14. Only a byte equal to 1 gives
                /// true; any other value gives false.
                /// </summary>
                public static bool piston_dwn;
                public static bool crisol_abierto;
                public static bool crisol_cerrado;

        }

        /// <summary>
        /// Every field is a raw 16-bit word as read from the report, not degrees; error is computed
        /// on this side as Setpoint minus Tactual, in counts.
        /// </summary>
        public struct TCONTROLLER
        {
                public short error;
                public short Setpoint;
                public short Tactual;
                public short P_Factor;
                public short I_Factor;
                public short D_Factor;
                public short P_Action;
                public short I_Action;
                public short D_Action;
                public int sumError;
                public short pid_out;
        }

        /// <summary>
        /// OffsetA, V_A_P and P come from XML columns 29-31 and define the straight line that
        /// interpolaP uses.
        /// </summary>
        public struct Transductores
        {
                public static double OffsetA;
                public static double OffsetB;
                public static double V_A_P;
                public static double V_B_P;
                public static double P ;
        }

        public struct XMEGA256A3U
        {
                public static byte PINA;
                public static byte PINB;
                public static byte PINC;
                public static byte PIND;
                public static byte PINE;
        };

        /* -------------------------------------------------
         *      Parametros de Configuración del equipo
         */
        public enum Lenguaje
        {
               Español = 0,
               English
        }
        
        /// <summary>
        /// Filled by Read_params_from_disk from the active application's XML row. The temperatures
        /// are bytes, so values above 255 in the file make Convert.ToByte throw.
        /// </summary>
        public struct parametros
        {
            public static double Blanco;                    // [mbar]   
            public static double Coeff_calibracion;         // [mbar]   
            public static ushort Tiempo_analisis;           // [seg]
            public static ushort Tiempo_blanco;             // [seg]
            public static ushort Tiempo_dosif_Reactivo;     // [seg]
            public static ushort Tiempo_retardo_agitacion;  // [seg]
            public static ushort Tiempo_limpieza;           // [seg]
            public static ushort Tiempo_lavado;             // [seg] 
            public static ushort Tiempo_despresurizacion;   // [seg]
            public static ushort Tiempo_secado;             // [seg]
            public static ushort Tiempo_llenado_trampa;     // [seg]
            public static byte Temperatura_crisol;          // ºC
            public static byte Temperatura_secado;          // ºC
            public static byte Temperatura_oven;            // ºC
            public static double[] Coeficientes;
            public static ushort V_agitador;
            public static string BalancePort;               // Puerto al que está conectada la balanza
            public static Lenguaje leng;	                // 0 Español, 1 English
            public static string unidad_medida;             // '%', '[CO2]', 'nro. Cuent.', 'uL/mol', 'mg/Kg'
            /// <summary>
            /// class_Init sizes both arrays to 40 points.
            /// </summary>
            public struct LinPoints
            {
                public static double[] presiones;
                public static double[] concs;
                public static int n;
            }
        }
        
        /// <summary>
        /// Native HID layer; writeData always sends the whole Cmd_buffer and readData fills the
        /// whole Rx_buffer.
        /// </summary>
        [DllImport("AtUsbHid.dll", EntryPoint = "findHidDevice")]
		public static extern bool findHidDevice(UInt32 VendorID, UInt32 ProductID);

        [DllImport("AtUsbHid.dll", EntryPoint = "closeDevice")]
        public static extern void closeDevice();

        [DllImport("AtUsbHid.dll", EntryPoint = "writeData")]
        public static extern bool writeData(Byte [] buf);

		[DllImport("AtUsbHid.dll", EntryPoint = "readData")]
        public static extern bool readData(Byte [] buffer);

        [DllImport("AtUsbHid.dll", EntryPoint = "hidRegisterDeviceNotification")]
        static extern int hidRegisterDeviceNotification(IntPtr hWnd);

        [DllImport("AtUsbHid.dll", EntryPoint = "hidUnregisterDeviceNotification")]
        static extern void hidUnregisterDeviceNotification(IntPtr hWnd);

        [DllImport("AtUsbHid.dll", EntryPoint = "isMyDeviceNotification")]
        static extern int isMyDeviceNotification(UInt32 dwData);

        [DllImport("AtUsbHid.dll", EntryPoint = "setFeature")]
        static extern bool setFeature(Byte type, Byte direction, UInt32 length);

        [DllImport("AtUsbHid.dll", EntryPoint = "getInputReportLength")]
        public static extern int getInputReportLength();

		/// <summary>
		/// Sampling period in ms. class_Init and muestreo_On copy it into the timers, and the read
		/// timer gets half of it by integer division, 250 → 125.
		/// </summary>
		public static ushort Periodo = 250;
        public static double V_AD580;
        /// <summary>
        /// Counts reads since the last reconnect; the read handler closes and reopens the device
        /// once it passes 80.
        /// </summary>
        public static int frameCounter;

        public static bool crisolA_busy;
        /// <summary>
        /// Set or cleared on every read by comparing Presiones[0] with P_PROTECCION.
        /// </summary>
        public static bool Over_pressure_A;
        /// <summary>
        /// Stby comes from report byte 15 on each read, true only when that byte is 1.
        /// </summary>
        public static bool Analizando, Stby;
        /// <summary>
        /// When true, Presion_corregida returns its input unchanged.
        /// </summary>
        public static bool Al_standard;
        public static int lastAnalisis;

        /// <summary>
        /// Fires every Periodo ms and sends the poll command.
        /// </summary>
        private static System.Timers.Timer tmr_muestreo;
        /// <summary>
        /// Fires once per arming: its handler stops it first, and tmr_muestreo restarts it after
        /// each poll.
        /// </summary>
        private static System.Timers.Timer tmr_Data_Read;
		public static Byte [] Cmd_buffer;
        public static Byte [] Rx_buffer;
        
        public static double[] BufferCircularA;
        /// <summary>
        /// The read handler fills slots 0, 2 and 4; Vin_media[0], Temperaturas[0] and [2],
        /// Setpoints[0] and [2], and Presiones[0] are the slots it writes in the arrays below.
        /// </summary>
        public static short[] Vin;                                        // Entradas analógicas
        public static double[] Vin_media;                                       
        public static double[] Temperaturas;
        public static double[] Setpoints;
        public static double[] Presiones;
        private static double[] Buffer_T_Oven;
        private static double[] Buffer_T_A;
        /// <summary>
        /// After Read_params_from_disk this holds only the active application's dataset, and
        /// Save_Applications_to_disk writes this same dataset.
        /// </summary>
        public static DataSet XML_params;
        /// <summary>
        /// Two columns, label and value, and 23 rows in a fixed order that Read_params_from_disk
        /// fills by index.
        /// </summary>
        public static DataTable ApplicationParameters;

 #region ---------------- Inicialización de la Clase  --------------------------------

		/// <summary>
		/// Must run before any other member, since every array and both timers start out null. It
		/// leaves both timers stopped and only opens the device; sampling begins with muestreo_On.
		/// </summary>
		public static void class_Init()
		{
            XML_params = new DataSet();
            ApplicationParameters = new DataTable();
            // Read_params_from_disk makes this array again with one slot per file in the
            // directory.
            Aplicaciones.nombres = new string[10];
            
            // Byte 0 is never written by Send_Cmd. The command goes in byte 1, and
            // Save_Applications_to_disk also uses bytes 2-5.
            Cmd_buffer      = new Byte[8];              // 8 bytes son los que se envían (dejar esta dimensión así aunque siempre haya que enviar un caracter)
            // 64 bytes: the read handler decodes bytes 2 through 55.
            Rx_buffer       = new Byte[64];
            Vin             = new short[8];
            Vin_media       = new double[8];
            Temperaturas    = new double[5];
            Setpoints       = new double[3];
            Presiones       = new double[2];
            Buffer_T_Oven   = new double[T_CIRC_BUFFER_SIZE];
            Buffer_T_A      = new double[T_CIRC_BUFFER_SIZE];
            Analisis.MuestraId  = new string[2];
            Analisis.Peso       = new double[2];
            Analisis.P          = new double[2];
            Analisis.Resultado  = new double[2];
            Analisis.Litraje    = new double[2];
            Analisis.Temperatura = new double[2];
            parametros.Coeficientes         = new double[4];
            parametros.LinPoints.concs      = new double[40];
            parametros.LinPoints.presiones  = new double[40];

            Analisis.data_points = new DataPoints[2];
            Analisis.data_points[0].Presiones = new double[10000];
            Analisis.data_points[1].Presiones = new double[10000];

            BufferCircularA    = new double[T_CIRC_BUFFER_SIZE];
            tmr_muestreo = new System.Timers.Timer();
            // Elapsed handlers run on thread-pool threads, not on the thread that calls
            // class_Init.
            tmr_muestreo.Elapsed += new System.Timers.ElapsedEventHandler(tmr_muestreo_Elapsed);

            tmr_Data_Read = new System.Timers.Timer();
            tmr_Data_Read.Elapsed += new System.Timers.ElapsedEventHandler(tmr_Data_Read_Elapsed);

            tmr_muestreo.Interval = Periodo;
            tmr_Data_Read.Interval = Periodo / 2;
            // The periodic reconnect in tmr_Data_Read_Elapsed uses the same vendor and product
            // IDs.
            findHidDevice(1003,9218);
            
			}
#endregion

#region ---------------  Métodos Propios de la clase  --------------------

        /// <summary>
        /// Starts the poll/read cycle. The first poll comes one Periodo after the call, not at
        /// once.
        /// </summary>
        public static void muestreo_On()
        {
            tmr_muestreo.Interval = Periodo;
            tmr_muestreo.Enabled = true;
            tmr_muestreo.Start();
            // Sets the read interval but leaves that timer stopped; tmr_muestreo_Elapsed starts
            // it.
            tmr_Data_Read.Interval = Periodo / 2;
        }
        /// <summary>
        /// Stops only the poll timer. A read already armed still fires once and then stops itself.
        /// </summary>
        public static void muestreo_Off()
        {
            tmr_muestreo.Enabled = false;
            tmr_muestreo.Stop();
        }

        /// <summary>
        /// Only byte 1 changes here. The other bytes go out as last written, so a poll also carries
        /// any setpoints left in bytes 2-5 by Save_Applications_to_disk.
        /// </summary>
        public static void Send_Cmd(Byte cmd)          // Envía un comando al equipo
        {
            // The sampling timers send from other threads; the lock keeps a command from being
            // replaced by a poll between these two lines.
            lock (Cmd_buffer)
            {
                Cmd_buffer[1] = cmd;
                writeData(Cmd_buffer);                  // Write a report to the device
            }
        }
       
        /// <summary>
        /// Only crucible 0 has a piston command; any other value sends nothing.
        /// </summary>
        public static void SubirPiston(int crisol)  
        {
        	if(crisol == 0)
        	{
        		Send_Cmd(SUBIR_PISTON);
        	}
        }

        /// <summary>
        /// Sends the zero poll and arms the read timer, so each reply is read about Periodo/2 ms
        /// after its request, 125 ms by default.
        /// </summary>
        private static void tmr_muestreo_Elapsed(object obj, System.EventArgs ea)   // Muestreo General de las lecturas
        {
            Send_Cmd(0);
            tmr_Data_Read.Enabled = true;
            tmr_Data_Read.Start();
        }

        /// <summary>
        /// Decodes the reply. Each 16-bit value is little-endian, low byte at the even index. The
        /// cast to short turns words above 32767 negative: high byte 0x80 with low byte 0x00 gives
        /// -32768.
        /// </summary>
        private static void tmr_Data_Read_Elapsed(object obj, System.EventArgs ea)  // Una vez leido los datos
        {
            // Stopping first keeps this auto-resetting timer from firing again until the next poll
            // restarts it.
            tmr_Data_Read.Stop(); 
            readData(Rx_buffer);
            
            //-----------------  Valores medidos de Presión --------------------------
            Vin[0]    = (short)((Rx_buffer[3] *256) + Rx_buffer[2]);

            //-----------------  Valores medidos de Temperatura -------- --
            Vin[2]    = (short)((Rx_buffer[7] *256) + Rx_buffer[6]);
            // Bytes 6-7 and 10-11 are the same words stored below as the controllers' Tactual.
            Vin[4]    = (short)((Rx_buffer[11]*256) + Rx_buffer[10]);

            //------------- Conversion de Voltaje a Unidades de Medida para Presiones -----
            Vin_media[0] = VoltiosP(V_PMedia(Vin[0], 0));

            // Pressure path: V_PMedia averages the raw count over the last 10 reads, VoltiosP
            // turns it into volts at 1 mV per count, and interpolaP maps that to pressure; an
            // average of 1500 counts gives 1.5 V.
            Presiones[0] = interpolaP(Vin_media[0], 0);

            //---------------  Conversion de Voltaje a Unidades de Medida para Temperatura -----
            Temperaturas[0] = interpolaT(VoltiosT(Vin[2]), 0);
            // Temperatures use the raw word with no averaging. Index 0 uses curve 0 (Tmax 1000),
            // index 2 uses curve 1 (Tmax 2200), and index 1 is always zero.
            Temperaturas[1] = 0.0;
            Temperaturas[2] = interpolaT(VoltiosT(Vin[4]), 1);
            
            //----------------------------  Setpoints y Temperaturas de los Controladores ---------------------
            tcontrolA.Setpoint = (short)((Rx_buffer[5]  *256) + Rx_buffer[4]);
            // Each setpoint word goes through the same curve as its temperature, so Setpoints[0]
            // and [2] are in °C; Setpoints[1] is not written here.
            Setpoints[0] = interpolaT(VoltiosT(tcontrolA.Setpoint),0);

            tcontrolA.Tactual  = (short)((Rx_buffer[7]  *256) + Rx_buffer[6]);

            tcontrolC.Setpoint = (short)((Rx_buffer[9]  *256) + Rx_buffer[8]);
            Setpoints[2] = interpolaT(VoltiosT(tcontrolC.Setpoint), 1);

            tcontrolC.Tactual  = (short)((Rx_buffer[11] *256) + Rx_buffer[10]);

            if(Rx_buffer[12] == 1)
            {               
                Equipo.piston_dwn = true;
            }
            else
               {
                Equipo.piston_dwn = false;
               }

            if(Rx_buffer[13] == 1)
            { 
                Equipo.crisol_cerrado = true;
            }
            else
            {
                Equipo.crisol_cerrado = false;
            }

            if (Rx_buffer[14] == 1) 
            {
                Equipo.crisol_abierto = true;
            }
            else
            {
                Equipo.crisol_abierto = false;
            }

            if(Rx_buffer[15] == 1) Stby  =  true;                // evalua si está en modo standby
            else Stby  =  false;
            //-----------------------   Factores de Correccion del PID  --------------------------------------------
            tcontrolA.error    = (short)(tcontrolA.Setpoint - tcontrolA.Tactual);
            // Bytes 38-45 and 48-55 hold the PID factors and output for A and C; bytes 16-37 and
            // 46-47 are not read here.
            tcontrolA.P_Factor = (short)((Rx_buffer[39] *256) + Rx_buffer[38]);
            tcontrolA.I_Factor = (short)((Rx_buffer[41] *256) + Rx_buffer[40]);
            tcontrolA.D_Factor = (short)((Rx_buffer[43] *256) + Rx_buffer[42]);
            tcontrolA.pid_out  = (short)((Rx_buffer[45] *256) + Rx_buffer[44]);
            
            // The subtraction is done in int and then cast, so a difference outside the short
            // range wraps around.
            tcontrolC.error    = (short)(tcontrolC.Setpoint - tcontrolC.Tactual);
            tcontrolC.P_Factor = (short)((Rx_buffer[49] *256) + Rx_buffer[48]);
            tcontrolC.I_Factor = (short)((Rx_buffer[51] *256) + Rx_buffer[50]);
            tcontrolC.D_Factor = (short)((Rx_buffer[53] *256) + Rx_buffer[52]);
            tcontrolC.pid_out  = (short)((Rx_buffer[55] *256) + Rx_buffer[54]);
            
            // The post-increment compares the old value, so the reconnect runs when that value is
            // 80: once every 81 reads, about 20 s at 250 ms.
            if(frameCounter++ >= 80)
            {
                frameCounter = 0;
                // Closing and reopening with the IDs used in class_Init sets up the HID handle
                // again.
                closeDevice();
                findHidDevice(1003,9218);
            }

//-------------------------  Protección contra sobrepresión --------------------------------
            if (Presiones[0] > P_PROTECCION) 
            {
                // Sent from the timer thread through Send_Cmd's lock, and repeated on each read
                // while the pressure stays above the limit.
                Send_Cmd(DESPRESURIZAR);
                Over_pressure_A = true;
            }
            else
            {
                Over_pressure_A = false;
            }
        }

        /// <summary>
        /// Writes XML_params (whatever Read_params_from_disk last loaded, plus any later changes)
        /// to filePath, then sends the current oven and crucible temperatures with SET_PERFIL.
        /// </summary>
        public static void Save_Applications_to_disk(string filePath)
        {
            XML_params.WriteXml(filePath);
            
            // The oven uses curve 1 (Tmax 2200) and the crucible uses curve 0. Each setpoint is
            // sent as ADC counts, low byte first as in the other setpoint commands, after the
            // command in byte 1: the oven in bytes 2-3 and the crucible in bytes 4-5.
            short ot = Setpoint(parametros.Temperatura_oven, 1);
                // Example: 60 °C on curve 1 gives 1526 counts = 0x05F6, so byte 3 gets 5 and byte
                // 2 gets 246.
                Cmd_buffer[3] = (Byte)(ot >> 8);
                Cmd_buffer[2] = (Byte)(ot % 256);

            short ct = Setpoint(parametros.Temperatura_crisol, 0);
                Cmd_buffer[5] = (Byte)(ct >> 8);
                Cmd_buffer[4] = (Byte)(ct % 256);
                           
            Send_Cmd(SET_PERFIL);
        }
        
        /// <summary>
        /// Reads every file in ApplDirPath. It first lists their names into Aplicaciones, then
        /// loads the files in directory order until one has column 32 true, and that file's first
        /// row becomes the active parameters. With an empty directory, or with no file that has the
        /// flag set, executed_apls runs past the end of dirs and the indexer throws.
        /// </summary>
        public static void Read_params_from_disk(string ApplDirPath)
        {
           bool exit = false;
            int executed_apls = 0;
            
            XML_params.Clear();
            // ----------------  Encuentra las aplicaciones existentes  -------------------------
            string[] dirs = Directory.GetFiles(ApplDirPath);
            // apps sets both the name count and the size of the name array.
            int apps = Directory.GetFiles(ApplDirPath).Length;
            Aplicaciones.n = apps;
            Aplicaciones.nombres = new string[apps];
            int n1, n2;

            for (int i = 0; i < apps; i++)
            {
                // The name is the text after the last backslash (or slash) and before the first
                // dot. A file name without a dot makes IndexOf return -1, and Substring throws.
                n1 = dirs[i].LastIndexOfAny(new char[] { '\\', '/' });
                Aplicaciones.nombres[i] = dirs[i].Substring(n1 + 1);
                n2 = Aplicaciones.nombres[i].IndexOf(".");
                // Example: "C:\apps\Cal.v2.xml" becomes "Cal.v2.xml" and then "Cal".
                Aplicaciones.nombres[i] = Aplicaciones.nombres[i].Substring(0, n2);
            }

            while (exit == false)
            {
                // Se leen los archivos del directorio hasta encontrar la aplicación activa
                XML_params.Clear();
                // Each pass clears and reloads, so XML_params ends up holding only the active
                // file. Convert.ToBoolean accepts true or false text and throws on any other
                // string.
                XML_params.ReadXml(dirs[executed_apls]);
                exit = Convert.ToBoolean(XML_params.Tables[0].Rows[0][32]);
                executed_apls++;
            }

            // Both columns and rows are cleared, so repeated calls rebuild the table from scratch.
            ApplicationParameters.Columns.Clear();
            ApplicationParameters.Rows.Clear();

            // The labels follow parametros.leng as it stood before this call. The language read
            // from column 34 is applied further down, so it changes the labels only on the next
            // call.
            if (parametros.leng == Lenguaje.Español)
            {
                ApplicationParameters.Columns.Add("Parámetro");
                ApplicationParameters.Columns.Add("Valores");
                ApplicationParameters.Rows.Add(new object[] { "Puerto COM Balanza" });                  // fila [0]
                ApplicationParameters.Rows.Add(new object[] { "Valor del Blanco "});                    // fila [1]
                ApplicationParameters.Rows.Add(new object[] { "Factor de Calibracion " });             //  fila [2]
                ApplicationParameters.Rows.Add(new object[] { "Tiempo de Análisis, minutos" });         // fila [3]
                ApplicationParameters.Rows.Add(new object[] { "Tiempo de blanco, seg." });              // fila [4] 
                ApplicationParameters.Rows.Add(new object[] { "Dosific. de Reactivo,   seg." });        // fila [5]
                ApplicationParameters.Rows.Add(new object[] { "Tiempo de limpieza, seg." });            // fila [6]
                ApplicationParameters.Rows.Add(new object[] { "Tiempo de despresurización, seg." });    // fila [7]
                ApplicationParameters.Rows.Add(new object[] { "Tiempo de lavado, seg." });              // fila [8]
                ApplicationParameters.Rows.Add(new object[] { "Tiempo de Secado, seg." });              // fila [9]
                ApplicationParameters.Rows.Add(new object[] { "Retardo Agitación, seg." });             // fila [10]
                ApplicationParameters.Rows.Add(new object[] { "Temperatura del Crisol ,  ºC" });        // fila [11]
                ApplicationParameters.Rows.Add(new object[] { "Temperatura  Compensador,   ºC" });        // fila [12]
                ApplicationParameters.Rows.Add(new object[] { "Velocidad Agitación, 40...100" });       // fila [13]
                ApplicationParameters.Rows.Add(new object[] { "P3 Polinomio" });                        // fila [14]
                ApplicationParameters.Rows.Add(new object[] { "P2 Polinomio" });                        // fila [15]
                ApplicationParameters.Rows.Add(new object[] { "P1 Polinomio" });                        // fila [16]
                ApplicationParameters.Rows.Add(new object[] { "P0 Polinomio" });                        // fila [17]
                ApplicationParameters.Rows.Add(new object[] { "Aplicación" });                          // fila [18]
                ApplicationParameters.Rows.Add(new object[] { "Unidad de medida" });                    // fila [19]
                ApplicationParameters.Rows.Add(new object[] { "Lenguaje" });                            // fila [20]
                ApplicationParameters.Rows.Add(new object[] { "Temperatura de secado, ºC" });           // fila [21]
                ApplicationParameters.Rows.Add(new object[] { "Tiempo llenado trampa, seg." });         // fila [22]
            }
            if (parametros.leng == Lenguaje.English)
            {
                ApplicationParameters.Columns.Add("Parámetro");
                ApplicationParameters.Columns.Add("Valores");
                ApplicationParameters.Rows.Add(new object[] { "Puerto COM Balanza" });                  // fila [0]
                ApplicationParameters.Rows.Add(new object[] { "Valor del Blanco " });                    // fila [1]
                ApplicationParameters.Rows.Add(new object[] { "Factor de Calibracion " });             //  fila [2]
                ApplicationParameters.Rows.Add(new object[] { "Tiempo de Análisis, minutos" });         // fila [3]
                ApplicationParameters.Rows.Add(new object[] { "Tiempo de blanco, s" });                 // fila [4] 
                ApplicationParameters.Rows.Add(new object[] { "Dosific. de Reactivo,   segs" });        // fila [5]
                ApplicationParameters.Rows.Add(new object[] { "Tiempo de limpieza, s" });               // fila [6]
                ApplicationParameters.Rows.Add(new object[] { "Tiempo de despresuración, s" });         // fila [7]
                ApplicationParameters.Rows.Add(new object[] { "Tiempo de lavado, s" });                 // fila [8]
                ApplicationParameters.Rows.Add(new object[] { "Tiempo de Secado, s" });                 // fila [9]
                ApplicationParameters.Rows.Add(new object[] { "Retardo Agitación, s" });                // fila [10]
                ApplicationParameters.Rows.Add(new object[] { "Temperatura del Crisol ,  ºC" });        // fila [11]
                ApplicationParameters.Rows.Add(new object[] { "Temperatura  Oven,      ºC" });            // fila [12]
                ApplicationParameters.Rows.Add(new object[] { "Velocidad Agitación, 40...100" });       // fila [13]
                ApplicationParameters.Rows.Add(new object[] { "P3 Polinomio" });                        // fila [14]
                ApplicationParameters.Rows.Add(new object[] { "P2 Polinomio" });                        // fila [15]
                ApplicationParameters.Rows.Add(new object[] { "P1 Polinomio" });                        // fila [16]
                ApplicationParameters.Rows.Add(new object[] { "P0 Polinomio" });                        // fila [17]
                ApplicationParameters.Rows.Add(new object[] { "Aplicación" });                          // fila [18]
                ApplicationParameters.Rows.Add(new object[] { "Unidad de medida" });                    // fila [19]
                ApplicationParameters.Rows.Add(new object[] { "Lenguaje" });                            // fila [20]
                ApplicationParameters.Rows.Add(new object[] { "Temperatura de secado, ºC" });           // fila [21]
                ApplicationParameters.Rows.Add(new object[] { "Tiempo llenado trampa" });               // fila [22]
            }

            // Each row gets its value from a fixed XML column, and the typed field is parsed back
            // from that cell. Rows 0-10 take columns 0-10 and rows 11-13 take columns 13-15, so
            // columns 11, 17 and 22 are not read.
            ApplicationParameters.Rows[0][1]  = XML_params.Tables[0].Rows[0][0];    // Puerto de la balanza
            // This is a cast, not a conversion, so the cell must hold a string.
            parametros.BalancePort = (string)ApplicationParameters.Rows[0][1];

            ApplicationParameters.Rows[1][1]  = XML_params.Tables[0].Rows[0][1];    // Valor del blanco
            parametros.Blanco = Convert.ToDouble(ApplicationParameters.Rows[1][1]);

            ApplicationParameters.Rows[2][1]  = XML_params.Tables[0].Rows[0][2];    // Factor de Calibración 
            parametros.Coeff_calibracion = Convert.ToDouble(ApplicationParameters.Rows[2][1]);

            ApplicationParameters.Rows[3][1]  = XML_params.Tables[0].Rows[0][3];    // tiempo de analisis
            // Convert.ToUInt16 throws on negatives and on values above 65535.
            parametros.Tiempo_analisis = Convert.ToUInt16(ApplicationParameters.Rows[3][1]);
            
            ApplicationParameters.Rows[4][1]  = XML_params.Tables[0].Rows[0][4];    // tiempo de blanco        
            parametros.Tiempo_blanco = Convert.ToUInt16(ApplicationParameters.Rows[4][1]);

            ApplicationParameters.Rows[5][1]  = XML_params.Tables[0].Rows[0][5];    // Tiempo de dosificación de reactivo
            parametros.Tiempo_dosif_Reactivo = Convert.ToUInt16(ApplicationParameters.Rows[5][1]);

            ApplicationParameters.Rows[6][1]  = XML_params.Tables[0].Rows[0][6];    // tiempo de limpieza
            parametros.Tiempo_limpieza = Convert.ToUInt16(ApplicationParameters.Rows[6][1]);

            ApplicationParameters.Rows[7][1]  = XML_params.Tables[0].Rows[0][7];    // Tiempo de despresurización
            parametros.Tiempo_despresurizacion = Convert.ToUInt16(ApplicationParameters.Rows[7][1]);

            ApplicationParameters.Rows[8][1]  = XML_params.Tables[0].Rows[0][8];    // Tiempo de lavado
            parametros.Tiempo_lavado = Convert.ToUInt16(ApplicationParameters.Rows[8][1]);

            ApplicationParameters.Rows[9][1]  = XML_params.Tables[0].Rows[0][9];    // tiempo de secado
            parametros.Tiempo_secado = Convert.ToUInt16(ApplicationParameters.Rows[9][1]);

            ApplicationParameters.Rows[10][1] = XML_params.Tables[0].Rows[0][10];   // tiempo de retardo en agitacion
            parametros.Tiempo_retardo_agitacion = Convert.ToUInt16(ApplicationParameters.Rows[10][1]);

            ApplicationParameters.Rows[11][1] = XML_params.Tables[0].Rows[0][13];   // Temperatura del crisol
            // Convert.ToByte limits these temperatures to 0-255; larger values throw
            // OverflowException.
            parametros.Temperatura_crisol = Convert.ToByte(ApplicationParameters.Rows[11][1]);

            ApplicationParameters.Rows[12][1] = XML_params.Tables[0].Rows[0][14];   // Temperatura del horno
            parametros.Temperatura_oven = Convert.ToByte(ApplicationParameters.Rows[12][1]);

            
            ApplicationParameters.Rows[13][1] = XML_params.Tables[0].Rows[0][15];  // Velocidad de Agitación
            // V_agitador is a ushort but is parsed as a byte, so it is also limited to 0-255.
            parametros.V_agitador = Convert.ToByte(ApplicationParameters.Rows[13][1]);

            ApplicationParameters.Rows[14][1] = XML_params.Tables[0].Rows[0][18];   // Cooeficientes de la recta de Calibracion p3 Polinomio.
            // Coeficientes[0] is the cube term and [3] the constant, the order Resultado uses.
            parametros.Coeficientes[0] = Convert.ToDouble(ApplicationParameters.Rows[14][1]);

            ApplicationParameters.Rows[15][1] = XML_params.Tables[0].Rows[0][19];  // Cooeficientes de la recta de Calibracion p2 Polinomio.
            parametros.Coeficientes[1] = Convert.ToDouble(ApplicationParameters.Rows[15][1]);

            ApplicationParameters.Rows[16][1] = XML_params.Tables[0].Rows[0][20];  // Cooeficientes de la recta de Calibracion p1 Polinomio.
            parametros.Coeficientes[2] = Convert.ToDouble(ApplicationParameters.Rows[16][1]);

            ApplicationParameters.Rows[17][1] = XML_params.Tables[0].Rows[0][21];  // Cooeficientes de la recta de Calibracion p0 Polinomio.
            parametros.Coeficientes[3] = Convert.ToDouble(ApplicationParameters.Rows[17][1]);

            ApplicationParameters.Rows[18][1] = XML_params.Tables[0].Rows[0][33];  // Aplicación
            // The unit comes from column 35, the same cell shown in row 19, while row 18 shows
            // column 33.
            parametros.unidad_medida = Convert.ToString(XML_params.Tables[0].Rows[0][35]);

            ApplicationParameters.Rows[19][1] = XML_params.Tables[0].Rows[0][35];// unidad
            ApplicationParameters.Rows[20][1] = XML_params.Tables[0].Rows[0][34];// lenguaje

            string s = XML_params.Tables[0].Rows[0][34].ToString();
            // Any text other than these two leaves leng as it was.
            if (s == "English") parametros.leng = Lenguaje.English;
            if (s == "Español") parametros.leng = Lenguaje.Español;
            ApplicationParameters.Rows[21][1] = XML_params.Tables[0].Rows[0][12];// temperatura de secado
            // Parsed straight from the XML cell instead of the table row; the value is the same.
            parametros.Temperatura_secado = Convert.ToByte(XML_params.Tables[0].Rows[0][12]); 

            ApplicationParameters.Rows[22][1] = XML_params.Tables[0].Rows[0][16]; // tiempo de llenado de trampa
            parametros.Tiempo_llenado_trampa = Convert.ToUInt16(ApplicationParameters.Rows[22][1]);

            // These feed the temperature interpolation in Blanco.
            Termicos.P1 = Convert.ToDouble(XML_params.Tables[0].Rows[0][23]);       // Presiones de la corrección térmica
            Termicos.P2 = Convert.ToDouble(XML_params.Tables[0].Rows[0][24]);
            Termicos.T1 = Convert.ToDouble(XML_params.Tables[0].Rows[0][25]);       // Temperaturas de la corrección térmica
            Termicos.T2 = Convert.ToDouble(XML_params.Tables[0].Rows[0][26]);
            Termicos.kT = Convert.ToDouble(XML_params.Tables[0].Rows[0][27]);
            Termicos.T0 = Convert.ToDouble(XML_params.Tables[0].Rows[0][28]);

            // Together with the next two values this sets the pressure line used by interpolaP,
            // which has a worked example.
            Transductores.OffsetA = Convert.ToDouble(XML_params.Tables[0].Rows[0][29]);             // Offset de tensión del transductor A en Volts

            Transductores.V_A_P = Convert.ToDouble(XML_params.Tables[0].Rows[0][30]); // Voltaje del punto de calibración
            Transductores.P = Convert.ToDouble(XML_params.Tables[0].Rows[0][31]);     // Presión del punto de calibración, p = P(V - offset)/(V_A_P - offset)
        }

            /// <summary>
            /// Moving average of the last 10 pressure counts for crucible 0. Each call shifts slots
            /// 0-9 down one, puts v in slot 9 and averages the ten. The buffer starts at zero, so a
            /// first call with 1500 returns 150, and it takes ten calls to reach 1500. Any other
            /// crucible returns 0 and leaves the buffer untouched.
            /// </summary>
            public static double V_PMedia(short v, int Crisol)
            {
                double tmpFloat;
                int z;
                int muestras = 10;
                switch (Crisol)
                {
                    case 0:
                        //coloca el valor en la parte mas baja del buffer para q no haya desplazamientos
                        for (z = 0; z < (muestras - 1); z++)
                        {
                            BufferCircularA[z] = BufferCircularA[z + 1];
                        }
                        BufferCircularA[muestras - 1] = v;
                        tmpFloat = 0.0;
                        for (z = 0; z < muestras; z++)
                        {
                            tmpFloat = tmpFloat + BufferCircularA[z];
                        }


                        tmpFloat /= muestras;

                        return (tmpFloat);

                    case 1:
                        break;
                }

                return 0;
            }

            /// <summary>
            /// Same shift-and-average as V_PMedia, over all 30 slots: controller 0 uses Buffer_T_A
            /// and 2 uses Buffer_T_Oven, while 1 or any other value returns 0. Example: slots
            /// summing to 44999 average 1499.97, and the method returns 1499.
            /// </summary>
            public static double V_TMedia(short v, int controler)
            {
                double tmpFloat;
                int z;

                switch (controler)
                {
                    case 0:

                        //coloca el valor en la parte mas baja del buffer para q no haya desplazamientos
                        for (z = 0; z < (T_CIRC_BUFFER_SIZE - 1); z++)
                        {
                            Buffer_T_A[z] = Buffer_T_A[z + 1];
                        }
                        Buffer_T_A[T_CIRC_BUFFER_SIZE - 1] = v;
                        tmpFloat = 0;
                        for (z = 0; z < T_CIRC_BUFFER_SIZE; z++)
                        {
                            tmpFloat = tmpFloat + Buffer_T_A[z];
                        }
                        // The result is truncated to a whole count.
                        tmpFloat /= T_CIRC_BUFFER_SIZE;//temperatura_A

                        return (int)(tmpFloat);

                    case 1:
                        break;

                    case 2:
                        //coloca el valor en la parte mas baja del buffer para q no haya desplazamientos
                        for (z = 0; z < (T_CIRC_BUFFER_SIZE - 1); z++)
                        {
                            Buffer_T_Oven[z] = Buffer_T_Oven[z + 1];
                        }
                        Buffer_T_Oven[T_CIRC_BUFFER_SIZE - 1] = v;
                        tmpFloat = 0;
                        for (z = 0; z < T_CIRC_BUFFER_SIZE; z++)
                        {
                            tmpFloat = tmpFloat + Buffer_T_Oven[z];
                        }
                        tmpFloat /= T_CIRC_BUFFER_SIZE;//temperatura_C
                        return (int)(tmpFloat);
                }

                return 0;
            }
      
		//Convierte a unidades de presion, P rango de voltaje maximo, ref rango de voltaje de ref
        public static double VoltiosP(double binary){return (binary * ADC_REF / 2048);}
        /// <summary>
        /// Both overloads give 1 mV per count (2.048 / 2048 = 0.001 V), so 2048 counts is 2.048 V.
        /// </summary>
        public static double VoltiosP(short binary){return (binary * ADC_REF / 2048);}

#region Ventana de calibración de Lineas de presion
		/// <summary>
		/// Straight line through (OffsetA, 0) and (V_A_P, P). With OffsetA 0.5 V, V_A_P 2.5 V and P
		/// 1000, an input of 1.5 V gives 0.5 × 1000 = 500. If V_A_P equals OffsetA, the double
		/// division gives infinity or NaN instead of throwing.
		/// </summary>
		public static double interpolaP(double v,int crisol)
		{
			return(v - Transductores.OffsetA) / (Transductores.V_A_P - Transductores.OffsetA) * (Transductores.P);
		}

		/// <summary>
		/// Product of two linear interpolations: a water factor at x = Tiempo_dosif_Reactivo
		/// between (40, 1.0) and (60, 1.125), and a pressure at temperature t between (T1, P1) and
		/// (T2, P2). Example: a 50 s dose gives 1.0625; with P1 10 at T1 20 and P2 20 at T2 40, t =
		/// 30 gives 15, so the blank is 15.9375. Inputs outside either range extrapolate along the
		/// same line.
		/// </summary>
		public static double Blanco(double t)
		{
            double blanco = (BLANCO_H2O.dP2 - BLANCO_H2O.dP1) / (BLANCO_H2O.H2O_2 - BLANCO_H2O.H2O_1) * (parametros.Tiempo_dosif_Reactivo - BLANCO_H2O.H2O_1) + BLANCO_H2O.dP1;

            blanco *= ((Termicos.P2 - Termicos.P1) / (Termicos.T2 - Termicos.T1) * (t - Termicos.T1) + Termicos.P1);
		    return blanco;
		
        }

        /// <summary>
        /// When Al_standard is false, P is scaled up by a factor that grows with the trap-fill plus
        /// dosing time and depends on T. Example: 10 s + 20 s gives tTrampa 0.057; at T = 25, at ≈
        /// 0.03724 and the factor is about 1.01365, so 500 becomes about 506.8.
        /// </summary>
        public static double Presion_corregida(double P, double T)
        {
            if (Al_standard == false)
            {
                // The two ushorts are added as int, so the sum cannot overflow before scaling.
                double tTrampa = 1.9 * (parametros.Tiempo_llenado_trampa + parametros.Tiempo_dosif_Reactivo) / 1000.0;//Tiempo llenado trampa en seg

                double at;
                at = (0.0713 - 0.0003123 * T) / (1.0 + 0.0282 * T);

                return P* (1.0 + 0.082 * (273.0 + T) * at * tTrampa / 3.8); //VOLUMEN ASUMIDO ADJUNTO
            }
            else return P;

        }

        /// <summary>
        /// The order matters: the blank is subtracted first, then the temperature correction is
        /// applied, then the cubic polynomial is scaled by Coeff_calibracion and divided by
        /// Analisis.Peso[0]. A zero weight gives infinity or NaN, not an exception.
        /// </summary>
        public static double Resultado(double p, double t)
        //       Calcula el resultado del analisis después de corregir  
        //       los datos con los coeficientes del ajuste  del metodo de cal
        {
                p -= parametros.Blanco;            
                p = Presion_corregida(p, t);
                return (parametros.Coeff_calibracion* (parametros.Coeficientes[0] * Math.Pow(p,3.0) + parametros.Coeficientes[1] * Math.Pow(p,2.0) + parametros.Coeficientes[2] * p + parametros.Coeficientes[3])/Analisis.Peso[0]);
        }

        /// <summary>
        /// Returns pureza × 3.813; for example, 10 gives 38.13.
        /// </summary>
        public static double Calculo_litraje(double pureza, double temperatura)
        {
            
            return (pureza*3.813);

        }


#endregion

        /// <summary>
        /// Same 1 mV-per-count scale as VoltiosP, applied to temperature and setpoint words.
        /// </summary>
        private static double VoltiosT(double binary)
        {
            return(binary * ADC_REF / 2048);

        }

      

/// <summary>
/// Inverts the divider and thermistor beta curve that Setpoint uses. r = 3.27·Tmax/v − Tmax
/// recovers the resistance, and the beta formula (B 3920, 10 kΩ at 298.15 K) turns it into °C.
/// Controller 1 uses Tmax 2200; 0 and any other value use 1000. Example: 0.297 V on curve 0 gives r
/// ≈ 10010 and about 24.98 °C. Zero volts gives −273.15, and above 3.27 V r turns negative and the
/// result is NaN.
/// </summary>
public static double interpolaT(double v,int controller)
{
	double r = 0.0;
	double m;
	double Tmax;
	switch(controller)
		{
		case 0:
			Tmax = 1000;
			break;
		case 1:
			Tmax = 2200;
			break;
        default:
            Tmax = 1000;
            break;
		}
	r = 3.27 * Tmax/v - Tmax - r;
	m = 1.0 / (1.0 / 3920.0 * Math.Log(r / 10000.0) + 1.0 / 298.15) - 273.15; // ecuación beta del termistor
	return m;
}

/// <summary>
/// Reverse of interpolaT: the beta curve gives the resistance at the target temperature, the
/// divider gives the voltage, and 1 mV per count gives the ADC count, truncated. Example: 60 °C on
/// controller 1 gives R ≈ 2513 Ω, V = 7194/4713 ≈ 1.5265 V, result 1526; 25 °C on controller 0
/// gives R 10000, V ≈ 0.2973 V, result 297.
/// </summary>
public static short Setpoint(double temperature,int controller)
//temperature debe venir entre 1 y 99 grados Celsius
{
	double V ,R,Tmax ;
	double r = 0.0;
	switch(controller)
		{
		case 0:
				Tmax = 1000.0;
				break;
		case 1:
				Tmax = 2200.0;
				break;
        default:
            Tmax = 1000.0;
            break;
		}
   R = 10000.0*Math.Exp(3920.0 * (1.0/(273.15 + temperature) - 1.0 / 298.15));
	V =(3.27  * Tmax/(R + r + Tmax)); 	

	return((short)(V*2048.0/ADC_REF));
}


#endregion
    }
}
