/*
 * Runs a WPF window for manual weighing and for a per-scale empty-bucket check. Button and mouse
 * handlers check the inputs and the machine state in MachineParametersNotify, then raise events
 * with a null argument. The host answers by calling the public methods ShowFormula,
 * FormulaWriteButtonState, WeighingButtonState, WeighingComplete, RecordData and PCRest, which
 * update the controls. ShowFormula copies the chosen formula into the window's own
 * FormulaDetailModel and binds tbScaleValue to that formula's live scale value, so it must run
 * before saving parameters or starting a weighing has data to work on. A scale check is started by
 * btnScaleCheckStart_Click; each later RecordData call reads the next scale in order 1..ScaleNum
 * until the list holds ScaleNum entries.
 */
using Common;
using LogType = Common.Log.LogType;
using CustomScale.Business.PropertyUI;
using PropertyUI = CustomScale.Business.PropertyUI;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.IO;
using System.Windows.Threading;
using System.ComponentModel;
using AutoScale.Model;
using AutoScale.BLL.Forms;
using CustomScale.Business.Common.SystemManage.SystemClass;
using System.Text.RegularExpressions;
using CustomScale.Business.CustomModel;
using System.Windows.Markup;
using System.Reflection;
using System.Collections.ObjectModel;


namespace CustomScale
{
    public partial class ManualMode : Window
    {
        #region delegate
        /// <summary>
        /// Every event of this type is raised with a null argument, so handlers get no payload and
        /// must read any state they need from their own sources.
        /// </summary>
        public delegate void ButtonActionEventArgs(object obj);
        public event ButtonActionEventArgs FormulaToChoose;
        /// <summary>
        /// Passes the window's own FormulaDetailModel instance, already updated with the saved
        /// values, so a handler that keeps the reference sees later edits too.
        /// </summary>
        public delegate void ParameterSaveActionEventArgs(FormulaDetailModel FormulaDetailModel, object obj);
        public event ParameterSaveActionEventArgs ParameterSave;
        public event ButtonActionEventArgs MeasurementStart;
        public event ButtonActionEventArgs StopWeighing;
        public event ButtonActionEventArgs PlatformUpDown;
        public event ButtonActionEventArgs ConveyorJog;
        public event ButtonActionEventArgs ScaleCheckStart;
        /// <summary>
        /// Gets one ScaleCheckModel per recorded scale; the bool is true only for the call that
        /// brings the result list up to ScaleNum entries.
        /// </summary>
        public event Action<ScaleCheckModel, bool> SaveScaleCheckDataToDB;
        #endregion

        #region Field
        /// <summary>
        /// Live machine flags (platform up/down, jog light, manual measurement); the click handlers
        /// read them as interlocks, and MachineStateGrid displays them.
        /// </summary>
        PropertyUI.MachineParametersNotify MachineParametersNotify;
        /// <summary>
        /// Holds one MeasuringScaleRealValue_NO_xx property per scale; ShowFormula finds one by
        /// name through reflection, and GetScaleWeight reads properties 01 to 12 directly.
        /// </summary>
        PropertyUI.MeasuringRealValueNotify MeasuringRealValue;

        /// <summary>
        /// Only its ScaleNum is read here, once, in the constructor.
        /// </summary>
        SystemSetting systemSetting;

        /// <summary>
        /// Created once in the parameterised constructor and filled field by field in ShowFormula,
        /// so it never aliases the caller's model.
        /// </summary>
        FormulaDetailModel FormulaDetailModel;

        //当前是哪几个桶
        //可以是 01,02..
        public string MaterialNo { set; get; }

        //桶的排号
        public int ConduitSerialNo { set; get; }

        //桶的编号，在围栏上的编号 55号，56号
        public string ConduitNo { set; get; }

        //配方号
        public string FormulaNo { set; get; }

        //有几个小车
        int ScaleNum = 10;


        /// <summary>
        /// Scale number being recorded in a check; RecordData derives it from the list count
        /// instead of incrementing it.
        /// </summary>
        int CurrentScaleNum = 0;//当前秤号
        /// <summary>
        /// Set when a check starts and stored unchanged in every ScaleCheckModel of that check, so
        /// all rows of one run share a start time.
        /// </summary>
        DateTime ScaleCheckStartTime = DateTime.Now;
        DateTime ScaleCheckEndTime = DateTime.Now;
        /// <summary>
        /// Target and tolerance parsed in btnScaleCheckStart_Click and reused by every following
        /// RecordData call until the next start.
        /// </summary>
        decimal dBucketSetWeight = 0;
        decimal dBucketTolerance = 0;
        decimal dBucketRealWeight = 0;


        #endregion

        #region Constructor
        /// <summary>
        /// Leaves the machine models and systemSetting null, FormulaDetailModel unset and ScaleNum
        /// at 10; the buttons keep their XAML states.
        /// </summary>
        public ManualMode()
        {
            InitializeComponent();
            try
            { }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex,LogType.ViewModelErrorLog);
            }
        }

        /// <summary>
        /// The try block ensures a failure here is only logged, which can leave the window half set
        /// up but still shown.
        /// </summary>
        public ManualMode(PropertyUI.MachineParametersNotify MachineParametersNotify,PropertyUI.MeasuringRealValueNotify MeasuringRealValue
            ,SystemSetting systemSetting)
        {
            InitializeComponent();
            try
            {
                FormulaDetailModel = new FormulaDetailModel();

                
                this.MachineParametersNotify = MachineParametersNotify;
                
                this.MeasuringRealValue = MeasuringRealValue;

                // Only MachineStateGrid binds to the machine model; the scale value box is bound
                // later, per formula.
                MachineStateGrid.DataContext = MachineParametersNotify;

                this.systemSetting = systemSetting;

                // Replaces the default of 10 and sets how many RecordData calls finish a scale
                // check.
                ScaleNum = this.systemSetting.ScaleNum;

                // At start only choosing a formula is allowed; FormulaWriteButtonState and
                // WeighingButtonState enable the rest later.
                btnChooseFormula.IsEnabled = true;
                btnSaveParameter.IsEnabled = false;
                btnStartWeighing.IsEnabled = false;
                btnStopWeighing.IsEnabled = false;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex,LogType.ViewModelErrorLog);
            }
        }
        #endregion

        #region Event Handler

        #region 事件源

        #endregion



        #endregion

        #region Action

        private void btnChooseFormula_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens without a subscriber; the host is expected to let the user pick a
            // formula and call ShowFormula back.
            if (FormulaToChoose != null)
            {
                FormulaToChoose(null);
            }
        }

        #region 栏位字检验
        /// <summary>
        /// Accepts unsigned digits with an optional fraction after trimming: "12", "12.5" and " 3.0
        /// " pass; "-1", ".5", "1e3", "1,5" and "" fail. A null string throws on Trim.
        /// </summary>
        public bool isFloat(string validateString)
        {

            System.Text.RegularExpressions.Regex RegNum = new System.Text.RegularExpressions.Regex("^\\d+(\\.\\d+)?$");
            return RegNum.IsMatch(validateString.Trim());
        }
        #endregion

        /// <summary>
        /// Validates all five parameter boxes in screen order before anything is saved, so one bad
        /// box stops the whole save.
        /// </summary>
        private void btnSaveParameter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region 资料计算验证
                // On the first invalid box the text is selected and focused for re-entry, and the
                // handler returns without saving or raising an event.
                if (!isFloat(tbSpeed2.Text.Trim()))
                {
                    tbSpeed2.SelectAll(); tbSpeed2.Focus();
                    return;
                }
                if (!isFloat(tbSpeed3.Text.Trim()))
                {
                    tbSpeed3.SelectAll(); tbSpeed3.Focus();
                    return;
                }
                if (!isFloat(tbJog.Text.Trim()))
                {
                    tbJog.SelectAll(); tbJog.Focus();
                    return;
                }
                if (!isFloat(tbFreeFall.Text.Trim()))
                {
                    tbFreeFall.SelectAll(); tbFreeFall.Focus();
                    return;
                }
                if (!isFloat(tbTolerance.Text.Trim()))
                {
                    tbTolerance.SelectAll(); tbTolerance.Focus();
                    return;
                }
                #endregion


                #region Save Formuals Param
                // Values are stored divided by 1000: "12.34" rounds to 12.3 and is saved as
                // 0.0123; decimal.Parse uses the current culture.
                FormulaEntryParamModel FormulaParamModel = new FormulaEntryParamModel();
                try
                {
                    // The ID comes from the last ShowFormula call; before any formula is shown it
                    // is whatever the new model holds by default.
                    FormulaParamModel.ParamID = FormulaDetailModel.ID;
                    FormulaParamModel.Speed2 = Math.Round(decimal.Parse(tbSpeed2.Text.Trim()), 1) / 1000;
                    FormulaParamModel.Speed3 = Math.Round(decimal.Parse(tbSpeed3.Text.Trim()), 1) / 1000;
                    FormulaParamModel.Inching = Math.Round(decimal.Parse(tbJog.Text.Trim()), 1) / 1000;
                    FormulaParamModel.DropDiff = Math.Round(decimal.Parse(tbFreeFall.Text.Trim()), 1) / 1000;
                    FormulaParamModel.Tolerance = Math.Round(decimal.Parse(tbTolerance.Text.Trim()), 1) / 1000;

                    B_Formula bFormula = new B_Formula();
                    bFormula.SaveFormulaParameterForManualMode(FormulaParamModel);                    
                }
                catch (Exception ex)
                {
                    // A failed parse or save is logged and stops the method, so the screen model
                    // and ParameterSave stay untouched.
                    Log.GetIns().WriteErrorLog(ex,LogType.DataContractLog);
                    return;
                }
                #endregion

                //保存成功之后就去更新页面显示
                if (ParameterSave != null)
                {
                    //FormulaParamModel中是秒/公斤
                    //转换单位
                    FormulaDetailModel.Speed2 = FormulaParamModel.Speed2 * 1000;
                    // Multiplying back by 1000 gives the rounded value the user typed, e.g. 0.0123
                    // becomes 12.3, so the screen model matches what was stored.
                    FormulaDetailModel.Speed3 = FormulaParamModel.Speed3 * 1000;
                    FormulaDetailModel.Inch = FormulaParamModel.Inching * 1000;
                    FormulaDetailModel.Drop = FormulaParamModel.DropDiff * 1000;
                    FormulaDetailModel.Tolerance = FormulaParamModel.Tolerance * 1000;
                    // The model is updated only when a subscriber exists; with no ParameterSave
                    // handler the saved values are not copied into FormulaDetailModel.
                    ParameterSave(FormulaDetailModel, null);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex,LogType.ViewModelErrorLog);
            }
        }

        /// <summary>
        /// Starts only when the platform is up and the live scale value parses as a number strictly
        /// above 1000; "1000" is refused, "1000.5" passes.
        /// </summary>
        private void btnStartWeighing_Click(object sender, RoutedEventArgs e)
        {
            if (MachineParametersNotify != null)
            {
                if (isFloat(tbScaleValue.Text.Trim()))
                {
                    if (MachineParametersNotify.PlatformUp && decimal.Parse(tbScaleValue.Text.Trim()) > 1000)
                    {
                        if (MeasurementStart != null)
                        {
                            // Disabled before the event is raised so a second click cannot start
                            // another measurement; WeighingButtonState or WeighingComplete later
                            // set the buttons again.
                            btnStartWeighing.IsEnabled = false;
                            MeasurementStart(null);
                        }
                    }
                }
            }

        }

        private void btnStopWeighing_Click(object sender, RoutedEventArgs e)
        {
            if (StopWeighing != null)
            {
                // Disabled at once so repeated clicks send only one stop request while the host
                // handles it.
                btnStopWeighing.IsEnabled = false;
                StopWeighing(null);
            }
        }

        private void ConveyorJog_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (MachineParametersNotify != null)
            {
                // Jog is allowed only with the jog light off, the platform down and not up, and no
                // manual measurement running.
                if (!MachineParametersNotify.ConveyorJogLight && MachineParametersNotify.PlatformDn && !MachineParametersNotify.PlatformUp && !MachineParametersNotify.ManualMeasurement)
                {
                    if (ConveyorJog != null)
                    {
                        ConveyorJog(null);
                    }
                }
            }
        }

        private void PlatformUpDown_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (MachineParametersNotify != null)
            {
                // Platform up/down is blocked while jogging or measuring; which way it moves is
                // left to the event's handler.
                if (!MachineParametersNotify.ConveyorJogLight && !MachineParametersNotify.ManualMeasurement)
                {
                    if (PlatformUpDown != null)
                    {
                        PlatformUpDown(null);
                    }
                }
            }
        }
        #endregion

        #region Method

        /// <summary>
        ///  手动称量时点击选择配方调用
        /// </summary>
        /// <param name="FormulaDetailModel"></param>
        public void ShowFormula(FormulaDetailModel FormulaDetailModel)
        {
            try
            {
                // Copies each field instead of keeping the caller's object, so edits made in
                // btnSaveParameter_Click do not reach the caller's model.
                this.FormulaDetailModel.ID = FormulaDetailModel.ID;
                this.FormulaDetailModel.FormulaNo = FormulaDetailModel.FormulaNo;
                this.FormulaDetailModel.BucketNo = FormulaDetailModel.BucketNo;
                this.FormulaDetailModel.ConduitNo = FormulaDetailModel.ConduitNo;
                this.FormulaDetailModel.MaterialNo = FormulaDetailModel.MaterialNo;
                this.FormulaDetailModel.SetValue = FormulaDetailModel.SetValue;
                this.FormulaDetailModel.Speed1 = FormulaDetailModel.Speed1;
                this.FormulaDetailModel.Speed2 = FormulaDetailModel.Speed2;
                this.FormulaDetailModel.Speed3 = FormulaDetailModel.Speed3;
                this.FormulaDetailModel.Inch = FormulaDetailModel.Inch;
                this.FormulaDetailModel.Drop = FormulaDetailModel.Drop;
                this.FormulaDetailModel.Tolerance = FormulaDetailModel.Tolerance;
                this.FormulaDetailModel.ConduitSerialNo = FormulaDetailModel.ConduitSerialNo;
                this.FormulaDetailModel.LineNO = FormulaDetailModel.LineNO;
                this.FormulaDetailModel.ScaleNO = FormulaDetailModel.ScaleNO;

                // The public properties mirror the chosen formula so the host can read them
                // without touching FormulaDetailModel.
                MaterialNo = FormulaDetailModel.MaterialNo;
                ConduitSerialNo = FormulaDetailModel.ConduitSerialNo;
                ConduitNo = FormulaDetailModel.ConduitNo;
                FormulaNo = FormulaDetailModel.FormulaNo;

                #region 显示配方
                tbFormulaCode.Text = FormulaDetailModel.FormulaNo;
                tbTankNo.Text = FormulaDetailModel.BucketNo;
                tbMaterialNo.Text = FormulaDetailModel.MaterialNo;
                // Decimals go through double before becoming text, so the boxes show the double
                // form in the current culture.
                tbSettingValue.Text = (double)FormulaDetailModel.SetValue + "";
                tbSpeed2.Text = (double)FormulaDetailModel.Speed2 + "";
                tbSpeed3.Text = (double)FormulaDetailModel.Speed3 + "";
                tbJog.Text = (double)FormulaDetailModel.Inch + "";
                tbFreeFall.Text = (double)FormulaDetailModel.Drop + "";
                tbTolerance.Text = (double)FormulaDetailModel.Tolerance + "";
                // Clears the last result so an old actual weight is not shown against a new
                // formula.
                tbActualValue.Text = "";

                #region 绑定围栏值
                Type t = MeasuringRealValue.GetType();
                PropertyInfo pInfo = null;
                // Builds the property name from ScaleNO, e.g. a ScaleNO of 3 gives
                // "MeasuringScaleRealValue_NO_03".
                pInfo = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("MeasuringScaleRealValue_NO_{0:00}", FormulaDetailModel.ScaleNO));

                // With no matching property the binding is not replaced, so tbScaleValue keeps
                // showing the scale of the previous formula.
                if (pInfo != null)
                {
                    var obj = pInfo.GetValue(MeasuringRealValue, null);
                    MeasuringScaleRealValueNotify MeasuringRealValueNotify = (MeasuringScaleRealValueNotify)obj;

                    Binding b = new Binding();
                    b.Source = MeasuringRealValueNotify;
                    b.Path = new PropertyPath("ScaleRealValue");
                    // Binding in code means the box follows ScaleRealValue changes, which
                    // btnStartWeighing_Click reads as the live weight.
                    BindingOperations.SetBinding(tbScaleValue, TextBox.TextProperty, b);
                }
                #endregion

                #endregion

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex,LogType.ViewModelErrorLog);
            }


        }

        #region 控制按钮状态
       
        /// <summary>
        /// Can be called from any thread: the worker only marshals onto the UI thread. True
        /// disables all four buttons; false enables choose, save and start and disables stop.
        /// </summary>
        public  void FormulaWriteButtonState(bool isWrite)
        {
            try
            {
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // Dispatcher.Invoke blocks the worker thread until the UI change is
                            // done, so the worker finishes after the buttons are set.
                            buttonActionGrid.Dispatcher.Invoke(new Action(() =>
                            {
                                if (isWrite)
                                {
                                    btnChooseFormula.IsEnabled = false;
                                    btnSaveParameter.IsEnabled = false;
                                    btnStartWeighing.IsEnabled = false;
                                    btnStopWeighing.IsEnabled = false;
                                }
                                else
                                {
                                    btnChooseFormula.IsEnabled = true;
                                    btnSaveParameter.IsEnabled = true;
                                    btnStartWeighing.IsEnabled = true;
                                    btnStopWeighing.IsEnabled = false;
                                }
                            }));
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex,LogType.ViewModelErrorLog);
                        }
                    };
                    worker.RunWorkerCompleted += (send, args) =>
                    {
                        worker.Dispose();
                    };
                    // The call returns right away; the buttons change later on the UI thread, not
                    // before this method returns.
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex,LogType.ViewModelErrorLog);
            }
        }

        

        /// <summary>
        /// Same thread handling as FormulaWriteButtonState, but true leaves only stop enabled, the
        /// state that also blocks starting a scale check.
        /// </summary>
        public void WeighingButtonState(bool isWrite)
        {
            try
            {
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (send, args) =>
                    {
                        try
                        {
                            buttonActionGrid.Dispatcher.Invoke(new Action(() =>
                            {
                                if (isWrite)
                                {
                                    btnChooseFormula.IsEnabled = false;
                                    btnSaveParameter.IsEnabled = false;
                                    btnStartWeighing.IsEnabled = false;
                                    btnStopWeighing.IsEnabled = true;
                                }
                                else
                                {
                                    btnChooseFormula.IsEnabled = true;
                                    btnSaveParameter.IsEnabled = true;
                                    btnStartWeighing.IsEnabled = true;
                                    btnStopWeighing.IsEnabled = false;
                                }
                            }));
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex,LogType.ViewModelErrorLog);
                        }
                    };
                    worker.RunWorkerCompleted += (send, args) =>
                    {
                        worker.Dispose();
                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex,LogType.ViewModelErrorLog);
            }
        }

        /// <summary>
        /// Shows the final weight and restores the idle state: choose, save and start on, stop off,
        /// as WeighingButtonState(false) does.
        /// </summary>
        public void WeighingComplete(double WeighingValue)
        {
            try
            {
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // The value is set before the buttons, and each step waits on the UI
                            // thread, so the result is visible before the user can start again.
                            tbActualValue.Dispatcher.Invoke(new Action(() =>
                            {
                                // Plain double-to-string conversion in the current culture, with
                                // no rounding or unit added here.
                                tbActualValue.Text = WeighingValue + "";
                            }));

                            buttonActionGrid.Dispatcher.Invoke(new Action(() =>
                            {
                                btnChooseFormula.IsEnabled = true;
                                btnSaveParameter.IsEnabled = true;
                                btnStartWeighing.IsEnabled = true;
                                btnStopWeighing.IsEnabled = false;
                            }));
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex,LogType.ViewModelErrorLog);
                        }
                    };
                    worker.RunWorkerCompleted += (send, args) =>
                    {
                        worker.Dispose();
                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex,LogType.ViewModelErrorLog);
            }

        }
        #endregion

        #region 称重校验
        private void btnScaleCheckStart_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // TryParse in the current culture also accepts signs and group separators, unlike
                // isFloat; a failure focuses the box and aborts.
                if (!decimal.TryParse(tbBucketWeight.Text, out dBucketSetWeight))
                {
                    tbBucketWeight.Focus();
                    tbBucketWeight.SelectAll();
                    return;
                }


                if (!decimal.TryParse(tbBucketTolerance.Text, out dBucketTolerance))
                {
                    tbBucketTolerance.Focus();
                    tbBucketTolerance.SelectAll();
                    return;
                }

                // An enabled stop button means a weighing is running, so the check is silently
                // refused.
                if (this.btnStopWeighing.IsEnabled)
                {
                    return;
                }

                if (ScaleCheckStart != null)
                {
                    // Resetting the list is what restarts numbering, because RecordData takes the
                    // next scale number from its count.
                    CurrentScaleNum = 0;
                    // Stays disabled until RecordData has recorded ScaleNum scales.
                    btnScaleCheckStart.IsEnabled = false;
                    ScaleCheckStartTime = DateTime.Now;
                    ListScaleRealWeightNotify.Clear();

                    tbCheckResult.Text = "";
                   

                    //开始执行
                    ScaleCheckStart(null);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// The default collection is created once at registration, so every ManualMode that never
        /// sets the property shares that one instance.
        /// </summary>
        public static readonly DependencyProperty ListScaleRealWeightNotifyProperty =
            DependencyProperty.Register(
            "ListScaleRealWeightNotify",
            typeof(ObservableCollection<PropertyUI.ScaleRealWeightNotify>),
            typeof(ManualMode),
            new PropertyMetadata(new ObservableCollection<PropertyUI.ScaleRealWeightNotify>()));


        public ObservableCollection<PropertyUI.ScaleRealWeightNotify> ListScaleRealWeightNotify
        {
            get { return (ObservableCollection<PropertyUI.ScaleRealWeightNotify>)GetValue(ListScaleRealWeightNotifyProperty); }
            set { SetValue(ListScaleRealWeightNotifyProperty, value); }
        }


        /// <summary>
        /// 获取秤上目前的重量
        /// </summary>
        /// <returns></returns>
        private decimal GetScaleWeight(int ScaleNo)
        {
            // Scale numbers outside 1 to 12 fall through the switch and return 0, so a ScaleNum
            // above 12 records 0 for the extra scales.
            decimal decRealValue = 0;

            switch (ScaleNo)
            {
                case 1:
                    decRealValue = MeasuringRealValue.MeasuringScaleRealValue_NO_01.ScaleRealValue;
                    break;
                case 2:
                    decRealValue = MeasuringRealValue.MeasuringScaleRealValue_NO_02.ScaleRealValue;
                    break;
                case 3:
                    decRealValue = MeasuringRealValue.MeasuringScaleRealValue_NO_03.ScaleRealValue;
                    break;
                case 4:
                    decRealValue = MeasuringRealValue.MeasuringScaleRealValue_NO_04.ScaleRealValue;
                    break;
                case 5:
                    decRealValue = MeasuringRealValue.MeasuringScaleRealValue_NO_05.ScaleRealValue;
                    break;
                case 6:
                    decRealValue = MeasuringRealValue.MeasuringScaleRealValue_NO_06.ScaleRealValue;
                    break;
                case 7:
                    decRealValue = MeasuringRealValue.MeasuringScaleRealValue_NO_07.ScaleRealValue;
                    break;
                case 8:
                    decRealValue = MeasuringRealValue.MeasuringScaleRealValue_NO_08.ScaleRealValue;
                    break;
                case 9:
                    decRealValue = MeasuringRealValue.MeasuringScaleRealValue_NO_09.ScaleRealValue;
                    break;
                case 10:
                    decRealValue = MeasuringRealValue.MeasuringScaleRealValue_NO_10.ScaleRealValue;
                    break;
                case 11:
                    decRealValue = MeasuringRealValue.MeasuringScaleRealValue_NO_11.ScaleRealValue;
                    break;
                case 12:
                    decRealValue = MeasuringRealValue.MeasuringScaleRealValue_NO_12.ScaleRealValue;
                    break;
            }

            return decRealValue;
        }

        //记录数据
        public void RecordData()
        {
            // Runs on the UI thread through Dispatcher.Invoke, so the host may call it from any
            // thread; the caller waits until the record is added.
            try
            {
                tbCheckResult.Dispatcher.Invoke(new Action(() =>
                {

                    // Scales are read in call order: with three entries already listed, this call
                    // reads scale 4.
                    CurrentScaleNum = ListScaleRealWeightNotify.Count + 1;
                    //获取当前秤重量
                    dBucketRealWeight = GetScaleWeight(CurrentScaleNum);

                    bool bIsError = false;
                    // The bounds are inclusive: with 20 set and 0.5 tolerance, 19.5 to 20.5
                    // passes, while 19.4 or 20.6 fail.
                    if (dBucketRealWeight < dBucketSetWeight - dBucketTolerance
                        || dBucketRealWeight > dBucketSetWeight + dBucketTolerance)
                    {
                        bIsError = true;
                        tbCheckResult.Text = Application.Current.FindResource("ScaleCheckNG").ToString();

                        tbCheckResult.Foreground = new SolidColorBrush(Colors.Red);

                        // A single failed scale saves false to the configuration at once, without
                        // waiting for the rest of the check.
                        ConfigJudge.SaveEmptyBucketCheckScaleMode(false);
                    }

                    ScaleCheckEndTime = DateTime.Now;
                    // Every model of one check shares ScaleCheckStartTime; only EndTime moves
                    // forward with each call.
                    ScaleCheckModel model = new ScaleCheckModel { ScaleNo = CurrentScaleNum.ToString(), Tolerance = dBucketTolerance.ToString(), StandardValue = dBucketSetWeight.ToString(), RealValue = dBucketRealWeight.ToString(), StartTime = ScaleCheckStartTime, EndTime = ScaleCheckEndTime };

                    ListScaleRealWeightNotify.Add(new PropertyUI.ScaleRealWeightNotify() { ScaleNO = CurrentScaleNum.ToString(), RealWeight = dBucketRealWeight.ToString(), IsError = bIsError });

                    // Count equals ScaleNum only on the call that adds the last scale; any later
                    // call takes the else branch.
                    if (ListScaleRealWeightNotify.Count == ScaleNum)
                    {
                        btnScaleCheckStart.IsEnabled = true;
                        if (SaveScaleCheckDataToDB != null)
                            SaveScaleCheckDataToDB(model, true);

                        // OK and a saved true require that no entry in this run failed; a single
                        // NG keeps the red NG text from that scale.
                        if (ListScaleRealWeightNotify.Count(s => s.IsError == true) == 0)
                        {
                            tbCheckResult.Text = Application.Current.FindResource("ScaleCheckOK").ToString();
                            tbCheckResult.Foreground = new SolidColorBrush(Colors.Blue);

                            //修改配置文件
                            ConfigJudge.SaveEmptyBucketCheckScaleMode(true);
                        }
                    }
                    else
                    {
                        if (SaveScaleCheckDataToDB != null)
                            SaveScaleCheckDataToDB(model, false);
                    }
                }));

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.ViewModelErrorLog);
                // Errors inside the UI delegate come back through Dispatcher.Invoke, so they are
                // logged and shown here.
                MessageBox.Show(ex.Message);
            }
        }

        //称重校验状态重置
        public void PCRest()
        {
            // Clears the list and the result text only; btnScaleCheckStart and CurrentScaleNum
            // keep their current values.
            try
            {
                tbCheckResult.Dispatcher.Invoke(new Action(() =>
                {
                    ListScaleRealWeightNotify.Clear();
                    tbCheckResult.Text = "";
                }));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        //界面重新加载
        private void uManualMode_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The Loaded event already runs on the UI thread, so the Invoke runs at once and
                // each load starts with an empty check list.
                tbCheckResult.Dispatcher.Invoke(new Action(() =>
                {
                    ListScaleRealWeightNotify.Clear();
                    tbCheckResult.Text = "";
                }));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion
    }
}
