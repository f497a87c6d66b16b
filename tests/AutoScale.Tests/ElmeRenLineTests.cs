using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AutoScale.BLL.Forms;
using AutoScale.Model;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using ElmeRen.MicroScale.Business.CustomModel;
using ElmeRen.MicroScale.Business.CustomScale;
using Stubs.Fatek;
using UserAuthority.dbHelper;
using Xunit;

namespace AutoScale.Tests
{
    /// <summary>
    /// The ElmeRen line (CommType 0): its PLC driver Scale over the Fatek stand-in, set up from the shipped
    /// ElmeRenDeviceSettings.xml as SwitchScale/ASFAB set it up. SwitchScale itself is a WPF Control, which
    /// Mono cannot create, so its record step is taken through the same BLL call it makes.
    /// </summary>
    public class ElmeRenLineTests
    {
        static bool Wait(ManualResetEvent done)
        {
            return done.WaitOne(8000);
        }

        [Fact]
        public void BatchFormulaGoesToThePlcItsWeightsComeBackAndAreRecorded()
        {
            using (FatekPlc plc = new FatekPlc(0))
            {
                DeviceService.Device.DeviceService line = LoadDeviceXml.listDeviceServices.First(d => d.LineNo == "1");
                line.Port = plc.Port;
                Scale scale = new Scale(new SystemSetting { ScaleNum = 1, EachScaleBucketNum = 2 }, line, 1);
                ManualResetEvent written = new ManualResetEvent(false), asked = new ManualResetEvent(false), uploaded = new ManualResetEvent(false);
                int inFlag = 0;
                Dictionary<int, double> weights = null;
                scale.EPCFormulaWriteComplete += flag => { inFlag = flag; written.Set(); };
                scale.EPCDataUploadHandShakeOnComplete += () => asked.Set();
                scale.EPCDataUploadComplete += (kind, values) => { weights = values; uploaded.Set(); };
                scale.InitLoad();

                // bucket 2 listed first: the PLC points follow the conduit order
                scale.MFormulaWrite(new List<FormulaDetailModel>
                {
                    new FormulaDetailModel { ConduitSerialNo = 2, SetValue = 0.5m, Speed2 = 0.01m },
                    new FormulaDetailModel { ConduitSerialNo = 1, SetValue = 12.34567m, Speed2 = 0.02m, Drop = 0.003m }
                }, 3, 0);
                Assert.True(Wait(written));
                Assert.Equal(3, inFlag);
                Assert.Equal("0003", plc.Get("D00201"));
                Assert.Equal("0001E240", plc.Get("DD00210"));   // 12.34567 kg x 10^4, floored
                Assert.Equal("00001388", plc.Get("DD00212"));
                Assert.Equal("000000C8", plc.Get("DD00220"));
                Assert.Equal("0000001E", plc.Get("DD00250"));

                plc.Set("DD00300", "0001E208");   // 12.34 kg
                plc.Set("DD00302", "00001356");   // 0.495 kg
                plc.Set("M0320", "1");            // the PLC asks for the upload (Start + Request)
                plc.Set("M0321", "1");
                Assert.True(Wait(asked));          // the PC answered Receive/Complete; the machine then reads
                Assert.Equal("1", plc.Get("M0322"));
                scale.MGetWeighing();
                Assert.True(Wait(uploaded));
                Assert.Equal(12.34, weights[1], 6);
                Assert.Equal(0.495, weights[2], 6);

                scale.MNextMeasuringFlagWrite(NextMeasuringEnum.DifferentFormulaIntoBarrel);
                for (int i = 0; i < 50 && plc.Get("D00330") == "0000"; i++) Thread.Sleep(100);
                Assert.Equal(((int)NextMeasuringEnum.DifferentFormulaIntoBarrel).ToString("X4"), plc.Get("D00330"));

                DB db = new DB();
                db.ExecuteNonQuery("delete from [t_WeighingRecord] where [WorkOrderNo] like 'ERL-%'");
                new B_WeighingRecord().AddWeighingRecord(new WorkOrderCompletionBarcodeModel
                {
                    WorkOrderNo = "ERL-1", Batch = 1, Barcode = "B1",
                    listWeighingRecordModels = weights.Select(w => new WeighingRecordModel { ChannelNo = "NO.0" + w.Key, ChannelNo_Sort = w.Key, WeighingValue = (decimal)w.Value }).ToList()
                });
                Assert.Equal(12.835m, System.Convert.ToDecimal(db.ExecuteScalar("select sum([WeighingValue]) from [t_WeighingRecord] where [WorkOrderNo]='ERL-1' and [Batch]=1")));
                db.ExecuteNonQuery("delete from [t_WeighingRecord] where [WorkOrderNo] like 'ERL-%'");
            }
        }

        class LineTwoSystemDialog : ElmeRen.MicroScale.Business.SystemConfig.TwoSystemConfig
        {
            public LineTwoSystemDialog(List<SystemSettingGroup> groups) : base(groups, "zh-CN", new SystemSetting { ScaleNum = 1, Scale2Num = 1, EachScaleBucketNum = 2 }, null) { }
            public void Save(string tab) { SaveParameter(tab); }
        }

        [Fact]
        public void TwoLineSystemDialogSavesLineTwoValuesAsLineTwo()
        {
            List<SystemSettingItem> items = new List<SystemSettingItem> { new SystemSettingItem { ClientHandle = 1 }, new SystemSettingItem { ClientHandle = 2 } };
            using (LineTwoSystemDialog dialog = new LineTwoSystemDialog(new List<SystemSettingGroup> { new SystemSettingGroup { Name = "VibrationOpen", LineNo = 2, ListItems = items } }))
            {
                dialog.Show();
                System.Windows.Forms.DataGridView grid = (System.Windows.Forms.DataGridView)typeof(ElmeRen.MicroScale.Business.SystemConfig.TwoSystemConfig).GetField("dgvVibrationOpen2", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dialog);
                Assert.Equal(2, grid.Rows.Count);
                grid.Rows[1].Cells["IOValue"].Value = "1.5";
                int line = 0;
                SystemSettingTypeEnum type = SystemSettingTypeEnum.defualt;
                Dictionary<int, double> values = null;
                dialog.SaveDoubleValue += (l, t, v) => { line = l; type = t; values = v; };
                dialog.Save("tabVibrationOpen2");
                Assert.Equal(2, line);
                Assert.Equal(SystemSettingTypeEnum.VibrationOpen, type);
                Assert.Equal(1.5, values[2]);
            }
        }

        [Fact]
        public void PcAlarmOnAndOffSetTheirOwnRelays()
        {
            // The PLC program resets the relay it reads; ON and OFF are two relays (Interaction PCAlarm_ON/_OFF).
            using (FatekPlc plc = new FatekPlc(0))
            {
                DeviceService.Device.DeviceService line = LoadDeviceXml.listDeviceServices.First(d => d.LineNo == "1");
                line.Port = plc.Port;
                Scale scale = new Scale(new SystemSetting { ScaleNum = 1, EachScaleBucketNum = 2 }, line, 1);
                scale.InitLoad();
                scale.MPCAlarmWrite(true);
                for (int i = 0; i < 50 && plc.Get("M1201") == "0"; i++) Thread.Sleep(100);
                Assert.Equal("1", plc.Get("M1201"));
                Assert.Equal("0", plc.Get("M1202"));
                scale.MPCAlarmWrite(false);
                for (int i = 0; i < 50 && plc.Get("M1202") == "0"; i++) Thread.Sleep(100);
                Assert.Equal("1", plc.Get("M1202"));
            }
        }
    }
}
