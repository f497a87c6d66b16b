/*
 * Runs a PC-initiated handshake through a HandshakePoints helper. DeviceAction checks the group
 * and starts Run on a background task. Run chains Write and Wait so that each step starts only
 * after the one before it has succeeded. The isRunning flag blocks a second concurrent run, and
 * once Dispose clears it, the retry loops in Write and Wait stop and return false.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DeviceService.Device;
using Log = NorteFen.Log;

namespace DeviceService.Handshake
{
    /// <summary>
    /// PC 向 PLC 请求握手: DeviceAction 写 Start/Request(ClientHandle 1/2) ON, 等 PLC 的
    /// Receive/Complete(3/4) ON 后写 Request OFF, 等两者 OFF 后写 Start OFF, 然后
    /// DeviceActionComplete("0"). 群组少于 4 个点时立即 DeviceActionComplete("1").
    /// 每次写入重试到 PLC 确认为止, 每 100 毫秒读一次.
    /// </summary>
    public class PCRequestHandshake : IDisposable
    {
        public delegate void DeviceActionEventArgs(object ActionEventArgs);

        public event DeviceActionEventArgs DeviceActionComplete;

        HandshakePoints points;
        bool isRunning = false;

        public PCRequestHandshake(Group Group, string Name, string IP, int Port, string StationNo)
        {
            points = new HandshakePoints(Group, Name, IP, Port, StationNo);
        }

        /// <summary>
        /// 动作发生器: 已在执行时只记日志
        /// </summary>
        public void DeviceAction()
        {
            try
            {
                // The four-device minimum matches ClientHandles 1 to 4 used by Run. With fewer
                // devices, "1" is reported at once on the caller's thread.
                if (points.Group != null && points.Group.listDevices != null && points.Group.listDevices.Count >= 4)
                {
                    // A call that arrives while a handshake is running is logged and dropped, not
                    // queued.
                    if (isRunning)
                    {
                        points.WriteLog("is Run........");
                        return;
                    }
                    isRunning = true;
                    points.WriteLog("Run");
                    new Task(Run).Start();
                }
                else if (DeviceActionComplete != null)
                {
                    DeviceActionComplete("1");
                }
            }
            catch (Exception e)
            {
                Log.Log.GetIns().WriteErrorLog(e, Log.Log.LogType.Error);
            }
        }

        void Run()
        {
            try
            {
                // The && chain stops at the first false, which happens only when Dispose has
                // cleared isRunning. No event is raised then. Request goes OFF before the wait for
                // the PLC's OFF, and Start goes OFF last.
                if (Write("1", 1, 2) && Wait(true) && Write("0", 2) && Wait(false) && Write("0", 1))
                {
                    // The flag is cleared before the event is raised, so a handler can call
                    // DeviceAction again to start a new handshake.
                    isRunning = false;
                    points.WriteLog("Start OFF Complete");
                    if (DeviceActionComplete != null)
                    {
                        DeviceActionComplete("0");
                    }
                }
            }
            catch (Exception e)
            {
                isRunning = false;
                Log.Log.GetIns().WriteErrorLog(e, Log.Log.LogType.Error, points.Group.Name);
            }
        }

        /// <summary>
        /// 写入直到确认; Dispose 时返回 false
        /// </summary>
        bool Write(string Value, params int[] ClientHandles)
        {
            points.WriteLog("Write " + string.Join(",", ClientHandles) + " " + Value);
            // Example: Write("1", 1, 2) sets handles 1 and 2 in one call and repeats it every 100
            // ms until points.Write reports success.
            while (isRunning && !points.Write(Value, ClientHandles))
            {
                Thread.Sleep(100);
            }
            return isRunning;
        }

        /// <summary>
        /// 等 Receive 与 Complete 同为 Value; Dispose 时返回 false
        /// </summary>
        bool Wait(bool Value)
        {
            bool[] value = null;
            // A null value, before the first read or after a failed read, keeps the loop going.
            // Example: Wait(true) reading {true, false} keeps polling.
            while (isRunning && (value == null || value.Any(v => v != Value)))
            {
                Thread.Sleep(100);
                value = points.Read(3, 4);
            }
            return isRunning;
        }

        /// <summary>
        /// 结束执行中的握手
        /// </summary>
        public void Dispose()
        {
            // Running loops see this at their next check, up to one sleep later. Event subscribers
            // stay attached.
            isRunning = false;
        }
    }
}
