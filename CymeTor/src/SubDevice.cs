/*
 * Routes device work to pluggable drivers by model symbol. MEF supplies the driver operations
 * through the ImportMany collection, each tagged with a Symbol in its metadata. DeviceSwitch
 * connects a device to every operation with that symbol and hooks its completion event, while
 * ReadRun and WriteRun forward requests the same way. Completions from any operation are relayed
 * through this class's own OperationComplete event.
 */
namespace CymeTor
{
    using DriverObject;
    using Operation;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Threading;

    [Export(typeof(IController))]
    internal class SubDevice : IController
    {
        [ImportMany]
        private IEnumerable<Lazy<IOperation, IOperationData>> operations;
        /// <summary>
        /// Combined delegate behind the OperationComplete event, changed only through the accessors
        /// below.
        /// </summary>
        private Action<bool, List<SubItem>> o;

        public void DeviceSwitch(string Symbol, Device<Group<Item>> ServerItem)
        {
            try
            {
                foreach (Lazy<IOperation, IOperationData> move in this.operations)
                {
                    if (move.Metadata.Symbol.Equals(Symbol))
                    {
                        // Removing before adding keeps one subscription per operation even when
                        // several devices share a model.
                        move.Value.OperationComplete -= new Action<bool, List<SubItem>>(this.Value_OperationComplete);
                        move.Value.OperationComplete += new Action<bool, List<SubItem>>(this.Value_OperationComplete);
                        move.Value.Connect(ServerItem);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Relays a driver completion to this class's subscribers; with none attached, the result
        /// is dropped.
        /// </summary>
        private void Value_OperationComplete(bool brw, List<SubItem> ItemValues)
        {
            try
            {
                if (this.o != null)
                {
                    this.o(brw, ItemValues);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        public event Action<bool, List<SubItem>> OperationComplete
        {
            // Adds the handler without a lock. The current delegate is combined with the new one
            // and published only if the field still holds the value read; otherwise the loop
            // retries with the newer value.
            add
            {
                Action<bool, List<SubItem>> action;
                Action<bool, List<SubItem>> o = this.o;
                do
                {
                    action = o;
                    Action<bool, List<SubItem>> action3 = (Action<bool, List<SubItem>>)Delegate.Combine(action, value);
                    o = Interlocked.CompareExchange<Action<bool, List<SubItem>>>(ref this.o, action3, action);
                }
                while (o != action);
            }
            // Same compare-and-retry loop as add, removing the handler instead.
            remove
            {
                Action<bool, List<SubItem>> action;
                Action<bool, List<SubItem>> o = this.o;
                do
                {
                    action = o;
                    Action<bool, List<SubItem>> action3 = (Action<bool, List<SubItem>>)Delegate.Remove(action, value);
                    o = Interlocked.CompareExchange<Action<bool, List<SubItem>>>(ref this.o, action3, action);
                }
                while (o != action);
            }
        }

        /// <summary>
        /// Sends the items to every operation whose symbol matches; an exception in one is logged
        /// and skips the remaining operations.
        /// </summary>
        public void ReadRun(string Symbol, string DeviceName, List<SubItem> ItemValues)
        {
            try
            {
                foreach (Lazy<IOperation, IOperationData> move in this.operations)
                {
                    if (move.Metadata.Symbol.Equals(Symbol))
                    {
                        move.Value.ReadRun(DeviceName, ItemValues);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Same symbol-based dispatch as ReadRun, for write requests.
        /// </summary>
        public void WriteRun(string Symbol, string DeviceName, List<SubItem> ItemValues)
        {
            try
            {
                foreach (Lazy<IOperation, IOperationData> move in this.operations)
                {
                    if (move.Metadata.Symbol.Equals(Symbol))
                    {
                        move.Value.WriteRun(DeviceName, ItemValues);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
    }
}
