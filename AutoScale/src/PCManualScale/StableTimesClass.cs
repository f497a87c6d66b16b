/*
 * Background stability timer shared by both Start forms. Each Start or Stop increments runNo. A
 * waiting thread keeps polling every 50 ms only while runNo still holds the number it started
 * with, so a newer Start or a Stop ends it quietly.
 */
using System;
using System.Threading;

namespace PCManualScale
{
    /// <summary>
    /// 稳定时间类: Start 后 stableTimesModel.StableTimesFlag 持续为 true 满 StableTimes 毫秒,
    /// 以该标志触发 StableTimesReadCompleted 一次; 标志变 false 则重新计时, Stop 取消
    /// </summary>
    public partial class StableTimesClass
    {
        /// <summary>
        /// Must be set before Start; the thread reads this field on every poll, so changing it
        /// mid-wait takes effect at once.
        /// </summary>
        public StableTimesModel stableTimesModel;

        public event Action<object> StableTimesReadCompleted;

        int runNo = 0;//每次 Start/Stop 加一, 旧的计时见到变化即结束

        public void Start()
        {
            int no = Interlocked.Increment(ref runNo);
            Thread t = new Thread(() =>
            {
                DateTime since = DateTime.Now;
                while (no == Volatile.Read(ref runNo))
                {
                    if (!stableTimesModel.StableTimesFlag)
                    {
                        since = DateTime.Now;
                    }
                    else if ((DateTime.Now - since).TotalMilliseconds >= stableTimesModel.StableTimes)
                    {
                        // Example: with StableTimes at 1000 and the flag true from then on, the
                        // event fires between 1000 and about 1050 ms later, on the worker thread.
                        if (Interlocked.CompareExchange(ref runNo, no + 1, no) == no && StableTimesReadCompleted != null)
                            StableTimesReadCompleted(stableTimesModel.StableTimesFlag);
                        return;
                    }
                    Thread.Sleep(50);
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        public void Stop()
        {
            Interlocked.Increment(ref runNo);
        }
    }
}
