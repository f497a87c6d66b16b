/*
 * Wraps a one-shot timer that raises TimeElapsedComplete with the arguments of the latest Start,
 * unless Stop is called first.
 */
using System.Timers;
using DriverServiceEx.ReceiveEvent;
namespace DriverServiceEx
{
    /// <summary>
    /// 倒计时:Start 后经过给定秒数未 Stop,触发 TimeElapsedComplete(一次)
    /// </summary>
    public class Dountdown
    {
        private Timer timer;
        private object[] args;

        public event DountdownEventArgs TimeElapsedComplete;

        /// <param name="Seconds">秒数</param>
        public Dountdown(int Seconds)
        {
            timer = new Timer(Seconds * 1000);
            timer.AutoReset = false;
            timer.Elapsed += timer_Elapsed;
        }

        /// <summary>
        /// 重新开始倒计时;参数在结束时交给 TimeElapsedComplete
        /// </summary>
        public void Start(params object[] ActionEventArgs)
        {
            // Stopping first restarts the full interval. Replacing args means a second Start
            // before expiry discards the earlier arguments.
            timer.Stop();
            args = ActionEventArgs;
            timer.Start();
        }

        public void Stop()
        {
            timer.Stop();
        }

        /// <summary>
        /// Runs on a thread-pool thread, not the thread that called Start.
        /// </summary>
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (TimeElapsedComplete != null)
            {
                TimeElapsedComplete(args);
            }
        }
    }
}
