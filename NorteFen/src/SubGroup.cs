/*
 * Keeps one client-facing set of items in step with shared device-server item lists, using
 * System.Timers timers that fire every UpdateRate milliseconds. The constructor stores the flags,
 * rate and DeviceServers, and InitTimer must run afterwards, because AsyncRead and AsyncWrite do
 * nothing while their timer is null. A read or write request marks matching Items with ReadFlag or
 * WriteFlag, passes path-only or path-and-value entries to the internal ReadComplete or
 * WriteComplete event, and restarts its timer. Each tick looks up the same Paths in DeviceServers
 * and raises the public completion event only when every flagged entry reports its device-side
 * flag cleared; otherwise it rearms the timer and checks again. A separate data-change timer
 * copies device values into Items on every tick and raises DataChanged for items whose Value
 * differs from OldValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DriverServiceEx;
using Device = DriverServiceEx.Device;
using ReceiveEvent = DriverServiceEx.ReceiveEvent;
using System.Timers;
using NorteFen.Log;

namespace NorteFen
{
    /// <summary>
    /// 子組介面
    /// </summary>
    public class SubGroup : ISubGroup, IDisposable
    {

        #region 事件
        /// <summary>
        /// Private backing delegate for AsyncReadComplete; the public event only forwards add and
        /// remove, so the event can be raised only from inside this class through this field.
        /// </summary>
        private event ReceiveEvent.AsyncReadCompleteEventHandler AsyncReadCompleteCallback;
        /// <summary>
        /// 非同步讀取完成感知事件
        /// </summary>
        public event ReceiveEvent.AsyncReadCompleteEventHandler AsyncReadComplete
        {
            add { AsyncReadCompleteCallback += value; }
            remove { AsyncReadCompleteCallback -= value; }
        }


        private event ReceiveEvent.AsyncWriteCompleteEventHandler AsyncWriteCompleteCallback;
        /// <summary>
        /// 非同步寫入完成感知事件
        /// </summary>
        public event ReceiveEvent.AsyncWriteCompleteEventHandler AsyncWriteComplete
        {
            add { AsyncWriteCompleteCallback += value; }
            remove { AsyncWriteCompleteCallback -= value; }
        }

        /// <summary>
        /// Backing delegate for DataChanged; it is invoked only from DataChangeTimer_Elapsed.
        /// </summary>
        private event ReceiveEvent.DataChangedEventHandler DataChangedCallback;
        /// <summary>
        /// 資料異動感知事件
        /// </summary>
        public event ReceiveEvent.DataChangedEventHandler DataChanged
        {
            add { DataChangedCallback += value; }
            remove { DataChangedCallback -= value; }
        }
        /// <summary>
        /// The internal events carry outgoing requests, and the public events carry results back;
        /// AsyncRead and AsyncWrite flag items only when the matching internal event has a handler.
        /// </summary>
        internal delegate void ReadCompleteEventHandler(Device.Item[] ItemValues, object requestHandle);
        internal delegate void WriteCompleteEventHandler(Device.Item[] ItemValues, object requestHandle);
        internal event ReadCompleteEventHandler ReadComplete;
        internal event WriteCompleteEventHandler WriteComplete;
        #endregion 事件

        #region 私有變數


        /// <summary>
        /// 中斷感知計時器
        /// </summary>
        protected Timer DataChangeTimer;

        /// <summary>
        /// 非同步寫入通道計時器
        /// </summary>
        protected Timer AsyncWriteTimer;

        /// <summary>
        /// 非同步讀取通道計時器
        /// </summary>
        protected Timer AsyncReadTimer;

        /// <summary>
        /// 寫入異動ID
        /// </summary>
        protected object WriteTransactionID = 0;

        /// <summary>
        /// 讀取異動ID
        /// </summary>
        protected object ReadTransactionID = 0;

        #endregion 私有變數

        #region 內部屬性
        /// <summary>
        /// 寫入
        /// </summary>
        internal bool IsWrite { get; set; }

        /// <summary>
        /// 讀取
        /// </summary>
        internal bool IsRead { get; set; }

        /// <summary>
        /// 資料異動
        /// </summary>
        internal bool IsDataChange { get; set; }

        /// <summary>
        /// 更新速率
        /// </summary>
        internal int UpdateRate { get; set; }

        /// <summary>
        /// 異動ID
        /// </summary>
        internal object TransactionID { get; set; }

        /// <summary>
        /// 取得設備伺服器
        /// </summary>
        private List<DriverObject.Device<DriverObject.Group<DriverObject.Item>>> DeviceServers { get; set; }

        /// <summary>
        /// 項目集合
        /// </summary>
        internal List<Device.Item> Items { get; set; }
        #endregion 內部屬性

        #region 公有屬性
        /// <summary>
        /// 子組名稱
        /// </summary>
        public string GroupName { get; set; }
        /// <summary>
        /// 裝置子組
        /// </summary>
        public Device.Group<Device.Item> DeviceGroup { get; set; }
        #endregion 公有屬性

        /// <summary>
        /// 子組
        /// </summary>
        /// <param name="IsWrite">WriteConfig</param>
        /// <param name="IsRead">ReadConfig</param>
        /// <param name="IsDataChange">DataChange</param>
        /// <param name="UpdateRate">刷新頻率(單位毫秒)</param>
        /// <param name="TransactionID">交易編號</param>
        /// <param name="DeviceServers">設備伺服器對映物件</param>
        public SubGroup(bool IsWrite, bool IsRead, bool IsDataChange, int UpdateRate, object TransactionID, List<DriverObject.Device<DriverObject.Group<DriverObject.Item>>> DeviceServers)
        {
            //  Initialize
            this.IsDataChange = IsDataChange;
            this.IsRead = IsRead;
            this.IsWrite = IsWrite;
            // An UpdateRate of 0 becomes 100 ms; other values, negative ones included, are kept as
            // given and used later as the timer interval.
            this.UpdateRate = (UpdateRate == 0 ? 100 : UpdateRate);
            // A null TransactionID is replaced by a new Guid, so DataChanged is always raised with
            // a non-null identifier.
            this.TransactionID = (TransactionID == null) ? Guid.NewGuid() : TransactionID;
            this.DeviceServers = DeviceServers;
        }

        /// <summary>
        /// 初始化計時器
        /// </summary>
        public void InitTimer()
        {
            // Only the timers whose flags are set are created; the others stay null, and AsyncRead
            // and AsyncWrite test for that null to skip their work.
            try
            {
                if (this.IsDataChange)
                {
                    DataChangeTimer = new Timer();
                    DataChangeTimer.Enabled = false;
                    // Repeats the zero check because UpdateRate has an internal setter and can
                    // change after construction.
                    DataChangeTimer.Interval = (this.UpdateRate == 0 ? 100 : this.UpdateRate);
                    DataChangeTimer.Elapsed += DataChangeTimer_Elapsed;
                    // Only the data-change timer starts here; the read and write timers stay
                    // stopped until the first AsyncRead or AsyncWrite call.
                    DataChangeTimer.Start();
                }
                if (this.IsRead)
                {
                    AsyncReadTimer = new Timer();
                    AsyncReadTimer.Enabled = false;
                    AsyncReadTimer.Interval = (this.UpdateRate == 0 ? 100 : this.UpdateRate);
                    AsyncReadTimer.Elapsed += AsyncReadTimer_Elapsed;
                }
                if (this.IsWrite)
                {
                    AsyncWriteTimer = new Timer();
                    AsyncWriteTimer.Enabled = false;
                    AsyncWriteTimer.Interval = (this.UpdateRate == 0 ? 100 : this.UpdateRate);
                    AsyncWriteTimer.Elapsed += AsyncWriteTimer_Elapsed;
                }
            }
            catch (Exception ex)
            {
                // If an exception occurs partway through, the timers created before it stay in
                // place, and the error is logged rather than rethrown.
                Log.Log.GetIns().WriteErrorLog(ex, Log.Log.LogType.System);
            }
        }

        /// <summary>
        /// 组内全部点位写入同一开关值("1"/"0"),再非同步写入
        /// </summary>
        public void AsyncWrite(bool Value, object requestHandle)
        {
            // DeviceGroup must be set before this call, because it sits outside any try block;
            // each item's Value becomes the string "1" or "0".
            foreach (Device.Item item in DeviceGroup.ListItems)
                item.Value = Value ? "1" : "0";
            // The overload matches these items to Items by ClientHandle, so only group items that
            // share a handle with an Items entry are written.
            AsyncWrite(DeviceGroup.ListItems.ToArray(), requestHandle);
        }

        /// <summary>
        /// 非同步寫入通道
        /// </summary>
        /// <param name="ItemValues">寫入項目陣列(值)</param>
        /// <param name="requestHandle">呼叫代理</param>
        public void AsyncWrite(Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Stored before any check, so a call that writes nothing still replaces the handle
                // that a pending write will later be reported with.
                WriteTransactionID = requestHandle;
                // Requires IsWrite to be true, InitTimer to have run, and a non-empty array;
                // otherwise the call returns silently.
                if (AsyncWriteTimer != null && ItemValues != null && ItemValues.Count() > 0)
                {
                    if (WriteComplete != null && Items != null)
                    {
                        var wItems = new List<Device.Item>();
                        // Nested scan: each Items entry whose ClientHandle matches a requested
                        // item adds one write entry, so duplicate handles in Items produce
                        // duplicate writes.
                        foreach (var v in ItemValues)
                        {
                            foreach (var item in Items)
                            {
                                if (v.ClientHandle == item.ClientHandle)
                                {
                                    // The outgoing entry carries the Path from Items and the Value
                                    // from the request, but no ClientHandle.
                                    wItems.Add(new Device.Item() { Path = item.Path, Value = v.Value });
                                    // WriteFlag marks which Items the write timer must see
                                    // confirmed before it reports completion.
                                    item.WriteFlag = true;
                                }
                            }
                        }
                        if (wItems.Count > 0)
                        {
                            // WriteComplete runs synchronously on this thread before the timer is
                            // rearmed.
                            WriteComplete(wItems.ToArray(), requestHandle);
                            // The timer is closed, stopped and started again, so the first
                            // confirmation check falls one full interval after this request.
                            AsyncWriteTimer.Close();
                            AsyncWriteTimer.Stop();
                            AsyncWriteTimer.Start();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, Log.Log.LogType.System);
            }
        }

        /// <summary>
        /// 非同步寫入通道計時器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AsyncWriteTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer is halted at the start of each tick so the scan cannot overlap another
            // tick; it is rearmed at the end only when confirmation is still incomplete.
            AsyncWriteTimer.Close();
            AsyncWriteTimer.Stop();
            try
            {
                List<Device.Item> refs = new List<Device.Item>();
                if (Items != null)
                {
                    foreach (var item in Items)
                    {
                        // Selects the device servers that have any group holding an item with the
                        // same Path; a device item with a null Path makes Equals throw, and that
                        // exception ends the tick.
                        IEnumerable<DriverObject.Device<DriverObject.Group<DriverObject.Item>>> devices = DeviceServers.Where(d => d.ListItems.Exists(g => g.ListItems.Exists(i => i.Path.Equals(item.Path))));
                        // Where never returns null, so only the Count test has an effect here.
                        if (devices != null && devices.Count() > 0)
                        {
                            foreach (DriverObject.Device<DriverObject.Group<DriverObject.Item>> device in devices.ToList())
                            {
                                foreach (DriverObject.Group<DriverObject.Item> group in device.ListItems)
                                {
                                    foreach (DriverObject.Item _item in group.ListItems)
                                    {
                                        // Only items flagged by AsyncWrite produce entries;
                                        // unflagged items still go through the device search but
                                        // add nothing.
                                        if (item.WriteFlag)
                                        {
                                            // The break leaves only the innermost loop, so a Path
                                            // that appears in several groups or devices adds one
                                            // entry per group.
                                            if (item.Path == _item.Path)
                                            {
                                                // ResultID is true once the device-side WriteFlag
                                                // has cleared while the client item is still
                                                // flagged; Value comes from the device side. For
                                                // example, with A and B flagged and the device flag
                                                // still set on B only, refs is [A:true, B:false].
                                                refs.Add(new Device.Item() { Path = item.Path, Value = _item.Value, ClientHandle = item.ClientHandle, DecimalDigit = item.DecimalDigit, ResultID = (item.WriteFlag && !_item.WriteFlag) ? true : false });
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


                // Completion fires only with a subscriber, at least one entry, and no entry whose
                // ResultID is false; in the A/B example the tick falls through to the retry.
                if (AsyncWriteCompleteCallback != null && refs.Count > 0 && refs.Where(ri => !ri.ResultID).Count() == 0)
                {
                    // Every Items flag is cleared, not only those in refs, before the callback
                    // runs, so a later request starts from a clean state.
                    Items.ForEach(w => w.WriteFlag = false);
                    // Reported with WriteTransactionID, which holds the handle from the most
                    // recent AsyncWrite call.
                    AsyncWriteCompleteCallback(refs.ToArray(), WriteTransactionID);
                }
                else
                {
                    // Also reached when nothing is flagged or there is no subscriber, so the timer
                    // keeps firing every interval until a confirmed report is made.
                    AsyncWriteTimer.Start();
                }
            }
            catch (Exception ex)
            {
                // An exception skips the restart, so the write timer stays stopped until the next
                // AsyncWrite rearms it.
                Log.Log.GetIns().WriteErrorLog(ex, Log.Log.LogType.System);
            }
        }
        /// <summary>
        /// 非同步讀取通道
        /// </summary>
        /// <param name="ItemValues">讀取項目陣列</param>
        /// <param name="requestHandle">呼叫代理</param>
        public void AsyncRead(Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Like the write handle, this is overwritten on every call, even one that flags
                // nothing.
                ReadTransactionID = requestHandle;
                if (AsyncReadTimer != null)
                {
                    // Without a ReadComplete handler nothing is flagged, but the timer below is
                    // still rearmed.
                    if (ReadComplete != null)
                    {
                        List<Device.Item> items = new List<Device.Item>();
                        // A null array means read all Items; if Items is also null, the exception
                        // is caught and logged.
                        if (ItemValues == null)
                        {
                            foreach (var item in this.Items)
                            {
                                // The request entries carry only Path; the values arrive later
                                // through the timer tick.
                                items.Add(new Device.Item() { Path = item.Path });
                                item.ReadFlag = true;
                            }
                        }
                        else
                        {
                            // Reads match on Path, whereas writes match on ClientHandle.
                            foreach (var v in ItemValues)
                            {
                                foreach (var item in this.Items)
                                {
                                    if (v.Path == item.Path)
                                    {
                                        items.Add(new Device.Item() { Path = item.Path });
                                        item.ReadFlag = true;
                                    }
                                }
                            }
                        }
                        if (items.Count > 0)
                        {
                            ReadComplete(items.ToArray(), requestHandle);
                        }

                    }
                    // Unlike AsyncWrite, the read timer is rearmed even when nothing was
                    // requested, and it then retries on every interval because it finds no flagged
                    // items.
                    AsyncReadTimer.Close();
                    AsyncReadTimer.Stop();
                    AsyncReadTimer.Start();
                }
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, Log.Log.LogType.System);
            }
        }

        /// <summary>
        /// 非同步讀取通道計時器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AsyncReadTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            AsyncReadTimer.Close();
            AsyncReadTimer.Stop();
            try
            {
                List<Device.Item> refs = new List<Device.Item>();
                if (Items != null)
                {
                    foreach (var item in Items)
                    {
                        IEnumerable<DriverObject.Device<DriverObject.Group<DriverObject.Item>>> devices = DeviceServers.Where(d => d.ListItems.Exists(g => g.ListItems.Exists(i => i.Path.Equals(item.Path))));
                        if (devices != null && devices.Count() > 0)
                        {
                            foreach (DriverObject.Device<DriverObject.Group<DriverObject.Item>> device in devices.ToList())
                            {
                                foreach (DriverObject.Group<DriverObject.Item> group in device.ListItems)
                                {
                                    foreach (DriverObject.Item _item in group.ListItems)
                                    {
                                        // Only items flagged by AsyncRead produce entries.
                                        if (item.ReadFlag)
                                        {
                                            if (item.Path == _item.Path)
                                            {
                                                bool bValue = false;
                                                int iValue = 0;
                                                byte[] bytes = null;
                                                // ItemByte 0 is read as a boolean: the value is
                                                // parsed first as an integer, where nonzero means
                                                // true, and otherwise as true/false text. For
                                                // example, "2" gives true, "True" gives true, and
                                                // "abc" fails both parses and gives false; a null
                                                // value counts as false.
                                                if (_item.ItemByte == 0)
                                                {
                                                    int i = 0;
                                                    bool testInt = Int32.TryParse(((object)_item.Value ?? "0").ToString(), out i);
                                                    bool result = false;
                                                    bool testBool = Boolean.TryParse(((object)_item.Value ?? "false").ToString(), out result);
                                                    bValue = testInt ? Convert.ToBoolean(i) : Convert.ToBoolean(result);
                                                }
                                                else if (_item.ItemByte == 1)
                                                {
                                                    // With ItemType 1 the value text is parsed as base
                                                    // 16 into a 16-bit signed number, so "7F" gives 127
                                                    // and "FFFF" gives -1; ItemType 2 passes the raw
                                                    // ByteValue through; any other type leaves iValue at
                                                    // 0 and bytes null.
                                                    if (_item.ItemType == 1)
                                                    {
                                                        iValue = Convert.ToInt16(((object)_item.Value ?? "0").ToString(), 16);
                                                    }
                                                    else if (_item.ItemType == 2)
                                                    {
                                                        bytes = _item.ByteValue;
                                                    }
                                                }
                                                else if (_item.ItemByte == 2)
                                                {
                                                    if (_item.ItemType == 1)
                                                    {
                                                        // The same hex parse at 32 bits, so "FFFFFFFF" gives
                                                        // -1; text that is not valid hex throws, and the
                                                        // exception abandons the whole tick.
                                                        iValue = Convert.ToInt32(((object)_item.Value ?? "0").ToString(), 16);
                                                    }
                                                    else if (_item.ItemType == 2)
                                                    {
                                                        bytes = _item.ByteValue;
                                                    }
                                                }
                                                // Path and Value come from the device item; Byte,
                                                // ClientHandle and DecimalDigit come from the client
                                                // item.
                                                refs.Add(new Device.Item()
                                                {
                                                    Path = _item.Path,
                                                    Value = _item.Value,
                                                    Byte = item.Byte,
                                                    ClientHandle = item.ClientHandle,
                                                    DecimalDigit = item.DecimalDigit,
                                                    DecimalValue = iValue,
                                                    BooleanValue = bValue,
                                                    ByteValue = bytes,
                                                    ResultID = (item.ReadFlag && !_item.ReadFlag) ? true : false
                                                });

                                                // Leaves only the innermost loop, so a Path
                                                // duplicated across groups yields several entries.
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // All entries must be confirmed before any result is delivered; a single pending
                // entry sends the tick to the retry branch.
                if (AsyncReadCompleteCallback != null && refs.Count > 0 && refs.Where(ri => !ri.ResultID).Count() == 0)
                {
                    // Clears ReadFlag on every Items entry before the callback, so a callback that
                    // issues a new AsyncRead keeps its own flags.
                    Items.ForEach(r => r.ReadFlag = false);

                    // Delivered with ReadTransactionID, the handle from the latest AsyncRead call.
                    AsyncReadCompleteCallback(refs.ToArray(), ReadTransactionID);

                }
                else
                {
                    AsyncReadTimer.Start();
                }
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, Log.Log.LogType.System);
            }
        }

        /// <summary>
        /// 中斷感知計時器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataChangeTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Declared outside the try so the finally block can clear it.
            List<Device.Item> refs = new List<Device.Item>();
            try
            {
                // Stopped at the start of each tick; the finally block restarts it on every path,
                // including after an exception, unlike the read and write ticks.
                DataChangeTimer.Stop();
                DataChangeTimer.Close();
                if (Items != null)
                {
                    foreach (var item in Items)
                    {

                        IEnumerable<DriverObject.Device<DriverObject.Group<DriverObject.Item>>> devices = DeviceServers.Where(d => d.ListItems.Exists(g => g.ListItems.Exists(i => i.Path.Equals(item.Path))));
                        if (devices != null && devices.Count() > 0)
                        {
                            foreach (DriverObject.Device<DriverObject.Group<DriverObject.Item>> device in devices.ToList())
                            {
                                // Narrows the search to groups that contain the Path; Where never
                                // returns null, so the test below always passes.
                                IEnumerable<DriverObject.Group<DriverObject.Item>> groups = device.ListItems.Where(g => g.ListItems.Exists(i => i.Path.Equals(item.Path)));
                                if (groups != null)
                                {
                                    foreach (DriverObject.Group<DriverObject.Item> group in groups.ToList())
                                    {
                                        foreach (DriverObject.Item _item in group.ListItems)
                                        {
                                            // Copies the device fields into the client item; when
                                            // a Path occurs in several groups, the last match
                                            // visited wins.
                                            if (item.Path == _item.Path)
                                            {
                                                item.Value = _item.Value;
                                                item.ByteValue = _item.ByteValue;
                                                item.DecimalValue = _item.DecimalValue;
                                                item.BooleanValue = _item.BooleanValue;
                                                item.DataType = _item.DataType;
                                                item.ItemByte = _item.ItemByte;
                                                item.ItemType = _item.ItemType;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Comparison uses the Value object's own Equals; on the first tick
                        // OldValue starts unset, so every item with a non-null Value is reported
                        // once. For example, "5" against null is reported and stored as OldValue,
                        // and the next "5" is not reported again.
                        if (item.Value != null && !item.Value.Equals(item.OldValue))
                        {
                            // OldValue is updated before the callback, so a change is reported
                            // only once even if the callback throws.
                            item.OldValue = item.Value;
                            Device.Item result = new Device.Item();
                            result.Path = item.Path;
                            result.Value = item.Value;
                            result.ByteValue = item.ByteValue;
                            result.DecimalValue = item.DecimalValue;
                            result.BooleanValue=item.BooleanValue;
                            result.ClientHandle = item.ClientHandle;
                            result.DecimalDigit = item.DecimalDigit;
                            // Data-change entries are always marked as successful.
                            result.ResultID = true;
                            refs.Add(result);
                        }
                    }
                }
                if (DataChangedCallback != null && refs.Count > 0)
                {
                    // Reported with the constructor's TransactionID, not with a per-request
                    // handle.
                    DataChangedCallback(refs.ToArray(), TransactionID);
                }
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, Log.Log.LogType.System);
            }
            finally
            {
                refs.Clear();
                // Rearms the timer whether or not the scan or the callback succeeded, so change
                // polling continues after errors.
                DataChangeTimer.Start();
            }
        }

        /// <summary>
        /// 清除子群組裝置值
        /// </summary>
        /// <returns></returns>
        public bool ResetDeviceGroupValue()
        {
            try
            {
                // Returns false without changing anything when no DeviceGroup is set.
                if (DeviceGroup != null)
                {
                    DeviceGroup.ListItems.ForEach(v =>
                    {
                        // Value is reset to the integer 0, whereas AsyncWrite(bool, ...) stores
                        // the strings "1" and "0".
                        v.Value = 0;
                        v.BinaryValue = null;
                        v.BooleanValue = false;
                        v.DecimalValue = 0;
                    });
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, Log.Log.LogType.System);
                return false;
            }
        }


        /// <summary>
        /// Dispose 
        /// </summary>
        public void Dispose()
        {
            // Clears the flags and resets the rate; the event subscriptions, Items and
            // DeviceServers stay in place.
            this.IsWrite = false;
            this.IsRead = false;
            this.IsDataChange = false;
            this.UpdateRate = 100;
            // Each timer exists only if its flag was set when InitTimer ran, hence the null
            // checks.
            if (DataChangeTimer != null)
            {
                DataChangeTimer.Close();
            }
            if (AsyncReadTimer != null)
            {
                AsyncReadTimer.Close();
            }
            if (AsyncWriteTimer != null)
            {
                AsyncWriteTimer.Close();
            }

        }
    }
}
