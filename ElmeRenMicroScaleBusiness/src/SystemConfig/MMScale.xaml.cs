/*
 * A manual-mode window that turns button presses into events for its owner and shows the readings
 * the owner hands back. A formula arrives through ShowFormula, and every formula button then sends
 * that object; Start and Stop stay disabled until FormulaWriteButtonState(true) is called. The
 * scale check and the calibration each start from a button, then collect one reading per scale
 * through RecordData or RecordCalibrationData until ScaleTotal readings have arrived; PCRest drops
 * both runs. All public methods marshal onto the window's dispatcher, so the owner may call them
 * from any thread.
 */
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;
using ElmeRen.MicroScale.Business.CustomModel;
using ElmeRen.MicroScale.Business.PropertyUI.DProperty;
using AutoScale.Model;
using Common;
using System;
using System.Collections.Generic;
using System.Windows;

namespace ElmeRen.MicroScale.Business.SystemConfig
{
    /// <summary>
    /// 离线手动模式: the manual-mode window SwitchScale.ONShowManual opens (010 and 016). Each button
    /// raises one event; SwitchScale writes the PLC signal or record. The scale check and the
    /// calibration readings come back through RecordData / RecordCalibrationData.
    /// </summary>
    public partial class MMScale : Window
    {
        /// <summary>
        /// The owner subscribes to these. Every button handler checks for a subscriber first, so an
        /// event with no subscriber makes its button do nothing.
        /// </summary>
        public event Action<object> FormulaToChoose;
        public event Action<FormulaDetailModel, object> ParameterSave;
        public event Action<FormulaDetailModel> MeasurementStart;
        public event Action<FormulaDetailModel> StopWeighing;
        public event Action<FormulaDetailModel> BlockCylinderUpDown;
        public event Action<object> PlatformUpDown;
        public event Action<object> ConveyorJog;
        public event Action<object> ScaleCheckStart;
        /// <summary>(row, last row of the run, within tolerance)</summary>
        public event Action<ScaleCheckModel, bool, bool> SaveScaleCheckDataToDB;
        public event Action<List<AutoCalibrateScaleModel>> SaveAutoCheckDataToDB;
        /// <summary>ManualMeasuringFlow ClientHandle → value</summary>
        public event Action<Dictionary<int, int>> WriteMM;
        /// <summary>ManualMeasuringSignal MonitoringItems → value</summary>
        public event Action<Dictionary<int, double>> WriteCalibration;

        private MachineNotify MachineRealTime;
        private WoBatchsNotify WoBatchsRealTime;
        private TanksNotify TanksRealTime;
        private SystemSetting systemSetting;
        private FormulaDetailModel FormulaDetailModel;
        private DateTime ScaleCheckStartTime = DateTime.Now, CalibrationStartTime = DateTime.Now;
        /// <summary>
        /// The check weight and tolerance as typed, compared against readings multiplied by 1000;
        /// Parse overwrites them when a scale check starts.
        /// </summary>
        private decimal dBucketSetWeight = 0, dBucketTolerance = 0;
        private List<ScaleCheckModel> listScaleCheck = new List<ScaleCheckModel>();
        /// <summary>
        /// Counts readings outside tolerance in the current check run; zero at the end means the
        /// run passed.
        /// </summary>
        private int scaleCheckErrors = 0;
        private List<AutoCalibrateScaleModel> listCalibration = new List<AutoCalibrateScaleModel>();

        public MMScale(MachineNotify MachineRealTime, WoBatchsNotify WoBatchsRealTime, TanksNotify TanksRealTime, SystemSetting systemSetting)
        {
            InitializeComponent();
            this.MachineRealTime = MachineRealTime;
            this.WoBatchsRealTime = WoBatchsRealTime;
            this.TanksRealTime = TanksRealTime;
            this.systemSetting = systemSetting;
            MachineStateGrid.DataContext = MachineRealTime;
            // FormulaDetailModel is still null here, so Save, Start, Stop and the cylinder button
            // all start disabled.
            SetButtons(false);
        }

        /// <summary>Scales of the whole machine: line 2's count only when MachineNum is not 1.</summary>
        private int ScaleTotal
        {
            // E.g. MachineNum 1 with ScaleNum 24 gives 24, while MachineNum 2 with ScaleNum 24 and
            // Scale2Num 12 gives 36; any MachineNum other than 1 adds Scale2Num.
            get { return systemSetting.MachineNum == 1 ? systemSetting.ScaleNum : systemSetting.ScaleNum + systemSetting.Scale2Num; }
        }

        /// <summary>Before a formula is chosen only Choose is enabled; Start/Stop wait for its download.</summary>
        private void SetButtons(bool written)
        {
            btnSaveParameter.IsEnabled = FormulaDetailModel != null;
            btnStartWeighing.IsEnabled = written;
            btnStopWeighing.IsEnabled = written;
            btnBlockCylinder.IsEnabled = FormulaDetailModel != null;
        }

        private void btnChooseFormula_Click(object sender, RoutedEventArgs e)
        {
            if (FormulaToChoose != null)
                FormulaToChoose(null);
        }

        /// <summary>The edited values go into the chosen formula; an unparsable box keeps the focus.</summary>
        private void btnSaveParameter_Click(object sender, RoutedEventArgs e)
        {
            decimal setValue, speed2, speed3, inch, drop, tolerance;
            // The || chain stops at the first box that fails, so only that box takes focus, and
            // nothing is assigned to the formula unless all six parse.
            if (!Parse(tbSettingValue, out setValue) || !Parse(tbSpeed2, out speed2) || !Parse(tbSpeed3, out speed3)
                || !Parse(tbJog, out inch) || !Parse(tbFreeFall, out drop) || !Parse(tbTolerance, out tolerance))
                return;
            // The button is enabled only after ShowFormula has set FormulaDetailModel, which lets
            // these assignments run on a non-null formula.
            FormulaDetailModel.SetValue = setValue;
            FormulaDetailModel.Speed2 = speed2;
            FormulaDetailModel.Speed3 = speed3;
            FormulaDetailModel.Inch = inch;
            FormulaDetailModel.Drop = drop;
            FormulaDetailModel.Tolerance = tolerance;
            if (ParameterSave != null)
                ParameterSave(FormulaDetailModel, null);
        }

        private bool Parse(System.Windows.Controls.TextBox tb, out decimal value)
        {
            // Text is trimmed and parsed in the current culture. On failure decimal.TryParse
            // leaves value at 0, which callers see if they ignore the result.
            if (decimal.TryParse(tb.Text.Trim(), out value))
                return true;
            tb.Focus();
            tb.SelectAll();
            return false;
        }

        private void btnStartWeighing_Click(object sender, RoutedEventArgs e)
        {
            if (MeasurementStart != null)
                MeasurementStart(FormulaDetailModel);
        }

        private void btnStopWeighing_Click(object sender, RoutedEventArgs e)
        {
            if (StopWeighing != null)
                StopWeighing(FormulaDetailModel);
        }

        private void btnPlatformUpDown_Click(object sender, RoutedEventArgs e)
        {
            if (PlatformUpDown != null)
                PlatformUpDown(null);
        }

        private void btnConveyorJog_Click(object sender, RoutedEventArgs e)
        {
            if (ConveyorJog != null)
                ConveyorJog(null);
        }

        private void btnBlockCylinder_Click(object sender, RoutedEventArgs e)
        {
            if (BlockCylinderUpDown != null)
                BlockCylinderUpDown(FormulaDetailModel);
        }

        /// <summary>Each line "key=value"; a line that does not parse stops the write.</summary>
        private Dictionary<int, double> ReadPairs(System.Windows.Controls.TextBox tb)
        {
            Dictionary<int, double> dic = new Dictionary<int, double>();
            // Splitting on both CR and LF with empty entries removed makes CRLF endings and blank
            // lines harmless.
            foreach (string line in tb.Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = line.Split('=');
                int key;
                double value;
                // Exactly one '=' is required: '3=1.5' maps 3 to 1.5, while '3', '3=1=2' or 'a=1'
                // stop the whole read.
                if (kv.Length != 2 || !int.TryParse(kv[0].Trim(), out key) || !double.TryParse(kv[1].Trim(), out value))
                {
                    tb.Focus();
                    return null;
                }
                // The indexer lets a repeated key overwrite: '5=1' then '5=2' leaves 5 mapped to
                // 2.
                dic[key] = value;
            }
            // Empty text also returns null, so the caller treats it like a bad line and writes
            // nothing.
            return dic.Count == 0 ? null : dic;
        }

        private void btnWriteMM_Click(object sender, RoutedEventArgs e)
        {
            Dictionary<int, double> dic = ReadPairs(tbFlow);
            if (dic == null || WriteMM == null)
                return;
            Dictionary<int, int> dicValue = new Dictionary<int, int>();
            foreach (var kv in dic)
                dicValue[kv.Key] = (int)kv.Value;
            WriteMM(dicValue);
        }

        private void btnWriteCalibration_Click(object sender, RoutedEventArgs e)
        {
            Dictionary<int, double> dic = ReadPairs(tbCalibration);
            if (dic == null || WriteCalibration == null)
                return;
            // Cleared before the write so that readings from an earlier run do not count toward
            // ScaleTotal; the start time stamps every row of this run.
            listCalibration.Clear();
            CalibrationStartTime = DateTime.Now;
            WriteCalibration(dic);
        }

        private void btnScaleCheckStart_Click(object sender, RoutedEventArgs e)
        {
            // Parse writes straight into the fields. A failed weight leaves dBucketSetWeight at 0,
            // and if the tolerance fails, the weight has already been replaced.
            if (!Parse(tbBucketWeight, out dBucketSetWeight) || !Parse(tbBucketTolerance, out dBucketTolerance))
                return;
            if (ScaleCheckStart == null)
                return;
            btnScaleCheckStart.IsEnabled = false;
            ScaleCheckStartTime = DateTime.Now;
            listScaleCheck.Clear();
            scaleCheckErrors = 0;
            lbRecords.Items.Clear();
            tbCheckResult.Text = "";
            ScaleCheckStart(null);
        }

        /// <summary>
        /// 手动称量时选择配方后显示; the chosen formula is the one the buttons send.
        /// </summary>
        public void ShowFormula(FormulaDetailModel FormulaDetailModel)
        {
            // Dispatcher.Invoke runs the block on the window's thread and waits for it, so the
            // owner may call from any thread and the formula field is only written on that thread.
            Dispatcher.Invoke(new Action(() =>
            {
                this.FormulaDetailModel = FormulaDetailModel;
                tbFormulaCode.Text = FormulaDetailModel.FormulaNo;
                tbTankNo.Text = FormulaDetailModel.BucketNo;
                tbMaterialNo.Text = FormulaDetailModel.MaterialNo;
                tbSettingValue.Text = FormulaDetailModel.SetValue.ToString();
                tbSpeed2.Text = FormulaDetailModel.Speed2.ToString();
                tbSpeed3.Text = FormulaDetailModel.Speed3.ToString();
                tbJog.Text = FormulaDetailModel.Inch.ToString();
                tbFreeFall.Text = FormulaDetailModel.Drop.ToString();
                tbTolerance.Text = FormulaDetailModel.Tolerance.ToString();
                btnSaveParameter.IsEnabled = true;
                btnBlockCylinder.IsEnabled = true;
            }));
        }

        /// <summary>true once the formula is being written to the PLC: Start and Stop become usable.</summary>
        public void FormulaWriteButtonState(bool isWrite)
        {
            Dispatcher.Invoke(new Action(() => SetButtons(isWrite)));
        }

        /// <summary>
        /// 方剂标定读数: the reading (kg, compared ×1000 like MMEmptyBucketCheck) is judged against the
        /// check weight ± tolerance and saved; the run is complete when every scale has answered.
        /// </summary>
        public void RecordData(int ScaleNo, decimal ScaleValue)
        {
            try
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    // Readings are multiplied by 1000 before comparing. With weight 500 and
                    // tolerance 5 the range is 495 to 505 inclusive, so 0.5025 gives 502.5 (OK)
                    // and 0.506 gives 506 (NG).
                    decimal real = ScaleValue * 1000;
                    bool ok = real >= dBucketSetWeight - dBucketTolerance && real <= dBucketSetWeight + dBucketTolerance;
                    if (!ok)
                        scaleCheckErrors++;
                    ScaleCheckModel model = new ScaleCheckModel
                    {
                        ScaleNo = ScaleNo.ToString(),
                        Tolerance = dBucketTolerance.ToString(),
                        StandardValue = dBucketSetWeight.ToString(),
                        RealValue = real.ToString(),
                        StartTime = ScaleCheckStartTime,
                        EndTime = DateTime.Now
                    };
                    listScaleCheck.Add(model);
                    lbRecords.Items.Add(string.Format("{0}  {1}  {2}", ScaleNo, real, ok ? "OK" : "NG"));
                    // Counts rows, not distinct scales: a scale answering twice counts twice, and
                    // once the count passes ScaleTotal, last never turns true again until a new
                    // run clears the list.
                    bool last = listScaleCheck.Count == ScaleTotal;
                    if (SaveScaleCheckDataToDB != null)
                        SaveScaleCheckDataToDB(model, last, ok);
                    if (last)
                    {
                        btnScaleCheckStart.IsEnabled = true;
                        tbCheckResult.Text = scaleCheckErrors == 0 ? "OK" : "NG";
                        ConfigJudge.SaveEmptyBucketCheckScaleMode(scaleCheckErrors == 0);
                    }
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.scaleService);
            }
        }

        /// <summary>
        /// 较秤读数: one row per scale (kg: the reading against the check weight and its tolerance, typed in g
        /// as for RecordData); when every scale has answered the run is saved at once.
        /// </summary>
        public void RecordCalibrationData(int ScaleNo, decimal ScaleValue)
        {
            try
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    decimal standard, tolerance;
                    // The boxes are read at every reading, not once per run, so editing them
                    // mid-run changes later rows; a box that fails to parse gives 0.
                    decimal.TryParse(tbBucketWeight.Text.Trim(), out standard);
                    decimal.TryParse(tbBucketTolerance.Text.Trim(), out tolerance);
                    // Converted to the reading's unit, so 500 and 5 as typed become 0.5 and 0.005;
                    // no pass or fail is judged here, unlike RecordData.
                    listCalibration.Add(new AutoCalibrateScaleModel { ScaleNo = ScaleNo, StandardValue = standard / 1000, RealValue = ScaleValue, Tolerance = tolerance / 1000, StartTime = CalibrationStartTime, EndTime = DateTime.Now });
                    lbRecords.Items.Add(string.Format("{0}  {1}", ScaleNo, ScaleValue));
                    if (listCalibration.Count == ScaleTotal)
                    {
                        if (SaveAutoCheckDataToDB != null)
                            SaveAutoCheckDataToDB(new List<AutoCalibrateScaleModel>(listCalibration));
                        // Clearing here lets the next batch of readings form a new run without
                        // pressing the write button again.
                        listCalibration.Clear();
                    }
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.scaleService);
            }
        }

        /// <summary>控制复位: the runs in progress are dropped and the buttons return to their first state.</summary>
        public void PCRest()
        {
            // The check weight, tolerance and chosen formula are kept; SetButtons(false) leaves
            // Save and the cylinder button enabled when a formula is chosen.
            Dispatcher.Invoke(new Action(() =>
            {
                listScaleCheck.Clear();
                listCalibration.Clear();
                scaleCheckErrors = 0;
                lbRecords.Items.Clear();
                tbCheckResult.Text = "";
                btnScaleCheckStart.IsEnabled = true;
                SetButtons(false);
            }));
        }
    }
}
