using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using TcpTxRx;
using Xunit;

namespace AutoScale.Tests
{
    /// <summary>
    /// The start windows' parts that run without WPF: the MES message receiver they create when
    /// MESExist is set.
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
    }
}
