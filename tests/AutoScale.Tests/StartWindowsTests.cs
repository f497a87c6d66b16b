using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using AutoScale.BLL;
using TcpTxRx;
using UserAuthority.dbHelper;
using Xunit;

namespace AutoScale.Tests
{
    /// <summary>
    /// The start windows' parts that run without WPF: the MES message receiver they create when
    /// MESExist is set, and the order queue with its skip (function button WO_Switch).
    /// </summary>
    public class StartWindowsTests
    {
        [Fact]
        public void MesMessageLinesRaiseGetMessageAndUnknownOnesAreRefused()
        {
            using (DR dr = new DR(0))
            {
                List<Function.MessageType> got = new List<Function.MessageType>();
                dr.GetMessage += mt => { lock (got) got.Add(mt); };
                using (TcpClient client = new TcpClient("127.0.0.1", dr.Port))
                {
                    StreamReader reader = new StreamReader(client.GetStream());
                    StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                    client.ReceiveTimeout = 5000;
                    writer.WriteLine("SendWorkOrder");
                    Assert.Equal("OK", reader.ReadLine());
                    writer.WriteLine("refreshwo");
                    Assert.Equal("NG", reader.ReadLine());
                    writer.WriteLine("99");
                    Assert.Equal("NG", reader.ReadLine());
                    writer.WriteLine(((int)Function.MessageType.ManualRefreshWO).ToString());
                    Assert.Equal("OK", reader.ReadLine());
                }
                lock (got) Assert.Equal(new[] { Function.MessageType.SendWorkOrder, Function.MessageType.ManualRefreshWO }, got.ToArray());
            }
        }

        [Fact]
        public void SkippedOrderGoesBackToWaitingBehindTheOthersInTheQueue()
        {
            DB db = new DB();
            db.ExecuteNonQuery("delete from [t_WorkOrder] where [WorkOrderNo] like 'UW-%'");
            db.ExecuteNonQuery("insert into [t_WorkOrder]([WorkOrderNo],[FormulaCode],[TargetBatchNum],[OrderState],[CreateTime]) values('UW-1','F1',5,1,@t1),('UW-2','F2',3,0,@t2),('UW-3','F3',2,3,@t2)",
                db.CreateParameter("@t1", new DateTime(2020, 1, 1)), db.CreateParameter("@t2", new DateTime(2020, 1, 2)));
            B_MainForm b = new B_MainForm();
            Func<string[]> queue = () => b.GetWorkOrderList().Rows.Cast<DataRow>().Select(r => r["WorkOrderNo"] + ":" + r["OrderState"]).Where(x => x.StartsWith("UW-")).ToArray();
            Assert.Equal(new[] { "UW-1:1", "UW-2:0" }, queue());
            Assert.True(b.CanJumpOrderQueue());

            b.UpdateJumpState("UW-1");
            Assert.Equal(new[] { "UW-2:0", "UW-1:0" }, queue());
            db.ExecuteNonQuery("delete from [t_WorkOrder] where [WorkOrderNo] like 'UW-%'");
        }
    }
}
