/*
 * Runs an empty-bucket check of the scales and shows each reading in a list. The start button
 * checks the target weight and tolerance, clears earlier results and raises ScaleCheckRun.
 * Readings then come back through RecordData, which runs on the UI thread, tests each reading
 * against the target range and passes a log record to SaveScaleCheckDataToDB. Once one row per
 * configured scale has arrived, the button is enabled again and an OK verdict is shown if no row
 * failed.
 */
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;
using AutoScale.Model;
using ElmeRen.MicroScale.Business.PropertyUI;
using Common;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ElmeRen.MicroScale.Business.SystemConfig
{
    public partial class MMEmptyBucketCheck : Window
    {
        public delegate void ButtonActionEventArgs();
        public event ButtonActionEventArgs ScaleCheckRun;
        public event Action<ScaleCheckModel, bool> SaveScaleCheckDataToDB;
        /// <summary>
        /// Only used as the scale-number limit when no SystemSetting was given, and there the test
        /// is strict, so scales 1 to 9 are accepted.
        /// </summary>
        private int ScaleNum = 10;
        /// <summary>
        /// The start time is set on each run; the end time is stamped on every reading, so each log
        /// record spans from the start to that reading.
        /// </summary>
        private DateTime ScaleCheckStartTime = DateTime.Now, ScaleCheckEndTime = DateTime.Now;
        /// <summary>
        /// Target and tolerance come from the text boxes at start; the real weight holds the latest
        /// reading after it is scaled by 1000.
        /// </summary>
        private decimal dBucketSetWeight = 0, dBucketTolerance = 0, dBucketRealWeight = 0;
        /// <summary>
        /// 料桶重量值
        /// </summary>
        public ObservableCollection<ScaleRealWeightNotify> ListScaleRealWeightNotify
        {
            get { return (ObservableCollection<ScaleRealWeightNotify>)GetValue(ListScaleRealWeightNotifyProperty); }
            set { SetValue(ListScaleRealWeightNotifyProperty, value); }
        }

        /// <summary>
        /// The default collection in the metadata is one object, shared by every window that never
        /// assigns this property.
        /// </summary>
        public static readonly DependencyProperty ListScaleRealWeightNotifyProperty =
        DependencyProperty.Register("ListScaleRealWeightNotify", typeof(ObservableCollection<ScaleRealWeightNotify>), typeof(MMEmptyBucketCheck),
        new PropertyMetadata(new ObservableCollection<ScaleRealWeightNotify>()));

        /// <summary>
        /// Leaves systemSetting null, which switches RecordData to the ScaleNum limit.
        /// </summary>
        public MMEmptyBucketCheck()
        {
            InitializeComponent();
        }
        private SystemSetting systemSetting;
        public MMEmptyBucketCheck(SystemSetting systemSetting)
        {
            InitializeComponent();
            this.systemSetting = systemSetting;
        }
        private void btnScaleCheckStart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A bad number keeps focus in that box and returns before any state changes, so
                // the last results stay on screen.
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
                // Without a subscriber nothing is reset and the button stays enabled, so no run
                // takes place.
                if (ScaleCheckRun != null)
                {
                    // The button stays disabled until RecordData has collected a full set of rows.
                    this.btnScaleCheckStart.IsEnabled = false;
                    ScaleCheckStartTime = DateTime.Now;
                    this.ListScaleRealWeightNotify.Clear();
                    this.tbCheckResult.Text = "";
                    ScaleCheckRun();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        public void RecordData(int ScaleNo, decimal ScaleValue)
        {
            try
            {
                // Invoke blocks the calling thread until the UI thread has run the delegate, which
                // lets readings come from a device thread.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    try
                    {
                        // Only scale numbers from 1 to the configured scale total are recorded; other readings
                        // are silently dropped and never count toward completion.
                        if (ScaleNo >= 1 && (this.systemSetting == null ? ScaleNo < ScaleNum : ScaleNo <= (this.systemSetting.MachineNum == 1 ? this.systemSetting.ScaleNum : this.systemSetting.ScaleNum + this.systemSetting.Scale2Num)))
                        {
                            // Example: a reading of 0.118 becomes 118; with a target of 120 and a
                            // tolerance of 5, values from 115 to 125 inclusive pass, so 118
                            // passes.
                            dBucketRealWeight = ScaleValue * 1000;
                            bool isError = false;
                            if (dBucketRealWeight < dBucketSetWeight - dBucketTolerance || dBucketRealWeight > dBucketSetWeight + dBucketTolerance)
                            {
                                isError = true;
                                // The NG text is set on the first failing reading and is never
                                // reset to OK during the same run, because the OK branch needs
                                // zero error rows.
                                this.tbCheckResult.Text = Application.Current.FindResource("ScaleCheckNG").ToString();
                                this.tbCheckResult.Foreground = new System.Windows.Media.SolidColorBrush(Colors.Red);
                                ConfigJudge.SaveEmptyBucketCheckScaleMode(false);
                            }
                            ScaleCheckEndTime = DateTime.Now;
                            ScaleCheckModel scaleCheckLog = new ScaleCheckModel
                            {
                                ScaleNo = ScaleNo.ToString(),
                                Tolerance = this.dBucketTolerance.ToString(),
                                StandardValue = this.dBucketSetWeight.ToString(),
                                RealValue = dBucketRealWeight.ToString(),
                                StartTime = ScaleCheckStartTime,
                                EndTime = ScaleCheckEndTime
                            };
                            this.ListScaleRealWeightNotify.Add(new ScaleRealWeightNotify { ScaleNO = ScaleNo.ToString(), RealWeight = dBucketRealWeight.ToString(), IsError = isError });
                            // The count is of rows, not of distinct scales, so a repeated scale
                            // number also moves the run toward completion.
                            if (ListScaleRealWeightNotify.Count == (this.systemSetting.MachineNum == 1 ? this.systemSetting.ScaleNum : this.systemSetting.ScaleNum + this.systemSetting.Scale2Num))
                            {
                                this.btnScaleCheckStart.IsEnabled = true;
                                if (SaveScaleCheckDataToDB != null)
                                    SaveScaleCheckDataToDB(scaleCheckLog, true);
                                if (this.ListScaleRealWeightNotify.Where(s => s.IsError).Count() == 0)
                                {
                                    this.tbCheckResult.Text = Application.Current.FindResource("ScaleCheckOK").ToString();
                                    this.tbCheckResult.Foreground = new System.Windows.Media.SolidColorBrush(Colors.Blue);
                                    ConfigJudge.SaveEmptyBucketCheckScaleMode(true);
                                }
                            }
                            else
                            {
                                if (SaveScaleCheckDataToDB != null)
                                    SaveScaleCheckDataToDB(scaleCheckLog, false);
                            }
                            // Keeps the newest row visible in the grid.
                            this.dgScaleRealWeightList.ScrollIntoView(this.dgScaleRealWeightList.Items[this.dgScaleRealWeightList.Items.Count - 1]);
                        }
                    }
                    catch (Exception innerEx)
                    {
                        // Errors inside the UI-thread delegate are only logged, so the operator
                        // sees no message for them.
                        Log.GetIns().WriteErrorLog(innerEx, Log.LogType.scaleService);
                    }
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.scaleService);
                MessageBox.Show(ex.Message);
            }
        }
    }
}
