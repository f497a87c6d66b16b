/*
 * A WPF settings window that shows the scale's zero and stability thresholds from the application
 * settings, validates the edits, and saves them. On load, the text boxes and checkbox are filled
 * from Properties.Settings.Default. On save, each field is parsed in turn, and the first failure
 * stops the save. A successful save writes an old-to-new change log for the station, persists the
 * settings, raises AfterSave, then closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Common;
using System.Collections;

namespace AutoScale
{
    /// <summary>
    /// ScaleSetting.xaml 的交互逻辑
    /// </summary>
    public partial class ScaleSetting : System.Windows.Window
    {
        /// <summary>
        /// Raised only after a successful save and before the window closes, so subscribers can
        /// reload the updated settings.
        /// </summary>
        public event Action AfterSave;

        /// <summary>
        /// Log channel name passed to WriteReadmeLog. The constructor replaces this default.
        /// </summary>
        private string StationName = "PCManualScale";

        public ScaleSetting(string StationName)
        {
            InitializeComponent();
            this.StationName = StationName;
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Collapsing the row only hides it: the box is still filled below and must still
                // parse on save.
                if (!Mtd.MSBucket)
                {
                    this.gdBucketAutoCloseTime.Visibility = Visibility.Collapsed;
                }

                tbZeroUpperlimit.Text = Properties.Settings.Default.ZeroUpperlimit.ToString();
                tbZeroLowerlimit.Text = Properties.Settings.Default.ZeroLowerlimit.ToString();
                tbZeroStableTimes.Text = Properties.Settings.Default.ZeroStableTimes.ToString();
                tbWeightStableTimes.Text = Properties.Settings.Default.WeightStableTimes.ToString();
                tbBucketAutoCloseTime.Text = Properties.Settings.Default.BucketAutoCloseTime.ToString();
                IsManualTare.IsChecked = Properties.Settings.Default.IsManualTare;
            }
            catch (Exception ex)
            {
                // Any failure while reading settings is shown to the user and leaves the remaining
                // fields as they were.
                MessageBox.Show(ex.Message);
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                decimal zeroUpperlimit = 0;
                decimal zeroLowerlimit = 0;
                decimal zeroStableTimes = 0;
                decimal weightStableTimes = 0;
                decimal bucketAutoCloseTime = 0;
                string info = string.Empty;
                // Fields are checked in a fixed order, and the first failure stops the save. For
                // example, "abc" in the upper limit shows resource A0017 (or the built-in text if
                // that resource is missing), selects the text for retyping, and returns with
                // nothing logged or saved. Only the number format is checked here, using the
                // current culture; no range or ordering between the two limits is enforced.
                if (string.IsNullOrWhiteSpace(tbZeroUpperlimit.Text) || !decimal.TryParse(tbZeroUpperlimit.Text, out zeroUpperlimit))
                {
                    object infoObj = TryFindResource("A0017");
                    info = infoObj == null ? "零点上限必须为数字格式！" : infoObj.ToString();
                    MessageBox.Show(info);
                    tbZeroUpperlimit.SelectAll();
                    return;
                }
                if (string.IsNullOrWhiteSpace(tbZeroLowerlimit.Text) || !decimal.TryParse(tbZeroLowerlimit.Text, out zeroLowerlimit))
                {
                    object infoObj = TryFindResource("A0018");
                    info = infoObj == null ? "零点下限必须为数字格式！" : infoObj.ToString();
                    MessageBox.Show(info);
                    tbZeroLowerlimit.SelectAll();
                    return;
                }
                if (string.IsNullOrWhiteSpace(tbZeroStableTimes.Text) || !decimal.TryParse(tbZeroStableTimes.Text, out zeroStableTimes))
                {
                    object infoObj = TryFindResource("A0019");
                    info = infoObj == null ? "零点稳定时间必须为数字格式！" : infoObj.ToString();
                    MessageBox.Show(info);
                    tbZeroStableTimes.SelectAll();
                    return;
                }
                if (string.IsNullOrWhiteSpace(tbWeightStableTimes.Text) || !decimal.TryParse(tbWeightStableTimes.Text, out weightStableTimes))
                {
                    object infoObj = TryFindResource("A0020");
                    info = infoObj == null ? "称重稳定时间必须为数字格式！" : infoObj.ToString();
                    MessageBox.Show(info);
                    tbWeightStableTimes.SelectAll();
                    return;
                }
                if (string.IsNullOrWhiteSpace(tbBucketAutoCloseTime.Text) || !decimal.TryParse(tbBucketAutoCloseTime.Text, out bucketAutoCloseTime))
                {
                    object infoObj = TryFindResource("A0026");
                    info = infoObj == null ? "桶盖自动关闭时间必须为数字格式！" : infoObj.ToString();
                    MessageBox.Show(info);
                    tbBucketAutoCloseTime.SelectAll();
                    return;
                }
                // The log lines read the still-unchanged settings as the "before" values, so they
                // must be built before the assignments below.
                ArrayList arrayStr = new ArrayList();
                arrayStr.Add(string.Format("零点下限{0}==>{1}", Properties.Settings.Default.ZeroLowerlimit, zeroLowerlimit));
                arrayStr.Add(string.Format("零点上限{0}==>{1}", Properties.Settings.Default.ZeroUpperlimit, zeroUpperlimit));
                arrayStr.Add(string.Format("零点稳定时间{0}==>{1}", Properties.Settings.Default.ZeroStableTimes, zeroStableTimes));
                arrayStr.Add(string.Format("称重稳定时间{0}==>{1}", Properties.Settings.Default.WeightStableTimes, weightStableTimes));
                arrayStr.Add(string.Format("桶盖自动关闭时间{0}==>{1}", Properties.Settings.Default.BucketAutoCloseTime, bucketAutoCloseTime));
                arrayStr.Add(string.Format("手动去皮{0}==>{1}", Properties.Settings.Default.IsManualTare, IsManualTare.IsChecked));
                Log.GetIns().WriteReadmeLog(arrayStr, Log.LogType.scalesetting, this.StationName);
                Properties.Settings.Default.ZeroLowerlimit = zeroLowerlimit;
                Properties.Settings.Default.ZeroUpperlimit = zeroUpperlimit;
                Properties.Settings.Default.ZeroStableTimes = zeroStableTimes;
                Properties.Settings.Default.WeightStableTimes = weightStableTimes;
                Properties.Settings.Default.BucketAutoCloseTime = bucketAutoCloseTime;
                Properties.Settings.Default.IsManualTare = IsManualTare.IsChecked.Value;
                // Save persists the new values; without it they would last only for this run.
                Properties.Settings.Default.Save();
                // Subscribers are notified after the settings have been persisted.
                if (AfterSave != null) AfterSave();
                this.Close();
            }
            catch (Exception ee)
            {
                // An error while logging or saving is shown and the window stays open; settings
                // assigned before the failure stay changed in memory.
                MessageBox.Show(ee.Message);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closing without saving discards the edits, because settings are only written in
                // btnSave_Click.
                this.Close();
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
        }
    }
}
