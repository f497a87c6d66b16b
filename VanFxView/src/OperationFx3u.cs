/*
 * Turns a device's configured point list into a flat set of PLC address entries, then alternates
 * read passes and write passes against the PLC over TCP, one request at a time. InitLoadItems
 * parses each address into a type and number and splits two-word points into two entries sharing a
 * Path. ReadRun and WriteRun only flag entries and stage hex write values. OperationAddress picks
 * the lowest pending address, builds a binary request and sends it. Operation_Complete parses the
 * reply, marks the covered entries done, raises OperationComplete and restarts the worker.
 * OperationFlag marks entries handled in the current pass, and isReadOrWrite selects which pass
 * runs.
 */
using DriverObject;
using Operation;
using Operation.NetWork;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
namespace VanFxView
{
    public class OperationFx3u : SubServer
    {
        #region 私有变量
        /// <summary>
        /// TCP客户端操作连接
        /// </summary>
        private NetTCPClient netTcpClientOperation;
        /// <summary>
        /// Flat list of PLC points built by InitLoadItems. A configured item with ItemByte 2
        /// becomes two entries with the same Path: PathSort 0 at the given number and PathSort 1 at
        /// the next one. ConcurrentBag keeps no order, so every lookup in this class filters by
        /// Path or sorts explicitly by type, number or PathSort.
        /// </summary>
        private ConcurrentBag<SubItem> ServerItems;
        /// <summary>
        /// Device configuration passed to the constructor. Its endpoint fields feed netServer, its
        /// groups feed ServerItems, and its Name tags the log lines.
        /// </summary>
        private Device<Group<Item>> ServerItem;
        /// <summary>
        /// Endpoint handed to every Send call. It is built once in InitLoadItems from the device's
        /// local and remote IP and port.
        /// </summary>
        private NetServer netServer;
        /// <summary>
        /// Entry that heads the request in flight, chosen by OperationAddress. Operation_Complete
        /// (for the X/Y range check), BuildWriteByte and ReturnWriteByte read this field rather
        /// than the callback's copy. It must therefore keep naming the sent request until its reply
        /// has been handled.
        /// </summary>
        private SubItem StartItem;
        #endregion

        #region 公共属性和事件 

        /// <summary>
        /// 服务事件
        /// </summary>
        public event Action<bool, List<SubItem>> OperationComplete;

        /// <summary>
        /// A fresh GUID per instance, which InitLoadItems also copies onto the device
        /// configuration.
        /// </summary>
        private string id;
        public string ID { get => id; set => id = value; }

        /// <summary>
        /// Mirrors ServerItem.Name once InitLoadItems has run.
        /// </summary>
        private string deviceName;
        public string DeviceName { get => deviceName; set => deviceName = value; }

        #endregion

        #region 构造函数
        /// <summary>
        /// Order matters here. The reply handler is attached before anything can be sent.
        /// InitLoadItems must build ServerItems and netServer before the base LoadTimer call.
        /// </summary>
        public OperationFx3u(Device<Group<Item>> ServerItem)
        {
            try
            {
                ID = Guid.NewGuid().ToString();
                this.ServerItem = ServerItem;
                this.netTcpClientOperation = new NetTCPClient();
                // Every reply from the PLC is handled by Operation_Complete.
                this.netTcpClientOperation.NetComplete += Operation_Complete;
                InitLoadItems();
                LoadTimer();
            }
            catch (Exception ex)
            {
                // Construction failures are only logged, so the instance can be left without
                // ServerItems or netServer.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EX);
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 初始化数据
        /// </summary>
        protected override void InitLoadItems()
        {
            try
            {
                ArrayList aLog = new ArrayList();
                aLog.Add(string.Format("加载Melvirix_Fx3u-{0},{1}-{2}", ID, this.ServerItem.ListItems.Count, ServerItem.Name));
                Log.GetIns().WriteReadmeLog(aLog, Log.LogType.READ);
                // Every configured point is rebuilt into one or two SubItem entries and nothing is
                // merged, so duplicate addresses in the configuration produce duplicate entries.
                if (this.ServerItem != null)
                {
                    this.ServerItems = new ConcurrentBag<SubItem>();
                    this.DeviceName = this.ServerItem.Name;
                    this.ServerItem.ID = this.ID;
                    // The endpoint is copied field by field, so later changes to the device
                    // configuration do not reach it.
                    this.netServer = new NetServer()
                    {
                        LocalIP = this.ServerItem.LocalIP,
                        LocalPort = this.ServerItem.LocalPort,
                        RemoteIP = this.ServerItem.RemoteIP,
                        RemotePort = this.ServerItem.RemotePort
                    };
                    SubItem item;
                    int pathSort;
                    string tempString, strTempAddress;
                    SubItem itemSpecial;
                    foreach (Group<Item> sGroup in this.ServerItem.ListItems)
                    {
                        // Groups with a null item list are skipped without logging.
                        if (sGroup.ListItems != null)
                        {
                            pathSort = 0;
                            foreach (Item sItem in sGroup.ListItems)
                            {
                                // pathSort restarts at 0 for each configured item. The main entry
                                // therefore gets PathSort 0 and any companion gets 1. PathSort
                                // orders the parts of one Path, not the items of a group.
                                pathSort = 0;
                                item = new SubItem();
                                // Only the first character is taken, and only when the address has
                                // at least two characters. A one-character or null address yields
                                // an empty type, falls to the last branch and gets number 0.
                                tempString = sItem.Address != null && sItem.Address.Length > 1 ? sItem.Address.Substring(0, 1) : "";
                                if (tempString == "T" || tempString == "C")
                                {
                                    // T and C addresses carry a two-letter type such as TN, TS, CN
                                    // or CS, followed by a decimal number. For example, "CN200"
                                    // gives type CN, number 200 and Address "CN200". Text that is
                                    // not a number makes int.Parse throw; the outer catch logs it
                                    // and the remaining items are not loaded.
                                    item.AddressType = sItem.Address != null && sItem.Address.Length > 2 ? sItem.Address.Substring(0, 2) : "";
                                    item.AddressNumber = sItem.Address != null && sItem.Address.Length > 2 ? int.Parse(sItem.Address.Substring(2, sItem.Address.Length - 2)) : 0;
                                    item.Address = item.AddressType + item.AddressNumber;
                                    // CN entries are forced to two words whatever ItemByte says,
                                    // so each gets a companion entry. An ItemByte other than 0, 1
                                    // or 2 is not copied in any branch.
                                    if (item.AddressType == "CN")
                                    {
                                        item.ItemByte = 2;
                                    }
                                    else if (sItem.ItemByte == 0)
                                    {
                                        item.ItemByte = 0;
                                    }
                                    else if (sItem.ItemByte == 2)
                                    {
                                        item.ItemByte = 2;
                                    }
                                    else if (sItem.ItemByte == 1)
                                    {
                                        item.ItemByte = 1;
                                    }
                                }
                                else if (tempString == "X" || tempString == "Y")
                                {
                                    // X and Y digits are octal: "X17" gives AddressNumber 15 and
                                    // Address "X00015". A digit 8 or 9 makes Convert.ToInt32
                                    // throw. That error is logged here, and the item is still
                                    // added with only the fields set before the throw.
                                    strTempAddress = sItem.Address != null && sItem.Address.Length > 1 ? sItem.Address.Substring(1, sItem.Address.Length - 1) : "0";
                                    try
                                    {
                                        item.AddressType = tempString;
                                        item.AddressNumber = Convert.ToInt32(strTempAddress, 8);
                                        item.Address = tempString + item.AddressNumber.ToString("00000");
                                        if (sItem.ItemByte == 0)
                                        {
                                            item.ItemByte = 0;
                                        }
                                        else if (sItem.ItemByte == 2)
                                        {
                                            item.ItemByte = 2;
                                        }
                                        else if (sItem.ItemByte == 1)
                                        {
                                            item.ItemByte = 1;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.GetIns().WriteErrorLog(ex, Log.LogType.EX);
                                    }
                                }
                                else
                                {
                                    // Every other type, such as D, M, S or R, is one letter and a
                                    // decimal number: "D100" gives type D, number 100 and Address
                                    // "D100".
                                    item.AddressType = tempString;
                                    item.AddressNumber = sItem.Address != null && sItem.Address.Length > 1 ? int.Parse(sItem.Address.Substring(1, sItem.Address.Length - 1)) : 0;
                                    item.Address = item.AddressType + item.AddressNumber;
                                    if (sItem.ItemByte == 0)
                                    {
                                        item.ItemByte = 0;
                                    }
                                    else if (sItem.ItemByte == 2)
                                    {
                                        item.ItemByte = 2;
                                    }
                                    else if (sItem.ItemByte == 1)
                                    {
                                        item.ItemByte = 1;
                                    }
                                }
                                // The post-increment leaves pathSort at 1, which the companion
                                // entry below takes.
                                item.PathSort = pathSort++;
                                // A two-word point gets a companion entry one number higher, with
                                // the same Path and copied settings. For example, D200 with
                                // ItemByte 2 becomes D200 (PathSort 0) and D201 (PathSort 1).
                                // WriteRun splits a value across these entries and
                                // Operation_Complete rejoins it.
                                if (item.ItemByte == 2)
                                {
                                    item.ItemType = sItem.ItemType;
                                    item.DataType = sItem.DataType;
                                    itemSpecial = new SubItem();
                                    itemSpecial.AddressType = item.AddressType;
                                    itemSpecial.AddressNumber = item.AddressNumber + 1;
                                    itemSpecial.Address = itemSpecial.AddressType + itemSpecial.AddressNumber;
                                    itemSpecial.ItemByte = 2;
                                    itemSpecial.ItemType = sItem.ItemType;
                                    itemSpecial.DataType = sItem.DataType;
                                    itemSpecial.PathSort = pathSort++;
                                    itemSpecial.ClientHandle = sItem.ClientHandle;
                                    itemSpecial.DecimalDigit = sItem.DecimalDigit;
                                    itemSpecial.Description = sItem.Description;
                                    itemSpecial.Name = sItem.Name;
                                    itemSpecial.OperationFlag = sItem.OperationFlag;
                                    itemSpecial.OperationLength = sItem.OperationLength;
                                    itemSpecial.Path = sItem.Path;
                                    itemSpecial.ReadFlag = true;
                                    itemSpecial.ReadValue = sItem.ReadValue;
                                    itemSpecial.ServerHandle = sItem.ServerHandle;
                                    itemSpecial.SystemFlag = sItem.SystemFlag;
                                    itemSpecial.Value = sItem.Value;
                                    itemSpecial.WriteFlag = sItem.WriteFlag;
                                    itemSpecial.WriteValue = sItem.WriteValue;
                                    itemSpecial.DefaultReadFlag = sItem.DefaultReadFlag;
                                    this.ServerItems.Add(itemSpecial);
                                }
                                else if (item.ItemByte == 1)
                                {
                                    item.ItemType = sItem.ItemType;
                                    item.DataType = sItem.DataType;
                                }
                                else if (item.ItemByte == 0)
                                {
                                    item.ItemType = sItem.ItemType;
                                    item.DataType = sItem.DataType;
                                }
                                item.ClientHandle = sItem.ClientHandle;
                                item.DecimalDigit = sItem.DecimalDigit;
                                item.Description = sItem.Description;
                                item.Name = sItem.Name;
                                item.OperationFlag = sItem.OperationFlag;
                                item.OperationLength = sItem.OperationLength;
                                item.Path = sItem.Path;
                                // ReadFlag starts true for every entry, so the first read pass
                                // fetches all points, not only those with DefaultReadFlag.
                                item.ReadFlag = true;
                                item.ReadValue = sItem.ReadValue;
                                item.ServerHandle = sItem.ServerHandle;
                                item.SystemFlag = sItem.SystemFlag;
                                item.Value = sItem.Value;
                                item.WriteFlag = sItem.WriteFlag;
                                item.WriteValue = sItem.WriteValue;
                                item.DefaultReadFlag = sItem.DefaultReadFlag;
                                this.ServerItems.Add(item);
                            }
                        }
                    }
                    // Logs each built entry so the parsed type, number, ItemByte and PathSort can
                    // be checked against the configuration.
                    foreach (SubItem sItem in this.ServerItems)
                    {
                        ArrayList aLog1 = new ArrayList();
                        aLog1.Add(string.Format(@"Path:{0},Name:{1},Address:{2},PathSort:{3},ItemType:{4},ItemByte:{5},AddressType:{6},AddressNumber:{7},DataType:{8},SystemFlag:{9},Description:{10}", sItem.Path, sItem.Name, sItem.Address, sItem.PathSort, sItem.ItemType, sItem.ItemByte, sItem.AddressType, sItem.AddressNumber, sItem.DataType, sItem.SystemFlag, sItem.Description));
                        Log.GetIns().WriteReadmeLog(aLog1, Log.LogType.EX, "Items", ServerItem.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception here leaves ServerItems holding only the entries added before it.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EX, "", ServerItem.Name);
            }
        }
        /// <summary>
        /// 自写读写
        /// </summary>
        /// <param name="ItemValues">待读写的变量</param>
        public override void ReadRun(List<SubItem> ItemValues)
        {
            try
            {
                // Marks points for the next read pass; no I/O happens here. Requests are matched
                // by Path only, so unknown paths are ignored. The inner loop stops at the first
                // matching entry it meets in the bag.
                if (ItemValues != null)
                {
                    // lockOperation is shared with WriteRun and with the write branch of
                    // Operation_Complete.
                    lock (lockOperation)
                    {
                        foreach (SubItem sItem in ItemValues)
                        {
                            foreach (SubItem ssItem in this.ServerItems)
                            {
                                if (sItem.Path == ssItem.Path)
                                {
                                    ssItem.ReadFlag = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EX, "", this.ServerItem.Name);
            }
        }
        /// <summary>
        /// 自写写入
        /// </summary>
        /// <param name="ItemValues">待写入的变量</param>
        public override void WriteRun(List<SubItem> ItemValues)
        {
            try
            {
                // Converts each requested value into hex text staged in WriteValue and sets
                // WriteFlag. The send happens later, in a write pass of OperationAddress. Only the
                // PathSort 0 entry of a Path is matched, and multi-word values reach the companion
                // through the Path lookups below.
                if (ItemValues != null)
                {
                    lock (lockOperation)
                    {
                        foreach (SubItem p in ItemValues)
                        {
                            foreach (SubItem item in this.ServerItems)
                            {
                                if (p.Path == item.Path && item.PathSort == 0)
                                {
                                    if (item.ItemByte == 0)
                                    {
                                        int t1 = 0;
                                        // Bit points accept numbers or booleans. Integer text
                                        // gives 1 when it is non-zero ("5" gives 1, "0" gives 0).
                                        // Otherwise "true" or "false" is tried, and anything else
                                        // gives 0. A null value becomes "0" and so gives 0.
                                        bool t11 = int.TryParse((p.Value ?? "0").ToString(), out t1);
                                        bool t2 = false;
                                        bool t22 = bool.TryParse((p.Value ?? "false").ToString(), out t2);
                                        item.WriteValue = t11 ? (Convert.ToBoolean(t1) ? 1 : 0) : (Convert.ToBoolean(t2) ? 1 : 0);
                                        item.WriteFlag = true;
                                    }
                                    else
                                    {
                                        if (p.Value != null)
                                        {
                                            // The branch is chosen by the runtime type of p.Value,
                                            // not by ItemByte. A number passed as text is written
                                            // as its ASCII characters. Values of other types, such
                                            // as double, long or bool, stage nothing and leave
                                            // WriteFlag unchanged.
                                            string typeName = p.Value.GetType().Name.ToUpper();
                                            switch (typeName)
                                            {
                                                case "STRING":
                                                    {
                                                        // Strings are sent as ASCII, four hex digits (two
                                                        // characters) per word. ASCIIEncoding turns
                                                        // non-ASCII characters into '?'. For example, "AB"
                                                        // gives "4142". A trailing odd character is dropped
                                                        // because the pattern matches only full groups of
                                                        // four, and characters beyond the Path's entry count
                                                        // are not written.
                                                        string t1 = (p.Value ?? "0").ToString();
                                                        byte[] bytArray = new ASCIIEncoding().GetBytes(t1);
                                                        StringBuilder sb = new StringBuilder();
                                                        for (int i = 0; i < bytArray.Length; i++)
                                                        {
                                                            sb.AppendFormat("{0:X2}", bytArray[i]);
                                                        }
                                                        Match[] mc = Regex.Matches(sb.ToString(), @"\w{" + 4 + @"}").Cast<Match>().ToArray();
                                                        // Words go to the Path's entries in ascending
                                                        // PathSort, so the first two characters land on the
                                                        // base number.
                                                        List<SubItem> listItem = ServerItems.Where(sItem => sItem.Path == item.Path).OrderBy(sItem => sItem.PathSort).ToList();
                                                        if (listItem != null)
                                                        {
                                                            for (int i = 0; i < listItem.Count; i++)
                                                            {
                                                                if (mc.Count() > i)
                                                                {
                                                                    // WriteValue holds the Match object itself.
                                                                    // BuildWriteByte later calls ToString on it, which
                                                                    // yields the four matched hex digits.
                                                                    listItem[i].WriteValue = mc[i];
                                                                    listItem[i].WriteFlag = true;
                                                                }
                                                            }
                                                        }
                                                        break;
                                                    }
                                                case "INT32":
                                                    {
                                                        int t1 = 0;
                                                        // Int32 values become eight hex digits in two's
                                                        // complement and are cut into two words. For
                                                        // example, 70000 gives "00011170" and -1 gives
                                                        // "FFFFFFFF".
                                                        string t2 = int.TryParse(p.Value == null ? "0" : p.Value.ToString(), out t1) ? t1.ToString("X8") : "00000000";
                                                        Match[] mc = Regex.Matches(t2.ToString(), @"\w{" + 4 + @"}").Cast<Match>().ToArray();
                                                        // Entries are taken in descending PathSort, so the
                                                        // high word goes to the companion and the low word
                                                        // to the base number. With 70000, D201 gets "0001"
                                                        // and D200 gets "1170".
                                                        List<SubItem> listItem = ServerItems.Where(sItem => sItem.Path == item.Path).OrderByDescending(sItem => sItem.PathSort).ToList();
                                                        if (listItem != null)
                                                        {
                                                            for (int i = 0; i < listItem.Count; i++)
                                                            {
                                                                if (mc.Count() > i)
                                                                {
                                                                    listItem[i].WriteValue = mc[i];
                                                                    listItem[i].WriteFlag = true;
                                                                }
                                                            }
                                                        }
                                                        break;
                                                    }
                                                case "INT16":
                                                    {
                                                        short t1 = 0;
                                                        bool t2 = short.TryParse(p.Value == null ? "0" : p.Value.ToString(), out t1);
                                                        // Int16 values become four hex digits on the matched
                                                        // entry only: 100 gives "0064" and -1 gives "FFFF".
                                                        item.WriteValue = t2 == true ? t1.ToString("X4") : "0000";
                                                        item.WriteFlag = true;
                                                        break;
                                                    }
                                                case "BOOLEAN":
                                                    {
                                                        break;
                                                    }
                                                default:
                                                    break;
                                            }
                                        }
                                    }
                                    // Stops at the first PathSort 0 match, so each requested value
                                    // updates one point.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EX, "", ServerItem.Name);
            }
        }
        /// <summary>
        /// 操作地址超时
        /// </summary>
        protected override void OperationAddressTimeout()
        {
            try
            {
                try
                {
                    // On this timeout path the pass markers of every entry are cleared, so
                    // anything pending is requested again. Each system-flag entry whose value is
                    // null or 1 is set to 0 and reported.
                    List<SubItem> wItems = new List<SubItem>();
                    foreach (SubItem item in this.ServerItems)
                    {
                        item.OperationFlag = 0;
                        item.OperationLength = 0;
                        if (item.SystemFlag == true)
                        {
                            if (item.Value == null || item.Value.ToString() == "1")
                            {
                                item.Value = 0;
                                item.ReadValue = 0;
                                // wItems is created once outside the loop, so each event carries
                                // all system entries changed so far, not only the current one.
                                wItems.Add(new SubItem() { Path = item.Path, ReadValue = 0, Value = 0 });
                                if (OperationComplete != null)
                                {
                                    OperationComplete(true, wItems);
                                }
                            }
                        }
                    }
                    // A timeout always resumes with a read pass, whichever pass was running.
                    isReadOrWrite = true;
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.EX, "", this.ServerItem.Name);
                }
            }
            finally
            {
                // The worker is restarted in finally, so the cycle goes on even if the reset above
                // threw.
                this.bWork.RunWorkerAsync();
            }
        }
        /// <summary>
        /// 开始取消的倒计时
        /// </summary>
        protected override void CancelTimeout()
        {
            try
            {
                // Called at the start of Operation_Complete, so any reply sets every system-flag
                // entry to 1. OperationComplete(true) is raised only for entries that were null or
                // 0, that is, only on a change. This is the counterpart of the timeout path, which
                // sets them back to 0.
                IEnumerable<SubItem> isItems = this.ServerItems.Where(Item => Item.SystemFlag == true);
                foreach (SubItem sItem in isItems)
                {
                    if (sItem.Value == null || sItem.Value.ToString() == "0")
                    {
                        sItem.Value = 1;
                        sItem.ReadValue = 1;
                        List<SubItem> wItems = new List<SubItem>();
                        wItems.Add(new SubItem() { Path = sItem.Path, ReadValue = 1, Value = 1 });
                        if (OperationComplete != null)
                        {
                            OperationComplete(true, wItems);
                        }
                    }
                    else
                    {
                        sItem.Value = 1;
                        sItem.ReadValue = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure here is logged, and Operation_Complete carries on with the reply.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EX, "", this.ServerItem.Name);
            }
        }
        /// <summary>
        /// 读写操作地址打包组包工作
        /// </summary>
        protected override void OperationAddress()
        {
            int length;
            byte[] sendData;
            SubItem item;
            NetCallback netCallback;
            bool bTempName;
            int iTempName;
            try
            {
                #region 读写地址打包组包工作
                // Read pass: the request starts at the lowest pending entry, ordered by type text
                // and then by number. The builder sets how many addresses follow. Which entries
                // the reply fills is decided later, in Operation_Complete.
                if (this.isReadOrWrite)
                {
                    #region 第一个子项
                    //整理子项数据,查询出第一条记录.得到这条记录的起始地址
                    this.StartItem = this.ServerItems.
                        Where(sItem => (sItem.OperationFlag == 0 && !sItem.SystemFlag && (sItem.ReadFlag || sItem.DefaultReadFlag))).
                        OrderBy(sItem => sItem.AddressType).
                        ThenBy(sItem => sItem.AddressNumber).
                        FirstOrDefault();
                    #endregion
                    //开始触发读写
                    if (this.StartItem != null)
                    {
                        #region 根据地址的开闭情况分配开始地址和长度
                        // ItemType 0 selects a bit read (one point per hex digit of the reply);
                        // any other ItemType selects a word read. The callback carries StartItem
                        // and the expected reply length, and OperationType is true for reads and
                        // false for writes.
                        if (this.StartItem.ItemType == 0)
                        {
                            sendData = BuildReadBit(this.netServer, StartItem, out length);
                            netTcpClientOperation.Send(this.netServer, new NetCallback() { StartItem = StartItem, Length = length, OperationType = true }, sendData);
                        }
                        else
                        {
                            sendData = BuildReadByte(this.netServer, StartItem, out length);
                            netTcpClientOperation.Send(this.netServer, new NetCallback() { StartItem = StartItem, Length = length, OperationType = true }, sendData);
                        }
                        #endregion
                    }
                    else
                    {
                        // No reads are pending, so the pass markers are cleared, the mode switches
                        // to writing and the worker restarts without sending anything.
                        foreach (SubItem isItem in this.ServerItems)
                        {
                            item = isItem;
                            item.OperationFlag = 0;
                            item.OperationLength = 0;
                        }
                        isReadOrWrite = !isReadOrWrite;
                        this.bWork.RunWorkerAsync();
                    }
                }
                else
                {
                    netCallback = new NetCallback();

                    #region 批写
                    // Write pass: the lowest pending entry with WriteFlag picks the device type.
                    // Only entries of that same type can join this request.
                    this.StartItem = this.ServerItems.Where(sItem => (sItem.OperationFlag == 0 && !sItem.SystemFlag && sItem.WriteFlag)).
                        OrderBy(sItem => sItem.AddressType).
                        ThenBy(sItem => sItem.AddressNumber).
                        FirstOrDefault();
                    #region 批写
                    netCallback.ItemValues = new List<SubItem>();
                    if (StartItem != null)
                    {
                        if (StartItem.ItemType == 0)
                        {
                            #region 批写bit数据
                            // Bit writes use a random-write request: up to 80 entries of one type,
                            // in number order, and they need not be contiguous.
                            foreach (SubItem sItem in this.ServerItems.Where(iv => iv.OperationFlag == 0 && !iv.SystemFlag && iv.WriteFlag && iv.AddressType == StartItem.AddressType).OrderBy(s => s.AddressNumber))
                            {
                                item = sItem;
                                if (netCallback.ItemValues.Count < 80)
                                {
                                    SubItem sendItem = new SubItem();
                                    sendItem.Address = item.Address;
                                    sendItem.AddressNumber = item.AddressNumber;
                                    sendItem.AddressType = item.AddressType;
                                    bTempName = false;
                                    bool bTempName1 = bool.TryParse(item.WriteValue == null ? "0" : item.WriteValue.ToString(), out bTempName);
                                    // Each value is reduced to 1 or 0. "True" or "False" parse as
                                    // booleans; otherwise only the text "1" gives 1. WriteRun
                                    // stores 1 or 0 for bit points.
                                    sendItem.Value = bTempName1 ? bTempName ? 1 : 0 : (item.WriteValue.ToString() == "1" ? 1 : 0);
                                    netCallback.ItemValues.Add(sendItem);
                                }
                                else
                                {
                                    break;
                                }
                            }
                            #endregion
                            #region
                            netCallback.StartItem = StartItem;
                            sendData = BuildWriteRandomBit(this.netServer, netCallback, out length);
                            netCallback.Length = length;
                            netCallback.OperationType = false;
                            netTcpClientOperation.Send(this.netServer, netCallback, sendData);
                            #endregion
                        }
                        else
                        {
                            #region 批写byte数据
                            // Word writes must be contiguous. iTempName tracks the next expected
                            // number, and the loop stops at the first gap. Only numbers below
                            // start + 64 are considered, CN blocks hold at most 32 entries and
                            // other types 64. For example, pending D100, D101 and D103 send D100
                            // and D101; D103 starts the next request.
                            iTempName = StartItem.AddressNumber;
                            foreach (SubItem sItem in this.ServerItems.Where(iv => iv.OperationFlag == 0 && !iv.SystemFlag && iv.WriteFlag && iv.AddressType == StartItem.AddressType && iv.AddressNumber < (StartItem.AddressNumber + 64)).OrderBy(s => s.AddressNumber))
                            {
                                item = sItem;
                                if (item.AddressNumber == iTempName)
                                {
                                    if (StartItem.AddressType == "CN")
                                    {
                                        if (netCallback.ItemValues.Count < 32)
                                        {
                                            SubItem sendItem = new SubItem();
                                            sendItem.Address = item.Address;
                                            sendItem.AddressNumber = item.AddressNumber;
                                            sendItem.AddressType = item.AddressType;
                                            // A missing WriteValue is sent as zero: eight hex
                                            // digits for CN, four for other word types.
                                            sendItem.Value = item.WriteValue == null ? "00000000" : item.WriteValue;
                                            netCallback.ItemValues.Add(sendItem);
                                            iTempName++;
                                        }
                                    }
                                    else
                                    {
                                        if (netCallback.ItemValues.Count < 64)
                                        {
                                            SubItem sendItem = new SubItem();
                                            sendItem.Address = item.Address;
                                            sendItem.AddressNumber = item.AddressNumber;
                                            sendItem.AddressType = item.AddressType;
                                            sendItem.Value = (item.WriteValue == null ? "0000" : item.WriteValue);
                                            netCallback.ItemValues.Add(sendItem);
                                            iTempName++;
                                        }
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }
                            #endregion
                            // netCallback keeps the exact list that was sent, so the reply parser
                            // can echo it back and Operation_Complete can clear WriteFlag on just
                            // those entries.
                            netCallback.StartItem = StartItem;
                            sendData = BuildWriteByte(this.netServer, netCallback, out length);
                            netCallback.Length = length;
                            netCallback.OperationType = false;
                            netTcpClientOperation.Send(this.netServer, netCallback, sendData);
                        }
                    }
                    else
                    {
                        // Nothing is left to write, so the markers are cleared before switching
                        // back to reading.
                        foreach (SubItem isItem in this.ServerItems)
                        {
                            item = isItem;
                            item.OperationFlag = 0;
                            item.OperationLength = 0;
                        }
                        //启动下一次数据的整理发送
                        isReadOrWrite = !isReadOrWrite;
                        this.bWork.RunWorkerAsync();
                    }
                    #endregion
                    #endregion
                }
                #endregion
            }
            catch (Exception ex)
            {
                // If building or sending throws, no request is in flight, and only the timeout
                // path started below resumes the cycle.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EX, "", this.ServerItem.Name);
            }
            finally
            {
                // The timeout timer starts on every path, including when nothing was sent and the
                // worker was restarted instead.
                OperationTimerTimeout.Start();
            }
        }
        /// <summary>
        /// 接收数据回调
        /// </summary>
        /// <param name="sender">用户数据</param>
        /// <param name="netCallback">网络回调参数</param>
        /// <param name="data">返回数据</param>
        protected override void Operation_Complete(object sender, NetCallback netCallback, byte[] data)
        {
            List<SubItem> tcpValues;
            int Errors;
            IOrderedEnumerable<SubItem> ssItems;
            SubItem item;
            List<SubItem> ssItem;
            int PathSort;
            #region 操作完成后的执行动作和事件
            //取消超时计数
            this.CancelTimeout();
            try
            {
                // Stops the timeout timer that OperationAddress started for this request.
                // CancelTimeout above has already run, even for replies that then fail to parse.
                OperationTimerTimeout.Close();
                OperationTimerTimeout.Stop();
                // The branch follows isReadOrWrite, not netCallback.OperationType, so the mode
                // must still match the request that was sent.
                if (this.isReadOrWrite)
                {
                    //读取动作
                    #region 读
                    if (netCallback.StartItem.ItemType == 0)
                    {
                        tcpValues = this.ReturnReadBit(data, netCallback.StartItem, out Errors);
                        // An empty or unparsable reply returns early. The finally block still
                        // restarts the worker, and since no entry was marked, the same start
                        // address is requested again.
                        if (tcpValues == null || tcpValues.Count == 0)
                        {
                            return;
                        }
                    }
                    else
                    {
                        tcpValues = this.ReturnReadByte(data, netCallback.StartItem, out Errors);
                        if (tcpValues == null || tcpValues.Count == 0)
                        {
                            return;
                        }
                    }

                    //处理读到的值
                    if (netCallback.StartItem != null && tcpValues != null)
                    {
                        // Selects the pending entries of the reply's type whose numbers fall in
                        // the requested block, from the start number up to start +
                        // OperationLength. For X and Y the length is first turned into its octal
                        // digits and read back as decimal. For example, D100 with length 64 covers
                        // D100 to D163.
                        ssItems = this.ServerItems.
                            Where(sItem => sItem.OperationFlag == 0 && !sItem.SystemFlag && sItem.AddressType == netCallback.StartItem.AddressType && netCallback.StartItem.AddressNumber <= sItem.AddressNumber && sItem.AddressNumber < (netCallback.StartItem.AddressNumber + (this.StartItem.AddressType == "X" || this.StartItem.AddressType == "Y" ? int.Parse(Convert.ToString(netCallback.StartItem.OperationLength, 8)) : netCallback.StartItem.OperationLength))).
                            OrderBy(sItem => sItem.AddressType).
                            ThenBy(sItem => sItem.AddressNumber);
                        List<SubItem> rsItems = new List<SubItem>();
                        foreach (SubItem p in ssItems)
                        {
                            foreach (SubItem pp in tcpValues)
                            {
                                //这里不进行数据元数据的处理,会导致读到的时候有问题
                                if (p.AddressType == pp.AddressType && p.AddressNumber == pp.AddressNumber)
                                {
                                    // Each covered entry takes the reply value, drops ReadFlag and
                                    // is marked done for this pass. DefaultReadFlag entries are
                                    // polled again in the next read pass, after the markers are
                                    // reset.
                                    p.Value = pp.Value;
                                    p.ReadValue = pp.Value;
                                    //处理完成后,该地址不进行读
                                    p.ReadFlag = false;
                                    p.OperationFlag = 1;
                                    item = new SubItem();
                                    // Entries sharing this Path decide whether the point is
                                    // complete: one entry is reported at once, a split point only
                                    // when all parts have been read.
                                    ssItem = this.ServerItems.Where(sItem => sItem.Path == p.Path).ToList();
                                    if (ssItem != null)
                                    {
                                        if (ssItem.Count == 1)
                                        {
                                            item.Path = p.Path;
                                            item.Name = p.Name;
                                            item.Value = pp.Value;
                                            item.ReadValue = pp.Value;
                                            rsItems.Add(item);
                                        }
                                        else if (ssItem.Where(rsItem => rsItem.ReadFlag == true).Count() == 0)
                                        {
                                            // A split point is reported from its highest-PathSort
                                            // entry, and only when none of its entries still has
                                            // ReadFlag.
                                            PathSort = ssItem.Where(rsItem => rsItem.Path == p.Path).Max(rsItem => rsItem.PathSort);
                                            if (p.PathSort == PathSort)
                                            {
                                                item.Path = p.Path;
                                                item.Name = p.Name;
                                                // Parts are joined from highest to lowest PathSort.
                                                // D201 "0001" and D200 "1170" report "00011170",
                                                // which is how WriteRun split the value.
                                                item.Value = string.Join<object>("", ssItem.OrderByDescending(Itemvalue => Itemvalue.PathSort).Select(Itemvalue => Itemvalue.Value ?? ""));
                                                item.ReadValue = string.Join<object>("", ssItem.OrderByDescending(Itemvalue => Itemvalue.PathSort).Select(Itemvalue => Itemvalue.ReadValue ?? ""));
                                                // Stops the same Path from being added twice from
                                                // one reply.
                                                if (rsItems.Where(rsItem => rsItem.Path == item.Path).Count() == 0)
                                                {
                                                    rsItems.Add(item);
                                                }
                                            }
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                        //如果都处理完成,操作方法
                        //看ServerItems中是否有OperationFlag==0|| readflag
                        int cItem = this.ServerItems.
                            Where(sItem => sItem.OperationFlag == 0 && !sItem.SystemFlag && (sItem.ReadFlag || sItem.DefaultReadFlag)).Count();
                        // The read pass ends only when no non-system entry is pending with
                        // ReadFlag or DefaultReadFlag. Until then, OperationAddress requests the
                        // next block.
                        if (cItem > 0)
                        {
                            //还有未处理的操作项,不变换读写方法
                        }
                        else
                        {
                            //都处理完成了,清除心跳设置
                            foreach (SubItem isitem in this.ServerItems)
                            {
                                item = isitem;
                                // Entries without a pending write are marked done, so the write
                                // pass and its completion check see only entries with WriteFlag.
                                if (item.WriteFlag == false)
                                {
                                    item.OperationFlag = 1;
                                }
                                else
                                {
                                    item.OperationFlag = 0;
                                }
                                item.OperationLength = 0;
                            }
                            //切换读写状态
                            this.isReadOrWrite = !this.isReadOrWrite;
                        }
                        //在这里触发操作完成
                        if (OperationComplete != null)
                        {
                            // Raised only when at least one point completed, so a reply holding
                            // only part of a split point raises nothing yet.
                            if (rsItems.Count > 0)
                            {
                                OperationComplete(true, rsItems);
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    #region 写
                    if (netCallback.StartItem.ItemType == 0)
                    {
                        tcpValues = this.ReturnWriteRandomBit(data, netCallback, out Errors);
                        if (tcpValues == null || tcpValues.Count == 0)
                        {
                            return;
                        }
                    }
                    else
                    {
                        tcpValues = this.ReturnWriteByte(data, netCallback, out Errors);
                        if (tcpValues == null || tcpValues.Count == 0)
                        {
                            return;
                        }
                    }
                    //处理写值
                    if (netCallback.StartItem != null && tcpValues != null)
                    {
                        // Write replies carry no values. The parsers echo the sent list, and each
                        // echoed entry clears WriteFlag and is marked done while lockOperation is
                        // held, so WriteRun waits meanwhile.
                        List<SubItem> rsItems = new List<SubItem>();
                        lock (this.lockOperation)
                        {
                            ssItems = this.ServerItems.
                                 Where(sItem => sItem.OperationFlag == 0 && !sItem.SystemFlag && sItem.AddressType == netCallback.StartItem.AddressType).
                                 OrderBy(sItem => sItem.AddressType).
                                 ThenBy(sItem => sItem.AddressNumber);
                            foreach (SubItem p in ssItems)
                            {
                                foreach (SubItem pp in tcpValues)
                                {
                                    // Matching is by type and number only, so every pending entry
                                    // at an echoed address is cleared.
                                    if (p.AddressType == pp.AddressType && p.AddressNumber == pp.AddressNumber)
                                    {
                                        p.WriteFlag = false;
                                        p.OperationFlag = 1;
                                        item = new SubItem();
                                        ssItem = this.ServerItems.Where(sItem => sItem.Path == p.Path).ToList();
                                        if (ssItem != null)
                                        {
                                            if (ssItem.Count == 1)
                                            {
                                                item.Path = p.Path;
                                                item.Name = p.Name;
                                                rsItems.Add(item);
                                            }
                                            else if (ssItem.Where(rsItem => rsItem.WriteFlag == true).Count() == 0)
                                            {
                                                // A split point is acknowledged once all its parts
                                                // have WriteFlag cleared, and it is reported from
                                                // its highest-PathSort entry.
                                                PathSort = ssItem.Where(rsItem => rsItem.Path == p.Path).Max(rsItem => rsItem.PathSort);
                                                if (p.PathSort == PathSort)
                                                {
                                                    item.Path = p.Path;
                                                    item.Name = p.Name;
                                                    if (rsItems.Where(rsItem => rsItem.Path == item.Path).Count() == 0)
                                                    {
                                                        rsItems.Add(item);
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                        //如果都处理完成,操作方法
                        //看ServerItems中是否有OperationFlag==0
                        int cItem = this.ServerItems.
                            Where(sItem => sItem.OperationFlag == 0 && !sItem.SystemFlag).Count();
                        // The write pass ends when no non-system entry has OperationFlag 0. All
                        // markers are then reset to 0, so the next read pass starts from a clean
                        // state.
                        if (cItem > 0)
                        {
                            //还有未处理的操作项,不变换读写方法
                        }
                        else
                        {
                            //都处理完成了,清除心跳设置
                            foreach (SubItem isitem in this.ServerItems)
                            {
                                item = isitem;
                                item.OperationFlag = 0;
                                item.OperationLength = 0;
                            }
                            //切换读写状态
                            this.isReadOrWrite = !this.isReadOrWrite;
                        }
                        //在这里触发操作完成
                        if (OperationComplete != null)
                        {
                            if (rsItems.Count > 0)
                            {
                                // false marks these as write acknowledgements; they carry only
                                // Path and Name.
                                OperationComplete(false, rsItems);
                            }
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EX, "", this.ServerItem.Name);
            }
            finally
            {
                // The worker restarts on every outcome, including early returns and exceptions.
                this.bWork.RunWorkerAsync();
            }
            #endregion
        }
        /// <summary>
        /// 创建一个读取的字节数据包
        /// </summary>
        /// <param name="netServer"></param>
        /// <param name="StartItem"></param>
        /// <param name="Length"></param>
        /// <returns></returns>
        private byte[] BuildReadBit(NetServer netServer, SubItem StartItem, out int Length)
        {
            try
            {
                #region 处理OperationLength reads and writes：具体操作长度根据详细的FX PLC通信手顺书确定
                // Bit reads are capped at 256 points and clipped so the block stays inside the
                // device range. X/Y from number 0 reads 256, and from 15 reads 241. M below 7680
                // ends at 7680 (M7600 reads 80), from 8000 it ends at 8512, and numbers 7680 to
                // 7999 get length 0. S, TS and CS clip at 4096, 512 and 256. Other types keep
                // their previous OperationLength.
                if (StartItem.AddressType == "X" || StartItem.AddressType == "Y")
                {
                    if ((StartItem.AddressNumber + 256) > 256)
                    {
                        StartItem.OperationLength = 256 - StartItem.AddressNumber;
                    }
                    else
                    {
                        StartItem.OperationLength = 256;
                    }
                }
                else if (StartItem.AddressType == "M")
                {
                    if (StartItem.AddressNumber <= 7679)
                    {
                        if ((StartItem.AddressNumber + 256) > 7680)
                        {
                            StartItem.OperationLength = 7680 - StartItem.AddressNumber;
                        }
                        else
                        {
                            StartItem.OperationLength = 256;
                        }
                    }
                    else if (StartItem.AddressNumber >= 8000)
                    {
                        if ((StartItem.AddressNumber + 256) > 8512)
                        {
                            StartItem.OperationLength = 8512 - StartItem.AddressNumber;
                        }
                        else
                        {
                            StartItem.OperationLength = 256;
                        }
                    }
                    else
                    {
                        StartItem.OperationLength = 0;
                    }
                }
                else if (StartItem.AddressType == "S")
                {
                    if ((StartItem.AddressNumber + 256) > 4096)
                    {
                        StartItem.OperationLength = 4096 - StartItem.AddressNumber;
                    }
                    else
                    {
                        StartItem.OperationLength = 256;
                    }
                }
                else if (StartItem.AddressType == "TS")
                {
                    if ((StartItem.AddressNumber + 256) > 512)
                    {
                        StartItem.OperationLength = 512 - StartItem.AddressNumber;
                    }
                    else
                    {
                        StartItem.OperationLength = 256;
                    }
                }
                else if (StartItem.AddressType == "CS")
                {
                    if ((StartItem.AddressNumber + 256) > 256)
                    {
                        StartItem.OperationLength = 256 - StartItem.AddressNumber;
                    }
                    else
                    {
                        StartItem.OperationLength = 256;
                    }
                }
                #endregion
                // Request layout: a fixed four-byte header whose first byte is the command (00
                // here), the start number as four bytes, the device code as two bytes, and the
                // point count as two bytes. Multi-byte fields use BitConverter order, which is
                // little-endian on common platforms.
                byte[] b1 = new byte[] { 0X00, 0XFF, 0X0A, 0X00 };
                byte[] b2 = BitConverter.GetBytes(StartItem.AddressNumber);
                // Enum.Parse throws for a type name missing from FXSoftElementEnum. The catch then
                // returns an empty packet with Length 2.
                int b3 = (int)(FXSoftElementEnum)Enum.Parse(typeof(FXSoftElementEnum), StartItem.AddressType);
                byte[] b33 = BitConverter.GetBytes(short.Parse(b3.ToString()));
                // A full block of 256 points is sent as count 0.
                byte[] b4 = BitConverter.GetBytes(short.Parse(StartItem.OperationLength >= 256 ? "0" : StartItem.OperationLength.ToString()));

                byte[] bRead = new byte[b1.Length + b2.Length + b33.Length + b4.Length];
                b1.CopyTo(bRead, 0);
                b2.CopyTo(bRead, b1.Length);
                b33.CopyTo(bRead, b1.Length + b2.Length);
                b4.CopyTo(bRead, b1.Length + b2.Length + b33.Length);
                // The reply packs two points per byte after a two-byte header: 256 points expect
                // 130 bytes and 241 points expect 123.
                Length = (int)Math.Ceiling(StartItem.OperationLength / 2d) + 2;
                return bRead;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EX, "", this.ServerItem.Name);
                Length = 2;
                return new byte[] { };
            }
        }
        /// <summary>
        /// 解析一个读取的字节数据包
        /// </summary>
        /// <param name="recdata"></param>
        /// <param name="StartItem"></param>
        /// <param name="Errors"></param>
        /// <returns></returns>
        private List<SubItem> ReturnReadBit(byte[] recdata, SubItem StartItem, out int Errors)
        {
            try
            {
                List<SubItem> ReSubItems = new List<SubItem>();
                // A good reply starts with 0x80 0x00. A shorter reply or another start sets Errors
                // to 100 and returns an empty list, while an exception returns null. Either way,
                // Operation_Complete returns early.
                if (recdata.Length > 2)
                {
                    if (recdata[0] == 0X80 && recdata[1] == 0X00)
                    {
                        Errors = 0;
                        // Each hex digit of the data is one point: byte 0x10 gives '1' for the
                        // start number and '0' for the next. Digits beyond OperationLength, such
                        // as the padding nibble of an odd count, are skipped. The stored value is
                        // the char '0' or '1'.
                        string strisOpened = Regex.Replace(BitConverter.ToString(recdata, 2), "-", "");
                        SubItem rsItem;
                        for (int i = 0; i < strisOpened.Length; i++)
                        {
                            if (StartItem.OperationLength > i)
                            {
                                rsItem = new SubItem();
                                rsItem.AddressType = StartItem.AddressType;
                                rsItem.AddressNumber = StartItem.AddressNumber + i;
                                rsItem.Address = rsItem.AddressType + rsItem.AddressNumber.ToString().PadLeft(5, '0');
                                rsItem.Value = strisOpened[i];
                                ReSubItems.Add(rsItem);
                            }
                        }
                    }
                    else
                    {
                        Errors = 100;
                    }
                }
                else
                {
                    Errors = 100;
                }
                //操作完成
                return ReSubItems;
            }
            catch (Exception ex)
            {
                Errors = 0;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EX, "", ServerItem.Name);
                return null;
            }
        }
        /// <summary>
        /// 创建一个读取的字节数据包
        /// </summary>
        /// <param name="netServer"></param>
        /// <param name="StartItem"></param>
        /// <param name="Length"></param>
        /// <returns></returns>
        private byte[] BuildReadByte(NetServer netServer, SubItem StartItem, out int Length)
        {
            try
            {
                #region 处理OperationLength reads and writes：具体操作长度根据详细的FX PLC通信手顺书确定
                // Word reads are capped at 64 words, or 32 counters for CN, and clipped at the top
                // of each range. D from 8000 ends at 8512 (D8500 reads 12). R clips at 32768, TN
                // at 512 and CN at 256. Other types keep their previous OperationLength.
                if (StartItem.AddressType == "D")
                {
                    if (StartItem.AddressNumber <= 7999)
                    {
                        // Ordinary D registers stop at 7999, so a block near the top is cut to end
                        // at 7999; from 7936 upward the length becomes 8000 minus the start, so
                        // D7950 reads 50 words.
                        if ((StartItem.AddressNumber + 64) >= 8000)
                        {
                            StartItem.OperationLength = 8000 - StartItem.AddressNumber;
                        }
                        else
                        {
                            StartItem.OperationLength = 64;
                        }
                    }
                    else if (StartItem.AddressNumber >= 8000)
                    {
                        //特殊寄存器
                        if ((StartItem.AddressNumber + 64) >= 8512)
                        {
                            StartItem.OperationLength = 8512 - StartItem.AddressNumber;
                        }
                        else
                        {
                            StartItem.OperationLength = 64;
                        }
                    }
                    else
                    {
                        StartItem.OperationLength = 0;
                    }
                }
                else if (StartItem.AddressType == "R")
                {
                    if (StartItem.AddressNumber + 64 >= 32768)
                    {
                        StartItem.OperationLength = 32768 - StartItem.AddressNumber;
                    }
                    else
                    {
                        StartItem.OperationLength = 64;
                    }
                }
                else if (StartItem.AddressType == "TN")
                {
                    if ((StartItem.AddressNumber + 64) > 512)
                    {
                        StartItem.OperationLength = 512 - StartItem.AddressNumber;
                    }
                    else
                    {
                        StartItem.OperationLength = 64;
                    }
                }
                else if (StartItem.AddressType == "CN")
                {
                    if ((StartItem.AddressNumber + 32) > 256)
                    {
                        StartItem.OperationLength = 256 - StartItem.AddressNumber;
                    }
                    else
                    {
                        StartItem.OperationLength = 32;
                    }
                }
                #endregion
                // Same layout as the bit request, but with command 01.
                byte[] b1 = new byte[] { 0X01, 0XFF, 0X0A, 0X00 };
                byte[] b2 = BitConverter.GetBytes(StartItem.AddressNumber);
                int b3 = (int)(FXSoftElementEnum)Enum.Parse(typeof(FXSoftElementEnum), StartItem.AddressType);
                byte[] b33 = BitConverter.GetBytes(short.Parse(b3.ToString()));
                // For CN the count is doubled, because each counter value takes two words.
                byte[] b4 = BitConverter.GetBytes(StartItem.AddressType == "CN" ? short.Parse((StartItem.OperationLength * 2).ToString()) : short.Parse(StartItem.OperationLength.ToString()));

                byte[] bRead = new byte[b1.Length + b2.Length + b33.Length + b4.Length];
                b1.CopyTo(bRead, 0);
                b2.CopyTo(bRead, b1.Length);
                b33.CopyTo(bRead, b1.Length + b2.Length);
                b4.CopyTo(bRead, b1.Length + b2.Length + b33.Length);
                // Reply size is the two-byte header plus two bytes per word, or four per CN
                // counter. 64 words expect 130 bytes, and so do 32 counters.
                Length = StartItem.OperationLength * (StartItem.AddressType == "CN" ? 4 : 2) + 2;
                return bRead;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EX, "", ServerItem.Name);
                Length = 2;
                return new byte[] { };
            }
        }
        /// <summary>
        /// 解析一个读取的字节数据包
        /// </summary>
        /// <param name="recdata"></param>
        /// <param name="StartItem"></param>
        /// <param name="Errors"></param>
        /// <returns></returns>
        private List<SubItem> ReturnReadByte(byte[] recdata, SubItem StartItem, out int Errors)
        {
            try
            {
                List<SubItem> ReSubItems = new List<SubItem>();
                if (recdata.Length > 2)
                {
                    // A good reply starts with 0x81 0x00. The data after it is hex-encoded and cut
                    // into fixed groups, one per number from the start number. Error handling is
                    // the same as for bit reads.
                    if (recdata[0] == 0X81 && recdata[1] == 0X00)
                    {
                        Errors = 0;
                        string Values = Regex.Replace(BitConverter.ToString(recdata, 2), "-", "");
                        if (StartItem.AddressType == "CN")
                        {
                            //32
                            Match[] vList = Regex.Matches(Values, @"\w{" + 8 + @"}").Cast<Match>().ToArray();

                            // CN values are eight hex digits. Parsing them as UInt32 and writing
                            // them back through BitConverter reverses the bytes on a little-endian
                            // machine, so reply bytes 10 27 00 00 become "00002710" (10000).
                            // Trailing digits short of a full group are ignored.
                            for (int i = 0; i < vList.Length; i++)
                            {
                                SubItem PlcSub = new SubItem();
                                PlcSub.AddressType = StartItem.AddressType;
                                PlcSub.AddressNumber = StartItem.AddressNumber + i;
                                PlcSub.Address = PlcSub.AddressType + PlcSub.AddressNumber.ToString().PadLeft(5, '0');
                                byte[] r1 = BitConverter.GetBytes(Convert.ToUInt32(vList[i].ToString(), 16));
                                PlcSub.Value = Regex.Replace(BitConverter.ToString(r1), "-", "");
                                ReSubItems.Add(PlcSub);
                            }
                        }
                        else
                        {
                            // Other words take four digits the same way: reply bytes 34 12 become
                            // "1234", the register value in big-endian hex.
                            Match[] vList = Regex.Matches(Values, @"\w{" + 4 + @"}").Cast<Match>().ToArray();
                            for (int i = 0; i < vList.Length; i++)
                            {
                                SubItem PlcSub = new SubItem();
                                PlcSub.AddressType = StartItem.AddressType;
                                PlcSub.AddressNumber = StartItem.AddressNumber + i;
                                PlcSub.Address = PlcSub.AddressType + PlcSub.AddressNumber.ToString().PadLeft(5, '0');
                                byte[] r1 = BitConverter.GetBytes(Convert.ToUInt16(vList[i].ToString(), 16));
                                PlcSub.Value = Regex.Replace(BitConverter.ToString(r1), "-", "");
                                ReSubItems.Add(PlcSub);
                            }
                        }
                    }
                    else
                    {
                        Errors = 100;
                    }
                }
                else
                {
                    Errors = 100;
                }
                return ReSubItems;
            }
            catch (Exception ex)
            {
                Errors = 0;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EX, "", ServerItem.Name);
                return null;
            }
        }
        /// <summary>
        /// 创建一个批量写bit的字节数据包
        /// </summary>
        /// <param name="netServer">服务</param>
        /// <param name="netCallBack">网络回调参数</param>
        /// <param name="Length">字节长度</param>
        /// <returns>字节数据包</returns>
        private byte[] BuildWriteRandomBit(NetServer netServer, NetCallback netCallBack, out int Length)
        {
            try
            {
                // Random bit write, command 04: a two-byte entry count, then for each entry its
                // number as four bytes, its device code as two bytes and one value byte. Length 2
                // is the expected reply, the header only.
                byte[] b1 = new byte[] { 0X04, 0XFF, 0X0A, 0X00 };
                byte[] b2 = BitConverter.GetBytes(short.Parse(netCallBack.ItemValues.Count.ToString()));
                List<byte> b5 = new List<byte>();
                foreach (SubItem item in netCallBack.ItemValues)
                {
                    //X Y已在加载时按八进制转换
                    byte[] b3 = BitConverter.GetBytes(item.AddressNumber);
                    int b31 = (int)(FXSoftElementEnum)Enum.Parse(typeof(FXSoftElementEnum), item.AddressType);
                    byte[] b32 = BitConverter.GetBytes(short.Parse(b31.ToString()));
                    // The value is parsed as hex, so it must be the 0 or 1 that OperationAddress
                    // stored. Other text throws, and the catch returns an empty packet.
                    byte b4 = Convert.ToByte(item.Value.ToString(), 16);
                    b5.AddRange(b3);
                    b5.AddRange(b32);
                    b5.Add(b4);
                }

                byte[] bRun = new byte[b1.Length + b2.Length + b5.Count];
                b1.CopyTo(bRun, 0);
                b2.CopyTo(bRun, b1.Length);
                b5.CopyTo(bRun, b1.Length + b2.Length);
                Length = 2;
                return bRun;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EX, "", ServerItem.Name);
                Length = 2;
                return new byte[] { };
            }
        }
        /// <summary>
        /// 解析一个批量写bit的字节数据包
        /// </summary>
        /// <param name="recdata">返回数据包</param>
        /// <param name="netCallBack">网络回调参数</param>
        /// <param name="Errors">错误编码</param>
        /// <returns>处理过返回值的变量</returns>
        private List<SubItem> ReturnWriteRandomBit(byte[] recdata, NetCallback netCallBack, out int Errors)
        {
            try
            {
                //和批量写byte返回类似
                List<SubItem> ReSubItems = new List<SubItem>();
                // Accepts a reply of at least two bytes starting 0x84 0x00. It returns a copy of
                // every sent entry, with Address padded to five digits, for Operation_Complete to
                // match by type and number.
                if (recdata.Length >= 2)
                {
                    if (recdata[0] == 0X84 && recdata[1] == 0X00)
                    {
                        Errors = 0;
                        SubItem plcSub;
                        for (int i = 0; i < netCallBack.ItemValues.Count; i++)
                        {
                            plcSub = new SubItem();
                            plcSub.AddressType = netCallBack.ItemValues[i].AddressType;
                            plcSub.AddressNumber = netCallBack.ItemValues[i].AddressNumber;
                            plcSub.Address = plcSub.AddressType + plcSub.AddressNumber.ToString().PadLeft(5, '0');
                            ReSubItems.Add(plcSub);
                        }
                    }
                    else
                    {
                        Errors = 100;
                    }
                }
                else
                {
                    Errors = 100;
                }
                return ReSubItems;
            }
            catch (Exception ex)
            {
                Errors = 0;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EX, "", ServerItem.Name);
                return null;
            }
        }
        /// <summary>
        /// 创建一个写bit的字节数据包
        /// </summary>
        /// <param name="netServer">服务</param>
        /// <param name="netCallBack">网络回调参数</param>
        /// <param name="Length">字节长度</param>
        /// <returns>字节数据包</returns>
        private byte[] BuildWriteBit(NetServer netServer, NetCallback netCallBack, out int Length)
        {
            try
            {
                // Contiguous bit write, command 02: start number, device code and point count,
                // followed by the values packed two per byte.
                byte[] b1 = new byte[] { 0X02, 0XFF, 0X0A, 0X00 };
                byte[] b2 = BitConverter.GetBytes((netCallBack.StartItem.AddressType == "X" || netCallBack.StartItem.AddressType == "Y") ? Convert.ToInt16(netCallBack.StartItem.AddressNumber.ToString(), 8) : netCallBack.StartItem.AddressNumber);
                int b3 = (int)(FXSoftElementEnum)Enum.Parse(typeof(FXSoftElementEnum), netCallBack.StartItem.AddressType);
                byte[] b33 = BitConverter.GetBytes(short.Parse(b3.ToString()));
                byte[] b4 = BitConverter.GetBytes(short.Parse(netCallBack.ItemValues.Count.ToString()));

                int moreLength = (int)Math.Ceiling(netCallBack.ItemValues.Count / 2d) * 2;

                // Values are joined as text and padded with '0' to an even digit count, then each
                // pair becomes one byte. For example, points 1, 0, 1 give "1010", sent as 0x10
                // 0x10.
                string a4 = string.Join<object>("", netCallBack.ItemValues.Select(v => v.Value)).PadRight(moreLength, '0');

                Match[] mc = Regex.Matches(a4, @"\w{" + 2 + @"}").Cast<Match>().ToArray();
                byte[] v1 = new byte[mc.Length];
                for (int i = 0; i < v1.Length; i++)
                {
                    v1[i] = Convert.ToByte(mc[i].ToString(), 16);
                }

                byte[] bRun = new byte[b1.Length + b2.Length + b33.Length + b4.Length + v1.Length];
                b1.CopyTo(bRun, 0);
                b2.CopyTo(bRun, b1.Length);
                b33.CopyTo(bRun, b1.Length + b2.Length);
                b4.CopyTo(bRun, b1.Length + b2.Length + b33.Length);
                v1.CopyTo(bRun, b1.Length + b2.Length + b33.Length + b4.Length);
                Length = 2;
                return bRun;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EX, "", ServerItem.Name);
                Length = 2;
                return new byte[] { };
            }
        }
        /// <summary>
        /// 解析一个写bit的字节数据包
        /// </summary>
        /// <param name="recdata">返回数据包</param>
        /// <param name="netCallBack">网络回调参数</param>
        /// <param name="Errors">错误编码</param>
        /// <returns>处理过返回值的变量</returns>
        private List<SubItem> ReturnWriteBit(byte[] recdata, NetCallback netCallBack, out int Errors)
        {
            try
            {
                //和批量写byte返回类似
                List<SubItem> ReSubItems = new List<SubItem>();
                // Same as the random-bit parser, but it expects 0x82 0x00.
                if (recdata.Length >= 2)
                {
                    if (recdata[0] == 0X82 && recdata[1] == 0X00)
                    {
                        Errors = 0;
                        SubItem plcSub;
                        for (int i = 0; i < netCallBack.ItemValues.Count; i++)
                        {
                            plcSub = new SubItem();
                            plcSub.AddressType = netCallBack.ItemValues[i].AddressType;
                            plcSub.AddressNumber = netCallBack.ItemValues[i].AddressNumber;
                            plcSub.Address = plcSub.AddressType + plcSub.AddressNumber.ToString().PadLeft(5, '0');
                            ReSubItems.Add(plcSub);
                        }
                    }
                    else
                    {
                        Errors = 100;
                    }
                }
                else
                {
                    Errors = 100;
                }
                return ReSubItems;
            }
            catch (Exception ex)
            {
                Errors = 0;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EX, "", ServerItem.Name);
                return null;
            }
        }
        /// <summary>
        /// 创建一个批量写byte的字节数据包
        /// </summary>
        /// <param name="netServer">服务</param>
        /// <param name="netCallBack">网络回调参数</param>
        /// <param name="Length">字节长度</param>
        /// <returns>字节数据包</returns>
        private byte[] BuildWriteByte(NetServer netServer, NetCallback netCallBack, out int Length)
        {
            try
            {
                // Contiguous word write, command 03: start number, device code, word count
                // (doubled for CN), then each value. The CN checks read the StartItem field;
                // OperationAddress sets it and netCallBack.StartItem to the same entry.
                byte[] b1 = new byte[] { 0X03, 0XFF, 0X0A, 0X00 };
                byte[] b2 = BitConverter.GetBytes(netCallBack.StartItem.AddressNumber);
                int b3 = (int)(FXSoftElementEnum)Enum.Parse(typeof(FXSoftElementEnum), netCallBack.StartItem.AddressType);
                byte[] b33 = BitConverter.GetBytes(short.Parse(b3.ToString()));
                byte[] b4;
                if (StartItem.AddressType == "CN")
                {
                    b4 = BitConverter.GetBytes(short.Parse((netCallBack.ItemValues.Count * 2).ToString()));
                }
                else
                {
                    b4 = BitConverter.GetBytes(short.Parse(netCallBack.ItemValues.Count.ToString()));
                }
                // Each Value is hex text staged by WriteRun, or the zero default from
                // OperationAddress.
                string[] s5 = netCallBack.ItemValues.Select(v => v.Value.ToString()).ToArray<string>();
                List<byte> b5 = new List<byte>();
                for (int i = 0; i < s5.Length; i++)
                {
                    if (StartItem.AddressType == "CN")
                    {
                        // A CN value is eight hex digits written as four bytes in BitConverter
                        // order: "00002710" is sent as 10 27 00 00.
                        byte[] b6 = BitConverter.GetBytes(Convert.ToInt32(s5[i].ToString(), 16));
                        b5.AddRange(b6);
                    }
                    else
                    {
                        // Other values are four hex digits sent as two bytes: "1234" is sent as 34
                        // 12. Convert.ToInt16 with base 16 reads "FFFF" as -1. Text that is not
                        // hex throws, and the catch returns an empty packet.
                        byte[] b6 = BitConverter.GetBytes(Convert.ToInt16(s5[i].ToString(), 16));
                        b5.AddRange(b6);
                    }
                }
                byte[] bRun = new byte[b1.Length + b2.Length + b33.Length + b4.Length + b5.Count];
                b1.CopyTo(bRun, 0);
                b2.CopyTo(bRun, b1.Length);
                b33.CopyTo(bRun, b1.Length + b2.Length);
                b4.CopyTo(bRun, b1.Length + b2.Length + b33.Length);
                b5.CopyTo(bRun, b1.Length + b2.Length + b33.Length + b4.Length);
                // The reply is only the two-byte header.
                Length = 2;
                return bRun;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EX, "", ServerItem.Name);
                Length = 2;
                return new byte[] { };
            }
        }
        /// <summary>
        /// 解析一个批量写byte的字节数据包
        /// </summary>
        /// <param name="recdata">返回数据包</param>
        /// <param name="netCallBack">网络回调参数</param>
        /// <param name="Errors">错误编码</param>
        /// <returns>处理过返回值的变量</returns>
        private List<SubItem> ReturnWriteByte(byte[] recdata, NetCallback netCallBack, out int Errors)
        {
            try
            {
                List<SubItem> ReSubItems = new List<SubItem>();
                if (recdata.Length >= 2)
                {
                    // Expects a reply of at least two bytes starting 0x83 0x00, and echoes every
                    // sent entry. Address is padded to five digits when the StartItem field is R,
                    // and to four otherwise.
                    if (recdata[0] == 0X83 && recdata[1] == 0X00)
                    {
                        Errors = 0;
                        SubItem plcSub;
                        for (int i = 0; i < netCallBack.ItemValues.Count; i++)
                        {
                            plcSub = new SubItem();
                            plcSub.AddressType = netCallBack.ItemValues[i].AddressType;
                            plcSub.AddressNumber = netCallBack.ItemValues[i].AddressNumber;
                            plcSub.Address = plcSub.AddressType + plcSub.AddressNumber.ToString().PadLeft((this.StartItem.AddressType == "R" ? 5 : 4), '0');
                            ReSubItems.Add(plcSub);
                        }
                    }
                    else
                    {
                        Errors = 100;
                    }
                }
                else
                {
                    Errors = 100;
                }
                return ReSubItems;
            }
            catch (Exception ex)
            {
                Errors = 0;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EX, "", ServerItem.Name);
                return null;
            }
        }
        #endregion
    }
}
