/*
 * Runs the program as a separate process for each test. ProgramRun.Start copies the executable and
 * its libraries into a fresh temp folder, writes the settings XML built by Settings, and starts
 * the process with its standard streams redirected. Output and error lines are gathered in one
 * buffer under a lock: WaitFor polls it for expected text, and Lines splits it for exact matches.
 * Tests with a device open a loopback TcpListener first so the program can connect to it, then end
 * the run by entering a line on stdin and waiting for exit. Dispose kills a process that is still
 * running and removes its folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace NSTalreTo.Tests
{
    // The jobs of the program, run as NSTalreTo.exe with its own settings file in a temp folder,
    // with a TcpListener playing the device. The OPC writes and reads reach the licence and are
    // refused on this machine; the tests assert that logged refusal where a job meets it.
    public class ProgramTests
    {
        /// <summary>
        /// Bounds each wait for text or exit; on timeout the assertion fails with the output
        /// gathered so far as its message.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);

        /// <summary>
        /// Looked for as a substring of a logged line, not matched as a whole line.
        /// </summary>
        private const string Refusal = "CheckLicenseValidity";

        [Fact]
        public void MissingSettingsFileIsLoggedAndEndsTheProgram()
        {
            // With null settings no NSTalreToCfg.xml is written, so the working folder has no
            // settings file.
            using (var program = ProgramRun.Start(null))
            {
                Assert.True(program.WaitForExit(Wait), program.Output);
                Assert.Contains("Error while reading configuration file", program.Output);
            }
        }

        [Fact]
        public void ReadSocketWritesTheFieldsOfACompletedLineAndALineOnStdinEndsTheProgram()
        {
            // Port 0 lets the system pick a free port; Port reads it back once Start has bound it.
            var device = new TcpListener(IPAddress.Loopback, 0);
            device.Start();
            try
            {
                // With ';' as list separator and ',' as decimal separator, the test expects the
                // second line "S;abc;2,5" to give abc for Field1 and 2,5 for Field2, logged as
                // 2.5.
                string settings = Settings(Port(device), 0, ";", ",", false, true, false);
                // The program is started before AcceptTcpClient, which blocks until the program
                // connects; disposal runs in reverse, closing the connection before the run is
                // killed or cleaned up.
                using (var program = ProgramRun.Start(settings))
                using (TcpClient connection = device.AcceptTcpClient())
                {
                    // A line, then one in two reads, then the start of the next line.
                    NetworkStream stream = connection.GetStream();
                    Send(stream, "S;0;0\r\n");
                    Thread.Sleep(500);
                    Send(stream, "S;abc;2");
                    Thread.Sleep(500);
                    Send(stream, ",5\r\nS;7");

                    // Append ends every line with '\n', so including it means the whole logged
                    // line has arrived and 2.5 is not a prefix of a longer value.
                    Assert.True(program.WaitFor("        Writing Line.Field2=2.5\n", Wait), program.Output);
                    string[] lines = program.Lines;
                    Assert.Contains("        Writing Line.Field1=abc", lines);
                    Assert.Contains("Error writing data to OPC", lines);
                    Assert.Contains(lines, line => line.Contains(Refusal));

                    // The reader thread is still connected to the device when the line comes.
                    program.EnterLine();
                    Assert.True(program.WaitForExit(Wait), program.Output);
                    Assert.Contains("Exited gracefully", program.Output);
                }
            }
            finally
            {
                // Stopping in finally releases the port even when an assertion above fails.
                device.Stop();
            }
        }

        [Fact]
        public void WriteSocketReadsTheItemsFromTheDeviceSourceAndIsRefused()
        {
            var device = new TcpListener(IPAddress.Loopback, 0);
            device.Start();
            try
            {
                // Read port 0 and no read items, one write item with Digits 2, and forceDeviceRead
                // true, which the test expects logged as "ForcedeviceRead set to True".
                string settings = Settings(0, Port(device), ",", ".", true, false, true);
                using (var program = ProgramRun.Start(settings))
                {
                    Assert.True(program.WaitFor("no string written on socket", Wait), program.Output);
                    Assert.Contains("ForcedeviceRead set to True", program.Lines);
                    Assert.Contains(program.Lines, line => line.Contains(Refusal));
                    // No connection request is waiting on the listener at this point.
                    Assert.False(device.Pending());
                    program.EnterLine();
                    Assert.True(program.WaitForExit(Wait), program.Output);
                }
            }
            finally
            {
                device.Stop();
            }
        }

        [Fact]
        public void ReadWriteModeTimesTheWritesFromTheReadLoop()
        {
            var device = new TcpListener(IPAddress.Loopback, 0);
            device.Start();
            try
            {
                // Both item lists are given; the write port is one above the listener's, and this
                // test opens no listener there.
                string settings = Settings(Port(device), Port(device) + 1, ",", ".", false, true, true);
                using (var program = ProgramRun.Start(settings))
                using (TcpClient connection = device.AcceptTcpClient())
                {
                    // With ',' as list separator "S,1,2" gives 1 for Field1 and 2 for Field2,
                    // matching the expected "Writing Line.Field2=2".
                    Send(connection.GetStream(), "S,1,2\r\n");

                    Assert.True(program.WaitFor("no string written on socket", Wait), program.Output);
                    string[] lines = program.Lines;
                    Assert.Contains("Starting in READ/WRITE mode", lines);
                    Assert.Contains("    Time to write.", lines);
                    Assert.Contains("        Writing Line.Field2=2", lines);
                    program.EnterLine();
                    Assert.True(program.WaitForExit(Wait), program.Output);
                }
            }
            finally
            {
                device.Stop();
            }
        }

        private static int Port(TcpListener listener)
        {
            // LocalEndpoint holds the assigned port only after Start.
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        private static void Send(NetworkStream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }

        private static string Settings(int readPort, int writePort, string listSeparator, string decimalSeparator,
            bool forceDeviceRead, bool readItems, bool writeItems)
        {
            // The booleans become "True" or "False" through string concatenation; readItems and
            // writeItems decide whether each section lists any items.
            return "<Configuration>" +
                "<Settings IPAdress=\"127.0.0.1\" ListSeparator=\"" + listSeparator + "\" NumberDecimalSeparator=\"" +
                decimalSeparator + "\" ForcedeviceRead=\"" + forceDeviceRead + "\" />" +
                "<ReadSocket><Settings Socket=\"" + readPort + "\" OPCServer=\"ProgramTests.Device\" LeadingString=\"S\" />" +
                (readItems ? "<Item OPCTag=\"Line.Field1\" Order=\"1\" /><Item OPCTag=\"Line.Field2\" Order=\"2\" />" : "") +
                "</ReadSocket>" +
                "<WriteSocket><Settings Socket=\"" + writePort + "\" OPCServer=\"ProgramTests.Device\" WriteFrequency=\"1000\" LeadingString=\"S\" TrailingString=\"CRLF\" />" +
                (writeItems ? "<Item OPCTag=\"Line.Field1\" Order=\"1\" Digits=\"2\" />" : "") +
                "</WriteSocket>" +
                "</Configuration>";
        }

        // NSTalreTo.exe copied with its libraries into a folder of its own, started with redirected
        // standard streams.
        private sealed class ProgramRun : IDisposable
        {
            /// <summary>
            /// Each of these must sit in the test assembly's base directory; File.Copy throws for a
            /// missing one and Start fails.
            /// </summary>
            private static readonly string[] Files =
            {
                "NSTalreTo.exe", "BriviNex.BaseLib.dll", "BriviNex.EasyOpc.dll",
                "BriviNex.EasyOpc.NetApi.DataAccess.dll", "OpcNetApi.dll", "JetBrains.Annotations.dll",
            };

            private readonly StringBuilder _output = new StringBuilder();
            private readonly Process _process;
            private readonly string _folder;

            private ProgramRun(string folder)
            {
                _folder = folder;
                string exe = Path.Combine(folder, "NSTalreTo.exe");
                // Under Mono the executable is run through the mono launcher with its quoted path
                // as argument; otherwise it is started directly.
                bool mono = Type.GetType("Mono.Runtime") != null;
                _process = new Process
                {
                    StartInfo = new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\"" : "")
                    {
                        UseShellExecute = false,
                        RedirectStandardInput = true,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        WorkingDirectory = folder,
                    },
                };
                // Both streams feed one buffer, so stdout and stderr lines interleave in arrival
                // order; the handlers run on other threads, hence the lock in Append.
                _process.OutputDataReceived += (sender, e) => Append(e.Data);
                _process.ErrorDataReceived += (sender, e) => Append(e.Data);
                _process.Start();
                // Asynchronous reading starts only after Start; without these calls the events
                // never fire and a full pipe could stall the program.
                _process.BeginOutputReadLine();
                _process.BeginErrorReadLine();
            }

            public static ProgramRun Start(string settings)
            {
                // A new GUID folder per run keeps tests apart, each with its own copies and
                // settings file.
                string folder = Path.Combine(Path.GetTempPath(), "NSTalreTo.Tests." + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                string from = AppDomain.CurrentDomain.BaseDirectory;
                foreach (string file in Files)
                    File.Copy(Path.Combine(from, file), Path.Combine(folder, file));
                if (settings != null)
                    File.WriteAllText(Path.Combine(folder, "NSTalreToCfg.xml"), settings);
                return new ProgramRun(folder);
            }

            public string Output
            {
                get { lock (_output) return _output.ToString(); }
            }

            public string[] Lines
            {
                // The buffer ends with '\n', so the last element is an empty string; TrimEnd drops
                // any '\r' left in the received data.
                get { return Output.Split('\n').Select(line => line.TrimEnd('\r')).ToArray(); }
            }

            public bool WaitFor(string text, TimeSpan timeout)
            {
                var stopwatch = Stopwatch.StartNew();
                // Polls every 50 ms; the timeout is checked only after a miss, so text that is
                // present returns true.
                while (!Output.Contains(text))
                {
                    if (stopwatch.Elapsed > timeout)
                        return false;
                    Thread.Sleep(50);
                }
                return true;
            }

            public void EnterLine()
            {
                // An empty line is what the tests send to end the program.
                _process.StandardInput.WriteLine();
                _process.StandardInput.Flush();
            }

            public bool WaitForExit(TimeSpan timeout)
            {
                // False while the process is still running after the timeout; it is then left for
                // Dispose to kill.
                if (!_process.WaitForExit((int)timeout.TotalMilliseconds))
                    return false;
                _process.WaitForExit(); // drains the redirected output
                return true;
            }

            public void Dispose()
            {
                // Kill is called only on a running process; an IOException from deleting the
                // folder, such as a file still in use, is ignored.
                if (!_process.HasExited)
                    _process.Kill();
                _process.Dispose();
                try
                {
                    Directory.Delete(_folder, true);
                }
                catch (IOException)
                {
                }
            }

            private void Append(string line)
            {
                // Null Data marks the end of a redirected stream and is not stored.
                if (line != null)
                    lock (_output) _output.Append(line).Append('\n');
            }
        }
    }
}
