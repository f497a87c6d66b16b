/*
 * Checks that setting a tank's MeasuringFlag in TanksNotify raises the flag event only when the
 * value changes, and raises the vibrate event only while the MachineNotify passed to it has Auto
 * set.
 */
using System.Collections.Generic;
using System.Linq;
using ElmeRen.MicroScale.Business.PropertyUI.DProperty;
using Xunit;

namespace AutoScale.Tests
{
    public class ElmeRenTests
    {
        [Fact]
        public void TankMeasuringFlagReachesTheMachineAndVibratesOnlyUnderAuto()
        {
            MachineNotify machine = new MachineNotify();
            TanksNotify tanks = new TanksNotify(machine);
            List<string> seen = new List<string>();
            tanks.MeasuringFlagChangeEvent += (flag, no, obj) => seen.Add("flag" + no + flag);
            tanks.MeasuringVibrate += (no, obj) => seen.Add("vibrate" + no);
            // Looked up by name as LogicALay.OnS_GetTankRealTime does
            TankNotify tank = (TankNotify)tanks.GetType().GetProperties().First(x => x.Name == "TankNotify_NO_05").GetValue(tanks, null);

            tank.MeasuringFlag = true;   // manual: no vibration
            tank.MeasuringFlag = true;   // unchanged: nothing
            tank.MeasuringFlag = false;
            machine.Auto = true;
            tank.MeasuringFlag = true;

            // Four entries, not five: the repeated true adds nothing, and only the last true, set
            // after Auto, adds vibrate5 behind its flag entry.
            Assert.Equal(new[] { "flag5True", "flag5False", "flag5True", "vibrate5" }, seen);
            Assert.Equal("NO.05", tank.ChannelNo);
        }
    }
}
