using System.Collections.Generic;
using CustomScale.Business.Common.SystemManage.SystemClass;
using CustomScale.Business.Common.SystemManage.SystemEnum;
using CustomScale.Business.CustomModel;
using CustomScale.Business.SystemConfig;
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

        class SystemDialog : SystemConfigBase
        {
            public SystemDialog(List<SystemSettingGroup> groups, SystemSetting setting) : base(groups, "zh-CN", setting) { }
            public void Save(string tab) { SaveParameter(tab); }
        }

        [Fact]
        public void SystemParameterDialogSavesWhatItReadForEachBucket()
        {
            // One row per bucket (ScaleNum x EachScaleBucketNum); the PLC values read back are saved as shown.
            List<SystemSettingItem> items = new List<SystemSettingItem>();
            for (int i = 1; i <= 3; i++) items.Add(new SystemSettingItem { ClientHandle = i, Name = "B" + i });
            List<SystemSettingGroup> groups = new List<SystemSettingGroup> { new SystemSettingGroup { Name = "VibrationOpen", LineNo = 1, ListItems = items } };
            using (SystemDialog dialog = new SystemDialog(groups, new SystemSetting { ScaleNum = 1, EachScaleBucketNum = 2 }))
            {
                dialog.Show();
                Dictionary<int, double> saved = null;
                dialog.SaveDoubleValue += (line, type, values) => { if (type == SystemSettingTypeEnum.VibrationOpen) saved = values; };
                dialog.RefreshDoubleValue(1, SystemSettingTypeEnum.VibrationOpen, new Dictionary<int, double> { { 1, 1.5 }, { 2, 2.5 }, { 3, 9 } });
                dialog.Save("tabVibrationOpen");
                Assert.Equal(new Dictionary<int, double> { { 1, 1.5 }, { 2, 2.5 } }, saved);
            }
        }
    }
}
