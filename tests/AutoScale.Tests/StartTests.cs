/*
 * Starts the program's Modbus TCP slave once for the test process on a free loopback port and
 * talks to it through a small master built here: input registers filled from the bucket table,
 * holding registers written and read back, a custom function code, and the exception reply. The
 * other tests call the start-up database checks directly. Port is a static field, so
 * StartModbusServer runs during the type's static initialization, before any test sends a request,
 * and every Request connects to that one server. The refresh-handler and holding-register tests
 * change static state of ModbusServer and RealTimeValueClass, and they undo it in finally.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using AutoScale.BLL;
using AutoScale.BLL.Forms;
using AutoScale.Business;
using ModbusTCP.DTC;
using UserAuthority.dbHelper;
using Xunit;

namespace AutoScale.Tests
{
    /// <summary>
    /// The program's start (TestDBConn, GetAppConfigList) and the Modbus TCP interface for the MES
    /// (ModbusServer over 004's ModbusTcpInf), with a Modbus TCP master written here.
    /// </summary>
    public class StartTests
    {
        static readonly int Port = StartModbusServer();

        /// <summary>
        /// Points the ModbusTcpPort setting at a free loopback port, then starts the slave once for the process.
        /// </summary>
        static int StartModbusServer()
        {
            // Binding to port 0 lets the operating system pick an unused port. The listener is
            // stopped at once so that the slave can take the same number.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Mono builds AppSettings afresh from the loaded configuration on each read, so the value is set there
            object configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Configuration config = (Configuration)configSystem.GetType().GetProperty("Configuration", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(configSystem);
            // The setting is written before the slave starts. Request connects to the probed port,
            // so the two must agree.
            config.AppSettings.Settings["ModbusTcpPort"].Value = port.ToString();
            ModbusServer.StartModbusTcpServer(0);
            return port;
        }

        /// <summary>
        /// Sends one Modbus TCP request (MBAP header, unit 1) and returns the reply PDU.
        /// </summary>
        static byte[] Request(params byte[] pdu)
        {
            using (TcpClient client = new TcpClient("127.0.0.1", Port))
            {
                NetworkStream ns = client.GetStream();
                ns.ReadTimeout = 5000;
                // MBAP header: bytes 0-1 are the transaction id (7), bytes 2-3 the protocol id
                // (0), bytes 4-5 the length counting the unit id plus the PDU, and byte 6 the unit
                // id. A 5-byte PDU gives length 6 and a 12-byte frame.
                byte[] frame = new byte[7 + pdu.Length];
                frame[1] = 7;
                frame[5] = (byte)(pdu.Length + 1);
                frame[6] = 1;
                Array.Copy(pdu, 0, frame, 7, pdu.Length);
                ns.Write(frame, 0, frame.Length);
                byte[] header = Read(ns, 7);
                // The reply must echo the transaction id and the unit id.
                Assert.Equal(7, header[1]);
                Assert.Equal(1, header[6]);
                // The length field minus the unit byte is the PDU size. A two-register read reply
                // has length 7 and a 6-byte PDU: function code, byte count and 4 data bytes.
                return Read(ns, header[4] * 256 + header[5] - 1);
            }
        }

        static byte[] Read(NetworkStream ns, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                // NetworkStream.Read may return fewer bytes than asked, so the loop keeps reading.
                // A return of 0 means the peer closed before the count arrived, and that fails the
                // test.
                int n = ns.Read(buffer, read, count - read);
                Assert.True(n > 0);
                read += n;
            }
            return buffer;
        }

        [Fact]
        public void MasterReadsBucketQuantityFromTheDatabase()
        {
            DB db = new DB();
            // Deleting first keeps a rerun from adding a second NO.03 row.
            db.ExecuteNonQuery("delete from [t_Bucket] where [BucketNo] = @no", db.CreateParameter("@no", "NO.03"));
            db.ExecuteNonQuery("insert into [t_Bucket] ([BucketNo], [Qty]) values (@no, @qty)", db.CreateParameter("@no", "NO.03"), db.CreateParameter("@qty", 1234567.9m));
            // Called before the request so that the registers hold the inserted quantity when they
            // are read.
            ModbusServer.GetBucketQty();
            // TankStock03 holds input registers 4-5, high word first; the quantity is cut to a whole number
            byte[] reply = Request(4, 0, 4, 0, 2);
            Assert.Equal(new byte[] { 4, 4 }, reply.Take(2).ToArray());
            // The four data bytes are joined big-endian: 1234567 is 0x0012D687, sent as 00 12 D6
            // 87.
            Assert.Equal(1234567, (reply[2] << 24) | (reply[3] << 16) | (reply[4] << 8) | reply[5]);
        }

        [Fact]
        public void RefreshFunctionCodeRunsTheHandler()
        {
            int runs = 0;
            ModbusServer.CustomFunCodeRefreshWOArgs handler = delegate { runs++; };
            // The event is static, so the handler is removed in finally to keep it from counting
            // requests in other tests.
            ModbusServer.CustomFunCodeRefreshWOEvent += handler;
            try
            {
                // 0x65 is outside the standard function codes. The expected reply is the bare
                // code, and the handler runs once for the one request.
                Assert.Equal(new byte[] { 0x65 }, Request(0x65));
                Assert.Equal(1, runs);
            }
            finally
            {
                ModbusServer.CustomFunCodeRefreshWOEvent -= handler;
            }
        }

        [Fact]
        public void WrittenHoldingRegistersAreReadBack()
        {
            IOModel m = new IOModel("TestDint", "100", 2);
            RealTimeValueClass.blHoldingReg.Add(m);
            try
            {
                // Function 16 writes 2 registers from address 100 with a byte count of 4. FFFF
                // FFFE read high word first as a signed 32-bit value is -2. The reply echoes the
                // function, start and count.
                Assert.Equal(new byte[] { 16, 0, 100, 0, 2 }, Request(16, 0, 100, 0, 2, 4, 0xFF, 0xFF, 0xFF, 0xFE));
                Assert.Equal(-2, m.IntValue);
                // Reading 3 registers from 100 returns the model's two words, and register 102
                // reads 0 here.
                Assert.Equal(new byte[] { 3, 6, 0xFF, 0xFF, 0xFF, 0xFE, 0, 0 }, Request(3, 0, 100, 0, 3));
            }
            finally
            {
                RealTimeValueClass.blHoldingReg.Remove(m);
            }
        }

        [Fact]
        public void UnknownFunctionCodeGetsAnIllegalFunctionReply()
        {
            // The exception reply is the request's function code with the high bit set (0x80 |
            // 0x2B), followed by exception code 1, illegal function.
            Assert.Equal(new byte[] { 0x80 | 0x2B, 1 }, Request(0x2B, 0, 0));
        }

        [Fact]
        public void TestDBConnPassesAgainstTheDatabase()
        {
            Assert.True(new B_MainForm().TestDBConn());
            // TestDBConn also sets the static DatabaseConnectionOK flag, which the next test
            // expects to turn false.
            Assert.True(Common.Mtd.DatabaseConnectionOK);
        }

        [Fact]
        public void TestDBConnReportsAnUnreachableDatabaseWithoutThrowing()
        {
            ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings["ConnectionString"];
            string saved = cs.ConnectionString;
            // Mono lets the loaded connection string change: nothing listens on port 1
            cs.ConnectionString = System.Text.RegularExpressions.Regex.Replace(saved, "Port=[0-9]+", "Port=1");
            try
            {
                Assert.False(new B_MainForm().TestDBConn());
                Assert.False(Common.Mtd.DatabaseConnectionOK);
            }
            finally
            {
                // Restored in finally so that later tests reach the database again.
                cs.ConnectionString = saved;
            }
        }

        [Fact]
        public void GetAppConfigListReadsTheTable()
        {
            DB db = new DB();
            // Deleting first lets the insert run again without making a duplicate key.
            db.ExecuteNonQuery("delete from [t_AppConfig] where [ConfigKey] = @key", db.CreateParameter("@key", "T_Start"));
            db.ExecuteNonQuery("insert into [t_AppConfig] ([ConfigKey], [ConfigValue], [Notes]) values (@key, @value, @notes)",
                db.CreateParameter("@key", "T_Start"), db.CreateParameter("@value", "Y"), db.CreateParameter("@notes", "start test"));
            // Single asserts that exactly one T_Start row comes back from the loaded table.
            DataRow row = new B_AppConfig().GetAppConfigList().Select("ConfigKey = 'T_Start'").Single();
            Assert.Equal("Y", row["ConfigValue"].ToString());
            Assert.Equal("start test", row["Notes"].ToString());
        }
    }
}
