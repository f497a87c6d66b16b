using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ElmeRen.MicroScale.Business.PropertyUI.DProperty;

namespace AutoScale
{
    /// <summary>
    /// 流量监控 (menu M068 "Monitorflow"): one line per bucket of the running machine, live from
    /// its TankNotify (material, stock, feeding speed, work order); the power row shows the
    /// machine state. The start windows set the DataContexts to ss.TanksRealTime/MachineRealTime.
    /// </summary>
    public partial class TankFlow : Window
    {
        public TankFlow(TanksNotify tanks)
        {
            InitializeComponent();
            for (int i = 1; i <= 48; i++)
            {
                string tank = string.Format("TankNotify_NO_{0:00}.", i);
                TankNotify tn;
                try
                {
                    tn = (TankNotify)typeof(TanksNotify).GetProperty("TankNotify_NO_" + i.ToString("00")).GetValue(tanks);
                }
                catch (System.Reflection.TargetInvocationException)
                {
                    break; // the machine has fewer buckets
                }
                if (tn == null) break;
                foreach (string field in new[] { "ChannelNo", "MaterialNo", "BucketNoStock", "Speed", "WorkOrderNO" })
                {
                    TextBlock tb = new TextBlock();
                    tb.SetBinding(TextBlock.TextProperty, new Binding(tank + field) { Mode = BindingMode.OneWay });
                    TankRealTime.Children.Add(tb);
                }
            }
        }
    }
}
