/*
 * Exports one IOperation through MEF, tagged with a Symbol metadata value so that a host can
 * choose it by that symbol, and keeps one OperationFx3u per device name. Connect builds the
 * device's operation, relays its OperationComplete to this plugin's own event and stores it under
 * the device name. ReadRun and WriteRun hand their item lists to the stored operation and silently
 * do nothing for a name that was never connected, so Connect must come first.
 */
using DriverObject;
using Operation;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
namespace VanFxView
{
    /// <summary>
    /// 插件:CymeTor 按设备型号 Melvirix_Fx3u 加载,每台设备一个 OperationFx3u
    /// </summary>
    [Export(typeof(IOperation))]
    [ExportMetadata("Symbol", "Melvirix_Fx3u")]
    public class OperationFx3uPlugin : IOperation
    {
        private Dictionary<string, OperationFx3u> Operations = new Dictionary<string, OperationFx3u>();

        public event Action<bool, List<SubItem>> OperationComplete;

        public int Connect(Device<Group<Item>> ServerItem)
        {
            OperationFx3u operation = new OperationFx3u(ServerItem);
            // The relay checks for subscribers at the moment each completion is raised, so
            // handlers attached to the plugin after Connect still receive it.
            operation.OperationComplete += (brw, ItemValues) =>
            {
                if (OperationComplete != null)
                {
                    OperationComplete(brw, ItemValues);
                }
            };
            // Connecting the same name again replaces the stored operation, and Connect always
            // returns 0.
            Operations[ServerItem.Name] = operation;
            return 0;
        }

        public void ReadRun(string DeviceName, List<SubItem> ItemValues)
        {
            OperationFx3u operation;
            if (Operations.TryGetValue(DeviceName, out operation))
            {
                operation.ReadRun(ItemValues);
            }
        }

        public void WriteRun(string DeviceName, List<SubItem> ItemValues)
        {
            OperationFx3u operation;
            if (Operations.TryGetValue(DeviceName, out operation))
            {
                operation.WriteRun(ItemValues);
            }
        }
    }
}
