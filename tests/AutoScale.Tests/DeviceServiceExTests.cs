/*
 * Checks that TankVibrate, given a DeviceService whose "Vibrate" group maps handle 3 to M0103,
 * turns the relay on and then off again after a delay. The timing is measured by polling the
 * FatekPlc relay.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using DeviceService.Device;
using ElmeRen.MicroScale.Business.CustomScale.component;
using Stubs.Fatek;
using Xunit;

namespace AutoScale.Tests
{
    public class DeviceServiceExTests
    {
        static bool WaitFor(FatekPlc plc, string point, string value, int ms)
        {
            // Polls every 50 ms until the point holds the value, and returns false once more than
            // ms milliseconds have passed.
            Stopwatch sw = Stopwatch.StartNew();
            while (plc.Get(point) != value)
            {
                if (sw.ElapsedMilliseconds > ms) return false;
                Thread.Sleep(50);
            }
            return true;
        }

        /// <summary>
        /// A confirmed "on" write starts the 2 s countdown (DeviceServiceEx.Dountdown) whose end writes "off".
        /// </summary>
        [Fact]
        public void TankVibrateWritesOffTwoSecondsAfterTheConfirmedOn()
        {
            using (FatekPlc plc = new FatekPlc(0))
            {
                DeviceService.Device.DeviceService ds = new DeviceService.Device.DeviceService { IP = "127.0.0.1", Port = plc.Port, StationNo = "01" };
                ds.listGroups = new List<Group> { new Group { Name = "Vibrate", listDevices = new List<Device> { new Device { ClientHandle = 3, IO_Address = "M0103" } } } };
                TankVibrate tank = new TankVibrate(ds, 3);

                tank.VibrateFlagWrite(true);

                // The on write has to reach the PLC within 1.5 s.
                Assert.True(WaitFor(plc, "M0103", "1", 1500));
                // Timing starts only after "1" is seen, so the measured span runs from the
                // confirmed on to the off.
                Stopwatch sw = Stopwatch.StartNew();
                Assert.True(WaitFor(plc, "M0103", "0", 5000));
                // The accepted 1.5 to 5 s range brackets the 2 s countdown plus the 50 ms polling
                // on both ends.
                Assert.InRange(sw.ElapsedMilliseconds, 1500, 5000);
            }
        }
    }
}
