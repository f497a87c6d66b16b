using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AutoScale.BLL.Forms;
using AutoScale.Business.PropertyUI;
using AutoScale.Model;
using DriverServiceEx.Device;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using ElmeRen.MicroScale.Business.CustomModel;
using Melvirix.MicroScale.Business.CustomScale;
using Melvirix.MicroScale.Business.PropertyUI.DProperty;
using Melvirix.MicroScale.Business.SystemConfig;
using UserAuthority.dbHelper;
using Xunit;
using SubsystemSetting = CustomScale.Business.Common.SystemManage.SystemClass.SubsystemSetting;

namespace AutoScale.Tests
{
    /// <summary>
    /// The Melvirix line (CommType 2): its Scale over the NorteFen client, the CymeTor host and the FX3U stand-in
    /// (the host's Device\NorteFen.xml holds the line's points) on the shipped channel, wired as ASFAB wires it.
    /// SwitchScale/ASFAB are a WPF Control, which Mono cannot create, so their steps (read the weights once the
    /// upload handshake is ON, clear the PC's points once the restart handshake ends, record the batches) are
    /// taken through the same calls they make.
    /// </summary>
    public class MelvirixLineTests : IClassFixture<DeviceServiceFixture>
    {
        private readonly DeviceServiceFixture f;

        public MelvirixLineTests(DeviceServiceFixture f)
        {
            this.f = f;
        }

        [Fact]
        public void OrderSetValuesAlarmsAndResetReachThePlcAndItsTwoBatchesAreRecorded()
        {
            int D = DriverTests.D, M = DriverTests.M;
            DB db = new DB();
            foreach (string table in new[] { "t_WeighingRecord", "t_WorkOrderPercent", "t_WorkOrderParameter", "t_WorkOrder" })
                db.ExecuteNonQuery("delete from [" + table + "] where [WorkOrderNo]='MLT-1'");
            db.ExecuteNonQuery("insert into [t_WorkOrder]([WorkOrderNo],[FormulaCode],[TargetBatchNum],[ProductNo],[FinishBatchNum],[OrderState],[CreateTime]) values('MLT-1','F1',2,'P1',0,0,'2000-01-01')");
            db.ExecuteNonQuery("insert into [t_WorkOrderParameter]([WorkOrderNo],[ChannelNo],[MaterialNo],[MaterialWeight],[Speed2],[Speed3],[Inching],[DropDiff],[Tolerance]) values('MLT-1',1,'M1',0.3,0,0,0,0,0.005),('MLT-1',2,'M2',1.25,0,0,0,0,0.01)");
            // the order's rows as SwitchScale.GetWorkOrder takes them: bucket "NO.01", no scale number, upper limit = set value + tolerance
            List<FormulaDetailModel> rows = new ConvertHelper<FormulaDetailModel>().ConvertToList(new B_WorkOrder().GetWorkOrder(0).Tables[0]).Where(r => r.WorkOrderNo == "MLT-1").ToList();
            rows.ForEach(r => r.UpperLimit = r.SetValue + r.Tolerance);

            // the shipped DeviceSettingsTest.xml and App.config's scales, as ASFAB takes its line's channel
            Channel<Group<Item>> line = SubsystemSetting.IDeviceService.ListItems.First(l => l.LineNo == "1");
            SubsystemSetting.ISubServer = f.Server;
            Scale scale = new Scale(new SystemSetting { ScaleNum = int.Parse(ConfigurationManager.AppSettings["ScaleNum"]), EachScaleBucketNum = int.Parse(ConfigurationManager.AppSettings["EachScaleBucketNum"]) }, line);
            ManualResetEvent written = new ManualResetEvent(false), uploaded = new ManualResetEvent(false), alarmed = new ManualResetEvent(false);
            Dictionary<int, double> weights = null;
            scale.EPCFormulaWriteComplete += flag => written.Set();
            scale.EPCDataUploadHandShakeOnComplete += () => scale.MGetWeighing();
            scale.EPCDataUploadComplete += (kind, values) => { weights = values; uploaded.Set(); };
            scale.EAlarmRealTime += (kind, values) => { bool on; if (values.TryGetValue(101, out on) && on) alarmed.Set(); };
            scale.ESystemRestartCompete += () => scale.MControlReset();
            scale.InitLoad();
            Assert.True(DriverTests.Wait(() => new[] { "Formula", "WeighingData", "AutoNextMeasuring", "Alarm", "PCControlPause", "DeviceRestart" }.All(g => f.Server.ExistGroup("FX3U_" + g))), "groups");
            Thread.Sleep(500);

            scale.MFormulaWrite(rows, 3, 0);
            Assert.True(written.WaitOne(10000), "written");
            // InFlag, SetNo 1-2, Kg 1-2, G 1-2, upper limit (g) 1-2
            Assert.Equal(new[] { 3, 1, 2, 0, 1, 300, 250, 305, 1260 }, new[] { 300, 310, 311, 330, 331, 350, 351, 410, 411 }.Select(a => f.Plc.Get(D, a)).ToArray());

            // the PLC weighs 0.36 kg for 0.300 + 0.005, uploads and raises bucket 1's overproof alarm
            f.Plc.Set(D, 430, 360);
            f.Plc.Set(D, 431, 1250);
            f.Plc.Set(M, 310, 1);
            f.Plc.Set(M, 311, 1);
            Assert.True(uploaded.WaitOne(10000), "uploaded");
            Assert.Equal(0.36, weights[1], 6);
            f.Plc.Set(M, 520, 1);
            Assert.True(alarmed.WaitOne(10000), "overproof alarm");

            // a second flag while the first is still being written is dropped, not written beside it
            scale.MNextMeasuringFlagWrite(NextMeasuringEnum.DifferentFormulaIntoBarrel);
            scale.MNextMeasuringFlagWrite(NextMeasuringEnum.MeasurementEnd);
            Assert.True(DriverTests.Wait(() => f.Plc.Get(M, 333) == 1), "next flag");
            Thread.Sleep(500);
            Assert.Equal(0, f.Plc.Get(M, 335));
            // reset as ASFAB runs it: the restart handshake (PC Start/Request, PLC Receive/Complete), then the PC's points cleared
            scale.MSystemRestart();
            Assert.True(DriverTests.Wait(() => f.Plc.Get(M, 340) == 1 && f.Plc.Get(M, 341) == 1), "restart asked");
            f.Plc.Set(M, 342, 1);
            f.Plc.Set(M, 343, 1);
            Assert.True(DriverTests.Wait(() => f.Plc.Get(M, 341) == 0), "restart request off");
            f.Plc.Set(M, 342, 0);
            f.Plc.Set(M, 343, 0);
            Assert.True(DriverTests.Wait(() => f.Plc.Get(M, 340) == 0 && f.Plc.Get(M, 333) == 0), "reset");

            // a manual signal written on and then off, as ASFAB's countdown does: each reply names the value written
            List<bool> signalled = new List<bool>();
            scale.EManualSignalComplete += (on, handles) => { lock (signalled) signalled.Add(on); };
            scale.MManualMeasuringSignalWrite(true, ManualMeasuringSignal.ManualStopWeighing);
            Assert.True(DriverTests.Wait(() => signalled.Count == 1), "signal on");
            scale.MManualMeasuringSignalWrite(false, ManualMeasuringSignal.ManualStopWeighing);
            Assert.True(DriverTests.Wait(() => signalled.Count == 2), "signal off");
            Assert.Equal(new[] { true, false }, signalled);

            // the batches the line records of the order it loaded (CurrentBatch up to Batch), through the calls it makes
            B_WeighingRecord records = new B_WeighingRecord();
            for (int batch = rows[0].CurrentBatch; batch <= rows[0].Batch; batch++)
            {
                records.AddWeighingRecord(new WorkOrderCompletionBarcodeModel { WorkOrderNo = "MLT-1", Batch = batch, Barcode = "MLT" + batch, listWeighingRecordModels = rows.Select(r => new WeighingRecordModel { Batch = batch, ChannelNo = r.BucketNo, MaterialNo = r.MaterialNo, WeighingValue = (decimal)weights[r.BucketOpen] }).ToList() });
                records.AddWorkOrderPercent(new WorkOrderPercentModel { WorkOrderNo = "MLT-1", Batch = batch, IsValid = true, IsStatistics = true });
            }
            new B_WorkOrder().UpdateWorkOrderState("MLT-1", 3);
            Assert.Equal(new[] { 1, 2 }, db.ExecuteDataTable("select distinct [Batch] from [t_WeighingRecord] where [WorkOrderNo]='MLT-1' order by [Batch]").Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])).ToArray());
            Assert.Equal(2, Convert.ToInt32(db.ExecuteScalar("select [FinishBatchNum] from [t_WorkOrder] where [WorkOrderNo]='MLT-1'")));
        }

        [Fact]
        public void FactoryDialogShowsTheDefaultFeedParametersOfEveryBucket()
        {
            // ASFAB's factory dialog: one grid row per bucket that has a row in t_MachineParameter
            DB db = new DB();
            db.ExecuteNonQuery("delete from [t_MachineParameter]");
            db.ExecuteNonQuery("insert into [t_MachineParameter]([pid],[ChannelNo],[Speed2],[Speed3],[Inching],[DropDiff],[Tolerance]) values(7,'NO.01',0.1,0.05,0.01,0.02,0.03),(8,'NO.02',0.2,0.06,0.01,0.02,0.03)");
            List<SystemSettingItem> items = new List<SystemSettingItem> { new SystemSettingItem { ClientHandle = 1, Name = "B1" }, new SystemSettingItem { ClientHandle = 2, Name = "B2" } };
            List<SystemSettingGroup> groups = new List<SystemSettingGroup> { new SystemSettingGroup { Name = "BlankingWay", LineNo = 1, ListItems = items } };
            using (FactoryConfigBase dialog = new FactoryConfigBase(groups, "zh-CN", new SystemSetting { ScaleNum = 1, EachScaleBucketNum = 2 }, new List<AutoScale.Model.XML.WordCodeGroupModel>()))
            {
                dialog.Show();
                DataGridView grid = (DataGridView)typeof(FactoryConfigBase).GetField("dgvBlankingWay", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                Assert.Equal(new[] { 0.1m, 0.2m }, grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToDecimal(r.Cells["Speed2"].Value)).ToArray());
            }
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
