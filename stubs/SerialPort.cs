// Stand-in for System.IO.Ports.SerialPort off Windows: Mono's never raises DataReceived and
// cannot open a pseudo-terminal. Only the members Balance calls are here. The port name is opened
// as a path (the balance stand-in links a pseudo-terminal under it); the line settings are kept
// as given, since a pseudo-terminal has no line. A reader thread raises DataReceived when bytes
// arrive.
using System.Text;
using System.Threading;

namespace System.IO.Ports
{
    public class SerialPort
    {
        private FileStream lectura, escritura;
        private StringBuilder recibido = new StringBuilder();

        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public int DataBits { get; set; }
        public Parity Parity { get; set; }
        public StopBits StopBits { get; set; }
        public bool DtrEnable { get; set; }
        public bool RtsEnable { get; set; }
        public Handshake Handshake { get; set; }
        /// <summary>
        /// Stored but unused. Here DataReceived fires on every read, whereas the library raises it
        /// only once the threshold number of bytes is waiting, 1 by default.
        /// </summary>
        public int ReceivedBytesThreshold { get; set; }
        public int ReadTimeout { get; set; }
        public int WriteTimeout { get; set; }
        public string NewLine { get; set; }
        public event SerialDataReceivedEventHandler DataReceived;

        public SerialPort()
        {
            NewLine = "\n";
            ReadTimeout = Timeout.Infinite;
        }

        public void Open()
        {
            lectura = new FileStream(PortName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            escritura = new FileStream(PortName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            Thread t = new Thread(Leer);
            t.IsBackground = true;
            t.Start(lectura);
        }

        private void Leer(object o)
        {
            FileStream s = (FileStream)o;
            byte[] b = new byte[256];
            try
            {
                int n;
                while ((n = s.Read(b, 0, b.Length)) > 0)
                {
                    lock (recibido)
                    {
                        recibido.Append(Encoding.ASCII.GetString(b, 0, n));
                        Monitor.PulseAll(recibido);
                    }
                    SerialDataReceivedEventHandler h = DataReceived;
                    // The event args are null here, where the library passes a
                    // SerialDataReceivedEventArgs.
                    if (h != null) h(this, null);
                }
            }
            catch (Exception) { }   // the port was closed
        }

        public string ReadLine()
        {
            lock (recibido)
            {
                DateTime limite = DateTime.Now.AddMilliseconds(ReadTimeout);
                int fin;
                while ((fin = recibido.ToString().IndexOf(NewLine)) < 0)
                {
                    int espera = ReadTimeout == Timeout.Infinite ? Timeout.Infinite : (int)Math.Max(0, (limite - DateTime.Now).TotalMilliseconds);
                    if (espera == 0 || !Monitor.Wait(recibido, espera)) throw new TimeoutException();
                }
                string linea = recibido.ToString(0, fin);
                recibido.Remove(0, fin + NewLine.Length);
                return linea;
            }
        }

        public void WriteLine(string text)
        {
            byte[] b = Encoding.ASCII.GetBytes(text + NewLine);
            escritura.Write(b, 0, b.Length);
            escritura.Flush();
        }

        public void DiscardInBuffer()
        {
            lock (recibido) recibido.Length = 0;
        }

        /// <summary>
        /// Does nothing here; the library's version discards pending output and throws if the port
        /// is not open.
        /// </summary>
        public void DiscardOutBuffer() { }

        public void Close()
        {
            if (lectura != null) lectura.Close();
            if (escritura != null) escritura.Close();
        }
    }
}
