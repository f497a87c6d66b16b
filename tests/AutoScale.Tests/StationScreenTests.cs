using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AutoScale.BLL;
using AutoScale.BLL.Forms;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using AutoScale.Business.StationUI;
using AutoScale.DAL.SQLServerDAL;
using AutoScale.Model;
using Stubs.Fatek;
using UserAuthority.dbHelper;
using Xunit;
using FormulaModel = AutoScale.Business.StationUI.FormulaModel;
using Function = Common.Function;

namespace AutoScale.Tests
{
    /// <summary>
    /// The station screens MicroScale, SMicroScale and MicroScale_2412 are WPF controls; these tests take
    /// their non-WPF paths as the screens join them: the order they queue, the records their notify
    /// classes write, and the PLC reads of their real-time values and alarms.
    /// </summary>
    public class StationScreenTests
    {
        readonly DB db = new DB();

        void Clean()
        {
            db.ExecuteNonQuery("delete from [t_WorkOrderParameter] where [WorkOrderNo] like 'SS-%'");
            db.ExecuteNonQuery("delete from [t_WorkOrder] where [WorkOrderNo] like 'SS-%'");
            db.ExecuteNonQuery("delete from [t_AlarmLog] where [WorkOrderNo] like 'SS-%'");
            db.ExecuteNonQuery("delete from [t_WeighingBoxRecord] where [WorkOrderNo] like 'SS-%'");
            db.ExecuteNonQuery("delete from [t_SYS_WordCode] where [Code] like 'SS-%'");
        }

        /// <summary>
        /// MicroScale (and SMicroScale, MicroScale_2412) build their work command from GetWorkOrder through
        /// ConvertHelper&lt;FormulaModel&gt;, grouped by the batch keys: the unfinished order comes before a
        /// new rush order; an alarm is recorded against it; once closed the waiting order follows.
        /// </summary>
        [Fact]
        public void ScreenQueuesTheUnfinishedOrderChannelByChannelAndTheNextOnceItIsClosed()
        {
            Clean();
            db.ExecuteNonQuery("insert into [t_WorkOrder]([WorkOrderNo],[FormulaCode],[TargetBatchNum],[ProductNo],[FinishBatchNum],[OrderState],[IsJump],[Sort],[CreateTime]) values"
                + "('SS-NEW','F1',3,'P1',0,0,1,-9,'1990-01-01'),('SS-RUN','F2',4,'P2',2,1,0,-8,'1990-01-02')");
            db.ExecuteNonQuery("insert into [t_WorkOrderParameter]([WorkOrderNo],[ChannelNo],[MaterialNo],[MaterialWeight],[Speed2],[Speed3],[Inching],[DropDiff],[Tolerance]) values"
                + "('SS-RUN',3,'SS-M3',1.5,0.1,0.05,0.01,0.02,0.03),('SS-RUN',1,'SS-M1',0.2,0.1,0.05,0.01,0.02,0.04),('SS-NEW',2,'SS-M1',1,0.1,0.05,0.01,0.02,0.03)");
            B_WorkOrder bll = new B_WorkOrder();
            ConvertHelper<FormulaModel> ch = new ConvertHelper<FormulaModel>();

            List<FormulaModel> rows = ch.ConvertToList(bll.GetWorkOrder().Tables[0]);
            var commands = rows.GroupBy(w => new { w.WorkOrderNo, w.ProductNo, w.Batch, w.OrderState, w.IsJump, w.Sort, w.DenseRank, w.CurrentBatch }).ToList();
            Assert.Single(commands);
            Assert.Equal("SS-RUN P2 4 1 2", commands[0].Key.WorkOrderNo + " " + commands[0].Key.ProductNo + " " + commands[0].Key.Batch + " " + commands[0].Key.OrderState + " " + commands[0].Key.CurrentBatch);
            Assert.Equal(new[] { "NO.01 1 0.2000 0.0400", "NO.03 3 1.5000 0.0300" }, rows.Select(r => r.ChannelNo + " " + r.ChannelNo_Sort + " " + r.SetValue.ToString("0.0000") + " " + r.Overproof.ToString("0.0000")));

            Assert.True(new B_Alarm().AddAlarm(new AlarmModel { AlarmCode = "1", AlarmMsg = "A005", AlarmNote = "", WorkOrderNo = "SS-RUN", Batch = 3 }));
            Assert.Equal("1 A005 3", string.Join(" ", db.ExecuteDataTable("select [AlarmCode],[AlarmMsg],[Batch] from [t_AlarmLog] where [WorkOrderNo]='SS-RUN'").Rows[0].ItemArray));

            Assert.True(bll.UpdateWorkOrderState("SS-RUN", WorkOrderStateModel.State.completed));
            Assert.Equal(new[] { "SS-NEW NO.02 0" }, ch.ConvertToList(bll.GetWorkOrder().Tables[0]).Select(r => r.WorkOrderNo + " " + r.ChannelNo + " " + r.CurrentBatch));
            Clean();
        }

        /// <summary>
        /// SMicroScale's weighing record of a box: written through T_WeighingRecord, read back by the
        /// screen's own query on View_WEIGHINGRECORD.
        /// </summary>
        [Fact]
        public void SingleGateScreenRecordsTheBoxAndReadsItBackByItsNumber()
        {
            Clean();
            T_WeighingRecord dal = new T_WeighingRecord();
            Assert.True(dal.AddREC("SS-W1", "SS-T1", "SS-BOX'1"));
            List<T_WeighingRecord> ws = dal.SelectList("SELECT TOP 1 * FROM View_WEIGHINGRECORD WHERE BOXNO='" + "SS-BOX'1".Replace("'", "''") + "'");
            Assert.Equal("SS-W1 SS-T1 SS-BOX'1", ws.Single().WorkOrderNo + " " + ws[0].WorkTaskNo + " " + ws[0].BOXNO);
            Assert.True(Math.Abs((DateTime.Now - ws[0].time).TotalMinutes) < 5);
            Assert.Empty(dal.SelectList("SELECT TOP 1 * FROM View_WEIGHINGRECORD WHERE BOXNO='SS-BOX2'"));
            Clean();
        }

        /// <summary>
        /// The screens' PLC reads over the Fatek stand-in: MicroScale_2412 reads its 12 scale values as one
        /// group (keys as its handler names them) and single measurement flags; MicroScale refreshes its
        /// total-alarm group; MicroScale_2412's alarm texts come from the word bank.
        /// </summary>
        [Fact]
        public void ScreensReadTheirScaleGroupFlagsAndAlarmsFromThePlc()
        {
            Clean();
            using (FatekPlc plc = new FatekPlc(0))
            {
                plc.Set("DD02400", "000004D2");
                plc.Set("DD02422", "00000010");
                plc.Set("M0981", "1");
                plc.Set("M0802", "1");
                Device scale = new Device { Title = "ScaleValue", IO_Address = "DD02400", Length = 12 };
                Device alarm = new Device { Title = "TotalAlarm", IO_Address = "M0801", Length = 3 };
                AutoScale.Business.Common.SystemClass.DeviceService ds = new AutoScale.Business.Common.SystemClass.DeviceService
                {
                    Name = "SS-Station", IP = "127.0.0.1", Port = plc.Port.ToString(), StationNo = "01",
                    listGroups = new List<Group> { new Group { Name = "RealTimeWeighing", listDevices = new List<Device> { scale } }, new Group { Name = "PLCAlarm", listDevices = new List<Device> { alarm } } }
                };

                Dictionary<string, string> values = null;
                ds.fpRead.ReadSeriesDataComplete += (s, v) => values = v;
                ds.fpRead.RTMethod(1, "DD02400", "DWord");
                Assert.Equal(12, values.Count);
                Assert.Equal("DD02422", values.Keys.Last());
                Assert.Equal("1234 16", Function.GetIns().Convert16To10(values["DD02400"]) + " " + Function.GetIns().Convert16To10(values["DD02422"]));
                Assert.True(ds.fpRead.SingleValue<bool>("M0981"));
                Assert.False(ds.fpRead.SingleValue<bool>("M0982"));

                LoadDeviceXml.listDeviceServices.Add(ds);
                try
                {
                    alarm.UpdateValues();
                    Dictionary<string, string> alarms;
                    Assert.True(DeviceValues.TryGetValues(alarm, out alarms));
                    Assert.Equal("M0801=0 M0802=1 M0803=0", string.Join(" ", alarms.Select(a => a.Key + "=" + a.Value)));
                }
                finally
                {
                    LoadDeviceXml.listDeviceServices.Remove(ds);
                }
            }
            db.ExecuteNonQuery("insert into [t_SYS_WordCode]([Code],[LanguageCode],[LanguageText]) values('SS-AE012',@L,'Scale 12 abnormal')", db.CreateParameter("@L", UserAuthority.Common.Mtd.Language));
            Assert.Equal("Scale 12 abnormal", new B_WordBank().GetLanguageTextByWordCode("SS-AE012"));
            Assert.Equal("", new B_WordBank().GetLanguageTextByWordCode("SS-NONE"));
            Clean();
        }
    }
}
