/*
 * Tracks one on/off device signal and, only when a write changes it, logs an ON or OFF line tagged
 * with MonitorName to the handshake log and raises DeviceActionComplete with "1" or "0".
 */
using System;
using System.Collections;
namespace NorteFen.Handshake
{
    public class MonitorDevice : DriverServiceEx.Handshake.IMonitorDevice, IDisposable
    {
        public event DriverServiceEx.ReceiveEvent.DeviceActionEventArgs DeviceActionComplete;
        ArrayList arrLog = new ArrayList();
        string LogName = "";
        public MonitorDevice(string LogName)
        {
            this.LogName = LogName;
        }
        private string monitorName; public string MonitorName { get => monitorName; set => monitorName = value; }
        private bool _DeviceValue = false;
        public bool DeviceValue
        {
            get
            {
                return _DeviceValue;
            }
            set
            {
                // Writing the current value again does nothing, so setting true twice logs and
                // signals only once.
                if (_DeviceValue != value)
                {
                    _DeviceValue = value;
                    if (value == true)
                    {
                        // A fresh list per change means each log write carries just this one
                        // entry.
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("{0}=>DeviceValue ON", MonitorName));
                        Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, this.LogName);
                        if (DeviceActionComplete != null)
                        {
                            DeviceActionComplete.Invoke("1");
                        }
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("{0}=>DeviceValue OFF", MonitorName));
                        Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, this.LogName);
                        if (DeviceActionComplete != null)
                        {
                            DeviceActionComplete.Invoke("0");
                        }
                    }
                }
            }
        }
        public void Dispose()
        {
            // This resets the backing field directly, bypassing the setter, so no OFF entry is
            // logged and no event fires; a later write of true counts as a change.
            _DeviceValue = false;
        }
    }
}
