/*
 * Runs a loopback-only TCP server that lets one client at a time drive a usb_pm power sensor
 * through newline-terminated text commands. Main binds the port given as the first argument and
 * starts the accept thread(s). Each accepted socket is handed to a task that tries to take a
 * shared lock; the client holding it gets a fresh usb_pm and a read–dispatch–reply loop. Later
 * clients are turned away while the lock is held. Sensor handle, parsed words and cached
 * serial/model live in static fields shared by every task.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using System.Threading;
using mcl_pm_NET45;
using System.Net.Sockets;
using System.IO;

namespace MCL_PM_Declarations
{
    class MCL_PM_TCP_Server
    {
        private static TcpListener listener;
        /// <summary>
        /// Number of threads running the accept loop; the single-client rule itself comes from the
        /// TryEnter on _ConnectionLock, not from this count.
        /// </summary>
        private const int LIMIT = 1; //1 concurrent connection
        /// <summary>
        /// Held for a whole client session; TryEnter on it decides whether a new socket is served
        /// or rejected.
        /// </summary>
        private static object _ConnectionLock = new object();
        /// <summary>
        /// Replaced with a new instance at the start of every session and shared with Main, which
        /// closes it after the threads are joined.
        /// </summary>
        private static usb_pm pm;
        private static string[] words;
        private static string receivedCommand;
        /// <summary>
        /// Cached by a successful INIT and blanked by CLOSE; ADDR? and MODEL? echo these values
        /// without querying the sensor.
        /// </summary>
        private static string mySerialString;
        private static string myModelName;

        static void Main(string[] args)
        {
            // The port is required. With no arguments the process exits with code 1 before binding
            // anything.
            if (args.GetLength(0) < 1)
            {
                Environment.Exit(1);
            }

            IPAddress ip = IPAddress.Parse("127.0.0.1");
            // Convert.ToInt32 throws on a non-numeric argument, which is not caught here.
            int port = Convert.ToInt32(args[0]);
            listener = new TcpListener(ip, port);
            try
            {
                listener.Start();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Environment.Exit(1);
            }

            Console.WriteLine("Server running, listening to port " + args[0]);

            Thread[] t = new System.Threading.Thread[LIMIT];

            for (int n = 0; n < LIMIT; n++)
            {
                t[n] = new System.Threading.Thread(new System.Threading.ThreadStart(MCL_PM_TCP_Service));
                t[n].Start();
            }
            for (int n = 0; n < LIMIT; n++)
            {
                // Join blocks for as long as a service thread's accept loop keeps running.
                t[n].Join();
            }

            pm.Close_Sensor();
        }

        public static void MCL_PM_TCP_Service()
        {
            while (true)
            {
                // AcceptSocket blocks until a client connects. The socket is handed to a task so
                // this loop can return at once and accept, then reject, further clients while one
                // is being served.
                Socket soc = listener.AcceptSocket();
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    // TryEnter does not wait: if another session holds the lock, this socket goes
                    // to the rejection branch below.
                    if (System.Threading.Monitor.TryEnter(_ConnectionLock))
                    {

                        Console.WriteLine("Connected to: {0}", soc.RemoteEndPoint);
                        try
                        {
                            Stream s = new NetworkStream(soc);
                            StreamReader sr = new StreamReader(s);
                            StreamWriter sw = new StreamWriter(s);
                            // Replies end in a bare "\n" to match the line-based reads, and
                            // AutoFlush sends each reply as soon as it is written.
                            sw.NewLine = "\n";
                            sw.AutoFlush = true;

                            pm = new usb_pm();

                            while (true)
                            {
                                receivedCommand = sr.ReadLine();
                                // ReadLine returns null once the client closes its side, so either
                                // an explicit DISCONNECT or end of stream ends the session.
                                if (receivedCommand == "DISCONNECT" || (receivedCommand == null && sr.EndOfStream))
                                {
                                    break;
                                }

                                if (receivedCommand != null)
                                {
                                    // Splitting is on single spaces, so "SetAvg 1 16" gives words
                                    // = {"SetAvg","1","16"}, while a doubled space yields an empty
                                    // argument that the Convert calls reject.
                                    words = receivedCommand.Split(' ');
                                    string command = words[0];

                                    switch (command)
                                    {
                                        case "LIST?":
                                            string listString = "";
                                            // The serial list is fetched only if opening any
                                            // sensor reports a count above zero; otherwise the
                                            // client receives an empty line.
                                            if (pm.Open_AnySensor() > 0)
                                            {
                                                pm.Get_Available_SN_List(ref listString);
                                                Console.WriteLine("Found Devices: " + listString);
                                                pm.Close_Sensor();
                                            }
                                            sw.WriteLine(listString);
                                            break;
                                        case "INIT":
                                            Console.WriteLine("Initializing...");
                                            short nStatus = 0;
                                            try
                                            {
                                                // words[1] is the serial number. A bare "INIT"
                                                // throws here, is caught, and the client receives
                                                // "0".
                                                nStatus = pm.Open_Sensor(ref words[1]);
                                            }
                                            catch (Exception e)
                                            {
                                                sw.WriteLine("0");
                                                Console.WriteLine(e.Message);
                                                break;
                                            }

                                            // Only a status of exactly 1 counts as success and
                                            // leads to the model and serial being cached and "1"
                                            // being returned.
                                            if (nStatus != 1)
                                            {
                                                Console.WriteLine("Could not connect to sensor " + words[1]);
                                                sw.WriteLine("0");
                                            }
                                            else
                                            {
                                                myModelName = pm.GetSensorModelName();
                                                mySerialString = pm.GetSensorSN();
                                                Console.WriteLine("Power Meter Serial#: {0}, Model: {1}", mySerialString, myModelName);
                                                sw.WriteLine("1");
                                            }
                                            break;

                                        // CLOSE, FREQ and SetAvg send no reply, so a client must
                                        // not wait for a line after them.
                                        case "CLOSE":
                                            pm.Close_Sensor();
                                            myModelName = "";
                                            mySerialString = "";
                                            break;

                                        case "ADDR?":
                                            sw.WriteLine(mySerialString);
                                            break;

                                        case "MODEL?":
                                            sw.WriteLine(myModelName);
                                            break;

                                        case "FREQ":
                                            // A missing or non-numeric argument throws out of the
                                            // command loop into the outer catch, ending this
                                            // session.
                                            pm.Freq = Convert.ToDouble(words[1]);
                                            Console.WriteLine("Set Freq {0}", pm.Freq);
                                            break;

                                        case "FREQ?":
                                            sw.WriteLine("{0}", pm.Freq);
                                            Console.WriteLine("Returning Freq {0}", pm.Freq);
                                            break;

                                        case "MEAS?":
                                            string pm_answer = "";
                                            string strPowerQuery = ":POWER?";
                                            // Both strings are passed by ref; the sensor's answer
                                            // to the ":POWER?" query comes back in pm_answer.
                                            pm.Send_SCPI(ref strPowerQuery, ref pm_answer);
                                            if (pm_answer == "")
                                            {
                                                Console.WriteLine("empty power");
                                            }
                                            else
                                            {
                                                Console.WriteLine(pm_answer);
                                                // ReadPower is called only for the console log; the
                                                // client always receives the SCPI answer, even when
                                                // it is empty.
                                                Console.WriteLine("Power Reading: {0}", pm.ReadPower());
                                                Console.WriteLine("Power SCPI Reading: {0}", pm_answer);
                                            }
                                            sw.WriteLine("{0}", pm_answer);
                                            break;

                                        case "GetAvg?":
                                            sw.WriteLine("{0}, {1}", pm.AVG, pm.AvgCount);
                                            break;

                                        case "SetAvg":
                                            pm.AVG = Convert.ToInt16(words[1]);
                                            // Both values must be given, e.g. "SetAvg 1 16" sets
                                            // AVG to 1 and AvgCount to 16; a missing one throws
                                            // and ends the session.
                                            pm.AvgCount = Convert.ToInt16(words[2]);
                                            break;

                                        case "EXIT":
                                            pm.Close_Sensor();
                                            // Terminates the whole process, so the socket close
                                            // and lock release below never run.
                                            Environment.Exit(0);
                                            break;

                                        default:
                                            Console.WriteLine("Unrecognized command: '{0}'", words[0]);
                                            break;
                                    }
                                }
                            }
                            s.Close();
                        }
                        catch (Exception e)
                        {
                            // Any exception from the stream or a command lands here and then falls
                            // through to the same cleanup as a normal disconnect.
                            Console.WriteLine(e.Message);
                        }
                        try
                        {
                            pm.Close_Sensor();
                            Console.WriteLine("Disconnected: {0}", soc.RemoteEndPoint);
                            soc.Close();
                        }
                        finally
                        {
                            // The lock is released only after closing the sensor and socket has
                            // been attempted, so the next client starts with no sensor open. This
                            // runs on the same task thread that took the lock, which Monitor.Exit
                            // requires.
                            System.Threading.Monitor.Exit(_ConnectionLock);
                        }
                    }
                    else
                    {
                        // The rejected client receives no reply; its socket is closed straight
                        // away, and the active session is unaffected.
                        Console.WriteLine("Server already taken. Rejecting connection: {0}", soc.RemoteEndPoint);
                        soc.Close();
                    }

                });


            }
        }
    }
}
