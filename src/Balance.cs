using System;
using System.Threading;
using System.IO.Ports;
using System.Windows.Forms;

namespace BRADERIA
{
    /// <summary>
    /// Kern Balance Library.
    /// 
    /// Only the XXX IC2 options are supported.
    /// </summary>
    public class Balance
    {
        public enum Status { Ok, Stable, NotReady, Error, Unknown };

        public delegate void StatusUpdatedDelegate();
        public static event StatusUpdatedDelegate StatusUpdated;

        public static string Text { get { return _text; } }
        public static Double Weight { get { return _weight; } }
        public static Status GetStatus { get { return _status; } }
        public static Boolean IsOk { get { return ((_status == Status.Ok) || (_status == Status.Stable)); } }
        public static Boolean IsStable { get { return (_status == Status.Stable); } }

        private static System.IO.Ports.SerialPort _port = null;
        private static Control _invoke = null;

        private static Boolean _timeout = true;
        private static System.Windows.Forms.Timer _timer = null;
        private static Int32 _notReadyCounter = 0;

        private static String _text = "";
        private static Double _weight = 0;
        private static Status _status = Status.Unknown;
 
        /// <summary>
        /// Creates a connection to the Balance RS232 (Com) port.
        /// </summary>
        /// <param name="port">Com port</param>
        /// <returns>Return true if successful, else return false.</returns>
        public static Boolean Connect(String port)
        {
            try
            {
                if (_port != null) // already connected
                    return false;
                _port = new System.IO.Ports.SerialPort();             
                _port.PortName = port; 
                // The port is opened before the line settings are applied; if Open or a setting
                // fails, the catch below closes it and clears _port for a later Connect.
                _port.Open(); // open the port to set the parameters

                // Set the port parameters to Kern balance requirements
                _port.BaudRate = 9600;
                _port.DataBits = 7;
                _port.Parity = System.IO.Ports.Parity.Odd;
                _port.StopBits = System.IO.Ports.StopBits.One;
                _port.DtrEnable = true;
                _port.RtsEnable = true;
                _port.Handshake = System.IO.Ports.Handshake.RequestToSend;

                _port.DiscardInBuffer();
                _port.DiscardOutBuffer();

                // A threshold of one character makes DataReceived fire early; ReadLine then blocks
                // up to ReadTimeout for the rest of the line.
                _port.ReceivedBytesThreshold = 1;  // trigger DataReceived event after each character
                _port.ReadTimeout = 1000;          // timeout after 1 seconds
                _port.WriteTimeout = 1000;         // ditto
                _port.NewLine = "\r";              // the balance ends each line with <cr>
 
                _port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(DataReceived); // hookup the data received callback

                // A Windows Forms timer ticks on the thread that created it, so Connect should be
                // called from the user interface thread.
                _timer = new System.Windows.Forms.Timer(); // used to detect Balance timeout
                _timer.Tick += new EventHandler(Timer_Tick);
                _timer.Interval = 3000; // 3 seconds
                _timer.Start();

                return true;
            }
            catch (System.Exception)
            {
                // do not point a debug msg box here, it will cause a deadlock
                if (_port != null) _port.Close();
                _port = null;
                return false;
            }
        }

        /// <summary>
        /// Closes the connection to the Balance RS232 port and releases any resources.
        /// </summary>
        public static void Disconnect()
        {
            if (_timer != null)
            {
                _timer.Stop();
                _timer = null;
            }
            if (_port != null)
            {
                _port.Close();
                _port = null;
            }
            // Unknown also blocks Tare until new data arrives after a later Connect.
            _status = Status.Unknown;
        }

        /// <summary>
        /// Passes a control in which any external call back events are called from.
        /// </summary>
        /// <param name="control">Control</param>
        public static void SetInvoke(Control control)
        {
            _invoke = control;
        }

        /// <summary>
        /// Called every 3 seconds to detect a loss of communications.
        /// 
        /// If there is no activity over a full timer period we assume the balance is unplugged.
        /// </summary>
        private static void Timer_Tick(object sender, EventArgs e)
        {
            // A whole 3 second period with no DataReceived call leaves the flag set, so the second
            // tick after the last data marks the status Unknown.
            if (_timeout)
            {
                _status = Status.Unknown;

                // The event is raised through BeginInvoke so handlers run on the thread of the
                // given control; without a control whose handle exists, nothing is raised.
                if (_invoke != null && _invoke.IsHandleCreated && StatusUpdated != null)
                    _invoke.BeginInvoke(StatusUpdated); // on other thread      
            }
            else
            {
                _timeout = true;
            }
        }

        /// <summary>
        /// Gets called when data is received from the balance.
        /// 
        /// Parsing Notes:
        /// 
        /// The Kern IC2-xxx sends one of the following this two lines of text every 25mS to 400mS.
        /// 
        /// +   123.45 kg<cr>
        /// +   123.45 kg stable<cr>
        /// S S     0.00 kg<cr>
        /// ErrOLb<cr>
        /// StatV_<cr>
        /// Stat0_<cr>
        /// </summary>
        private static void DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            try
            {
                // Clearing the flag here lets the next timer tick see activity, even if the line
                // then fails to read or parse.
                _timeout = false;

                // Parse the data string
                _text = _port.ReadLine();

                Double weight = 0;
                Boolean neg = false;
                Boolean dec = false;
                Double scale = 0.1;

                // Every digit anywhere in the line counts, so status lines such as "Stat0_" yield
                // a weight of 0 and a "-" anywhere makes the value negative.
                for (Int32 i = 0; i < _text.Length; i++)
                {
                    switch (_text[i])
                    {
                        case '-': neg = true; break;

                        case '.': dec = true; break;

                        case '0':
                        case '1':
                        case '2':
                        case '3':
                        case '4':
                        case '5':
                        case '6':
                        case '7':
                        case '8':
                        case '9':
                            if (dec)
                            {
                                // Digits after the decimal point are added at falling place
                                // values: "12.34" gives 12, then 12 + 0.3, then 12.3 + 0.04 =
                                // 12.34.
                                weight = weight + (scale * (_text[i] - '0'));
                                scale /= 10;
                            }
                            else
                            {
                                weight = (weight * 10) + (_text[i] - '0');
                            }
                            break;
                    }
                }
                if (neg)
                    weight = -weight;

                _weight = weight;

                if (_text.Contains("Stat"))
                {
                    // Each "Stat" line raises the counter and any other line resets it, so 30
                    // status lines in a row, about 0.75 to 12 seconds at the stated send rate,
                    // turn NotReady into Error.
                    _notReadyCounter++;
                    // Values below 30 keep the status NotReady while the balance wakes up.
                    if (_notReadyCounter < 30)
                        _status = Status.NotReady; // give OS plenty of time to wake up balance
                    else
                        _status = Status.Error;
                }
                else
                {
                    _notReadyCounter = 0;
                    // Only lines marked "stable" count as stable; an unstable weight line or an
                    // error line such as "ErrOLb" is reported as Ok.
                    if (_text.Contains("stable"))
                        _status = Status.Stable;
                    else
                        _status = Status.Ok;

                }

                // This handler runs on a serial port thread, so the event goes through the control
                // rather than being raised directly.
                if (_invoke != null && _invoke.IsHandleCreated && StatusUpdated != null)
                        _invoke.BeginInvoke(StatusUpdated); // on other thread
            }
            catch (System.Exception)
            {
                // do not put up a msg box because it can cause a very laggy deserialization backlog
            }
        }

        /// <summary>
        /// Sends a Tare command to the Balance.
        /// </summary>
        public static void Tare()
        {
            // Tare is sent only while the balance has answered within the timeout and the port is
            // open; before Connect the status is Unknown, so _port is not used.
            if (_status != Status.Unknown && _port != null)
                _port.WriteLine(((char)0x1B) + "T" );
        }
    }
}
