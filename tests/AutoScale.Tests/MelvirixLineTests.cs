using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DriverServiceEx.Device;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using ElmeRen.MicroScale.Business.CustomModel;
using Melvirix.MicroScale.Business.CustomScale;
using Melvirix.MicroScale.Business.PropertyUI.DProperty;
using Xunit;
using SubsystemSetting = CustomScale.Business.Common.SystemManage.SystemClass.SubsystemSetting;

namespace AutoScale.Tests
{
    /// <summary>
    /// The Melvirix line (CommType 2): its Scale over the NorteFen client, the CymeTor host and the FX3U stand-in
    /// (the host's Device\NorteFen.xml holds the line's points) on the shipped channel, wired as ASFAB wires it.
    /// SwitchScale/ASFAB are a WPF Control, which Mono cannot create, so their step (read the weights once the
    /// upload handshake is ON) is taken through the same call they make; the batch is recorded as on the
    /// ElmeRen line (ElmeRenLineTests).
    /// </summary>
    public class MelvirixLineTests : IClassFixture<DeviceServiceFixture>
    {
        private readonly DeviceServiceFixture f;

        public MelvirixLineTests(DeviceServiceFixture f)
        {
            this.f = f;
        }

        [Fact]
        public void BatchFormulaGoesToThePlcAndItsWeightsComeBack()
        {
            int D = DriverTests.D, M = DriverTests.M;
            // the shipped DeviceSettingsTest.xml, as ASFAB takes its line's channel
            Channel<Group<Item>> line = SubsystemSetting.IDeviceService.ListItems.First(l => l.LineNo == "1");
            SubsystemSetting.ISubServer = f.Server;
            Scale scale = new Scale(new SystemSetting { ScaleNum = 1, EachScaleBucketNum = 2 }, line);
            ManualResetEvent written = new ManualResetEvent(false), uploaded = new ManualResetEvent(false);
            int inFlag = 0;
            Dictionary<int, double> weights = null;
            scale.EPCFormulaWriteComplete += flag => { inFlag = flag; written.Set(); };
            scale.EPCDataUploadHandShakeOnComplete += () => scale.MGetWeighing();
            scale.EPCDataUploadComplete += (kind, values) => { weights = values; uploaded.Set(); };
            scale.InitLoad();
            Assert.True(DriverTests.Wait(() => f.Server.ExistGroup("FX3U_Formula") && f.Server.ExistGroup("FX3U_WeighingData") && f.Server.ExistGroup("FX3U_AutoNextMeasuring")), "groups");
            Thread.Sleep(500);

            scale.MFormulaWrite(new List<FormulaDetailModel> { new FormulaDetailModel { BucketNo = "2", ScaleNo = 1, SetValue = 1.25m } }, 1, 0);
            Assert.True(written.WaitOne(10000), "written");
            Assert.Equal(1, inFlag);
            Assert.Equal(new[] { 1, 2, 1, 250 }, Enumerable.Range(300, 4).Select(a => f.Plc.Get(D, a)).ToArray());

            f.Plc.Set(D, 310, 1234);
            f.Plc.Set(D, 311, 56);
            f.Plc.Set(M, 310, 1);
            f.Plc.Set(M, 311, 1);
            Assert.True(uploaded.WaitOne(10000), "uploaded");
            Assert.Equal(1, f.Plc.Get(M, 312));
            Assert.Equal(12.34, weights[1], 6);
            Assert.Equal(0.56, weights[2], 6);
            scale.MNextMeasuringFlagWrite(NextMeasuringEnum.DifferentFormulaIntoBarrel);
            Assert.True(DriverTests.Wait(() => f.Plc.Get(M, 333) == 1), "next flag");
        }

        [Fact]
        public void AlarmFlagsRaiseTheirAlarmTypeOnlyWhenTheyFlip()
        {
            // ASFAB sets these flags on every PLC poll; AlarmNotify turns each raise into its alarm number (AlarmChange
            // itself reads WPF resources, which Mono lacks).
            List<string> raised = new List<string>();
            BucketAlarm bucket = new BucketAlarm(7);
            ScaleAlarm scale = new ScaleAlarm(2);
            MachineAlarm machine = new MachineAlarm(1);
            bucket.AlarmChange += (type, no, flag) => raised.Add(type + ":" + no + ":" + flag);
            scale.AlarmChange += (type, no, flag) => raised.Add(type + ":" + no + ":" + flag);
            machine.AlarmChange += (type, kind, no, flag) => raised.Add(type + "/" + kind + ":" + no + ":" + flag);
            bucket.MeteringOverproof = true;
            bucket.MeteringOverproof = true;
            bucket.BelowLowLevel = true;
            bucket.MeteringOverproof = false;
            scale.WeightCheckingOverproof = true;
            machine.Bucketout = true;
            machine.Bucketout = true;
            machine.FailureBarrel = false;
            Assert.Equal(new[] { "MeasuringSurplus:7:True", "LowLevel:7:True", "MeasuringSurplus:7:False", "ScaleWeightChecking:2:True", "OtherAlarm/Bucketout:1:True" }, raised);
            Assert.True(machine.Bucketout && bucket.BelowLowLevel && !bucket.MeteringOverproof);
        }
    }
}
