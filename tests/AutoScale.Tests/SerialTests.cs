using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using PCManualScale;
using RS4In4Out;
using Stubs.Serial;
using Xunit;

namespace AutoScale.Tests
{
    public class SerialTests
    {
        /// <summary>
        /// A pair of joined pseudo-terminals (socat): what is written to one end is read at the other.
        /// </summary>
        class PtyPair : IDisposable
        {
            public string A, B;
            Process socat;

            public PtyPair()
            {
                string dir = Path.Combine(Path.GetTempPath(), "serial-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(dir);
                A = Path.Combine(dir, "a");
                B = Path.Combine(dir, "b");
                socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + A + " pty,raw,echo=0,link=" + B) { UseShellExecute = false });
                for (int i = 0; i < 50 && !(File.Exists(A) && File.Exists(B)); i++) Thread.Sleep(100);
            }

            public void Dispose()
            {
                socat.Kill();
                socat.WaitForExit();
            }
        }

        static bool WaitFor(Func<bool> done, int ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < ms) Thread.Sleep(20);
            return done();
        }

        /// <summary>
        /// As the PC manual scale runs it: R polls the scale, each weight line sets the stable flag
        /// (weight within the limits) and the stable-time class confirms once the flag held long enough.
        /// The line is in the frame the shipped scale type (ManualScaleConfig 0, the Little scales) reads.
        /// </summary>
        [Fact]
        public void ScalePortReadsWeightFramesAndStableTimesConfirms()
        {
            using (PtyPair pty = new PtyPair())
            using (ScaleStandIn scale = new ScaleStandIn(pty.B))
            {
                scale.Load = 12.345m;
                ScalePort port = new ScalePort(pty.A, 9600, Parity.None, 8, StopBits.One);
                StableTimesClass st = new StableTimesClass();
                st.stableTimesModel = new StableTimesModel { WeightLowerLimit = 12.3m, WeightUpperLimit = 12.4m, StableTimes = 300 };
                List<string> lines = new List<string>();
                object confirmed = null;
                port.DataReceived += (s, data) =>
                {
                    lines.Add(data);
                    decimal weight = decimal.Parse(data.Substring(2, 7));
                    st.stableTimesModel.StableTimesFlag = weight >= st.stableTimesModel.WeightLowerLimit && weight <= st.stableTimesModel.WeightUpperLimit;
                };
                st.StableTimesReadCompleted += flag => confirmed = flag;
                port.Open();
                st.Start();

                Assert.True(WaitFor(() => { port.SendData("R", false); Thread.Sleep(50); return confirmed != null; }, 5000));
                Assert.Equal(true, confirmed);
                Assert.Equal("+ 012.345 kg", lines[0]);

                port.SendData("T", false);
                lines.Clear();
                Assert.True(WaitFor(() => { port.SendData("R", false); Thread.Sleep(50); return lines.Count > 0; }, 3000));
                Assert.Equal("+ 000.000 kg", lines[0]);
            }
        }

        /// <summary>
        /// Stable means without a break: a reading outside the limits starts the time again.
        /// </summary>
        [Fact]
        public void StableTimesStartsAgainWhenTheFlagDrops()
        {
            StableTimesClass st = new StableTimesClass();
            st.stableTimesModel = new StableTimesModel { StableTimes = 600, StableTimesFlag = true };
            Stopwatch sw = new Stopwatch();
            long firedAt = -1;
            st.StableTimesReadCompleted += flag => firedAt = sw.ElapsedMilliseconds;
            st.Start();
            Thread.Sleep(400);
            st.stableTimesModel.StableTimesFlag = false;
            Thread.Sleep(200);
            st.stableTimesModel.StableTimesFlag = true;
            sw.Start();
            Assert.True(WaitFor(() => firedAt >= 0, 3000));
            Assert.True(firedAt >= 500, "fired " + firedAt + " ms after the flag came back");
        }

        /// <summary>
        /// The IO board: outputs written land on the board, input changes come back as changes only,
        /// and OnLine follows whether the board answers.
        /// </summary>
        [Fact]
        public void RSPortWritesOutputsAndReportsInputChanges()
        {
            using (PtyPair pty = new PtyPair())
            using (IoBoardStandIn board = new IoBoardStandIn(pty.B))
            {
                RSPort rs = new RSPort(pty.A, 9600, Parity.None, 8, StopBits.One);
                List<Dictionary<StateID, bool>> changes = new List<Dictionary<StateID, bool>>();
                rs.ChangeDataReceived += (s, data) => { lock (changes) changes.Add(data); };
                rs.Open();

                Assert.True(WaitFor(() => changes.Count > 0, 3000));
                Assert.True(rs.OnLine);
                Assert.Equal(8, changes[0].Count);
                Assert.False(changes[0][StateID.X00]);

                rs.WriteData(OutputNo.Y01, WriteState.On);
                Assert.True(board.Coils[1]);
                Assert.False(board.Coils[0]);

                board.Inputs[0] = true;
                Assert.True(WaitFor(() => changes.Count > 1, 3000));
                Assert.Equal(new Dictionary<StateID, bool> { { StateID.X00, true } }, changes[1]);

                board.Off = true;
                Assert.True(WaitFor(() => !rs.OnLine, 3000));
            }
        }
    }
}
