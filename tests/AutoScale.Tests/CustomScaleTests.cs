using System.Collections.Generic;
using DeviceService;
using Stubs.Fatek;
using Xunit;
using Device = DeviceService.Device.Device;

namespace AutoScale.Tests
{
    public class CustomScaleTests
    {
        [Fact]
        public void RealTimePollReadsEveryBlockAsDecimalsAndBits()
        {
            // VELRINIXScale polls its RealTime group this way; SwitchScale parses the values with double.Parse.
            using (FatekPlc plc = new FatekPlc(0))
            {
                plc.Set("D00100", "04D2");
                plc.Set("D00101", "0010");
                plc.Set("M0301", "1");
                List<Device> blocks = new List<Device>
                {
                    new Device { Title = "ScaleValue", IO_Address = "D00100", Length = 2 },
                    new Device { Title = "Handshake", IO_Address = "M0300", Length = 2 }
                };
                MoreDeviceRead reader = new MoreDeviceRead(blocks, "127.0.0.1", plc.Port, "01", EnumPLCType.YH);
                List<Device> result = null;
                reader.DeviceActionComplete += l => result = l;
                reader.GetMoreDeviceValue();
                Assert.Equal("1234", result[0].AddressValue["D00100"]);
                Assert.Equal("16", result[0].AddressValue["D00101"]);
                Assert.Equal("0", result[1].AddressValue["M0300"]);
                Assert.Equal("1", result[1].AddressValue["M0301"]);
                Assert.True(result[1].IsComplete);
                reader.Dispose();
                Assert.Null(blocks[0].AddressValue);
            }
        }
    }
}
