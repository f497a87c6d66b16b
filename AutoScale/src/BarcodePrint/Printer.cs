using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Model;

namespace AutoScale.BarcodePrint
{
    /// <summary>
    /// 条码打印: the completion label of one station. The label "StationName" and its error label
    /// "StationName"+"Error" come from PrintSettings.xml (LoadDeviceXml); the words are filled by
    /// their Key (text before the value: the word's Text, or the language resource of that name),
    /// the barcodes with the batch barcode, and the label goes to the printer (TSCBarcodePrint).
    /// </summary>
    public class Printer
    {
        private PrintBarcode label;
        private PrintBarcode errorLabel;
        private global::Common.PrintBarcode codeLabel;

        public Printer(string stationName)
        {
            label = LoadDeviceXml.printBarcodes.Where(p => p.StationName == stationName).FirstOrDefault();
            errorLabel = LoadDeviceXml.printBarcodes.Where(p => p.StationName == stationName + "Error").FirstOrDefault();
            codeLabel = LoadDeviceXml.newPrintBarcodes.Where(p => p.StationName == stationName).FirstOrDefault();
        }

        /// <summary>
        /// Batch barcode built from the label's PrintCodeType parts (valid ones, in Order); a
        /// label without parts gives work order + machine + batch (0000).
        /// </summary>
        public string GetBarcode(string BU_Code, WorkOrderCompletionBarcodeModel model)
        {
            string machine = SysteSetting.MachineID.ToString();
            if (codeLabel == null || codeLabel.printCodeTypes == null || codeLabel.printCodeTypes.Count == 0)
                return string.Format("{0}{1}{2:0000}", model.WorkOrderNo, machine, model.Batch);
            foreach (global::Common.PrintBarcode.PrintCodeType ct in codeLabel.printCodeTypes.Where(c => c.ValidFlag))
            {
                switch (ct.Type)
                {
                    case "FactoryCode": ct.Text = BU_Code; break;
                    case "MachineCode": ct.Text = Fit(machine, ct.Length, true); break;
                    case "WorkOrderNo": ct.Text = Fit(model.WorkOrderNo, ct.Length, false); break;
                    case "ProductCode": ct.Text = Fit(model.ProductNo, ct.Length, true); break;
                    case "OperatorCode": ct.Text = Fit(model.OperatorID, ct.Length, false); break;
                    case "Batch": ct.Text = Fit(model.Batch.ToString(), ct.Length, true); break;
                    case "SerialNumber": ct.Text = Fit(model.SerialNumber.ToString(), ct.Length, true); break;
                    case "TimeCode": ct.Text = DateTime.Now.ToString(ct.Format); break;
                    case "WeightCode":
                        // Weight in 0.1 g, rounded up: 1.23456 kg gives 12346.
                        decimal sum = model.listWeighingRecordModels == null ? 0 : model.listWeighingRecordModels.Sum(w => w.WeighingValue);
                        ct.Text = Fit(((int)Math.Ceiling(sum * 10000)).ToString(), ct.Length, true);
                        break;
                }
            }
            return string.Join("", codeLabel.printCodeTypes.Where(c => c.ValidFlag).OrderBy(c => c.Order).Select(c => c.Text));
        }

        /// <summary>
        /// 手工秤的批次条码: the same parts, batch = the manual-scale order's current batch, weight = its materials.
        /// </summary>
        public string GetBarcode(string BU_Code, AutoScale.Model.ManualPC.WorkOrderModel model)
        {
            return GetBarcode(BU_Code, new WorkOrderCompletionBarcodeModel() { WorkOrderNo = model.WorkOrderNo, ProductNo = model.ProductNo, Batch = model.CurrentBatch,
                listWeighingRecordModels = model.listFormulaDetails.Select(f => new WeighingRecordModel() { WeighingValue = f.WeighingValue }).ToList() });
        }

        // Longer values keep their leading characters; shorter ones are padded with zeros on the
        // left when pad is set.
        private static string Fit(string value, int length, bool pad)
        {
            if (value == null) value = "";
            if (value.Length > length) return value.Substring(0, length);
            return pad ? value.PadLeft(length, '0') : value;
        }

        /// <summary>
        /// 完成标签: total is the batch weight in g.
        /// </summary>
        public void PrintBarcode(string workOrderNo, string batch, string productNo, double total, string barcode, WorkOrderCompletionBarcodeModel model)
        {
            WeighingRecordModel first = (model == null || model.listWeighingRecordModels == null) ? null : model.listWeighingRecordModels.Where(m => m.SetValue > 0).FirstOrDefault();
            Dictionary<string, string> values = new Dictionary<string, string>();
            values["WorkCommand"] = workOrderNo;
            values["WorkOrderNo"] = workOrderNo;
            values["Batch"] = batch;
            values["ProductNo"] = productNo;
            values["MaterialPackageWeight"] = total.ToString() + " g";
            if (first != null)
            {
                values["MaterialNo"] = first.MaterialNo;
                values["MaterialName"] = first.MaterialName;
                values["FormulaNo"] = first.FormulaNo;
            }
            Print(label, values, barcode);
        }

        /// <summary>
        /// 补印: a label printed again from the weighing report.
        /// </summary>
        public void PrintBarcode(string barcode, string workorder, string batch, string formulaname, string formulano, string productNo, string batchweight, string weighingtime)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            values["WorkCommand"] = workorder;
            values["WorkOrderNo"] = workorder;
            values["Batch"] = batch;
            values["FormulaName"] = formulaname;
            values["FormulaNo"] = formulano;
            values["ProductNo"] = productNo;
            values["MaterialPackageWeight"] = batchweight + " g";
            values["WeighingTime"] = weighingtime;
            Print(label, values, barcode);
        }

        /// <summary>
        /// 手工秤标签: one material weighed on the PC manual scale.
        /// </summary>
        public void PrintPCScaleBarcode(AutoScale.Model.ManualPC.WorkOrderModel model)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            values["WorkCommand"] = model.WorkOrderNo;
            values["WorkOrderNo"] = model.WorkOrderNo;
            values["Batch"] = model.CurrentBatch.ToString();
            values["FormulaName"] = model.FormulaName;
            values["FormulaNo"] = model.FormulaNo;
            values["ProductNo"] = model.ProductNo;
            values["MaterialNo"] = model.MaterialNo;
            values["MaterialPackageWeight"] = model.WeighingValue.ToString() + " g";
            Print(label, values, model.Barcode);
        }

        /// <summary>
        /// 错误标签: the batch's out-of-tolerance records. RowError shows the alarm station and the
        /// record flagged 1; every record flagged 2 goes to the next of the words NO1, NO2 ... as
        /// "[channel]weight g", in channel order.
        /// </summary>
        public void PrintErrorBarcode(WorkOrderCompletionBarcodeModel model)
        {
            if (model.listWeighingRecordModels == null) return;
            Dictionary<string, string> values = new Dictionary<string, string>();
            values["WorkCommand"] = model.WorkOrderNo;
            values["Batch"] = model.Batch.ToString();
            WeighingRecordModel row = model.listWeighingRecordModels.Where(w => w.PrintError == 1).FirstOrDefault();
            if (row != null)
                values["RowError"] = model.AlarmStation + (double)(row.WeighingValue * 1000) + " g";
            int no = 1;
            foreach (WeighingRecordModel w in model.listWeighingRecordModels.Where(w => w.PrintError == 2).OrderBy(w => w.ChannelNo_Sort))
                values["NO" + no++] = "[" + w.ChannelNo_Sort + "]" + (double)(w.WeighingValue * 1000) + " g";
            Print(errorLabel, values, model.Barcode);
        }

        private static void Print(PrintBarcode p, Dictionary<string, string> values, string barcode)
        {
            if (p == null) return;
            values["MachineName"] = SysteSetting.MachineID.ToString();
            if (!values.ContainsKey("WeighingTime")) values["WeighingTime"] = DateTime.Now.ToString();
            values["EffectiveTime"] = DateTime.Now.AddDays(SysteSetting.CompletedBarcodeExDateAddDays).ToString();
            if (p.printWords != null)
            {
                foreach (PrintBarcode.PrintWord word in p.printWords)
                {
                    string value;
                    // Words whose key has no value this time print nothing.
                    word.Content = values.TryGetValue(word.Key, out value) ? (wpf ? Title(word.Text) : word.Text) + value : "";
                }
            }
            if (p.printCodes != null)
                p.printCodes.ForEach(c => c.Code = barcode);
            p.TSCBarcodePrint();
        }

        // The language resources live in the WPF application; without it (a WinForms host) the
        // word's Text is printed as it is.
        private static readonly bool wpf = AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == "PresentationFramework");

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string Title(string text)
        {
            object res = Application.Current == null || string.IsNullOrEmpty(text) ? null : Application.Current.TryFindResource(text);
            return res == null ? text : res.ToString();
        }
    }
}
