using System;

namespace ElmeRen.MicroScale.Business.SystemConfig
{
    /// <summary>
    /// What the two-line machine (DSFAB) asks of the manual-mode window when line 2 weighed the chosen
    /// bucket: the chosen formula's numbers for the record, and the weight to show.
    /// </summary>
    public partial class MMScale
    {
        public string FormulaNo { get { return FormulaDetailModel == null ? "" : FormulaDetailModel.FormulaNo; } }

        public string ConduitNo { get { return FormulaDetailModel == null ? "" : FormulaDetailModel.ConduitNo; } }

        public string MaterialNo { get { return FormulaDetailModel == null ? "" : FormulaDetailModel.MaterialNo; } }

        /// <summary>the weight of the manual weighing (g, as the machine passes it), listed under the bucket</summary>
        public void WeighingComplete(double Weight)
        {
            Dispatcher.Invoke(new Action(() => lbRecords.Items.Add(string.Format("{0}  {1}  {2}", ScaleConduitSerialNo, MaterialNo, Weight))));
        }
    }
}
