using System;

namespace ElmeRen.MicroScale.Business.SystemConfig
{
    /// <summary>
    /// What the machine (016 ASFAB) asks of the manual-mode window: the bucket of the formula chosen for manual
    /// weighing, and the Start/Stop buttons while the PLC weighs it.
    /// </summary>
    public partial class MMScale
    {
        /// <summary>The chosen formula's bucket (ScaleConduitSerialNo); 0 before one is chosen.</summary>
        public int ScaleConduitSerialNo
        {
            get { return FormulaDetailModel == null ? 0 : FormulaDetailModel.ScaleConduitSerialNo; }
        }

        /// <summary>true while the manual weighing runs: only Stop is usable; false: Start again.</summary>
        public void WeighingButtonState(bool isWeighing)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                btnStartWeighing.IsEnabled = !isWeighing;
                btnStopWeighing.IsEnabled = isWeighing;
            }));
        }
    }
}
