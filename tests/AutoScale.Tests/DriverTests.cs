using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using DriverObject;
using DriverServiceEx;
using DriverServiceEx.Handshake;
using Operation;
using Operation.NetWork;
using Stubs.Fx3u;
using VanFxView;
using Xunit;
using DItem = DriverServiceEx.Device.Item;

namespace AutoScale.Tests
{
    public class DriverTests
    {
        internal static readonly int D = (int)FXSoftElementEnum.D, M = (int)FXSoftElementEnum.M;

        /// <summary>
        /// Polls done every 50 ms for up to 200 tries, about 10 s, then checks once more, so a
        /// condition met during the last sleep still passes; the caller asserts the result.
        /// </summary>
        internal static bool Wait(Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++) Thread.Sleep(50);
            return done();
        }

        /// <summary>
        /// Builds a device named "T" plus the port, on loopback at that port, with a single group
        /// "G" holding the items; the item paths start with "T." whatever the device name is.
        /// </summary>
        private static Device<Group<Item>> Fx3u(int port, params Item[] items)
        {
            Group<Item> g = new Group<Item> { Name = "G", ListItems = new List<Item>(items) };
            return new Device<Group<Item>> { Name = "T" + port, RemoteIP = IPAddress.Loopback.ToString(), RemotePort = port, ListItems = new List<Group<Item>> { g } };
        }

        /// <summary>
        /// ItemType is set equal to itemByte; the tests pass 1 for word points (D) and 0 for bit
        /// points (M, Y), and DefaultReadFlag puts the point in the poll.
        /// </summary>
        private static Item Point(string name, string address, int itemByte, bool system = false)
        {
            return new Item { Name = name, Path = "T." + name, Address = address, ItemByte = itemByte, ItemType = itemByte, DefaultReadFlag = true, SystemFlag = system };
        }

        /// <summary>
        /// Collects read completions by item path and ignores write completions (read false). The
        /// dictionary is concurrent because the driver raises the event off the test thread while
        /// Wait reads it. Call this right after building the driver so that no early read is
        /// missed.
        /// </summary>
        private static ConcurrentDictionary<string, string> ReadValues(OperationFx3u fx)
        {
            ConcurrentDictionary<string, string> values = new ConcurrentDictionary<string, string>();
            fx.OperationComplete += (read, items) => { if (read) items.ForEach(i => values[i.Path] = Convert.ToString(i.Value)); };
            return values;
        }

        [Fact]
        public void Fx3uWritesDWordsAndMBitsAndReadsThemBack()
        {
            using (Fx3uStandIn plc = new Fx3uStandIn(0))
            {
                // W is a word at D100 and R a bit at M100.
                OperationFx3u fx = new OperationFx3u(Fx3u(plc.Port, Point("W", "D100", 1), Point("R", "M100", 0)));
                ConcurrentDictionary<string, string> values = ReadValues(fx);
                // The word is sent as a short and the bit as the string "1".
                fx.WriteRun(new List<SubItem> { new SubItem { Path = "T.W", Value = (short)1234 }, new SubItem { Path = "T.R", Value = "1" } });
                string w = null, r = null;
                // Reads report words as four hex digits: 1234 is 0x04D2, hence "04D2".
                Assert.True(Wait(() => values.TryGetValue("T.W", out w) && w == "04D2" && values.TryGetValue("T.R", out r) && r == "1"));
                Assert.Equal(1234, plc.Get(D, 100));
                Assert.Equal(1, plc.Get(M, 100));
            }
        }

        [Fact]
        public void Fx3uReadsAWordAtTheTopOfTheDRange()
        {
            using (Fx3uStandIn plc = new Fx3uStandIn(0))
            {
                // Puts 0x1234 in D7935, which reads back as the hex string "1234".
                plc.Set(D, 7935, 0x1234);
                ConcurrentDictionary<string, string> values = ReadValues(new OperationFx3u(Fx3u(plc.Port, Point("W", "D7935", 1))));
                string w = null;
                Assert.True(Wait(() => values.TryGetValue("T.W", out w) && w == "1234"));
            }
        }

        [Fact]
        public void Fx3uWritesWhenNoPointIsPolled()
        {
            using (Fx3uStandIn plc = new Fx3uStandIn(0))
            {
                Item w = Point("W", "D100", 1);
                // Left out of the poll, so the write must go out with no poll cycle to carry it.
                w.DefaultReadFlag = false;
                OperationFx3u fx = new OperationFx3u(Fx3u(plc.Port, w));
                // After its first read the driver has nothing to poll.
                Thread.Sleep(1000);
                fx.WriteRun(new List<SubItem> { new SubItem { Path = "T.W", Value = (short)1234 } });
                Assert.True(Wait(() => plc.Get(D, 100) == 1234));
            }
        }

        [Fact]
        public void Fx3uWritesAnOutputAtItsOctalAddress()
        {
            using (Fx3uStandIn plc = new Fx3uStandIn(0))
            {
                OperationFx3u fx = new OperationFx3u(Fx3u(plc.Port, Point("Out", "Y20", 0)));
                fx.WriteRun(new List<SubItem> { new SubItem { Path = "T.Out", Value = "1" } });
                Assert.True(Wait(() => plc.Get((int)FXSoftElementEnum.Y, 16) == 1));
            }
        }

        [Fact]
        public void Fx3uOnAClosedPortReportsTheLinkDown()
        {
            // Binding to port 0 yields a free port, and stopping the listener leaves nothing
            // accepting on it.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            // M8000 is flagged as a system point, and its reported value stands for the link
            // state.
            ConcurrentDictionary<string, string> values = ReadValues(new OperationFx3u(Fx3u(port, Point("Online", "M8000", 0, true), Point("W", "D100", 1))));
            string online = null;
            // The system point reads "0" while the link is down, and the ordinary point D100 is
            // never reported.
            Assert.True(Wait(() => values.TryGetValue("T.Online", out online)) && online == "0");
            Assert.False(values.ContainsKey("T.W"));
        }

        [Fact]
        public void UdpClientReadsEveryReply()
        {
            using (UdpClient peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                new Thread(() =>
                {
                    IPEndPoint from = null;
                    // Echo loop that ends when disposing the peer makes Receive throw; the
                    // exception is swallowed.
                    try { while (true) { byte[] b = peer.Receive(ref from); peer.Send(b, b.Length, from); } } catch (Exception) { }
                }) { IsBackground = true }.Start();
                NetUDPClient udp = new NetUDPClient();
                int replies = 0;
                udp.NetComplete += (s, cb, data) => Interlocked.Increment(ref replies);
                NetServer server = new NetServer { RemoteIP = IPAddress.Loopback.ToString(), RemotePort = ((IPEndPoint)peer.Client.LocalEndPoint).Port };
                udp.Send(server, new NetCallback(), new byte[] { 1 });
                // Each Send must raise its own NetComplete, and the second check shows the client
                // keeps receiving after the first reply.
                Assert.True(Wait(() => replies == 1));
                udp.Send(server, new NetCallback(), new byte[] { 2 });
                Assert.True(Wait(() => replies == 2));
                udp.Dispose();
            }
        }

        [Fact]
        public void UdpClientHandsAReplyToTheRequestItAnswers()
        {
            using (UdpClient peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                // The device leaves the first request unanswered and answers the second.
                new Thread(() =>
                {
                    IPEndPoint from = null;
                    // Receives and drops the first datagram, then echoes the second one once.
                    try { peer.Receive(ref from); byte[] b = peer.Receive(ref from); peer.Send(b, b.Length, from); } catch (Exception) { }
                }) { IsBackground = true }.Start();
                NetUDPClient udp = new NetUDPClient();
                NetCallback answered = null, first = new NetCallback(), second = new NetCallback();
                udp.NetComplete += (s, cb, data) => answered = cb;
                NetServer server = new NetServer { RemoteIP = IPAddress.Loopback.ToString(), RemotePort = ((IPEndPoint)peer.Client.LocalEndPoint).Port };
                udp.Send(server, first, new byte[] { 1 });
                // Lets the first request go out before the second one is sent.
                Thread.Sleep(200);
                udp.Send(server, second, new byte[] { 2 });
                Assert.True(Wait(() => answered != null));
                // The single reply must reach the callback of the request it answers, not the
                // older pending one.
                Assert.Same(second, answered);
                udp.Dispose();
            }
        }

        /// <summary>
        /// A loopback peer that serves each accepted link with <paramref name="serve"/>.
        /// </summary>
        private static NetServer TcpPeer(Action<TcpClient> serve)
        {
            TcpListener peer = new TcpListener(IPAddress.Loopback, 0);
            peer.Start();
            new Thread(() =>
            {
                // serve runs on the accept thread, so links are served one after another, and any
                // exception, including one thrown by serve, ends the loop.
                try { while (true) { TcpClient c = peer.AcceptTcpClient(); serve(c); } } catch (Exception) { }
            }) { IsBackground = true }.Start();
            // The port is read from the started listener, where port 0 has been replaced by the
            // port actually bound.
            return new NetServer { RemoteIP = IPAddress.Loopback.ToString(), RemotePort = ((IPEndPoint)peer.LocalEndpoint).Port };
        }

        [Fact]
        public void TcpClientHandsAReplyToTheRequestItAnswers()
        {
            // The device leaves the first request unanswered and answers the second.
            NetServer server = TcpPeer(c => { byte[] b = new byte[1]; c.GetStream().Read(b, 0, 1); c.GetStream().Read(b, 0, 1); c.GetStream().Write(b, 0, 1); });
            NetTCPClient tcp = new NetTCPClient();
            NetCallback answered = null, first = new NetCallback(), second = new NetCallback();
            tcp.NetComplete += (s, cb, data) => answered = cb;
            // The peer reads byte 1 without answering, then echoes byte 2 on the same link.
            tcp.Send(server, first, new byte[] { 1 });
            Thread.Sleep(200);
            tcp.Send(server, second, new byte[] { 2 });
            Assert.True(Wait(() => answered != null));
            Assert.Same(second, answered);
            tcp.Dispose();
        }

        [Fact]
        public void TcpClientReadsEveryReplyOfADeviceThatClosesAfterEach()
        {
            // The peer closes each link after one echo, so the second Send needs a new connection.
            NetServer server = TcpPeer(c => { using (c) { byte[] b = new byte[1]; c.GetStream().Read(b, 0, 1); c.GetStream().Write(b, 0, 1); } });
            NetTCPClient tcp = new NetTCPClient();
            int replies = 0;
            tcp.NetComplete += (s, cb, data) => Interlocked.Increment(ref replies);
            tcp.Send(server, new NetCallback(), new byte[] { 1 });
            Assert.True(Wait(() => replies == 1));
            // Gives the peer's close time to reach the client before the next Send.
            Thread.Sleep(100);
            tcp.Send(server, new NetCallback(), new byte[] { 2 });
            Assert.True(Wait(() => replies == 2));
            tcp.Dispose();
        }

        [Fact]
        public void SaveFileReportsTheWrittenFile()
        {
            // A unique directory under the temp path that does not exist yet; it ends in a
            // separator because the file path below is built by plain concatenation.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            // SaveFile must create the directory and report success.
            Assert.True(new FilesOperation().SaveFile(dir, "a.log", "x"));
            Assert.Equal("x", File.ReadAllText(dir + "a.log"));
            Directory.Delete(dir, true);
        }
    }

    /// <summary>
    /// CymeTor serves Device\NorteFen.xml (its FX3U at the stand-in) and NorteFen.SubServer attaches over the channel named there.
    /// </summary>
    public class DeviceServiceFixture : IDisposable
    {
        /// <summary>
        /// Started in the constructor on the port that the XML names, before the SubServer
        /// connects.
        /// </summary>
        public Fx3uStandIn Plc;
        public NorteFen.SubServer Server = new NorteFen.SubServer();

        public DeviceServiceFixture()
        {
            XmlDocument xml = new XmlDocument();
            // Loaded from the test output directory; only the first Device element's RemotePort is
            // used.
            xml.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Device", "NorteFen.xml"));
            Plc = new Fx3uStandIn(int.Parse(((XmlElement)xml.GetElementsByTagName("Device")[0]).GetAttribute("RemotePort")));
            // Mono's HTTP remoting client keeps each call's connection open; past the default limit of 2 a call waits forever.
            ServicePointManager.DefaultConnectionLimit = 100;
            Server.Connect();
        }

        public void Dispose()
        {
            // The server is disposed before the PLC it talks to.
            Server.Dispose();
            Plc.Dispose();
        }
    }

    public class DeviceHostTests : IClassFixture<DeviceServiceFixture>
    {
        /// <summary>
        /// xUnit creates one fixture for the whole class, so PLC registers written by one test
        /// remain for the next.
        /// </summary>
        private readonly DeviceServiceFixture f;

        public DeviceHostTests(DeviceServiceFixture f)
        {
            this.f = f;
        }

        /// <summary>
        /// Items get paths FX3U.&lt;group&gt;.&lt;item&gt; and client handles 1, 2, … in argument
        /// order; the handshake tests rely on this to address Start, Request, Receive and Complete
        /// as handles 1–4.
        /// </summary>
        private static DriverServiceEx.Device.Group<DItem> Group(string name, params string[] items)
        {
            DriverServiceEx.Device.Group<DItem> g = new DriverServiceEx.Device.Group<DItem> { Name = name, Write = true, DataChange = true, UpdateRate = 100, TransactionID = 1, ListItems = new List<DItem>() };
            for (int i = 0; i < items.Length; i++) g.ListItems.Add(new DItem { Path = "FX3U." + name + "." + items[i], Name = items[i], ClientHandle = i + 1 });
            return g;
        }

        [Fact]
        public void SubServerWritesAnItemAndReceivesItsDataChange()
        {
            // Data.Weight's device address comes from NorteFen.xml, and the last assertion expects
            // it at D100.
            ISubGroup group = f.Server.CreateGroup(Group("Data", "Weight"));
            long seen = -1;
            bool written = false;
            group.DataChanged += (items, handle) => { foreach (DItem i in items) if (i.Path == "FX3U.Data.Weight") seen = i.DecimalValue; };
            // written becomes true only if every item in a completion reports success.
            group.AsyncWriteComplete += (items, handle) => written = Array.TrueForAll(items, i => i.ResultID);
            // Client handle 1 is the group's only item, Weight; 7 is the caller's handle passed
            // back with the completion.
            group.AsyncWrite(new[] { new DItem { ClientHandle = 1, Value = 1234 } }, 7);
            Assert.True(DriverTests.Wait(() => written && seen == 1234));
            Assert.Equal(1234, f.Plc.Get(DriverTests.D, 100));
        }

        [Fact]
        public void SubGroupWritesOneSwitchValueToEveryPoint()
        {
            // VanScale's pause, PC alarm and auto/manual signals are written as one bool for the group.
            DriverServiceEx.Device.Group<DItem> g = Group("Data", "Run");
            // Renamed after its items are built, so the paths keep "Data" while the group goes by
            // "Switch".
            g.Name = "Switch";
            ISubGroup group = f.Server.CreateGroup(g);
            int done = 0;
            group.AsyncWriteComplete += (items, handle) => { if (Array.TrueForAll(items, i => i.ResultID)) done++; };
            // Writes one bool to every point of the group; the Run point is checked at M100.
            group.AsyncWrite(true, 1);
            Assert.True(DriverTests.Wait(() => done == 1 && f.Plc.Get(DriverTests.M, 100) == 1));
            group.AsyncWrite(false, 1);
            // done must reach exactly 2, one completion per AsyncWrite call.
            Assert.True(DriverTests.Wait(() => done == 2 && f.Plc.Get(DriverTests.M, 100) == 0));
        }

        /// <summary>
        /// NorteFen's SubServer whose groups report what the test says, when it says.
        /// </summary>
        class ScriptedServer : NorteFen.SubServer, ISubServer
        {
            /// <summary>
            /// Groups in the order the handshake creates them; the test takes [0], [1] and [2] as
            /// the Start, Request and main groups.
            /// </summary>
            public List<ScriptedGroup> Groups = new List<ScriptedGroup>();

            /// <summary>
            /// Hides the base CreateGroup; because ISubServer is restated in the class list,
            /// interface calls map to this method, so the handshake gets scripted groups.
            /// </summary>
            public new ISubGroup CreateGroup(DriverServiceEx.Device.Group<DItem> group)
            {
                ScriptedGroup g = new ScriptedGroup { DeviceGroup = group };
                Groups.Add(g);
                return g;
            }
        }

        class ScriptedGroup : ISubGroup
        {
            /// <summary>
            /// Incremented with Interlocked because the handshake may write from its own threads
            /// while the test polls.
            /// </summary>
            public int Writes;
            /// <summary>
            /// Read completions are never raised, so subscriptions are simply dropped.
            /// </summary>
            public event DriverServiceEx.ReceiveEvent.AsyncReadCompleteEventHandler AsyncReadComplete { add { } remove { } }
            public event DriverServiceEx.ReceiveEvent.AsyncWriteCompleteEventHandler AsyncWriteComplete;
            public event DriverServiceEx.ReceiveEvent.DataChangedEventHandler DataChanged;
            public DriverServiceEx.Device.Group<DItem> DeviceGroup { get; set; }
            public void AsyncRead(DItem[] items, object handle) { }
            public void AsyncWrite(DItem[] items, object handle) { Interlocked.Increment(ref Writes); }
            public void AsyncWrite(bool value, object handle) { }
            public bool ResetDeviceGroupValue() { return true; }
            /// <summary>
            /// Reports one successful write, which plays the device's acknowledgement.
            /// </summary>
            public void Written() { AsyncWriteComplete(new[] { new DItem { ResultID = true } }, null); }
            /// <summary>
            /// Reports one point, by client handle, with the given bool value.
            /// </summary>
            public void Read(int handle, bool value) { DataChanged(new[] { new DItem { ClientHandle = handle, BooleanValue = value, ResultID = true } }, null); }
        }

        [Fact]
        public void PCRequestHandshakeStartsAgainBeforeItsStartOffIsConfirmed()
        {
            ScriptedServer s = new ScriptedServer();
            NorteFen.Handshake.PCRequestHandshake h = new NorteFen.Handshake.PCRequestHandshake(s, Group("Handshake", "Start", "Request", "Receive", "Complete"));
            ScriptedGroup start = s.Groups[0], request = s.Groups[1], main = s.Groups[2];
            object done = null;
            h.DeviceActionComplete += a => done = a;
            // Starting a cycle first writes on the main group.
            h.DeviceAction();
            Assert.True(DriverTests.Wait(() => main.Writes == 1));
            main.Written();
            // Handles 1–4 (Start, Request, Receive, Complete) all read on, after which the
            // handshake writes on the request group.
            for (int i = 1; i <= 4; i++) main.Read(i, true);
            Assert.True(DriverTests.Wait(() => request.Writes == 1));
            request.Written();
            // Handles 2–4 read off, after which the handshake writes Start OFF on the start group.
            for (int i = 2; i <= 4; i++) main.Read(i, false);
            Assert.True(DriverTests.Wait(() => start.Writes == 1));
            // Start reads back off, ending the cycle, before the Start OFF write reports; the line is started again.
            main.Read(1, false);
            // The cycle has already ended with result "0" although the Start OFF write is still
            // unacknowledged.
            Assert.Equal("0", done);
            h.DeviceAction();
            // The old acknowledgement arrives only after the new cycle has begun, and the new
            // cycle must still make its main-group write.
            start.Written();
            Assert.True(DriverTests.Wait(() => main.Writes == 2));
        }

        [Fact]
        public void PCRequestHandshakeCompletesAgainstThePlcFlags()
        {
            int m = DriverTests.M;
            // The real handshake through the fixture's server; the assertions below place Start,
            // Request, Receive and Complete at M200–M203.
            IPCRequestHandshake handshake = f.Server.CreatePCRequestHandshake(Group("Handshake", "Start", "Request", "Receive", "Complete"));
            object done = null;
            handshake.DeviceActionComplete += a => done = a;
            handshake.DeviceAction();
            // The stand-in's flags play the PLC program: Receive and Complete answer Start and Request.
            Assert.True(DriverTests.Wait(() => f.Plc.Get(m, 200) == 1 && f.Plc.Get(m, 201) == 1));
            // Gives the driver time to poll the set flags before the PLC side answers.
            Thread.Sleep(500);
            f.Plc.Set(m, 202, 1);
            f.Plc.Set(m, 203, 1);
            // Request drops once Receive and Complete answer, while Start stays on.
            Assert.True(DriverTests.Wait(() => f.Plc.Get(m, 201) == 0));
            Assert.Equal(1, f.Plc.Get(m, 200));
            Thread.Sleep(500);
            f.Plc.Set(m, 202, 0);
            f.Plc.Set(m, 203, 0);
            // Clearing the answers ends the cycle with "0" and turns Start off.
            Assert.True(DriverTests.Wait(() => "0".Equals(done)));
            Assert.Equal(0, f.Plc.Get(m, 200));
        }
    }
}
