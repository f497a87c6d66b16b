/*
 * Older entry to the stability timer. Start takes a weight model and polls it every 50 ms on a
 * background thread, restarting the clock whenever RealWeight leaves the limits. It raises
 * WeightReadCompleted once when the weight has stayed inside the limits for StableTimes ms. It
 * shares runNo with the other part, so Stop or any new Start ends this wait.
 */
using System;
using System.Threading;

namespace PCManualScale
{
    /// <summary>
    /// 稳定时间类的旧用法(ManualScalePCBig_Old/ManualScalePCLittle_Old): Start(ref 模型) 后
    /// RealWeight 持续在 WeightLowerLimit~WeightUpperLimit 内满 StableTimes 毫秒, 以该重量触发 WeightReadCompleted 一次
    /// </summary>
    public partial class StableTimesClass
    {
        public event Action<decimal> WeightReadCompleted;

        public void Start(ref StableTimesModel model)
        {
            StableTimesModel m = model;
            stableTimesModel = m;
            int no = Interlocked.Increment(ref runNo);
            Thread t = new Thread(() =>
            {
                DateTime since = DateTime.Now;
                while (no == Volatile.Read(ref runNo))
                {
                    decimal weight = m.RealWeight;
                    if (weight < m.WeightLowerLimit || weight > m.WeightUpperLimit)
                    {
                        since = DateTime.Now;
                    }
                    else if ((DateTime.Now - since).TotalMilliseconds >= m.StableTimes)
                    {
                        // Bumping runNo here lets only one waiter fire; the event runs on the
                        // worker thread.
                        if (Interlocked.CompareExchange(ref runNo, no + 1, no) == no && WeightReadCompleted != null)
                            WeightReadCompleted(weight);
                        return;
                    }
                    Thread.Sleep(50);
                }
            });
            t.IsBackground = true;
            t.Start();
        }
    }
}
