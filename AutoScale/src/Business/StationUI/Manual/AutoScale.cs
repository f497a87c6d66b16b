/*
 * Adds a stock lookup for the current formula's channel to ManualScale, passing the machine ID
 * straight to the base constructor.
 */
using System;
using Common;

namespace AutoScale.Business.StationUI.Manual
{
    /// <summary>
    /// 手动称重站旁的自动秤("1"~"8", 各以其设备服务名连 PLC): 工单下载、计量、批次切换与强制结束同手动称重 ManualScale,
    /// 另可读其料桶库存
    /// </summary>
    public class AutoScale : ManualScale
    {
        public AutoScale(string MachineID)
            : base(MachineID)
        {
        }

        /// <summary>
        /// 当前配方料桶(ChannelNo)的库存(kg)写入 workOrderFormula.MaterialStock; 尚无工单时不读
        /// </summary>
        public void GetMaterialStock()
        {
            try
            {
                // With no channel number, such as before a work order is loaded, the stored stock
                // stays unchanged.
                if (string.IsNullOrEmpty(workOrderFormula.ChannelNo))
                    return;
                workOrderFormula.MaterialStock = new BLL.Manual.B_WeighingRecord().GetMaterialStock(workOrderFormula.ChannelNo);
            }
            catch (Exception ex)
            {
                // Failures are logged as database errors and swallowed, so callers never see an
                // exception and the previous stock value remains.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库);
            }
        }
    }
}
