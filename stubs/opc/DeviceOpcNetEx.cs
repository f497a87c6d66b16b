// Stand-in for the OPC DA client library "DeviceOpcNetEx" (an outside program's client, here
// without any OPC server): Server implements DeviceServiceEx.IOPCServer over memory. Groups hold
// their items in memory, writes land in them, reads return what was written, and the completion
// and data-change events fire. With no PLC behind it, a PC request handshake completes at once
// and the PLC never starts a request of its own.
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceServiceEx;
using DeviceServiceEx.Device;
using DeviceServiceEx.Handshake;
using DeviceServiceEx.NetWork.ReceiveEvent;
using DeviceServiceEx.OPCDevice;

namespace DeviceOpcNetEx
{
    public class Server : IOPCServer
    {
        public event ServerShutDownEventHandler ServerShutDown;

        Dictionary<string, Group<Item>> listGroups = new Dictionary<string, Group<Item>>();
        public Dictionary<string, Group<Item>> ListGroups { get { return listGroups; } }

        public bool ConnectRemoteServer(Server<Channel<Group<Item>>> DeviceServer)
        {
            return DeviceServer != null;
        }

        public void DisConnectRemoteServer()
        {
            listGroups.Clear();
        }

        public IOPCGroup CreateGroup(Group<Item> Group, DataChangeEventHandler DataChange)
        {
            if (Group.ListItems == null) Group.ListItems = new List<Item>();
            for (int i = 0; i < Group.ListItems.Count; i++)
            {
                Group.ListItems[i].ClientHandle = i + 1;
                Group.ListItems[i].ServerHandle = i + 1;
                Group.ListItems[i].Quality = "Good";
            }
            listGroups[Group.Name] = Group;
            return new MemoryGroup(Group, DataChange);
        }

        public IOPCGroup CreateGroup(Channel<Group<Item>> Channel, string GroupName, DataChangeEventHandler DataChange)
        {
            return CreateGroup(Channel.ListItems.First(g => g.Name == GroupName), DataChange);
        }

        public IMonitorDevice CreateMonitor(string LogName)
        {
            return new Monitor();
        }

        public IPCRequestHandshake CreatePCRequestHandshake(Channel<Group<Item>> Channel, string GroupName)
        {
            return new PCRequest();
        }

        public IPLCRepuestHandshake CreatePLCRepuestHandshake(Channel<Group<Item>> Channel, string GroupName)
        {
            return new PLCRequest();
        }

        class MemoryGroup : IOPCGroup
        {
            public event AsyncReadCompleteEventHandler AsyncReadComplete;
            public event AsyncWriteCompleteEventHandler AsyncWriteComplete;
            public Group<Item> DeviceGroup { get; set; }
            DataChangeEventHandler dataChange;

            public MemoryGroup(Group<Item> group, DataChangeEventHandler DataChange)
            {
                DeviceGroup = group;
                dataChange = DataChange;
            }

            Item Find(Item item)
            {
                return DeviceGroup.ListItems.First(i => i.ItemID == item.ItemID);
            }

            static void Store(Item item, object value)
            {
                item.Value = value;
                decimal d;
                if (value is bool) d = (bool)value ? 1 : 0;
                else if (!decimal.TryParse(Convert.ToString(value), out d)) return;
                item.BooleanValue = d != 0;
                item.DecimalValue = (int)d;
            }

            Item[] Land(Item[] ItemValues)
            {
                foreach (Item v in ItemValues)
                {
                    Store(Find(v), v.Value);
                    v.ResultID = true;
                }
                // Every written item goes to the data-change handler, whether its value changed or
                // not, with null for the first two arguments. An OPC DA server reports only items
                // whose value or quality changed, at the group's update rate.
                if (dataChange != null) dataChange(null, null, ItemValues.Select(Find).ToArray());
                return ItemValues;
            }

            /// <summary>
            /// The completion event fires on the caller's thread before AsyncRead returns. Under
            /// OPC DA, a read completion arrives through a callback after the request has returned.
            /// </summary>
            public void AsyncRead(object requestHandle)
            {
                if (AsyncReadComplete != null) AsyncReadComplete(DeviceGroup.ListItems.ToArray(), requestHandle);
            }

            public void AsyncRead(Item[] ItemValues, object requestHandle)
            {
                foreach (Item v in ItemValues)
                {
                    Item s = Find(v);
                    v.Value = s.Value;
                    v.BooleanValue = s.BooleanValue;
                    v.DecimalValue = s.DecimalValue;
                    v.Quality = s.Quality;
                    v.ResultID = true;
                }
                if (AsyncReadComplete != null) AsyncReadComplete(ItemValues, requestHandle);
            }

            public void AsyncWrite(Item ItemValue, object requestHandle)
            {
                AsyncWrite(new Item[] { ItemValue }, requestHandle);
            }

            public void AsyncWrite(Item[] ItemValues, object requestHandle)
            {
                Land(ItemValues);
                if (AsyncWriteComplete != null) AsyncWriteComplete(ItemValues, requestHandle);
            }

            public void AsyncWrite(IDevicePropertySets Device, object Value, object requestHandle)
            {
                Item item = ((ItemProperty)Device).Item;
                AsyncWrite(new Item { ItemID = item.ItemID, Name = item.Name, Value = Value }, requestHandle);
            }

            public void Write(Item[] ItemValues, object requestHandle)
            {
                Land(ItemValues);
            }

            public void Write(Dictionary<string, int> ItemValues)
            {
                Land(ItemValues.Select(kv => new Item { ItemID = DeviceGroup.ListItems.First(i => i.Name == kv.Key).ItemID, Value = kv.Value }).ToArray());
            }

            public List<IDevicePropertySets> GetItems(string Name)
            {
                return DeviceGroup.ListItems.Where(i => i.Name == Name).Select(i => (IDevicePropertySets)new ItemProperty { Item = i }).ToList();
            }

            public void Refresh()
            {
                if (dataChange != null) dataChange(null, null, DeviceGroup.ListItems.ToArray());
            }

            public bool ResetDeviceGroupValue()
            {
                foreach (Item i in DeviceGroup.ListItems) Store(i, 0);
                return true;
            }
        }

        class ItemProperty : IDevicePropertySets
        {
            public Item Item;
            public object DeviceValue { get { return Item.Value; } set { Item.Value = value; } }
        }

        class Monitor : IMonitorDevice
        {
            public event DeviceActionEventArgs DeviceActionComplete;
            bool deviceValue;
            public bool DeviceValue
            {
                get { return deviceValue; }
                set
                {
                    if (deviceValue == value) return;
                    deviceValue = value;
                    if (DeviceActionComplete != null) DeviceActionComplete(value ? "1" : "0");
                }
            }
        }

        class PCRequest : IPCRequestHandshake
        {
            public event DeviceActionEventArgs DeviceActionComplete;
            public void DeviceAction() { if (DeviceActionComplete != null) DeviceActionComplete("1"); }
            public void Refresh() { }
        }

        class PLCRequest : IPLCRepuestHandshake
        {
            public event DeviceActionEventArgs DeviceActionComplete;
            public event DeviceActionEventArgs RequestOFFComplete;
            public event DeviceActionEventArgs StartOFFComplete;
            public event DeviceActionEventArgs ReceiveONComplete;
            public event DeviceActionEventArgs ReceiveOFFComplete;
            public void ReceiveON() { if (ReceiveONComplete != null) ReceiveONComplete("1"); }
            public void ReceiveOFF() { if (ReceiveOFFComplete != null) ReceiveOFFComplete("0"); }
            public void GetRequestOFF() { if (RequestOFFComplete != null) RequestOFFComplete("0"); }
            public void Refresh() { }
            bool start, request;
            public bool Start { get { return start; } set { Set(ref start, value); } }
            public bool Request { get { return request; } set { Set(ref request, value); } }
            void Set(ref bool point, bool value)
            {
                bool before = start && request;
                point = value;
                if (!before && start && request && DeviceActionComplete != null) DeviceActionComplete("1");
            }
        }
    }
}
