using System;
using System.Collections;
using System.Reflection;
using System.Resources;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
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
        [Theory]
        [InlineData("ElmeRenMachine.xaml")]
        [InlineData("ElmeRenMachine_OPC.xaml")]
        [InlineData("ElmeRenMachine_MTBS.xaml")]
        public void StartPageOfEachCommTypeIsCompiledIntoTheProgram(string startupUri)
        {
            Assembly exe = typeof(B_MainForm).Assembly;
            using (Stream s = exe.GetManifestResourceStream(exe.GetName().Name + ".g.resources"))
            using (ResourceReader r = new ResourceReader(s))
                Assert.Contains(Path.ChangeExtension(startupUri, ".baml").ToLowerInvariant(), r.Cast<DictionaryEntry>().Select(e => (string)e.Key));
        }

        [Fact]
        public void EveryPictureThePagesAndCodeNameIsAPictureInTheProgramsResources()
        {
            Assembly exe = typeof(B_MainForm).Assembly;
            Dictionary<string, byte[]> res = new Dictionary<string, byte[]>();
            using (ResourceReader r = new ResourceReader(exe.GetManifestResourceStream("AutoScale.g.resources")))
                foreach (DictionaryEntry e in r) { MemoryStream m = new MemoryStream(); ((Stream)e.Value).CopyTo(m); res[(string)e.Key] = m.ToArray(); }
            // The code's strings (UTF-16 at either byte alignment) resolve from the program's root, a page's from its own place.
            Regex uri = new Regex(@"[A-Za-z0-9_./;]*Images/[A-Za-z0-9_/]+\.(png|jpg)");
            byte[] b = File.ReadAllBytes(exe.Location);
            List<string> named = new[] { 0, 1 }.SelectMany(o => uri.Matches(Encoding.Unicode.GetString(b, o, b.Length - o)).Cast<Match>().Select(m => Resolve("", m.Value)))
                .Concat(res.Where(p => p.Key.EndsWith(".baml")).SelectMany(p => uri.Matches(Encoding.UTF8.GetString(p.Value)).Cast<Match>().Select(m => Resolve(p.Key, m.Value)))).Distinct().ToList();
            Assert.Contains("images/machine/alarmlist2.png", named);
            Assert.All(named, n => Assert.True(res.ContainsKey(n) && (res[n][0] == 0x89 && res[n][1] == (byte)'P' || res[n][0] == 0xFF && res[n][1] == 0xD8), n));
        }

        static string Resolve(string page, string u)
        {
            int c = u.IndexOf(";component/");
            return new Uri(new Uri("http://program/" + page), c < 0 ? u : u.Substring(c + 10)).AbsolutePath.TrimStart('/').ToLowerInvariant();
        }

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
