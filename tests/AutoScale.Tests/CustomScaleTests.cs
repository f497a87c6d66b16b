/*
 * Checks scale drivers against an in-process Fatek PLC object: values are seeded with plc.Set, and
 * results come back through plc.Get, an event handler or a captured write. The tests cover a
 * multi-block read, a settings dialog save and VELRINIXScale parameter and recipe writes. VanScale
 * is built without running its constructor, and the test sets only the private fields each call
 * reads. WrittenGroup records the items and handle passed to AsyncWrite. It raises no events, so
 * the tests invoke VanScale's completion handler themselves with what it recorded.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using CustomScale.Business.Common.SystemManage.SystemClass;
using CustomScale.Business.Common.SystemManage.SystemEnum;
using CustomScale.Business.CustomModel;
using CustomScale.Business.CustomScale;
using CustomScale.Business.SystemConfig;
using DeviceService;
using DriverServiceEx;
using DriverServiceEx.ReceiveEvent;
using Stubs.Fatek;
using Xunit;
using Device = DeviceService.Device.Device;
using SItem = DriverServiceEx.Device.Item;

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
                // PLC word values are hex text, so 04D2 must read back as 1234 and 0010 as 16.
                plc.Set("D00100", "04D2");
                plc.Set("D00101", "0010");
                plc.Set("M0301", "1");
                // Length 2 makes each block span two consecutive addresses: ScaleValue covers
                // D00100 and D00101, and Handshake covers M0300 and M0301.
                List<Device> blocks = new List<Device>
                {
                    new Device { Title = "ScaleValue", IO_Address = "D00100", Length = 2 },
                    new Device { Title = "Handshake", IO_Address = "M0300", Length = 2 }
                };
                MoreDeviceRead reader = new MoreDeviceRead(blocks, "127.0.0.1", plc.Port, "01", EnumPLCType.YH);
                List<Device> result = null;
                // result is asserted straight after GetMoreDeviceValue, so the test expects
                // DeviceActionComplete to fire before that call returns.
                reader.DeviceActionComplete += l => result = l;
                reader.GetMoreDeviceValue();
                Assert.Equal("1234", result[0].AddressValue["D00100"]);
                Assert.Equal("16", result[0].AddressValue["D00101"]);
                // M0300 was never set, so it reads 0, while M0301 reads the 1 set above.
                Assert.Equal("0", result[1].AddressValue["M0300"]);
                Assert.Equal("1", result[1].AddressValue["M0301"]);
                Assert.True(result[1].IsComplete);
                reader.Dispose();
                // After Dispose the test expects the reader to have cleared AddressValue on the
                // Device objects it was given.
                Assert.Null(blocks[0].AddressValue);
            }
        }

        /// <summary>
        /// Subclass that passes zh-CN to the base and exposes the protected SaveParameter for the
        /// named tab.
        /// </summary>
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
            // Three items are added, but ScaleNum 1 times EachScaleBucketNum 2 gives two buckets,
            // so handle 3 lies outside the range.
            for (int i = 1; i <= 3; i++) items.Add(new SystemSettingItem { ClientHandle = i, Name = "B" + i });
            List<SystemSettingGroup> groups = new List<SystemSettingGroup> { new SystemSettingGroup { Name = "VibrationOpen", LineNo = 1, ListItems = items } };
            using (SystemDialog dialog = new SystemDialog(groups, new SystemSetting { ScaleNum = 1, EachScaleBucketNum = 2 }))
            {
                dialog.Show();
                Dictionary<int, double> saved = null;
                // Only VibrationOpen saves are captured; saves of any other type are ignored.
                dialog.SaveDoubleValue += (line, type, values) => { if (type == SystemSettingTypeEnum.VibrationOpen) saved = values; };
                dialog.RefreshDoubleValue(1, SystemSettingTypeEnum.VibrationOpen, new Dictionary<int, double> { { 1, 1.5 }, { 2, 2.5 }, { 3, 9 } });
                dialog.Save("tabVibrationOpen");
                // The value 9 for handle 3 must be left out. Only buckets 1 and 2 keep what was
                // refreshed.
                Assert.Equal(new Dictionary<int, double> { { 1, 1.5 }, { 2, 2.5 } }, saved);
            }
        }

        /// <summary>VELRINIXScale over the stand-in with only the given groups (the handshake groups absent).</summary>
        static VELRINIXScale Velrinix(FatekPlc plc, params DeviceService.Device.Group[] groups)
        {
            // The given groups come first, and RealTime and GetBucketWeighing are appended with
            // empty device lists.
            List<DeviceService.Device.Group> listGroups = new List<DeviceService.Device.Group>(groups);
            listGroups.Add(new DeviceService.Device.Group { Name = "RealTime", listDevices = new List<Device>() });
            listGroups.Add(new DeviceService.Device.Group { Name = "GetBucketWeighing", listDevices = new List<Device>() });
            return new VELRINIXScale(new DeviceService.Device.DeviceService { IP = "127.0.0.1", Port = plc.Port, StationNo = "01", LineNo = "1", listGroups = listGroups });
        }

        [Fact]
        public void VelrinixSavesATwoDecimalSettingAsEntered()
        {
            using (FatekPlc plc = new FatekPlc(0))
            {
                VELRINIXScale scale = Velrinix(plc, new DeviceService.Device.Group { Name = "OtherSystemParameter", listDevices = new List<Device> { new Device { IO_Address = "D00100", ClientHandle = 1, DecimalDigit = 2, Byte = 1 } } });
                scale.SaveDoubleParameter(SystemSettingTypeEnum.OtherSystemParameter, new Dictionary<int, double> { { 1, 0.29 } });
                // In double arithmetic, 0.29 * 100 is 28.999999999999996. Truncating gives 28, so
                // the expected 0x1D (29) requires rounding.
                Assert.Equal("001D", plc.Get("D00100"));   // 29, not 28
                scale.Dispose();
            }
        }

        [Fact]
        public void VelrinixDownloadsARecipeOf21Items()
        {
            using (FatekPlc plc = new FatekPlc(0))
            {
                VELRINIXScale scale = Velrinix(plc, new DeviceService.Device.Group { Name = "Formula", listDevices = new List<Device> { new Device { IO_Address = "DD00500", Title = "AdditionalFormula", Length = 24, DecimalDigit = 0 } } });
                bool complete = false;
                scale.FormulaAutoWriteComplete += () => complete = true;
                List<FormulaDetailModel> recipe = new List<FormulaDetailModel>();
                // Set values run from 1 to 21, so each item can be told apart by its value.
                for (int i = 1; i <= 21; i++) recipe.Add(new FormulaDetailModel { SetValue = i });
                scale.FormulaWrite(recipe);
                Assert.True(complete);
                // 0x15 is 21, the value of the last recipe item, expected in the first slot of the
                // 24-long block.
                Assert.Equal("00000015", plc.Get("DD00500"));   // item 21's set value in the first slot
                scale.Dispose();
            }
        }

        /// <summary>
        /// Fake sub-group that keeps the last written items and request handle so the test can
        /// replay the write completion.
        /// </summary>
        class WrittenGroup : ISubGroup
        {
            public event AsyncReadCompleteEventHandler AsyncReadComplete;
            public event AsyncWriteCompleteEventHandler AsyncWriteComplete;
            public event DataChangedEventHandler DataChanged;
            public DriverServiceEx.Device.Group<SItem> DeviceGroup { get; set; }
            public SItem[] Written;
            public object Handle;
            public void AsyncRead(SItem[] ItemValues, object requestHandle) { }
            public void AsyncWrite(SItem[] ItemValues, object requestHandle) { Written = ItemValues; Handle = requestHandle; }
            public void AsyncWrite(bool Value, object requestHandle) { }
            public bool ResetDeviceGroupValue() { return true; }
        }

        [Fact]
        public void DeviceServiceLineWritesTheParameterAsEntered()
        {
            // VanScale scales a saved parameter by 10^DecimalDigit: 0.29 with two decimals is written as 29.
            VanScale scale = (VanScale)FormatterServices.GetUninitializedObject(typeof(VanScale));
            WrittenGroup group = new WrittenGroup { DeviceGroup = new DriverServiceEx.Device.Group<SItem> { TransactionID = 1, ListItems = new List<SItem> { new SItem { ClientHandle = 1, DecimalDigit = 2 } } } };
            // GetUninitializedObject leaves every field null, so each private field that
            // SaveDoubleParameter reads is set by reflection.
            typeof(VanScale).GetField("ISubGroupVibrationOpen", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(scale, group);
            typeof(VanScale).GetField("IDeviceChannel", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(scale, new DriverServiceEx.Device.Channel<DriverServiceEx.Device.Group<SItem>> { Name = "FX3U", LineNo = "1" });
            scale.SaveDoubleParameter(SystemSettingTypeEnum.VibrationOpen, new Dictionary<int, double> { { 1, 0.29 } });
            // 0.29 scaled by 10^2 gives 29, stored as a short.
            Assert.Equal((short)29, group.Written[0].Value);
        }

        [Fact]
        public void DeviceServiceLineTellsAScanOfBucketOneFromAFlagReset()
        {
            // The scan write (flag 1, bucket 1) must come back as a scan, not as the flag reset.
            VanScale scale = (VanScale)FormatterServices.GetUninitializedObject(typeof(VanScale));
            WrittenGroup group = new WrittenGroup { DeviceGroup = new DriverServiceEx.Device.Group<SItem> { TransactionID = 100, ListItems = new List<SItem> { new SItem { Name = "BarcodeScanningOK", Value = 0, ResultID = true }, new SItem { Name = "BucketNo", Value = 0, ResultID = true } } } };
            typeof(VanScale).GetField("ISubGroupBarcodeCodeScanning", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(scale, group);
            // The object comes from GetUninitializedObject, so barcodeWriteLock would otherwise be
            // null.
            typeof(VanScale).GetField("barcodeWriteLock", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(scale, new object());
            typeof(VanScale).GetField("isBarcodeCodeScanning", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(scale, true);
            string done = null;
            scale.ScanWriteComplete += () => done = "scan";
            scale.ScanResetFlagComplete += () => done = "flag reset";
            scale.WirteBarcodeCodeScanning(new Dictionary<string, int> { { "BarcodeScanningOK", 1 }, { "BucketNo", 1 } });
            // Polls for up to 50 × 100 ms, or 5 s, until AsyncWrite has recorded a handle, since
            // the write can arrive later.
            for (int i = 0; i < 50 && group.Handle == null; i++) System.Threading.Thread.Sleep(100);
            // Replays the completion with the exact items and handle that were written, as the
            // driver would report them.
            typeof(VanScale).GetMethod("ISubGroupBarcodeCodeScanning_AsyncWriteComplete", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(scale, new object[] { group.Written, group.Handle });
            // Both events are hooked, so done shows which one fired. A flag of 1 with bucket 1
            // must count as a scan, not a flag reset.
            Assert.Equal("scan", done);
        }
    }
}
