/*
 * Watches a PLC-initiated handshake. A long-running Poll task reads Start and Request and feeds
 * them into their setters, whose shared Change method detects edges under a lock on points and
 * raises events after leaving it. The PC answers through ReceiveONAction or ReceiveOFFAction,
 * which retry their write on a background task. GetRequestOFF arms a single RequestActionComplete
 * for the next Request OFF. Dispose stops polling and retries and clears the edge state.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using DeviceService.Device;
using Log = NorteFen.Log;

namespace DeviceService.Handshake
{
    /// <summary>
    /// PLC 向 PC 请求握手: PLC 的 Start/Request(ClientHandle 1/2)同时 ON 时 DeviceActionComplete;
    /// PC 以 ReceiveONAction/ReceiveOFFAction 写 Receive/Complete(3/4), 写入成功时 ReceiveActionStart/
    /// ReceiveActionComplete; GetRequestOFF 之后 Request OFF 时 RequestActionComplete.
    /// Start/Request 每 100 毫秒读一次(也可由外部设值); 没有群组时不读.
    /// </summary>
    public class PLCRepuestHandshake : IDisposable
    {
        public delegate void DeviceActionEventArgs(object ActionEventArgs);

        public event DeviceActionEventArgs DeviceActionComplete;
        public event DeviceActionEventArgs RequestActionComplete;
        public event DeviceActionEventArgs ReceiveActionStart;
        public event DeviceActionEventArgs ReceiveActionComplete;

        HandshakePoints points;
        /// <summary>
        /// Starts true. Poll and Receive loop until Dispose clears it.
        /// </summary>
        bool isRunning = true;
        /// <summary>
        /// _HandshakeChange records whether Start and Request were both ON after the last change,
        /// so DeviceActionComplete fires only on the rising edge.
        /// </summary>
        bool _Start, _Request, _HandshakeChange;
        /// <summary>
        /// GetRequestOFF 等待 Request OFF
        /// </summary>
        bool RequestOFFBack;

        public PLCRepuestHandshake(Group Group, string Name, string IP, int Port, string StationNo)
        {
            points = new HandshakePoints(Group, Name, IP, Port, StationNo);
            if (Group != null)
            {
                // LongRunning because the loop lasts as long as the object.
                new Task(Poll, TaskCreationOptions.LongRunning).Start();
            }
        }

        void Poll()
        {
            while (isRunning)
            {
                try
                {
                    bool[] value = points.Read(1, 2);
                    // Rechecking isRunning drops a read that finishes after Dispose, so the reset
                    // state is not overwritten. value[0] comes from handle 1 and value[1] from
                    // handle 2.
                    if (value != null && isRunning)
                    {
                        Start = value[0];
                        Request = value[1];
                    }
                }
                catch (Exception e)
                {
                    // The error is logged and polling continues after the sleep.
                    Log.Log.GetIns().WriteErrorLog(e, Log.Log.LogType.Error, points.Group.Name);
                }
                Thread.Sleep(100);
            }
        }

        public bool Start
        {
            get { return _Start; }
            set { Change(ref _Start, value, "Start"); }
        }

        public bool Request
        {
            get { return _Request; }
            set { Change(ref _Request, value, "Request"); }
        }

        /// <summary>
        /// Start 或 Request 改变: 同时 ON 的上升沿触发 DeviceActionComplete(背景执行, 不阻塞读取)
        /// </summary>
        void Change(ref bool point, bool value, string Name)
        {
            bool isAction = false, isRequestOFF = false;
            lock (points)
            {
                // An unchanged value returns early, so reading the same state every 100 ms raises
                // nothing.
                if (point == value)
                {
                    return;
                }
                point = value;
                points.WriteLog(Name + (value ? " ON" : " OFF"));
                // RequestOFFBack is armed only while Request is ON, so this first becomes true on
                // Request's OFF change. Clearing it inside the lock lets only one change raise the
                // event.
                isRequestOFF = RequestOFFBack && !_Request;
                if (isRequestOFF)
                {
                    RequestOFFBack = false;
                }
                // Example: Start goes ON, then Request goes ON. The second change sees both ON
                // with _HandshakeChange false, so the action fires and the flag becomes true. When
                // either later goes OFF the flag resets, and the next time both are ON the action
                // fires again.
                isAction = _Start && _Request && !_HandshakeChange;
                _HandshakeChange = _Start && _Request;
            }
            if (isRequestOFF)
            {
                // Raised synchronously on the setter's thread, which is the Poll thread when
                // polling.
                Raise(RequestActionComplete, "Request OFF Complete");
            }
            if (isAction)
            {
                // Runs on its own task so a slow handler does not hold up polling.
                new Task(() => Raise(DeviceActionComplete, "Start Request 同时 ON Complete")).Start();
            }
        }

        /// <summary>
        /// 发送PC接收完成ON
        /// </summary>
        public void ReceiveONAction()
        {
            // Runs on a new task so the caller is not blocked while retrying.
            new Task(() => Receive("1", ReceiveActionStart)).Start();
        }

        /// <summary>
        /// 发送PC接收完成OFF
        /// </summary>
        public void ReceiveOFFAction()
        {
            new Task(() => Receive("0", ReceiveActionComplete)).Start();
        }

        /// <summary>
        /// Receive/Complete 写入 Value, 直到 PLC 确认(或 Dispose)
        /// </summary>
        void Receive(string Value, DeviceActionEventArgs Complete)
        {
            try
            {
                points.WriteLog("Write Receive Complete " + Value);
                // The write is tried at least once even after Dispose. After a failed write,
                // Dispose ends the loop without raising Complete.
                while (!points.Write(Value, 3, 4))
                {
                    if (!isRunning)
                    {
                        return;
                    }
                    Thread.Sleep(100);
                }
                Raise(Complete, "Write Receive Complete " + Value + " Complete");
            }
            catch (Exception e)
            {
                Log.Log.GetIns().WriteErrorLog(e, Log.Log.LogType.Error);
            }
        }

        /// <summary>
        /// 要求请求OFF: Request 已 OFF 时立即 RequestActionComplete, 否则等它 OFF
        /// </summary>
        public void GetRequestOFF()
        {
            bool isRequestOFF;
            lock (points)
            {
                // The lock keeps the check of _Request consistent with Change. If Request is
                // already OFF, the event is raised now; otherwise it is raised on the next OFF
                // edge.
                RequestOFFBack = _Request;
                isRequestOFF = !_Request;
            }
            if (isRequestOFF)
            {
                Raise(RequestActionComplete, "Request OFF Complete");
            }
        }

        void Raise(DeviceActionEventArgs Action, string Message)
        {
            try
            {
                points.WriteLog(Message);
                if (Action != null)
                {
                    // Every handler receives "0". Its exceptions are logged here and do not reach
                    // Poll or Change.
                    Action("0");
                }
            }
            catch (Exception e)
            {
                Log.Log.GetIns().WriteErrorLog(e, Log.Log.LogType.Error);
            }
        }

        /// <summary>
        /// 停止读取并复位状态
        /// </summary>
        public void Dispose()
        {
            // Poll may finish one more iteration, but its isRunning check after Read keeps it from
            // setting Start or Request again.
            isRunning = false;
            _Start = false;
            _Request = false;
            _HandshakeChange = false;
            RequestOFFBack = false;
        }
    }
}
