/*
 * Re-raises the base countdown's finish event through an event of this library's delegate type and
 * passes the same arguments.
 */
using DeviceServiceEx.NetWork.ReceiveEvent;
namespace DeviceServiceEx
{
    /// <summary>
    /// 倒计时:同 DriverServiceEx.Dountdown,结束事件用本库的 DountdownEventArgs
    /// </summary>
    public class Dountdown : DriverServiceEx.Dountdown
    {
        /// <summary>
        /// Hides the base event, so handlers added through a reference typed as the base class
        /// attach to the base event instead.
        /// </summary>
        public new event DountdownEventArgs TimeElapsedComplete;

        /// <param name="Seconds">秒数</param>
        public Dountdown(int Seconds) : base(Seconds)
        {
            base.TimeElapsedComplete += delegate(object[] ActionEventArgs)
            {
                if (TimeElapsedComplete != null)
                {
                    TimeElapsedComplete(ActionEventArgs);
                }
            };
        }
    }
}
