/*
 * Drives the PLC handshake classes against a FatekPlc on a local port, setting and reading its M
 * relays directly to act as the PLC. Each handshake group has Start, Request, Receive and Complete
 * points, in that ClientHandle order. The tests check which points the classes raise and clear,
 * and in what order their events fire. The last test checks that ConnectPLC sets a relay and
 * writes registers, with a "0" landing as "0000".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DeviceService;
using DeviceService.Device;
using DeviceService.Handshake;
using Stubs.Fatek;
using Xunit;

namespace AutoScale.Tests
{
    public class DeviceHandshakeTests
    {
        const string IP = "127.0.0.1";

        /// <summary>
        /// A handshake group as the settings file gives it: Start, Request, Receive, Complete at ClientHandle 1-4.
        /// </summary>
        static Group Points(params string[] addresses)
        {
            // The first address makes the group name. ClientHandle is the 1-based position, so the
            // first address is Start and the second is Request. A group given fewer than four
            // addresses simply has no later points.
            return new Group { Name = "Handshake" + addresses[0], listDevices = addresses.Select((a, i) => new Device { IO_Address = a, ClientHandle = i + 1 }).ToList() };
        }

        static bool Until(Func<bool> condition)
        {
            // Polls up to 100 times at 100 ms, about ten seconds, then checks once more so a
            // condition met during the last sleep still counts.
            for (int i = 0; i < 100 && !condition(); i++) { Thread.Sleep(100); }
            return condition();
        }

        [Fact]
        public void PLCRequestHandshakeRunsTheStationCycle()
        {
            using (FatekPlc plc = new FatekPlc(0))
            {
                PLCRepuestHandshake h = new PLCRepuestHandshake(Points("M0400", "M0401", "M0402", "M0403"), "", IP, plc.Port, "01");
                List<string> steps = new List<string>();
                ManualResetEvent done = new ManualResetEvent(false);
                // As the scale code chains it: answer ON, wait for the PLC's Request OFF, answer OFF.
                h.DeviceActionComplete += a => { steps.Add("Start Request ON"); h.ReceiveONAction(); };
                h.ReceiveActionStart += a => { steps.Add("Receive ON"); h.GetRequestOFF(); };
                h.RequestActionComplete += a => { steps.Add("Request OFF"); h.ReceiveOFFAction(); };
                h.ReceiveActionComplete += a => { steps.Add("Receive OFF"); done.Set(); };

                // Start alone must not trigger anything; the 300 ms pause gives the polling time
                // to notice it.
                plc.Set("M0400", "1");
                Thread.Sleep(300);
                Assert.Empty(steps);
                // With Request ON as well, the handshake answers by raising both Receive (M0402)
                // and Complete (M0403).
                plc.Set("M0401", "1");
                Assert.True(Until(() => plc.Get("M0402") == "1" && plc.Get("M0403") == "1"));
                // Dropping Request lets GetRequestOFF see it, and the chain then finishes with
                // Receive OFF.
                plc.Set("M0401", "0");
                Assert.True(done.WaitOne(10000));
                // Disposed before the order is checked, so no further steps can be appended to the
                // list.
                h.Dispose();
                Assert.Equal(new[] { "Start Request ON", "Receive ON", "Request OFF", "Receive OFF" }, steps);
                Assert.Equal("0", plc.Get("M0402"));
                Assert.Equal("0", plc.Get("M0403"));
            }
        }

        [Fact]
        public void PCRequestHandshakeCompletesAgainstThePLCAnswer()
        {
            using (FatekPlc plc = new FatekPlc(0))
            {
                bool stop = false;
                // The PLC side: Request ON raises Receive and Complete; Request OFF clears them.
                new Thread(() =>
                {
                    // Acts as the PLC every 20 ms: while Request (M0501) is on it raises Receive
                    // and Complete, and once Request drops it clears both.
                    while (!stop)
                    {
                        if (plc.Get("M0501") == "1") { plc.Set("M0502", "1"); plc.Set("M0503", "1"); }
                        else if (plc.Get("M0502") == "1") { plc.Set("M0502", "0"); plc.Set("M0503", "0"); }
                        Thread.Sleep(20);
                    }
                }) { IsBackground = true }.Start();

                List<object> results = new List<object>();
                ManualResetEvent done = new ManualResetEvent(false);
                PCRequestHandshake h = new PCRequestHandshake(Points("M0500", "M0501", "M0502", "M0503"), "1SystemRun", IP, plc.Port, "01");
                h.DeviceActionComplete += a => { results.Add(a); done.Set(); };
                // The single result "0", with Start and Request back at "0", marks a finished
                // cycle.
                h.DeviceAction();
                Assert.True(done.WaitOne(10000));
                stop = true;
                Assert.Equal(new object[] { "0" }, results);
                Assert.Equal("0", plc.Get("M0500"));
                Assert.Equal("0", plc.Get("M0501"));

                // A group without its four points answers "1" at once.
                PCRequestHandshake empty = new PCRequestHandshake(Points("M0500"), "1SystemRestart", IP, plc.Port, "01");
                // This group has only its Start point. The assertion comes straight after
                // DeviceAction with no wait, so the "1" is raised during the call itself.
                empty.DeviceActionComplete += a => results.Add(a);
                empty.DeviceAction();
                Assert.Equal("1", results.Last());
            }
        }

        [Fact]
        public void ConnectPLCSetsRelaysAndWritesPaddedRegisters()
        {
            using (FatekPlc plc = new FatekPlc(0))
            {
                global::DeviceService.Device.DeviceService ds = new global::DeviceService.Device.DeviceService { IP = IP, Port = plc.Port, StationNo = "01" };
                FatekProtocol fp = new FatekProtocol();
                Dictionary<string, string> series = null, mixed = null;
                fp.WriteSeriesDataComplete += (s, v) => series = v;
                fp.WriteMixedDataComplete += (s, v) => mixed = v;

                // The SetM call is expected to leave M0120 at "1", both in the series event and on
                // the PLC.
                fp.ConnectPLC(ds.Synchronou, FatekProtocol.WriteTypeEnum.SetM, 10, "120", new object[] { 10 }, 1, new Dictionary<string, string>());
                // Presets D00026 to FFFF so the later write of "0" is visibly replaced by "0000",
                // padded to four hex digits.
                plc.Set("D00026", "FFFF");
                // SetR starting at D00025: the value for "BucketNo" lands in D00025 and the value
                // for "26" in D00026, giving a mixed write of two points.
                fp.ConnectPLC(ds.Synchronou, FatekProtocol.WriteTypeEnum.SetR, 25, "BucketNo", new object[] { 26 }, 1,
                    new Dictionary<string, string> { { "BucketNo", "001A" }, { "26", "0" } });

                Assert.Equal("1", series["M0120"]);
                Assert.Equal("1", plc.Get("M0120"));
                Assert.Equal(2, mixed.Count);
                Assert.Equal("001A", plc.Get("D00025"));
                Assert.Equal("0000", plc.Get("D00026"));
            }
        }
    }
}
