/*
 * Bridges a TCP peer and OPC Data Access servers, using settings loaded from an XML file beside
 * the executable. Main fills the static settings and two item tables, then starts a reader thread,
 * a write timer, or both roles in one thread. ListenOnSocket connects out, takes each complete
 * line that starts with the read leading string, splits it into fields and hands the configured
 * fields to OPCWrite, which stores them on OPC items. HandleWriteRequestOnSocket calls OPCRead for
 * the write items and sends one formatted line on a new connection. All state lives in static
 * fields shared by the main, reader and timer threads, so Main must finish the configuration
 * before it starts the thread or timer.
 */
namespace NS_TalreTo
{
    #region Imported Namespaces
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using BriviNex.BaseLib.OperationModel;
    using BriviNex.EasyOpc;
    using BriviNex.EasyOpc.DataAccess;
    using BriviNex.EasyOpc.DataAccess.OperationModel;
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Xml;
    #endregion

    internal static class MainModule
    {
        #region Static Fields and Constants

        /// <summary>
        /// Rebuilt by each OPCWrite call, with one entry per read item in table order, and passed
        /// whole to a single multi-item write.
        /// </summary>
        static DAItemValueArguments[] aoOPCReadSocketItemValue;
        static object oLockObj = new object();
        /// <summary>
        /// Event source and log names used by both logging methods; the source is created in that
        /// log on first use if it does not exist.
        /// </summary>
        static string sApplicationName = "ZALVERO Communication";
        static string sLogname = "Application";
        static int iReadSocket = 0;
        static int iWriteSocket = 0;
        static string sIPadress = "";
        static string sLocalIPAdress = "";
        /// <summary>
        /// Splits incoming lines into fields and joins outgoing fields.
        /// </summary>
        static string sListSeparator = ",";
        static string sNumberDecimalSeparator = ".";
        /// <summary>
        /// Number format for both directions: incoming fields are parsed with it and outgoing
        /// values are formatted with it, so both use the configured decimal separator and no group
        /// separator.
        /// </summary>
        public static NumberFormatInfo oNumberFormatInfo = new NumberFormatInfo();
        /// <summary>
        /// When true, OPCRead asks for device reads instead of cached values, and Main turns off
        /// the OPC client's automatic updates and adjustment.
        /// </summary>
        static bool bForcedeviceRead = false;
        static int iThreadPoolLimit = 20;
        static Thread oReadThread = null;
        static Timer oWriteTimer = null;
        #region tsReadInfo
        /// <summary>
        /// One configured item, used by both tables. For read items, iOrder is the zero-based index
        /// of the field in the split line, and dValue holds a double or the raw text. For write
        /// items, iOrder is the one-based position in the outgoing line, iDigits and sFormat set
        /// the number format, and dValue holds a double or NaN.
        /// </summary>
        struct tsReadInfo
        {
            public string sOPCTag;
            public int iOrder;
            public int iDigits;
            public string sFormat;
            public object dValue;
        };
        #endregion
        /// <summary>
        /// Each table grows by one element per Item node, in config order; an empty table turns
        /// that direction off.
        /// </summary>
        static tsReadInfo[] asReadInfo = new tsReadInfo[0];
        static tsReadInfo[] asWriteInfo = new tsReadInfo[0];
        /// <summary>
        /// Largest write Order seen, starting at -1. It is kept as an object and converted at each
        /// use; HandleWriteRequestOnSocket sizes its field arrays to this value.
        /// </summary>
        static object iMaxWriteOffset = -1;
        /// <summary>
        /// Write period in ms, at least 1000. It is the timer period in write-only mode and the
        /// write deadline in read/write mode.
        /// </summary>
        static int iWriteFrequency = 5000;
        /// <summary>
        /// Amount by which the next write period is shortened in read/write mode, from 0 to 100 ms,
        /// so a late write pulls the next one forward.
        /// </summary>
        static int iWriteOffset = 0;
        /// <summary>
        /// Time of the last write in read/write mode. It is kept in UTC, so daylight-saving changes
        /// of local time do not shift the schedule.
        /// </summary>
        static DateTime dLastWrite = DateTime.UtcNow;
        /// <summary>
        /// True only when both tables have items; then the reader thread also performs the writes
        /// and no timer is created.
        /// </summary>
        static bool bReadWrite = false;
        static string sWriteLeadingString = "";
        static string sWriteTrailingString = "";
        static string sReadLeadingString = "";
        static string sOPCServerReadSocket = "";
        static string sOPCServerWriteSocket = "";
        /// <summary>
        /// Separate clients: one for the read-socket server, which is written to, and one for the
        /// write-socket server, which is read from.
        /// </summary>
        static EasyDAClient oOPCReadSocketEasyDAClient = new EasyDAClient();
        static EasyDAClient oOPCWriteSocketEasyDAClient = new EasyDAClient();
        #endregion

        #region Private Members
        [STAThread]
        public static void Main()
        {
            // Ctrl+C and Ctrl+Break run the same cleanup as the normal exit path.
            Console.CancelKeyPress += new ConsoleCancelEventHandler(OnCancelKeyPress);

            // Get configuration from Xml
            XmlDocument objXmlConfig;
            string sConfigFile = "";
            objXmlConfig = new XmlDocument();
            try
            {
                // CodeBase is a file URI; AbsolutePath plus UnescapeDataString turns it back into
                // a path, restoring %20 to a space. For an assembly at C:\Tools\Bridge.exe, the
                // file read is C:\Tools\BridgeCfg.xml.
                sConfigFile = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
                sConfigFile = new Uri(sConfigFile).AbsolutePath;
                sConfigFile = Uri.UnescapeDataString(sConfigFile);
                sConfigFile = Path.GetFullPath(sConfigFile);
                sConfigFile = Path.GetDirectoryName(sConfigFile) + "\\" + Path.GetFileNameWithoutExtension(sConfigFile) + "Cfg.xml";
                objXmlConfig.Load(sConfigFile);
            }
            catch (Exception exc)
            {
                // Without a configuration nothing can run, so the program logs the error, releases
                // the OPC clients and leaves Main.
                WriteExceptionToEventLog("Error while reading configuration file: " + sConfigFile, ref exc, EventLogEntryType.Error);
                ExitGracefully(null, null);
                return;
            }
            try
            {
                // Every Settings node is applied in turn, so when there are several, the last one
                // wins.
                XmlNodeList objXmlNodes = objXmlConfig.DocumentElement.SelectNodes("/Configuration/Settings");
                foreach (XmlNode objXmlNode in objXmlNodes)
                {
                    try
                    {
                        // A missing or non-numeric Socket leaves the port at its current value,
                        // which is 0 at first; the finally block logs the value in use either way.
                        iReadSocket = Conversions.ToInteger(objXmlNode.Attributes.GetNamedItem("Socket").Value);
                        // The write port copies the read port, so one Socket attribute serves both
                        // directions unless a later section sets its own.
                        iWriteSocket = iReadSocket;
                    }
                    catch { }
                    finally
                    {
                        WriteToEventLog("Socket set to " + Conversions.ToString(iReadSocket), EventLogEntryType.Information);
                    }
                    // IPAdress and ListSeparator have no fallback: for a missing attribute
                    // GetNamedItem returns null, the .Value access throws, and the outer catch
                    // ends the program.
                    sIPadress = objXmlNode.Attributes.GetNamedItem("IPAdress").Value;
                    sListSeparator = objXmlNode.Attributes.GetNamedItem("ListSeparator").Value;
                    try
                    {
                        iThreadPoolLimit = Conversions.ToInteger(objXmlNode.Attributes.GetNamedItem("ThreadPoolLimit").Value);
                    }
                    catch { }
                    finally
                    {
                        WriteToEventLog("ThreadPoolLimit set to " + Conversions.ToString(iThreadPoolLimit), EventLogEntryType.Information);
                    }
                    try
                    {
                        sNumberDecimalSeparator = objXmlNode.Attributes.GetNamedItem("NumberDecimalSeparator").Value;
                    }
                    catch { }
                    finally
                    {
                        WriteToEventLog("NumberDecimalSeparator set to " + sNumberDecimalSeparator, EventLogEntryType.Information);
                    }
                    try
                    {
                        // Conversions.ToBoolean accepts text such as "True" or "False"; a missing
                        // or unreadable attribute keeps false.
                        bForcedeviceRead = Conversions.ToBoolean(objXmlNode.Attributes.GetNamedItem("ForcedeviceRead").Value);
                    }
                    catch
                    {
                        WriteToEventLog("ForcedeviceRead not configured", EventLogEntryType.Information);
                    }
                    finally
                    {
                        WriteToEventLog("ForcedeviceRead set to " + Conversions.ToString(bForcedeviceRead), EventLogEntryType.Information);
                    }
                    // This compares the configured separator with the separator of the current
                    // culture. When they differ, the thread switches to en-US. oNumberFormatInfo
                    // gets the configured separator with no group separator; incoming fields are
                    // parsed with it.
                    if (Operators.CompareString(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, sNumberDecimalSeparator, false) != 0)
                    {
                        WriteToEventLog("Set NumberDecimalSeparator to " + sNumberDecimalSeparator + " as a decimal separator.", EventLogEntryType.Information);
                        // This changes the culture of the main thread only;
                        // HandleWriteRequestOnSocket sets the same culture on whatever thread runs
                        // it.
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                    }
                    // Set even when the culture was not changed, so oNumberFormatInfo always
                    // carries the configured separator.
                    oNumberFormatInfo.NumberDecimalSeparator = sNumberDecimalSeparator;
                    oNumberFormatInfo.NumberGroupSeparator = "";
                }
                // which are the correct LocalHost settings?
                if (GetLocalIpV4(ref sLocalIPAdress) == false) WriteToEventLog("No valid ip4 address configured", EventLogEntryType.Error);
                // Get readsocket configuration from Xml
                try
                {
                    // This section has its own try. Any failure here, including a missing
                    // OPCServer or LeadingString attribute, logs "No read data configured" and
                    // keeps only the read items loaded before the failure, so reading may be off
                    // while writing still starts.
                    objXmlNodes = objXmlConfig.DocumentElement.SelectNodes("/Configuration/ReadSocket/Settings");
                    foreach (XmlNode objXmlNode in objXmlNodes)
                    {
                        try
                        {
                            iReadSocket = Conversions.ToInteger(objXmlNode.Attributes.GetNamedItem("Socket").Value);
                        }
                        catch (Exception exc)
                        {
                            // A bad Socket here keeps the port from Settings; the section fails
                            // only when that port is still 0. The finally block runs before the
                            // throw leaves, so the port is logged first.
                            if (iReadSocket == 0) throw new Exception("Missing read socket");
                        }
                        finally
                        {
                            WriteToEventLog("Read socket set to " + Conversions.ToString(iReadSocket), EventLogEntryType.Information);
                        }
                        sOPCServerReadSocket = objXmlNode.Attributes.GetNamedItem("OPCServer").Value;
                        sReadLeadingString = objXmlNode.Attributes.GetNamedItem("LeadingString").Value;
                    }
                    objXmlNodes = objXmlConfig.DocumentElement.SelectNodes("/Configuration/ReadSocket/Item");
                    foreach (XmlNode objXmlNode in objXmlNodes)
                    {
                        // Items with a blank OPCTag are skipped. An Item with no OPCTag attribute
                        // or a non-numeric Order throws and ends the section at that item.
                        if (Operators.CompareString(Strings.Trim(objXmlNode.Attributes.GetNamedItem("OPCTag").Value), "", false) != 0)
                        {
                            // CopyArray creates an array one element larger and copies the old
                            // elements into it, so each new item becomes the last element.
                            asReadInfo = (tsReadInfo[])Utils.CopyArray(asReadInfo, new tsReadInfo[unchecked(asReadInfo.Length + 1)]);
                            asReadInfo[unchecked(asReadInfo.Length - 1)].sOPCTag = objXmlNode.Attributes.GetNamedItem("OPCTag").Value;
                            // Order is not range-checked here; an index past the end of a received
                            // line shows up only as a per-field error in ListenOnSocket.
                            asReadInfo[unchecked(asReadInfo.Length - 1)].iOrder = Conversions.ToInteger(objXmlNode.Attributes.GetNamedItem("Order").Value);
                        }
                    }
                }
                catch (Exception exc)
                {
                    WriteToEventLog("No read data configured, " + exc.Message, EventLogEntryType.Information); // No readsocket configured
                }
                // Get writesocket configuration from Xml
                try
                {
                    // Follows the same pattern as the read section, with its own try, so a bad
                    // write section does not stop reading.
                    objXmlNodes = objXmlConfig.DocumentElement.SelectNodes("/Configuration/WriteSocket/Settings");
                    foreach (XmlNode objXmlNode in objXmlNodes)
                    {
                        try
                        {
                            iWriteSocket = Conversions.ToInteger(objXmlNode.Attributes.GetNamedItem("Socket").Value);
                        }
                        catch (Exception exc)
                        {
                            if (iWriteSocket == 0) throw new Exception("Missing write socket");
                        }
                        finally
                        {
                            WriteToEventLog("Write socket set to " + Conversions.ToString(iWriteSocket), EventLogEntryType.Information);
                        }
                        sOPCServerWriteSocket = objXmlNode.Attributes.GetNamedItem("OPCServer").Value;
                        // Values under 1000 ms are raised to 1000; for example, "200" gives 1000
                        // and "3000" stays 3000.
                        iWriteFrequency = Math.Max(1000, Conversions.ToInteger(objXmlNode.Attributes.GetNamedItem("WriteFrequency").Value));
                        sWriteLeadingString = objXmlNode.Attributes.GetNamedItem("LeadingString").Value;
                        sWriteTrailingString = objXmlNode.Attributes.GetNamedItem("TrailingString").Value;

                        // The words CRLF, CR and LF in the configured strings become control
                        // characters, so "$CMDCRLF" becomes "$CMD\r\n". Any other text containing
                        // these letters changes too; for example, "CRANE" becomes "\rANE".
                        sWriteLeadingString = sWriteLeadingString.Replace("CRLF", "\r\n").Replace("CR", "\r").Replace("LF", "\n");
                        sWriteTrailingString = sWriteTrailingString.Replace("CRLF", "\r\n").Replace("CR", "\r").Replace("LF", "\n");
                    }
                    objXmlNodes = objXmlConfig.DocumentElement.SelectNodes("/Configuration/WriteSocket/Item");
                    foreach (XmlNode objXmlNode in objXmlNodes)
                    {
                        if (Operators.CompareString(Strings.Trim(objXmlNode.Attributes.GetNamedItem("OPCTag").Value), "", false) != 0)
                        {
                            asWriteInfo = (tsReadInfo[])Utils.CopyArray(asWriteInfo, new tsReadInfo[unchecked(asWriteInfo.Length + 1)]);
                            asWriteInfo[unchecked(asWriteInfo.Length - 1)].sOPCTag = objXmlNode.Attributes.GetNamedItem("OPCTag").Value;
                            // Write Orders must be 1 or more: HandleWriteRequestOnSocket puts
                            // Order n in slot n-1, so an Order of 0 gives index -1, and the whole
                            // write attempt is logged as failed.
                            asWriteInfo[unchecked(asWriteInfo.Length - 1)].iOrder = Conversions.ToInteger(objXmlNode.Attributes.GetNamedItem("Order").Value);
                            // Digits is required for write items; a missing or non-numeric value
                            // throws and ends the write section at this item.
                            asWriteInfo[unchecked(asWriteInfo.Length - 1)].iDigits = Conversions.ToInteger(objXmlNode.Attributes.GetNamedItem("Digits").Value);
                            asWriteInfo[unchecked(asWriteInfo.Length - 1)].sFormat = "0";
                            // Digits = 2 gives the format "0.##", so 3.14159 is sent as 3.14 and
                            // 3.0 as 3; the "." of a format stands for the decimal separator that
                            // oNumberFormatInfo gives. Digits <= 0 gives "0", which rounds to an
                            // integer.
                            if (asWriteInfo[unchecked(asWriteInfo.Length - 1)].iDigits > 0) asWriteInfo[unchecked(asWriteInfo.Length - 1)].sFormat = asWriteInfo[unchecked(asWriteInfo.Length - 1)].sFormat + "." + new string('#', asWriteInfo[unchecked(asWriteInfo.Length - 1)].iDigits);

                            // With Orders 1, 2 and 5 this ends at 5, so each sent line has five
                            // fields.
                            iMaxWriteOffset = Math.Max(Conversions.ToInteger(iMaxWriteOffset), asWriteInfo[unchecked(asWriteInfo.Length - 1)].iOrder);
                        }
                    }
                }
                catch (Exception exc)
                {
                    WriteToEventLog("No write data configured, " + exc.Message, EventLogEntryType.Information); // No writesocket configured
                }
                if (bForcedeviceRead)
                {
                    // These change the shared parameters for all clients in the process. The
                    // write-socket client is then created anew with automatic read and write
                    // updates turned off.
                    EasyDAClient.SharedParameters.Engine.AutoAdjustmentPeriod = -1;	// Disable child process
                    EasyDAClient.SharedParameters.Topic.SlowdownWeight = 0;			// disable slowdown
                    EasyDAClient.SharedParameters.Topic.SpeedupWeight = 0;				// disable speedup
                    oOPCWriteSocketEasyDAClient = new EasyDAClient();
                    oOPCWriteSocketEasyDAClient.InstanceParameters.UpdateRates.ReadAutomatic = -1;      // disable automatic update
                    oOPCWriteSocketEasyDAClient.InstanceParameters.UpdateRates.WriteAutomatic = -1;     // disable automatic update
                }
            }
            catch (Exception exc)
            {
                WriteExceptionToEventLog("Error while parsing configuration file: " + sConfigFile, ref exc, EventLogEntryType.Error);
                ExitGracefully(null, null);
                return;
            }
            // Determine mode: Read (bReadWrite = false) or read/write (bReadWrite = true)
            bReadWrite = asReadInfo.Length > 0 & asWriteInfo.Length > 0;
            if (bReadWrite) WriteToEventLog("Starting in READ/WRITE mode", EventLogEntryType.Information);
            try
            {
                if (asReadInfo.Length > 0)
                {
                    oReadThread = new Thread(new ThreadStart(ListenOnSocket));
                    oReadThread.Start();
                }
                // In write-only mode the timer first fires after 1 s and then every
                // iWriteFrequency ms on a pool thread.
                if (!bReadWrite & asWriteInfo.Length > 0) oWriteTimer = new Timer(new TimerCallback(HandleWriteRequestOnSocket), null, 1000, iWriteFrequency);
                // The process runs until a line is entered on the console. The reader thread is
                // not a background thread, so the process is ended here, which stops it.
                System.Console.ReadLine();
                ExitGracefully(null, null);
                Environment.Exit(0);
            }
            catch (Exception exc)
            {
                WriteExceptionToEventLog("Error in main", ref exc, EventLogEntryType.Error);
            }
        }

        // Handle Ctrl+C / Ctrl+Break
        static void OnCancelKeyPress(object sender, ConsoleCancelEventArgs args)
        {
            // args.Cancel is not set, so after the cleanup Ctrl+C still ends the process as usual.
            ExitGracefully(sender, args);
        }

        // Handle Program Exit
        public static bool ExitGracefully(object sender, ConsoleCancelEventArgs args)
        {
            // All steps sit in one try, so a failure skips the remaining steps and only the error
            // is logged. The return value is always false, and the callers here ignore it.
            try
            {
                if (!Information.IsNothing(oWriteTimer)) oWriteTimer.Dispose();
                WriteToEventLog("Exiting gracefully", EventLogEntryType.Information);
                oOPCReadSocketEasyDAClient.UnsubscribeAllItems();
                oOPCWriteSocketEasyDAClient.Dispose();
                oOPCReadSocketEasyDAClient.UnsubscribeAllItems();
                oOPCReadSocketEasyDAClient.Dispose();
                WriteToEventLog("Exited gracefully", EventLogEntryType.Information);
            }
            catch (Exception exc)
            {
                WriteExceptionToEventLog("Error exiting gracefully", ref exc, EventLogEntryType.Error);
            }
            return false;
        }

        // Write to event log (Application log)
        public static void WriteToEventLog(string entry, EventLogEntryType eventType = EventLogEntryType.Warning)
        {
            // Every entry goes to the console first, so it is visible even when the event log
            // write fails; failures there, such as lacking the rights to create the source, are
            // ignored.
            EventLog objEventLog = new EventLog();
            Console.WriteLine(entry);
            try
            {
                if (!EventLog.SourceExists(sApplicationName)) EventLog.CreateEventSource(sApplicationName, sLogname);
                objEventLog.Source = sApplicationName;
                objEventLog.WriteEntry(entry, eventType);
            }
            catch (Exception exc)
            {
                // ignore
            }
        }

        // Write exception to event log (Application log)
        public static void WriteExceptionToEventLog(string sMsg, ref Exception oException, EventLogEntryType eEventLogEntryType = EventLogEntryType.Warning)
        {
            // The message joins sMsg, the exception message, and one "File: ..., Method: ...,
            // Line: ..." line per frame of the exception's stack, starting with the frame where it
            // was thrown.
            EventLog objEventLog;
            StackTrace stackTrace = new StackTrace(true);
            string info = "";   // File name and Line Number of error
            int i;
            stackTrace = new StackTrace(oException, true);
            // The frames come from the exception, not from this method. File and line are empty or
            // 0 when no debug symbols are present, and the method is empty for a frame that has
            // none (Mono gives such frames for runtime wrappers).
            for (i = 0; i <= stackTrace.GetFrames().Length - 1; i++)
            {
                StackFrame frame = stackTrace.GetFrame(i);
                if (Operators.CompareString(info, "", false) != 0) info = info + "\r\n";
                info = string.Concat(new string[] { info, "File: ", Path.GetFileName(frame.GetFileName()), ": Method: ", frame.GetMethod()?.ToString(), ", Line: ", Conversions.ToString(frame.GetFileLineNumber()) });
            }
            sMsg = sMsg + "\r\n" + oException.Message + "\r\n" + info;
            Console.WriteLine(sMsg);
            objEventLog = new EventLog();
            try
            {
                // Uses the same source handling as WriteToEventLog; errors here are swallowed
                // after the console copy has been written.
                if (!EventLog.SourceExists(sApplicationName)) EventLog.CreateEventSource(sApplicationName, sLogname);
                objEventLog.Source = sApplicationName;
                objEventLog.WriteEntry(sMsg, eEventLogEntryType);
            }
            catch (Exception exc)
            {
                // ignore
            }
        }

        // Get IP address
        static bool GetLocalIpV4(ref string sLocalIP)
        {
            // Returns true and sets sLocalIP to the first IPv4 address the host name resolves to;
            // when there is none, sLocalIP is left unchanged. A DNS failure throws out of this
            // method, and Main's outer catch then ends the program.
            bool bReturn = false;
            IPHostEntry IPHost;
            string sHostName = Dns.GetHostName();
            IPHost = Dns.GetHostEntry(sHostName);
            foreach (IPAddress ip in IPHost.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    sLocalIP = ip.ToString();
                    bReturn = true;
                    break;
                }
            }
            return bReturn;
        }

        /// <summary>
        /// Runs forever on a foreground thread. Each pass connects to sIPadress:iReadSocket and
        /// reads until the peer closes or a write is due, then drops the connection. In read/write
        /// mode, the next pass first sends the write line and then connects again. After a failure
        /// outside the message handling, it waits 10 s before connecting again while still keeping
        /// the write schedule.
        /// </summary>
        static void ListenOnSocket()
        {
            bool bTimeToWrite = false;
            bool bConnectionFailed = false;
            DateTime dConnectionFail = DateTime.UtcNow;
            if (bReadWrite) dLastWrite = DateTime.UtcNow;
            while (true)
            {
                // check whether it is time to write
                if (bReadWrite)
                {
                    try
                    {
                        if (bTimeToWrite == true)
                        {
                            Console.WriteLine("    Time to write.");
                            bTimeToWrite = false;
                            HandleWriteRequestOnSocket(null);   // This is a lightweight direct call, not a new thread
                        }
                    }
                    catch (Exception exc)
                    {
                        WriteExceptionToEventLog("Calling [HandleWriteRequestOnSocket] failed", ref exc, EventLogEntryType.Error);
                    }
                }
                // Clears the failure flag once 10000 ms have passed since the last failure; for
                // example, a failure at t=0 allows a new connection on the first pass after t=10
                // s.
                if (bConnectionFailed == true & (DateTime.UtcNow.Subtract(dConnectionFail)).TotalMilliseconds >= 10000) bConnectionFailed = false;
                try
                {
                    if (bConnectionFailed == false)
                    {
                        TcpClient objTcpClient;
                        // The buffer is one byte longer than the request size checked below.
                        byte[] bytReceived = new byte[131072 + 1];
                        string sReceived = "";
                        NetworkStream objNetworkStream;
                        string sNewReceived;
                        int iCnt;
                        objTcpClient = new TcpClient(sIPadress, iReadSocket);
                        using (objTcpClient)
                        {
                            objNetworkStream = objTcpClient.GetStream();
                            using (objNetworkStream)
                            {
                                // With a 2000 ms receive timeout, a read that gets no data for 2 s
                                // throws. That exception reaches the outer catch and counts as a
                                // failed connection, which starts the 10 s wait.
                                objTcpClient.SendTimeout = 2000;
                                objTcpClient.ReceiveTimeout = 2000;
                                // Receive request from client
                                iCnt = objNetworkStream.Read(bytReceived, 0, bytReceived.Length);
                                Console.WriteLine("    Read {0} bytes from socket.", iCnt);
                                // A read of 0 bytes means the peer closed the connection. The loop
                                // also stops once a write is due, so that the outer loop can send
                                // it.
                                while (iCnt != 0 && bTimeToWrite == false)
                                {
                                    string sMessage = "";
                                    try
                                    {
                                        if (iCnt == bytReceived.Length - 1) throw new Exception("Request too long (maximum " + Conversions.ToString(bytReceived.Length - 1) + " bytes)");
                                        sNewReceived = Encoding.ASCII.GetString(bytReceived, 0, iCnt);
                                        Console.WriteLine("    ==>" + sNewReceived + "<== (" + Conversions.ToString(iCnt) + "/" + Conversions.ToString(sNewReceived.Length) + " bytes)");
                                        // sReceived keeps unfinished text across reads, so a line
                                        // split over several reads is joined before it is
                                        // searched.
                                        sReceived += sNewReceived;
                                        // Both positions are one-based, and 0 means not found. The
                                        // leading string is searched only in the text before the
                                        // last CRLF, so only the last complete message is used,
                                        // and earlier complete messages in the buffer are dropped.
                                        int iCrlfPos = Strings.InStrRev(sReceived, "\r\n", -1, CompareMethod.Binary);
                                        int iLeadingStringPos = Strings.InStrRev(Strings.Left(sReceived, iCrlfPos), sReadLeadingString, -1, CompareMethod.Binary);
                                        if (iCrlfPos > iLeadingStringPos & iLeadingStringPos > 0) // check message
                                        {
                                            // The third argument is a length: the message runs
                                            // from the leading string up to, not including, the
                                            // CRLF.
                                            string sMessageReceived = Strings.Mid(sReceived, iLeadingStringPos, iCrlfPos - iLeadingStringPos);
                                            Console.WriteLine(sMessageReceived);
                                            // After "$A,1,2\r\n" arrives with leading string "$A",
                                            // iCrlfPos is 7, iLeadingStringPos is 1 and the
                                            // message is "$A,1,2". This line keeps "\r\n" plus
                                            // whatever followed it, so the next text is appended
                                            // after it.
                                            sReceived = Strings.Mid(sReceived, iCrlfPos);
                                            // Parse string and write to asReadInfo
                                            string[] sParseStringArray = Strings.Split(sMessageReceived, sListSeparator, -1, CompareMethod.Binary);
                                            int iCnt3 = 0;
                                            int index = unchecked(asReadInfo.Length - 1);
                                            int j;
                                            for (j = iCnt3; j <= index; j++)
                                            {
                                                try
                                                {
                                                    // Fields that parse as a number with the configured
                                                    // separator are stored as double, others as text. A
                                                    // field index past the end throws, is reported on
                                                    // the console, and leaves that item's previous
                                                    // value, which is null if none has been stored yet.
                                                    if (double.TryParse(sParseStringArray[asReadInfo[j].iOrder], NumberStyles.Float, oNumberFormatInfo, out double dNumber)) asReadInfo[j].dValue = dNumber;
                                                    else
                                                    {
                                                        asReadInfo[j].dValue = sParseStringArray[asReadInfo[j].iOrder];
                                                    }
                                                }
                                                catch (Exception exc)
                                                {
                                                    Console.WriteLine("Error extracting information from incoming data (" + asReadInfo[j].sOPCTag + "): " + exc.Message);
                                                }
                                            }
                                            // Every message sends all read items to OPC, including
                                            // those whose field failed.
                                            OPCWrite();
                                            if (bReadWrite)
                                            {
                                                DateTime dNow = DateTime.UtcNow;
                                                // Write scheduling in read/write mode, with
                                                // iWriteFrequency 5000: an elapsed 5060 ms sets
                                                // iWriteOffset to 60, so the next write falls due
                                                // after 4940 ms. An elapsed 5300 ms caps the offset
                                                // at 100, and a write at or before 5000 ms resets it
                                                // to 0.
                                                int iElapsedMilliseconds = Conversions.ToInteger(Math.Round((dNow.Subtract(dLastWrite)).TotalMilliseconds));
                                                if (iElapsedMilliseconds >= unchecked(iWriteFrequency - iWriteOffset))
                                                {
                                                    Console.WriteLine("Writeinterval is: " + Conversions.ToString((dNow.Subtract(dLastWrite)).TotalMilliseconds) + "ms");
                                                    if (iElapsedMilliseconds > iWriteFrequency) iWriteOffset = Math.Min(100, unchecked(iElapsedMilliseconds - iWriteFrequency));
                                                    else
                                                    {
                                                        iWriteOffset = 0;
                                                    }
                                                    dLastWrite = dNow;
                                                    bTimeToWrite = true;
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception exc)
                                    {
                                        // A failure while handling one read, such as a request of
                                        // 131072 bytes, is logged, and the connection stays open
                                        // for the next read.
                                        WriteToEventLog(exc.Message, EventLogEntryType.Error);
                                    }
                                    finally
                                    {
                                        // If not enough time passed to write, read again...
                                        if (bTimeToWrite == false)
                                        {
                                            // This read runs in finally, so it follows even a
                                            // failed message; if it times out or fails, its
                                            // exception leaves the loop through the outer catch.
                                            iCnt = objNetworkStream.Read(bytReceived, 0, bytReceived.Length);
                                            Console.WriteLine("    Read ANOTHER {0} bytes from socket.", iCnt);
                                        }
                                        if (bReadWrite)
                                        {
                                            DateTime dNow = DateTime.UtcNow;
                                            // Fallback when no message has triggered a write: once
                                            // more than 1.3 times iWriteFrequency has passed (6500
                                            // ms for 5000), a write falls due without the offset
                                            // being updated.
                                            if (bTimeToWrite == false && (dNow.Subtract(dLastWrite)).TotalMilliseconds > (double)iWriteFrequency * 1.3)    // error correction in case OPC Server/Client are slow
                                            {
                                                Console.WriteLine("Read time exceeded writefrequency, start writing");
                                                Console.WriteLine("Writeinterval: " + Conversions.ToString((dNow.Subtract(dLastWrite)).TotalMilliseconds) + "ms");
                                                dLastWrite = dNow;
                                                bTimeToWrite = true;
                                            }
                                        }
                                    }
                                } // while
                                objNetworkStream.Close();
                            }
                            objTcpClient.Close();
                        }
                    }
                    else
                    {
                        // While the connection is in its 10 s wait, this keeps the same write
                        // schedule as the message path, so OPC values are still sent to the write
                        // socket.
                        if (bReadWrite)
                        {
                            DateTime dNow = DateTime.UtcNow;
                            int iTimeBetweenWrites = Conversions.ToInteger(Math.Round((dNow.Subtract(dLastWrite)).TotalMilliseconds));
                            if (iTimeBetweenWrites >= unchecked(iWriteFrequency - iWriteOffset))
                            {
                                Console.WriteLine("Writeinterval is: " + Conversions.ToString((dNow.Subtract(dLastWrite)).TotalMilliseconds) + "ms");
                                if (iTimeBetweenWrites > iWriteFrequency) iWriteOffset = Math.Min(100, unchecked(iTimeBetweenWrites - iWriteFrequency));
                                else
                                {
                                    iWriteOffset = 0;
                                }
                                dLastWrite = dNow;
                                bTimeToWrite = true;
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Connection, timeout and read errors end up here; the next passes skip
                    // connecting until the 10 s wait has passed.
                    WriteExceptionToEventLog("[ListenOnSocket] failed for [" + sIPadress + ":" + Conversions.ToString(iReadSocket) + "], retry reading after short sleep period: ", ref exc, EventLogEntryType.Error);
                    bConnectionFailed = true;
                    dConnectionFail = DateTime.UtcNow;
                }
            }
        }

        /// <summary>
        /// Copies the current values of all read items to their OPC items on the read-socket server
        /// in one multi-item call. Each result is checked by index, so failed items are logged one
        /// by one. A failure of the whole call is logged and returns false, which ListenOnSocket
        /// ignores.
        /// </summary>
        static bool OPCWrite()
        {
            bool bReturn;
            OperationResult[] aoWriteMultiple;
            int iArrayCnt = asReadInfo.Length;
            int z;
            try
            {
                // Write values to OPC
                DAItemValueArguments oReadArgs;
                aoOPCReadSocketItemValue = new DAItemValueArguments[iArrayCnt - 1 + 1];
                int index = 0;
                int toValue = iArrayCnt - 1;        // iArrayCnt - 1 is maximum value possible
                for (z = index; z <= toValue; z++)
                {
                    oReadArgs = new DAItemValueArguments();
                    oReadArgs.ServerDescriptor.ServerClass = sOPCServerReadSocket;
                    oReadArgs.ItemDescriptor.ItemId = asReadInfo[z].sOPCTag;
                    // dValue is a double or the field text; an item that has not been filled yet
                    // sends null.
                    oReadArgs.Value = asReadInfo[z].dValue;
                    Console.WriteLine("        Writing " + oReadArgs.ItemDescriptor.ItemId + "=" + Conversions.ToString(oReadArgs.Value));
                    aoOPCReadSocketItemValue[z] = oReadArgs;
                }
                aoWriteMultiple = oOPCReadSocketEasyDAClient.WriteMultipleItemValues(aoOPCReadSocketItemValue);
                int index2 = 0;
                int num3 = iArrayCnt - 1;
                for (z = index2; z <= num3; z++)
                {
                    // Index z is used to match each result to its item.
                    if (aoWriteMultiple[z].Succeeded == false) WriteToEventLog("OPC write (" + asReadInfo[z].sOPCTag + ") failed: " + aoWriteMultiple[z].ErrorMessage, EventLogEntryType.Error);
                }
                bReturn = true;
            }
            catch (Exception exc)
            {
                WriteExceptionToEventLog("Error writing data to OPC", ref exc, EventLogEntryType.Warning);
                bReturn = false;
            }
            return bReturn;
        }

        /// <summary>
        /// Builds and sends one line: the leading string, then for every position 1 to the largest
        /// Order a separator followed by the formatted value or nothing, then the trailing string.
        /// It runs on a timer thread in write-only mode and on the reader thread in read/write
        /// mode. Each call opens a new connection to sIPadress:iWriteSocket, writes once and closes
        /// it; any failure is logged, and that line is dropped.
        /// </summary>
        static void HandleWriteRequestOnSocket(object oState)
        {
            // Send response to client
            byte[] bytSend;
            double[] dMachSendArray;
            string[] sFormatArray;
            NetworkStream objNetworkStream;
            TcpClient objTcpClient;
            string sToSend;
            int i, j, iCnt3, iCnt4;
            try
            {
                Console.WriteLine("Writing to socket");
                // Culture and number format are set on the calling thread on every call, since a
                // timer may run this on any pool thread; the output uses oNumberFormatInfo, so the
                // configured decimal separator still holds.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                oNumberFormatInfo.NumberDecimalSeparator = sNumberDecimalSeparator;
                oNumberFormatInfo.NumberGroupSeparator = "";
                // One slot per position from 1 to iMaxWriteOffset; for example, a largest Order of
                // 5 gives indexes 0 to 4.
                dMachSendArray = new double[Conversions.ToInteger(Operators.SubtractObject(iMaxWriteOffset, 1)) + 1];
                sFormatArray = new string[Conversions.ToInteger(Operators.SubtractObject(iMaxWriteOffset, 1)) + 1];
                int i0 = 0;
                int i1 = unchecked(asWriteInfo.Length - 1);
                for (i = i0; i <= i1; i++)
                {
                    // NaN marks a missing value: positions that no item fills and items OPCRead
                    // could not read both become empty fields.
                    asWriteInfo[i].dValue = double.NaN; // Initialize values
                }

                int i2 = 0;
                int i3 = Conversions.ToInteger(Operators.SubtractObject(iMaxWriteOffset, 1));
                for (j = i2; j <= i3; j++)
                {
                    dMachSendArray[j] = double.NaN; // Initialize values
                    sFormatArray[j] = null;    // Initialize values
                }
                // A complete read failure sends nothing. Failures of single items still let the
                // line go out, with those fields empty.
                if (!OPCRead())
                {
                    WriteToEventLog("Could not read data from OPC server, no string written on socket", EventLogEntryType.Warning);
                    return;
                }
                int i4 = 0;
                int i5 = unchecked(asWriteInfo.Length - 1);
                for (iCnt3 = i4; iCnt3 <= i5; iCnt3++)
                {
                    // Two items with the same Order share a slot, and the later one in the table
                    // wins.
                    dMachSendArray[asWriteInfo[iCnt3].iOrder - 1] = Conversions.ToDouble(asWriteInfo[iCnt3].dValue);
                    sFormatArray[asWriteInfo[iCnt3].iOrder - 1] = asWriteInfo[iCnt3].sFormat;
                }
                sToSend = "";
                sToSend = sToSend + sWriteLeadingString;
                int j0 = 0;
                int j1 = Conversions.ToInteger(Operators.SubtractObject(iMaxWriteOffset, 1));
                for (iCnt4 = j0; iCnt4 <= j1; iCnt4++)
                {
                    // Example with separator ",", leading "$W" and trailing "\r\n": an item with
                    // Order 1 (2.54, Digits 1), an item with Order 3 (7, Digits 0) and nothing at
                    // Order 2 give "$W,2.5,,7\r\n". The separator comes before each field, so one
                    // also follows the leading string.
                    if (!double.IsNaN(dMachSendArray[iCnt4])) sToSend = sToSend + sListSeparator + dMachSendArray[iCnt4].ToString(sFormatArray[iCnt4], oNumberFormatInfo);
                    else
                    {
                        sToSend += sListSeparator;
                    }
                }
                sToSend += sWriteTrailingString;
                Console.WriteLine("    Writing to socket: " + sToSend);
                // ASCII encoding turns any character above 127 into '?'.
                bytSend = Encoding.ASCII.GetBytes(sToSend.ToString());
                try
                {
                    // A connection failure is logged as a warning and this write is skipped; the
                    // next timer tick or scheduled write tries again.
                    objTcpClient = new TcpClient(sIPadress, iWriteSocket);
                    objNetworkStream = objTcpClient.GetStream();
                }
                catch (Exception exc)
                {
                    WriteExceptionToEventLog("Unable to connect to server: " + sIPadress + ":" + Conversions.ToString(iWriteSocket), ref exc, EventLogEntryType.Warning);
                    return;
                }
                try
                {
                    objTcpClient.SendTimeout = 2000;
                    objTcpClient.ReceiveTimeout = 2000;
                    // Sends a single Write with a 2000 ms send timeout, then closes the stream and
                    // client, so every line uses its own connection.
                    objNetworkStream.Write(bytSend, 0, bytSend.Length);
                    objNetworkStream.Close();
                    objTcpClient.Close();
                }
                catch (Exception exc)
                {
                    WriteExceptionToEventLog("Unable to write to server: " + sIPadress + ":" + Conversions.ToString(iWriteSocket), ref exc, EventLogEntryType.Warning);
                    return;
                }
            }
            catch (Exception exc)
            {
                WriteExceptionToEventLog("Unable to write to server: " + sIPadress + ":" + Conversions.ToString(iWriteSocket), ref exc, EventLogEntryType.Warning);
            }
        }

        // Read data from OPC
        static bool OPCRead()
        {
            // Reads all write items from the write-socket server in one call, optionally from the
            // device, and stores each value as a double in asWriteInfo. Items with an exception, a
            // nonzero error code or no value are logged and set to NaN. A result count that
            // differs from the request, or any thrown error, returns false.
            int iArrayCnt = asWriteInfo.Length;
            bool bReturn;
            DAReadItemArguments[] oReadArgsArray;
            DAVtqResult[] aoDAVtqResult;
            int z;
            try
            {
                // Read values from OPC
                DAReadItemArguments oReadArgs;
                oReadArgsArray = new DAReadItemArguments[iArrayCnt - 1 + 1];
                int index = 0;
                int toValue = iArrayCnt - 1;
                for (z = index; z <= toValue; z++)
                {
                    oReadArgs = new DAReadItemArguments();
                    // When ForcedeviceRead is set, each item is read from the device instead of
                    // the server cache.
                    if (bForcedeviceRead) oReadArgs.ReadParameters.DataSource = DADataSource.Device;
                    oReadArgs.ServerDescriptor.ServerClass = sOPCServerWriteSocket;
                    oReadArgs.ItemDescriptor.ItemId = asWriteInfo[z].sOPCTag;
                    oReadArgsArray[z] = oReadArgs;
                }
                aoDAVtqResult = oOPCWriteSocketEasyDAClient.ReadMultipleItems(oReadArgsArray);
                // Results are matched to items by index below, so a different count ends the read.
                if (aoDAVtqResult.Length != iArrayCnt)
                {
                    WriteToEventLog("Error in OPCRead: " + Conversions.ToString(iArrayCnt) + " values requested, " + Conversions.ToString(aoDAVtqResult.Length) + " values returned by OPC", EventLogEntryType.Error);
                    return false;
                }
                int index2 = 0;
                int num3 = iArrayCnt - 1;
                for (z = index2; z <= num3; z++)
                {
                    // The checks run in order (exception, then error code, then missing value), so
                    // each failed item is logged only once.
                    if (!Information.IsNothing(aoDAVtqResult[z].Exception))
                    {
                        var tag = oReadArgsArray[z].ServerDescriptor.ServerClass;
                        var itemId = oReadArgsArray[z].ItemDescriptor.ItemId;
                        var exception = aoDAVtqResult[z].Exception.Message;
                        var errorMessage = aoDAVtqResult[z].ErrorMessage;

                        string sReadError = "Tag " + tag + ", " + itemId + " reported error: " + exception + ": " + errorMessage;
                        WriteToEventLog(sReadError, EventLogEntryType.Warning);
                        asWriteInfo[z].dValue = double.NaN;
                    }
                    else if (aoDAVtqResult[z].ErrorCode != 0)
                    {
                        var tag = oReadArgsArray[z].ServerDescriptor.ServerClass;
                        var itemId = oReadArgsArray[z].ItemDescriptor.ItemId;
                        var errorCode = aoDAVtqResult[z].ErrorCode;
                        var errorMessage = aoDAVtqResult[z].ErrorMessage;

                        string sReadError = "Tag " + tag + ", " + itemId + " reported error: " + errorCode + ": " + errorMessage;
                        WriteToEventLog(sReadError, EventLogEntryType.Warning);
                        asWriteInfo[z].dValue = double.NaN;
                    }    // Check whether HasValue = True (to prevent "'Value' is only valid when 'HasValue' is true")
                    else if (!aoDAVtqResult[z].Vtq.HasValue)
                    {
                        var tag = oReadArgsArray[z].ServerDescriptor.ServerClass;
                        var itemId = oReadArgsArray[z].ItemDescriptor.ItemId;
                        string sReadError = "Tag " + tag + ", " + itemId + " has no value";
                        WriteToEventLog(sReadError, EventLogEntryType.Warning);
                        asWriteInfo[z].dValue = double.NaN;
                    }
                    else
                    {
                        asWriteInfo[z].dValue = Conversions.ToDouble(aoDAVtqResult[z].Vtq.Value);
                        Console.WriteLine("READ OPC: " + asWriteInfo[z].sOPCTag + "= " + Conversions.ToString(asWriteInfo[z].dValue));
                    }
                }
                bReturn = true;
            }
            catch (Exception exc)
            {
                WriteExceptionToEventLog("Unspecified error in OPCRead", ref exc, EventLogEntryType.Error);
                bReturn = false;
            }
            return bReturn;
        }

        #endregion
    }
}
