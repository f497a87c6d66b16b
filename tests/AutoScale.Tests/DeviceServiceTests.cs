/*
 * Tests the Fatek protocol client, the XML-configured handshake and monitor classes, and the
 * Melsec reply parsers. The Fatek tests run against a FatekPlc on a local port. Each call raises a
 * completion event carrying a dictionary from point address to value, which the tests collect and
 * compare with the PLC's own state. The handshake and monitor tests take their groups and
 * addresses from Device.xml through LoadDeviceXml. The Melsec tests feed hand-built ASCII replies
 * straight to the parsers, with no network.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using AutoScale.Business.Common.Device;
using AutoScale.Business.Common.SystemClass;
using DeviceService;
using Stubs.Fatek;
using Xunit;

namespace AutoScale.Tests
{
    public class DeviceServiceTests
    {
        const string IP = "127.0.0.1";

        /// <summary>The program reads its files at BaseDirectory + "Device.xml".</summary>
        static DeviceServiceTests()
        {
            // Runs once before any test in this class; later paths are built by appending file
            // names directly onto the base directory.
            FormHost.BaseDirectoryWithSeparator();
        }

        [Fact]
        public void FatekProtocolWritesRegistersAndRelaysAndReadsThemBack()
        {
            using (FatekPlc plc = new FatekPlc(0))
            {
                FatekProtocol fp = new FatekProtocol();
                List<Dictionary<string, string>> written = new List<Dictionary<string, string>>();
                List<Dictionary<string, string>> read = new List<Dictionary<string, string>>();
                fp.WriteSeriesDataComplete += (s, v) => written.Add(v);
                fp.ReadSeriesDataComplete += (s, v) => read.Add(v);

                // Two values written from D00100 come back keyed D00100 and D00101. Addresses
                // advance by one per value and keep their five-digit width.
                fp.WriteSeriesData(IP, plc.Port, "01", CommandCode.WriteSeriesData, "D00100", new[] { "00FF", "1234" });
                // Relays use a four-digit number, so three values from M0100 cover M0100 to M0102.
                fp.WriteSeriesData(IP, plc.Port, "01", CommandCode.WriteM, "M0100", new[] { "1", "0", "1" });
                fp.ReadSeriesData(IP, plc.Port, "01", CommandCode.ReadRegister, "D00100", 2);
                fp.ReadSeriesData(IP, plc.Port, "01", CommandCode.ReadMSeriesData, "M0100", 3);

                Assert.Equal("1234", written[0]["D00101"]);
                Assert.Equal("1", written[1]["M0102"]);
                Assert.Equal("1234", plc.Get("D00101"));
                // The reads return exactly what was written, in address order.
                Assert.Equal(new Dictionary<string, string> { { "D00100", "00FF" }, { "D00101", "1234" } }, read[0]);
                Assert.Equal(new Dictionary<string, string> { { "M0100", "1" }, { "M0101", "0" }, { "M0102", "1" } }, read[1]);
            }
        }

        [Fact]
        public void FatekProtocolMixedWriteThenMixedRead()
        {
            using (FatekPlc plc = new FatekPlc(0))
            {
                FatekProtocol fp = new FatekProtocol();
                Dictionary<string, string> written = null, read = null;
                fp.WriteMixedDataComplete += (s, v) => written = v;
                fp.ReadMixedDataComplete += (s, v) => read = v;

                // One relay, one 16-bit register and one DD register holding eight hex digits; the
                // written count of 3 means one entry per point.
                fp.WriteMixedData(IP, plc.Port, "01", CommandCode.WriteMixed, new string[,] { { "M0105", "1" }, { "D00200", "ABCD" }, { "DD00300", "0001E240" } });
                // The read order differs from the write order. M0106 was never written, and the
                // expected result gives it "0".
                fp.ReadMixedData(IP, plc.Port, "01", CommandCode.MixedReading, new[] { "DD00300", "M0105", "D00200", "M0106" });

                Assert.Equal(3, written.Count);
                Assert.Equal(new Dictionary<string, string> { { "DD00300", "0001E240" }, { "M0105", "1" }, { "D00200", "ABCD" }, { "M0106", "0" } }, read);
            }
        }

        [Fact]
        public void FatekProtocolLoopBackEchoes()
        {
            using (FatekPlc plc = new FatekPlc(0))
            {
                // The variable is typed FatekProtocolYH but holds a FatekProtocol, and the
                // LoopBack members are reached through that type.
                FatekProtocolYH fp = new FatekProtocol();
                Dictionary<string, string> echo = null;
                fp.LoopBackComplete += (s, v) => echo = v;
                fp.LoopBack(IP, plc.Port, "01", CommandCode.LoopBack, "ABC");
                // The reply is keyed by the sent text, and the expected value has a "0" in front
                // of the echoed "ABC".
                Assert.Equal("0ABC", echo["ABC"]);
            }
        }

        [Fact]
        public void RequestToClosedPortIsLoggedAndTheNextRequestReconnects()
        {
            // Binding to port 0 gets a free port, and stopping the listener right away leaves
            // nothing on it, so the first read meets a refused connection.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();

            FatekProtocol fp = new FatekProtocol();
            List<Dictionary<string, string>> read = new List<Dictionary<string, string>>();
            fp.ReadSeriesDataComplete += (s, v) => read.Add(v);
            long before = DeviceServiceLogLength();
            // The failed read raises no completion event but adds to today's DeviceService system
            // log.
            fp.ReadSeriesData(IP, port, "01", CommandCode.Read, "M0100", 1);
            Assert.Empty(read);
            Assert.True(DeviceServiceLogLength() > before);

            // The same FatekProtocol instance then reaches a PLC opened on that port, so the
            // earlier failure does not stop later requests from connecting.
            using (FatekPlc plc = new FatekPlc(port))
            {
                plc.Set("M0100", "1");
                fp.ReadSeriesData(IP, port, "01", CommandCode.Read, "M0100", 1);
                Assert.Equal("1", read.Single()["M0100"]);
            }
        }

        [Fact]
        public void MasterNotifyCompletesTheHandshake()
        {
            using (FatekPlc plc = new FatekPlc(0))
            {
                // Takes the MMicroScale01 service and its DeviceStartup group from Device.xml;
                // points are found by Title rather than by fixed addresses.
                global::AutoScale.Business.Common.SystemClass.DeviceService ds = LoadDeviceXml.listDeviceServices.First(d => d.Name == "MMicroScale01");
                Group group = ds.listGroups.First(g => g.Name == "DeviceStartup");
                Func<string, string> point = title => group.listDevices.First(d => d.Title == title).IO_Address;
                bool done = false;
                // The PLC side: Request ON raises Receive and Complete (busy); Request OFF clears both.
                Thread plcSide = new Thread(() =>
                {
                    while (!done)
                    {
                        // Acts as the PLC, using the group's own points instead of fixed
                        // addresses, every 20 ms.
                        if (plc.Get(point("Request")) == "1") { plc.Set(point("Receive"), "1"); plc.Set(point("Complete"), "1"); }
                        else if (plc.Get(point("Receive")) == "1") { plc.Set(point("Receive"), "0"); plc.Set(point("Complete"), "0"); }
                        Thread.Sleep(20);
                    }
                }) { IsBackground = true };
                plcSide.Start();

                string result = null;
                ManualResetEvent finished = new ManualResetEvent(false);
                // MasterNotify takes the port as a string. IP and station come from Device.xml,
                // while the port is the PLC's.
                MasterNotify notify = new MasterNotify(group, ds.IP, plc.Port.ToString(), ds.StationNo);
                notify.DeviceActionComplete += r => { result = r; finished.Set(); };
                notify.DeviceAction();

                Assert.True(finished.WaitOne(15000));
                done = true;
                // A result of "0", with Start, Request and Complete all back at "0", shows the
                // handshake ran through and cleared its points.
                Assert.Equal("0", result);
                Assert.Equal("0", plc.Get(point("Start")));
                Assert.Equal("0", plc.Get(point("Request")));
                Assert.Equal("0", plc.Get(point("Complete")));
            }
        }

        [Fact]
        public void ReadMonitorRaisesDeviceChangeWhenThePolledPointChanges()
        {
            using (FatekPlc plc = new FatekPlc(0))
            {
                // Device.xml starts as DeviceSource.xml; its PLC port is pointed at the stand-in.
                LoadDeviceXml.InitDevice();
                string file = AppDomain.CurrentDomain.BaseDirectory + "Device.xml";
                // Holds lockClass.lockres while loading and saving, so code that locks the same
                // object does not read the file halfway through the rewrite.
                lock (lockClass.lockres)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(file);
                    ((XmlElement)doc.SelectSingleNode("/Project/DeviceService[@Name='MMicroScale01']")).SetAttribute("Port", plc.Port.ToString());
                    doc.Save(file);
                }
                List<string> changes = new List<string>();
                ManualResetEvent changed = new ManualResetEvent(false);
                // A MasterMonitor is built for the same service and group before the ReadMonitor,
                // and no reference to it is kept.
                new MasterMonitor("MMicroScale01", "PLCRest");
                ReadMonitor monitor = new ReadMonitor("MMicroScale01", "PLCRest");
                monitor.DeviceChange += (address, value) => { changes.Add(address + "=" + value); changed.Set(); };

                // Waiting 1.5 s with nothing changed checks that no event is raised for the
                // starting state.
                Thread.Sleep(1500);
                Assert.Empty(changes);
                // M0200 is the point the assertion below expects in the change event, as
                // "M0200=1".
                plc.Set("M0200", "1");
                Assert.True(changed.WaitOne(10000));
                Assert.Equal("M0200=1", changes[0]);
            }
        }

        [Fact]
        public void MelsecCommonParses3EReply()
        {
            // 3E ASCII reply: subheader D000, route 00FF03FF00, length, end code 0000, then two words.
            byte[] reply = Encoding.ASCII.GetBytes("D00000FF03FF00000C" + "0000" + "1234ABCD");
            MelsecCommon melsec = new MelsecCommon();
            // Asking for two words from D*000100 gives them keyed by consecutive addresses: 1234
            // at 000100 and ABCD at 000101.
            Assert.Equal(new Dictionary<string, string> { { "D*000100", "1234" }, { "D*000101", "ABCD" } },
                melsec.GetSeriesPointValue(reply, CommandCode.MultiPointBufferStateReading, "D*000100", 2));
            // The one-argument overload returns the end code; 0000 gives "0".
            Assert.Equal("0", melsec.GetSeriesPointValue(reply));
            // A non-zero end code (C059) makes the series parse give an empty dictionary instead
            // of the data words.
            Assert.Empty(melsec.GetSeriesPointValue(Encoding.ASCII.GetBytes("D00000FF03FF00000C" + "C059" + "1234ABCD"),
                CommandCode.MultiPointBufferStateReading, "D*000100", 2));
        }

        [Fact]
        public void MelsecFXCommonLoopBackReadsTheEchoAfterItsCount()
        {
            // This class reads its data from index 23; a loop-back answer is a 4-character count, then the echo.
            byte[] reply = Encoding.ASCII.GetBytes("D00000FF03FF00000C" + "0000" + "0" + "0003" + "ABC");
            // The header is 18 characters and the end code 4, so after the extra "0" at index 22
            // the count 0003 starts at index 23 and the three echoed characters follow.
            Assert.Equal("ABC", new MelsecFXCommon().LoopBack(reply, "ABC"));
        }

        /// <summary>
        /// Bytes of today's DeviceService System log (NorteFen.Log), wherever the path separators put it.
        /// </summary>
        static long DeviceServiceLogLength()
        {
            // Starts from the parent of the base directory; TrimEnd drops a trailing "/" so
            // GetDirectoryName goes one level up. It searches downward for today's .log files on a
            // DeviceService/Log/System path and sums their sizes, with backslashes changed to "/"
            // so either separator matches.
            return Directory.GetFiles(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/')), "*" + DateTime.Now.ToString("yyyy-MM-dd") + ".log", SearchOption.AllDirectories)
                .Where(f => f.Replace('\\', '/').Contains("DeviceService/Log/System/"))
                .Sum(f => new FileInfo(f).Length);
        }
    }
}
