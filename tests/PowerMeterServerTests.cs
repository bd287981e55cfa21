/*
 * Starts the power sensor server executable as a separate process on a free loopback port and
 * talks to it over TCP with newline-terminated commands. The constructor picks the port and
 * launches the process, and Connect retries until the server listens. Client sends a line and
 * reads the one-line answer. One test walks a whole session from LIST?, through INIT, to EXIT and
 * checks the exit code. The other checks failed INIT and that a second simultaneous client is
 * refused, and Dispose kills any server still running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace VnaApplication.Tests
{
    /// <summary>
    /// J29: the power sensor TCP server (MCL_PM_Declarations), started from its own Main as a process and spoken to
    /// over loopback, with the usb_pm stand-in behind it.
    /// </summary>
    public class PowerMeterServerTests : IDisposable
    {
        private readonly Process _server;
        private readonly int _port;

        public PowerMeterServerTests()
        {
            // Listening on port 0 lets the OS choose a free port, which is read back and released
            // so the server can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            _port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MCLPMDeclarations.exe");
            // Under Mono, the executable is passed to the mono launcher, with the port as the next
            // argument.
            bool mono = Type.GetType("Mono.Runtime") != null;
            _server = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, (mono ? exe + " " : "") + _port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // Standard output is redirected, then read asynchronously and discarded, so the
            // server's writes are not left unread.
            _server.OutputDataReceived += (s, e) => { };
            _server.BeginOutputReadLine();
        }

        public void Dispose()
        {
            // The session test ends the server with EXIT, so the server may already have exited by
            // the time Dispose runs.
            if (!_server.HasExited) _server.Kill();
            _server.Dispose();
        }

        private Client Connect()
        {
            // Up to 300 refused connections, 100 ms apart, are retried while the server starts up.
            // The exception filter lets the next failure escape.
            for (int i = 0; ; i++)
            {
                try { return new Client(new TcpClient("127.0.0.1", _port)); }
                catch (SocketException) when (i < 300) { System.Threading.Thread.Sleep(100); }
            }
        }

        [Fact]
        public void Session_answers_the_line_protocol()
        {
            using (var c = Connect())
            {
                // Before INIT, MODEL? answers an empty line.
                Assert.Equal("", c.Ask("MODEL?"));
                // The first token of the LIST? answer, split at commas and spaces, is taken as a
                // sensor serial.
                string serial = c.Ask("LIST?").Split(',', ' ')[0];
                Assert.NotEqual("", serial);
                Assert.Equal("1", c.Ask("INIT " + serial));
                Assert.Equal(serial, c.Ask("ADDR?"));
                Assert.NotEqual("", c.Ask("MODEL?"));

                c.Send("FREQ 1000");
                Assert.Equal(1000.0, double.Parse(c.Ask("FREQ?")));
                Assert.NotEqual("", c.Ask("MEAS?"));

                c.Send("SetAvg 1 16");
                // The averaging setting is expected back as the two values from SetAvg, joined by
                // a comma and a space.
                Assert.Equal("1, 16", c.Ask("GetAvg?"));

                c.Send("CLOSE");
                Assert.Equal("", c.Ask("ADDR?"));
                c.Send("DISCONNECT");
                // A null line means the server closed the socket after DISCONNECT.
                Assert.Null(c.Reader.ReadLine());
            }
            // the next session is taken once the server has let the first one go
            for (int i = 0; ; i++)
            {
                using (var c = Connect())
                {
                    // A null answer means the server closed this connection while still ending the
                    // previous session, so the loop tries again, at most 100 times.
                    if (c.Ask("ADDR?") != null)
                    {
                        c.Send("EXIT");
                        break;
                    }
                }
                Assert.True(i < 100);
                System.Threading.Thread.Sleep(100);
            }
            // EXIT must stop the process within 30 s with exit code 0.
            Assert.True(_server.WaitForExit(30000));
            Assert.Equal(0, _server.ExitCode);
        }

        [Fact]
        public void Init_fails_without_a_known_serial_and_a_second_client_is_rejected()
        {
            using (var c = Connect())
            {
                // INIT answers "0" both without a serial and with an unknown one.
                Assert.Equal("0", c.Ask("INIT"));
                Assert.Equal("0", c.Ask("INIT NOSUCHSENSOR"));

                using (var second = Connect())
                {
                    // the server closes the second socket at once
                    Assert.Null(second.Reader.ReadLine());
                }
                // The first client still gets answers after the second is refused, and it is still
                // not initialised.
                Assert.Equal("", c.Ask("MODEL?"));
            }
        }

        private class Client : IDisposable
        {
            private readonly TcpClient _tcp;
            public readonly StreamReader Reader;
            private readonly StreamWriter _writer;

            public Client(TcpClient tcp)
            {
                _tcp = tcp;
                // With the 10 s receive timeout, a silent server makes ReadLine throw instead of
                // hanging the test.
                _tcp.ReceiveTimeout = 10000;
                Reader = new StreamReader(tcp.GetStream());
                // The newline of "\n" and AutoFlush send each command at once as one line, without
                // a carriage return.
                _writer = new StreamWriter(tcp.GetStream()) { NewLine = "\n", AutoFlush = true };
            }

            public void Send(string line) => _writer.WriteLine(line);

            public string Ask(string line)
            {
                Send(line);
                return Reader.ReadLine();
            }

            public void Dispose() => _tcp.Close();
        }
    }
}
