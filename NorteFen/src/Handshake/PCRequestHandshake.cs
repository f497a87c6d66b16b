/*
 * Drives a PC-to-PLC handshake over four boolean items identified by client handle: 1 Start, 2
 * Request, 3 Receive and 4 Complete. A constructor builds two single-item write groups for Start
 * and Request next to the full group, subscribes to their write callbacks and to data changes of
 * the full group, and creates one countdown per kind of write. DeviceAction writes 1 to Start and
 * Request; data changes feed the four properties, whose setters react only to real changes:
 * Receive and Complete both on clears Request, both off clears Start, and Start falling back while
 * running ends the cycle and raises DeviceActionComplete with "0". All writes go through
 * ItemWrite, which lets one write run at a time; write callbacks and countdown timeouts reopen it
 * and resend failed or timed-out writes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DriverServiceEx.Handshake;
using DriverServiceEx.Device;
using DriverServiceEx.ReceiveEvent;
using DriverServiceEx;
using System.Threading.Tasks;
using System.Threading;

namespace NorteFen.Handshake
{
    /// <summary>
    /// Each instance serves one group; its fields are read and written from write callbacks,
    /// data-change callbacks, countdown handlers and the task started in ItemWrite.
    /// </summary>
    public class PCRequestHandshake : IPCRequestHandshake, IDisposable
    {
        #region 属性和变量定义
        /// <summary>
        /// Backing delegate for DeviceActionComplete; it is invoked with "1" when DeviceAction
        /// finds the group unusable and with "0" when a running cycle ends.
        /// </summary>
        DeviceActionEventArgs deviceActionComplete;
        /// <summary>
        /// Handlers are kept in deviceActionComplete, and add and remove update that field with a
        /// compare-and-swap loop instead of a lock.
        /// </summary>
        public event DeviceActionEventArgs DeviceActionComplete
        {
            // Combines the handler with the last seen list and stores the result only if the field
            // still holds that list; if another thread changed it in between, CompareExchange
            // returns the newer list and the loop tries again on it.
            add
            {
                DeviceActionEventArgs oldHandler;
                DeviceActionEventArgs assumedHandler = deviceActionComplete;
                do
                {
                    oldHandler = assumedHandler;
                    DeviceActionEventArgs newHandler = (DeviceActionEventArgs)Delegate.Combine(oldHandler, value);
                    assumedHandler = System.Threading.Interlocked.CompareExchange<DeviceActionEventArgs>(
                        ref deviceActionComplete, newHandler, oldHandler);
                } while (assumedHandler != oldHandler);
            }
            // Same retry loop as add, using Delegate.Remove; removing a handler that is not
            // subscribed leaves the list as it was.
            remove
            {
                DeviceActionEventArgs oldHandler;
                DeviceActionEventArgs assumedHandler = deviceActionComplete;
                do
                {
                    oldHandler = assumedHandler;
                    DeviceActionEventArgs newHandler = (DeviceActionEventArgs)Delegate.Remove(oldHandler, value);
                    assumedHandler = System.Threading.Interlocked.CompareExchange<DeviceActionEventArgs>(
                        ref deviceActionComplete, newHandler, oldHandler);
                } while (assumedHandler != oldHandler);
            }
        }
        /// <summary>
        /// Countdowns for the three kinds of write, each started just before its write and stopped
        /// by that write's callback; when one elapses its handler reopens the write gate and sends
        /// the same write again.
        /// </summary>
        private Dountdown startRequestONdd;
        private Dountdown startOFFdd;
        private Dountdown RequestOFFdd;
        /// <summary>
        /// Group is the full configured group with all four items; GroupStart and GroupRequest are
        /// built in the constructor with only the Start item (handle 1) and only the Request item
        /// (handle 2), so each OFF write touches a single point.
        /// </summary>
        private Group<Item> Group;
        private Group<Item> GroupStart;
        private Group<Item> GroupRequest;
        /// <summary>
        /// Server-side groups created from the three groups above; SubGroup carries the data
        /// changes and the ON write, the other two carry only their OFF writes.
        /// </summary>
        private ISubGroup SubGroup;
        private ISubGroup SubGroupStart;
        private ISubGroup SubGroupRequest;
        /// <summary>
        /// Set when DeviceAction starts a cycle and cleared when Start reads back false or on
        /// Dispose; failed OFF writes are resent only while it is set.
        /// </summary>
        public bool isRunning = false;

        /// <summary>
        /// 日志处理
        /// </summary>
        private ArrayList arrLog = new ArrayList();

        private bool _Start = false;
        /// <summary>
        /// Mirrors the Start item as last read; the setter acts only on a real change, so repeated
        /// reports of the same value neither log nor end the cycle.
        /// </summary>
        public bool Start
        {
            get
            {
                return _Start;
            }
            set
            {
                if (value != _Start)
                {
                    _Start = value;
                    PCStartPointChange("Start", value);
                }
            }
        }

        private bool _Request = false;
        /// <summary>
        /// Mirrors the Request item; its change handler only writes a log line.
        /// </summary>
        public bool Request
        {
            get
            {
                return _Request;
            }
            set
            {
                if (value != _Request)
                {
                    _Request = value;
                    PCRequestPointChange("Request", value);
                }
            }
        }

        private bool _Receive = false;
        /// <summary>
        /// Receive and Complete both route to PLCPointChange, which looks at the pair after either
        /// one changes.
        /// </summary>
        public bool Receive
        {
            get
            {
                return _Receive;
            }
            set
            {
                if (_Receive != value)
                {
                    _Receive = value;
                    PLCPointChange("Receive", value);
                }
            }
        }

        private bool _Complete = false;
        public bool Complete
        {
            get
            {
                return _Complete;
            }
            set
            {
                if (_Complete != value)
                {
                    _Complete = value;
                    PLCPointChange("Complete", value);
                }
            }
        }

        /// <summary>
        /// Write gate used by ItemWrite: true means no write is outstanding. It starts true so the
        /// first write can go out.
        /// </summary>
        private bool isWriteComplete = true;

        /// <summary>
        /// Records an ON request that arrived while another write held the gate; the Start OFF and
        /// Request OFF callbacks send it once their write completes, and the ON write callback
        /// clears it.
        /// </summary>
        private bool startRequestONPending = false;

        #endregion

        #region PCRequestHandshake 构造函数
        /// <summary>
        /// Builds the handshake from the group named GroupName in Channel. A failure during setup
        /// is caught and logged, keeping the fields set so far and leaving the rest null.
        /// </summary>
        public PCRequestHandshake(ISubServer SubServer, Channel<Group<Item>> Channel, string GroupName)
        {
            try
            {
                // The group is looked up by name, and the first match wins. If nothing matches,
                // Group is null and the next access throws into the catch below, which logs under
                // GroupName.
                this.Group = Channel.ListItems.Where(n => n.Name == GroupName).FirstOrDefault();

                //Start
                GroupStart = new DriverServiceEx.Device.Group<Item>();
                // The Start write group gets a fresh item list, its own subscription handle and
                // the full group's update rate, with DataChange off and Write on.
                GroupStart.ListItems = new List<Item>();
                GroupStart.SubscriptionHandle = Guid.NewGuid().ToString();
                GroupStart.UpdateRate = Group.UpdateRate;
                GroupStart.DataChange = false;
                GroupStart.Write = true;
                GroupStart.Name = Group.Name + "Start";
                Item tmpItem;
                // Copies path, handle and name of the first item with client handle 1 into a new
                // Item, so setting Value on the copy leaves the full group's item untouched;
                // without a match the group stays empty.
                foreach (Item item in Group.ListItems)
                {
                    tmpItem = item;
                    if (tmpItem.ClientHandle == 1)
                    {
                        Item tItem = new Item();
                        tItem.Path = tmpItem.Path;
                        tItem.ClientHandle = tmpItem.ClientHandle;
                        tItem.Name = tmpItem.Name;
                        GroupStart.ListItems.Add(tItem);
                        break;
                    }
                }

                // Same build for the Request group, taking the first item with client handle 2.
                GroupRequest = new DriverServiceEx.Device.Group<Item>();
                GroupRequest.ListItems = new List<Item>();
                GroupRequest.SubscriptionHandle = Guid.NewGuid().ToString();
                GroupRequest.UpdateRate = Group.UpdateRate;
                GroupRequest.DataChange = false;
                GroupRequest.Write = true;
                GroupRequest.Name = Group.Name + "Request";
                foreach (Item item in Group.ListItems)
                {
                    tmpItem = item;
                    if (tmpItem.ClientHandle == 2)
                    {
                        Item tItem = new Item();
                        tItem.Path = tmpItem.Path;
                        tItem.ClientHandle = tmpItem.ClientHandle;
                        tItem.Name = tmpItem.Name;
                        GroupRequest.ListItems.Add(tItem);
                        break;
                    }
                }

                // The two write groups are created before the full one; a null return from
                // CreateGroup is handled below by not subscribing that group's callbacks.
                SubGroupStart = SubServer.CreateGroup(GroupStart);
                SubGroupRequest = SubServer.CreateGroup(GroupRequest);

                // Created from the channel and group name rather than from Group itself, unlike
                // the second constructor.
                SubGroup = SubServer.CreateGroup(Channel, GroupName);
                if (SubGroup != null)
                {
                    SubGroup.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(OPCGroup_AsyncWriteComplete);
                    SubGroup.DataChanged += new DataChangedEventHandler(SubGroup_DataChanged);
                }
                if (SubGroupStart != null)
                {
                    SubGroupStart.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(OPCGroupStart_AsyncWriteComplete);
                }
                if (SubGroupRequest != null)
                {
                    SubGroupRequest.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(OPCGroupRequest_AsyncWriteComplete);
                }

                // Each countdown is built with 90, and its elapsed event drives the matching retry
                // handler below.
                startRequestONdd = new Dountdown(90);
                startOFFdd = new Dountdown(90);
                RequestOFFdd = new Dountdown(90);

                startRequestONdd.TimeElapsedComplete += new DountdownEventArgs(startRequestONdd_TimeElapsedComplete);
                startOFFdd.TimeElapsedComplete += new DountdownEventArgs(startOFFdd_TimeElapsedComplete);
                RequestOFFdd.TimeElapsedComplete += new DountdownEventArgs(RequestOFFdd_TimeElapsedComplete);
            }
            catch (Exception e)
            {
                NorteFen.Log.Log.GetIns().WriteErrorLog(e, NorteFen.Log.Log.LogType.Error, GroupName);
            }
        }

        /// <summary>
        /// Same setup from a group passed in directly. Group is assigned before the try, so a null
        /// argument ends up in the catch, which logs without a group name.
        /// </summary>
        public PCRequestHandshake(ISubServer SubServer, Group<Item> Group)
        {
            this.Group = Group;
            try
            {
                //Start
                GroupStart = new DriverServiceEx.Device.Group<Item>();
                GroupStart.ListItems = new List<Item>();
                GroupStart.SubscriptionHandle = Guid.NewGuid().ToString();
                GroupStart.UpdateRate = Group.UpdateRate;
                GroupStart.DataChange = false;
                GroupStart.Write = true;
                GroupStart.Name = Group.Name + "Start";
                Item tmpItem;
                foreach (Item item in Group.ListItems)
                {
                    tmpItem = item;
                    if (tmpItem.ClientHandle == 1)
                    {
                        Item tItem = new Item();
                        tItem.Path = tmpItem.Path;
                        tItem.ClientHandle = tmpItem.ClientHandle;
                        tItem.Name = tmpItem.Name;
                        GroupStart.ListItems.Add(tItem);
                        break;
                    }
                }

                GroupRequest = new DriverServiceEx.Device.Group<Item>();
                GroupRequest.ListItems = new List<Item>();
                GroupRequest.SubscriptionHandle = Guid.NewGuid().ToString();
                GroupRequest.UpdateRate = Group.UpdateRate;
                GroupRequest.DataChange = false;
                GroupRequest.Write = true;
                GroupRequest.Name = Group.Name + "Request";
                foreach (Item item in Group.ListItems)
                {
                    tmpItem = item;
                    if (tmpItem.ClientHandle == 2)
                    {
                        Item tItem = new Item();
                        tItem.Path = tmpItem.Path;
                        tItem.ClientHandle = tmpItem.ClientHandle;
                        tItem.Name = tmpItem.Name;
                        GroupRequest.ListItems.Add(tItem);
                        break;
                    }
                }

                SubGroupStart = SubServer.CreateGroup(GroupStart);
                SubGroupRequest = SubServer.CreateGroup(GroupRequest);

                // Created from the passed group itself.
                SubGroup = SubServer.CreateGroup(Group);
                if (SubGroup != null)
                {
                    SubGroup.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(OPCGroup_AsyncWriteComplete);
                    SubGroup.DataChanged += new DataChangedEventHandler(SubGroup_DataChanged);
                }
                if (SubGroupStart != null)
                {
                    SubGroupStart.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(OPCGroupStart_AsyncWriteComplete);
                }
                if (SubGroupRequest != null)
                {
                    SubGroupRequest.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(OPCGroupRequest_AsyncWriteComplete);
                }

                startRequestONdd = new Dountdown(90);
                startOFFdd = new Dountdown(90);
                RequestOFFdd = new Dountdown(90);

                startRequestONdd.TimeElapsedComplete += new DountdownEventArgs(startRequestONdd_TimeElapsedComplete);
                startOFFdd.TimeElapsedComplete += new DountdownEventArgs(startOFFdd_TimeElapsedComplete);
                RequestOFFdd.TimeElapsedComplete += new DountdownEventArgs(RequestOFFdd_TimeElapsedComplete);
            }
            catch (Exception e)
            {
                NorteFen.Log.Log.GetIns().WriteErrorLog(e, NorteFen.Log.Log.LogType.Error);
            }
        }
        #endregion

        #region 通讯处理
        /// <summary>
        /// 动作发生器
        /// </summary>
        public void DeviceAction()
        {
            try
            {
                // At least four items are needed for the four handles; with a null group, no item
                // list or fewer than four items, no cycle starts and subscribers get "1" at once.
                if (Group != null && Group.ListItems != null && Group.ListItems.Count >= 4)
                {
                    // When Start already reads true a cycle is taken to be in progress, so only a
                    // log line is written and nothing is sent.
                    if (!this.Start)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(Group.Name + "=>Run");
                        NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);
                        // isRunning is set before the write so that PCStartPointChange can end
                        // this cycle when Start later reads back false; the thread then pauses 20
                        // ms before queueing the ON write.
                        this.isRunning = true;
                        Thread.Sleep(20);

                        ItemWrite(WriteEnum.StartRequestON);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(Group.Name + "=>is Run........");
                        NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);
                    }
                }
                else
                {
                    if (deviceActionComplete != null)
                    {
                        deviceActionComplete("1");
                    }
                }
            }
            catch (Exception e)
            {
                NorteFen.Log.Log.GetIns().WriteErrorLog(e, NorteFen.Log.Log.LogType.Error, Group.Name);
            }
        }

        /// <summary>
        /// Runs when the ON countdown elapses without a write callback. Forcing the gate open first
        /// is what lets the resend pass the check in ItemWrite even though the first write never
        /// completed.
        /// </summary>
        void startRequestONdd_TimeElapsedComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("Write Start、Request ON  发生错误，可能超时");
                NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);
                this.isWriteComplete = true;

                ItemWrite(WriteEnum.StartRequestON);
            }
            catch (Exception e)
            {
                NorteFen.Log.Log.GetIns().WriteErrorLog(e, NorteFen.Log.Log.LogType.Error, Group.Name);
            }
        }

        /// <summary>
        /// Timeout path for the Request OFF write: reopens the gate, then resends the write.
        /// </summary>
        void RequestOFFdd_TimeElapsedComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("Write RequestOFF  发生错误，可能超时");
                NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);
                this.isWriteComplete = true;

                ItemWrite(WriteEnum.RequestOFF);
            }
            catch (Exception e)
            {
                NorteFen.Log.Log.GetIns().WriteErrorLog(e, NorteFen.Log.Log.LogType.Error, Group.Name);
            }
        }

        /// <summary>
        /// Timeout path for the Start OFF write: reopens the gate, then resends the write.
        /// </summary>
        void startOFFdd_TimeElapsedComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("Write startOFF  发生错误，可能超时");
                NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);
                this.isWriteComplete = true;

                ItemWrite(WriteEnum.StartOFF);
            }
            catch (Exception e)
            {
                NorteFen.Log.Log.GetIns().WriteErrorLog(e, NorteFen.Log.Log.LogType.Error, Group.Name);
            }
        }

        /// <summary>
        /// 写操作 异步回调
        /// </summary>
        /// <param name="ItemValues"></param>
        private void OPCGroup_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                startRequestONdd.Stop();
                this.isWriteComplete = true;
                startRequestONPending = false;
                if (ItemValues.Where(e => !e.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add(Group.Name + "=>Write Start、Request ON Complete");
                    NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add(Group.Name + "=>Write Start、Request ON Failed");
                    NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);

                    ItemWrite(WriteEnum.StartRequestON);
                }
            }
            catch (Exception e)
            {
                NorteFen.Log.Log.GetIns().WriteErrorLog(e, NorteFen.Log.Log.LogType.Error, Group.Name);
            }
        }

        /// <summary>
        /// Callback for the Start OFF write. The gate is reopened before a deferred ON write is
        /// sent, because ItemWrite would drop it otherwise; this write's own result is judged
        /// afterwards, and a failure is resent only while a cycle is running.
        /// </summary>
        private void OPCGroupStart_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                startOFFdd.Stop();
                this.isWriteComplete = true;
                if (startRequestONPending)
                {
                    startRequestONPending = false;
                    ItemWrite(WriteEnum.StartRequestON);
                }
                if (ItemValues.Where(e => !e.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add(Group.Name + "=>Write Start OFF Complete");
                    NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add(Group.Name + "=>Write Start OFF Failed");
                    NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);

                    if (isRunning)
                    {
                        ItemWrite(WriteEnum.StartOFF);
                    }
                }
            }
            catch (Exception e)
            {
                NorteFen.Log.Log.GetIns().WriteErrorLog(e, NorteFen.Log.Log.LogType.Error, Group.Name);
            }
        }

        /// <summary>
        /// Same steps as the Start OFF callback, for the Request OFF write and its countdown.
        /// </summary>
        private void OPCGroupRequest_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                RequestOFFdd.Stop();
                this.isWriteComplete = true;
                if (startRequestONPending)
                {
                    startRequestONPending = false;
                    ItemWrite(WriteEnum.StartRequestON);
                }
                if (ItemValues.Where(e => !e.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add(Group.Name + "=>Write Request OFF Complete");
                    NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add(Group.Name + "=>Write Request OFF Failed");
                    NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);

                    if (isRunning)
                    {
                        ItemWrite(WriteEnum.RequestOFF);
                    }
                }
            }
            catch (Exception e)
            {
                NorteFen.Log.Log.GetIns().WriteErrorLog(e, NorteFen.Log.Log.LogType.Error, Group.Name);
            }
        }

        /// <summary>
        /// 读操作 异步回调
        /// </summary>
        /// <param name="ItemValues"></param>
        private void SubGroup_DataChanged(Item[] ItemValues, object requestHandle)
        {
            try
            {
                for (int i = 0; i < ItemValues.Length; i++)
                {
                    if (ItemValues[i].ResultID)
                    {
                        switch (ItemValues[i].ClientHandle)
                        {
                            case 1:
                                Start = ItemValues[i].BooleanValue;
                                arrLog = new ArrayList();
                                arrLog.Add(string.Format("{0}=>Start 值改变为：{1}", Group.Name, ItemValues[i].BooleanValue.ToString()));
                                NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);
                                break;
                            case 2:
                                Request = ItemValues[i].BooleanValue;
                                arrLog = new ArrayList();
                                arrLog.Add(string.Format("{0}=>Request 值改变为：{1}", Group.Name, ItemValues[i].BooleanValue.ToString()));
                                NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);
                                break;
                            case 3:
                                Receive = ItemValues[i].BooleanValue;
                                arrLog = new ArrayList();
                                arrLog.Add(string.Format("{0}=>Receive 值改变为：{1}", Group.Name, ItemValues[i].BooleanValue.ToString()));
                                NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);
                                break;
                            case 4:
                                Complete = ItemValues[i].BooleanValue;
                                arrLog = new ArrayList();
                                arrLog.Add(string.Format("{0}=>Complete 值改变为：{1}", Group.Name, ItemValues[i].BooleanValue.ToString()));
                                NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);
                                break;
                        }
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("{0}值改变时有异常", ItemValues[i].ClientHandle));
                        NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);
                    }
                }
            }
            catch (Exception e)
            {
                NorteFen.Log.Log.GetIns().WriteErrorLog(e, NorteFen.Log.Log.LogType.Error, Group.Name);
            }
        }

        /// <summary>
        /// Kinds of write ItemWrite can send; each has its own countdown and its own write
        /// callback.
        /// </summary>
        private enum WriteEnum
        {
            StartRequestON,
            StartOFF,
            RequestOFF
        }


        /// <summary>
        /// 写数据
        /// </summary>
        private void ItemWrite(WriteEnum writeEnum)
        {
            try
            {
                // Single-flight gate: while a write is outstanding, any further request is
                // dropped, not queued, except an ON request behind an OFF write: that one is sent
                // once the OFF write completes. The flag is cleared again by the async write
                // callbacks, by the countdown timeout handlers, or by the catch inside the task.
                // If none of these ever runs, every later write is ignored.
                if (!isWriteComplete)
                {
                    if (writeEnum == WriteEnum.StartRequestON)
                    {
                        startRequestONPending = true;
                    }
                    return;
                }

                // Closed on the caller's thread before the task is queued, so calls made while the
                // task waits to run are already gated.
                this.isWriteComplete = false;

                // The write runs in a task, so ItemWrite returns before anything is sent and the
                // calling setter or callback is not held up by the server call.
                Task taskOne = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(Group.Name + string.Format("=>Write {0} 开始", writeEnum.ToString()));
                        NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);
                        this.isWriteComplete = false;

                        switch (writeEnum)
                        {
                            case WriteEnum.StartRequestON:
                                // The countdown starts before the write so that a write whose
                                // callback never arrives is resent when it elapses. Start and
                                // Request are taken from the main group's own items, set to the
                                // string "1" and sent in one write; its completion arrives on
                                // OPCGroup_AsyncWriteComplete.
                                this.startRequestONdd.Start();
                                Item[] arrStartRequestON = SubGroup.DeviceGroup.ListItems.Where(c => c.ClientHandle == 1 || c.ClientHandle == 2).ToArray();
                                arrStartRequestON.ToList().ForEach(v => v.Value = "1");
                                SubGroup.AsyncWrite(arrStartRequestON, Group.TransactionID);
                                break;
                            case WriteEnum.StartOFF:
                                this.startOFFdd.Start();
                                // Only the copied Start item is set to "0" and written through the
                                // Start group, leaving Request as it is; completion arrives on
                                // OPCGroupStart_AsyncWriteComplete.
                                SubGroupStart.DeviceGroup.ListItems.ForEach(v => v.Value = "0");
                                SubGroupStart.AsyncWrite(SubGroupStart.DeviceGroup.ListItems.ToArray(), GroupStart.TransactionID);
                                break;
                            case WriteEnum.RequestOFF:
                                this.RequestOFFdd.Start();
                                // Only the copied Request item is set to "0" and written through
                                // the Request group; completion arrives on
                                // OPCGroupRequest_AsyncWriteComplete.
                                SubGroupRequest.DeviceGroup.ListItems.ForEach(v => v.Value = "0");
                                SubGroupRequest.AsyncWrite(SubGroupRequest.DeviceGroup.ListItems.ToArray(), GroupRequest.TransactionID);
                                break;
                            // None of the three enum members reaches this branch; it reopens the
                            // gate because no write callback would follow.
                            default:
                                this.isWriteComplete = true;
                                break;
                        }

                        arrLog = new ArrayList();
                        arrLog.Add(Group.Name + string.Format("=>Write {0} 结束", writeEnum.ToString()));
                        NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);
                    }
                    catch (Exception e)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(Group.Name + string.Format("=>Write {0} 发生错误，可能超时", writeEnum.ToString()));
                        NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);
                        this.isWriteComplete = true;
                        NorteFen.Log.Log.GetIns().WriteErrorLog(e, NorteFen.Log.Log.LogType.Error);
                    }
                });
                taskOne.Start();
            }
            catch (Exception e)
            {
                NorteFen.Log.Log.GetIns().WriteErrorLog(e, NorteFen.Log.Log.LogType.Error, Group.Name);
            }
        }
        #endregion

        #region 状态改变
        /// <summary>
        /// Start状态变化
        /// </summary>
        /// <param name="ItemName"></param>
        /// <param name="value"></param>
        private void PCStartPointChange(string ItemName, bool value)
        {
            try
            {
                // 日志
                arrLog = new ArrayList();
                arrLog.Add(Group.Name + string.Format("=>{0} {1} Compete", ItemName, value));
                NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);

                if (!value)
                {
                    arrLog = new ArrayList();
                    arrLog.Add(Group.Name + string.Format("=>is Run {0}", isRunning));
                    NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);
                    if (isRunning)
                    {
                        this.isRunning = false;
                        if (deviceActionComplete != null)
                        {
                            deviceActionComplete("0");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                NorteFen.Log.Log.GetIns().WriteErrorLog(e, NorteFen.Log.Log.LogType.Error, Group.Name);
            }
        }

        /// <summary>
        /// Request状态变化
        /// </summary>
        /// <param name="ItemName"></param>
        /// <param name="value"></param>
        private void PCRequestPointChange(string ItemName, bool value)
        {
            try
            {
                // 日志
                arrLog = new ArrayList();
                arrLog.Add(Group.Name + string.Format("=>{0} {1} Compete", ItemName, value));
                NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);
            }
            catch (Exception e)
            {
                NorteFen.Log.Log.GetIns().WriteErrorLog(e, NorteFen.Log.Log.LogType.Error, Group.Name);
            }
        }

        /// <summary>
        /// PLC状态变化
        /// </summary>
        /// <param name="ItemName"></param>
        /// <param name="value"></param>
        private void PLCPointChange(string ItemName, bool value)
        {
            try
            {
                if (this.Receive == true && Complete == true)
                {
                    // Pauses 20 ms before queueing the Request OFF write; the state log lines
                    // below are written after the write is queued.
                    Thread.Sleep(20);
                    ItemWrite(WriteEnum.RequestOFF);
                }
                else if (this.Receive == false && Complete == false)
                {
                    RequestOFFJudge();
                }
                // 日志
                arrLog = new ArrayList();
                arrLog.Add(Group.Name + string.Format("=>{0} {1} Compete", ItemName, value));
                NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);
                arrLog = new ArrayList();
                arrLog.Add(Group.Name + string.Format("=>Start{0}, Request:{1}, Receive:{2}, Complete:{3}", this.Start, this.Request, this.Receive, this.Complete));
                NorteFen.Log.Log.GetIns().WriteReadmeLog(arrLog, NorteFen.Log.Log.LogType.Handshake, Group.Name);
            }
            catch (Exception e)
            {
                NorteFen.Log.Log.GetIns().WriteErrorLog(e, NorteFen.Log.Log.LogType.Error, Group.Name);
            }
        }

        #endregion

        #region 公共
        /// <summary>
        /// Receive=OFF，Complete=OFF 时，执行更改Start(OFF)
        /// </summary>
        private void RequestOFFJudge()
        {
            try
            {
                // Rechecks both flags itself before writing, so the condition holds wherever it is
                // called from; the Start OFF write passes through the same gate as every other
                // write.
                if (Receive == false && Complete == false)
                {
                    ItemWrite(WriteEnum.StartOFF);
                }
            }
            catch (Exception e)
            {
                NorteFen.Log.Log.GetIns().WriteErrorLog(e, NorteFen.Log.Log.LogType.Error, Group.Name);
            }
        }
        #endregion

        /// <summary>
        /// Has no body; calling it changes nothing.
        /// </summary>
        public void Refresh()
        {
        }

        /// <summary>
        /// Unsubscribes with new delegates, which compare equal to the added ones because they name
        /// the same method on this instance. Setting Start to false goes through the setter, so if
        /// Start was true and a cycle was running, subscribers still receive "0" here before
        /// isRunning is cleared. The gate is reopened and the countdowns are stopped last.
        /// </summary>
        public void Dispose()
        {
            if (SubGroup != null)
            {
                SubGroup.AsyncWriteComplete -= new AsyncWriteCompleteEventHandler(OPCGroup_AsyncWriteComplete);
                SubGroup.DataChanged -= new DataChangedEventHandler(SubGroup_DataChanged);
            }
            if (SubGroupStart != null)
            {
                SubGroupStart.AsyncWriteComplete -= new AsyncWriteCompleteEventHandler(OPCGroupStart_AsyncWriteComplete);
            }
            if (SubGroupRequest != null)
            {
                SubGroupRequest.AsyncWriteComplete -= new AsyncWriteCompleteEventHandler(OPCGroupRequest_AsyncWriteComplete);
            }
            this.isWriteComplete = true;
            this.Start = false;
            this.Request = false;
            this.isRunning = false;
            startRequestONdd.Stop();
            startOFFdd.Stop();
            RequestOFFdd.Stop();
        }
    }
}
