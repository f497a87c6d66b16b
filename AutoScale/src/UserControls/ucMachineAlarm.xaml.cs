/*
 * Lists machine alarms in a grid bound to AlarmList and opens the matching topic of a compiled
 * help file for the selected alarm. The help column is hidden when Mtd.ISOpenCHM is false. The
 * topic name is built from the alarm number and the word codes in the shared multi-language word
 * bank, which is loaded on first need.
 */
using Common;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using AutoScale.Business.PropertyUI;

namespace AutoScale.UserControls
{
    /// <summary>
    /// ucMachineAlarm.xaml 的交互逻辑
    /// </summary>
    public partial class ucMachineAlarm : UserControl
    {
        public ucMachineAlarm()
        {
            InitializeComponent();        
        }

        #region 属性

        /// <summary>
        /// The registered name AlarmList differs from this field's name; bindings use AlarmList.
        /// </summary>
        public static readonly DependencyProperty ListAlarmInfo =
            DependencyProperty.Register("AlarmList", typeof(ObservableCollection<AutoScale.Business.PropertyUI.ErrorListNotify>),
            typeof(ucMachineAlarm));

        public ObservableCollection<AutoScale.Business.PropertyUI.ErrorListNotify> AlarmList
        {
            get { return (ObservableCollection<AutoScale.Business.PropertyUI.ErrorListNotify>)GetValue(ListAlarmInfo); }
            set { SetValue(ListAlarmInfo, value); }
        }

        #endregion

        private void dgAlarmList_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!Mtd.ISOpenCHM)
                    dgAlarmList.Columns[2].Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var selOb = dgAlarmList.SelectedItem as ErrorListNotify;
                string mNO = selOb.NO;
                // The first two characters of the alarm number select a code family. A null
                // selection or a number shorter than two characters throws here and ends in the
                // message box below.
                var chmNO = mNO.Substring(0, 2);
                System.Data.DataTable dtCHM = Mtd.dtMultiLanguageWordBank;
                // Loads the word bank from Mtd.filePathWordBank into the shared static table on
                // first use, so later clicks reuse it.
                if (dtCHM == null)
                {
                    UserAuthority.DAL.D_WordBank_XML moduleWordXML = new UserAuthority.DAL.D_WordBank_XML();
                    moduleWordXML._ReadXmlToDtMultiWordBank(Mtd.filePathWordBank, ref Mtd.dtMultiLanguageWordBank);
                    dtCHM = Mtd.dtMultiLanguageWordBank;
                }
                // Single quotes are doubled because DataTable.Select uses SQL-like string
                // literals.
                System.Data.DataRow[] mDrArr = dtCHM.Select("WordCode like '" + chmNO.Replace("'", "''") + "%'");
                // Distinct codes of the family, sorted ascending, leaving out the family code that
                // ends in 000.
                var pp = from t in mDrArr.AsEnumerable()
                         where t.Field<string>("WordCode") != chmNO + "000"
                         orderby t.Field<string>("WordCode")
                         group t by new { t1 = t.Field<string>("WordCode") } into m
                         select m.Key.t1;
                // Despite their names, maxCHMNO holds the lowest code and minCHMNO the highest.
                // Example: prefix AB with codes AB000, AB001, AB002 and AB005 gives the topic
                // AB001-AB005.htm. With no matching codes FirstOrDefault returns null, ToString
                // throws, and the catch reports it.
                string maxCHMNO = pp.FirstOrDefault().ToString();
                string minCHMNO = pp.LastOrDefault().ToString();
                // Family AG has one topic per alarm, named by the full alarm number.
                if (chmNO == "AG")
                {
                    chmNO = mNO + ".htm";
                }
                else
                {
                    chmNO = maxCHMNO + "-" + minCHMNO + ".htm";
                }
                string chmPath = AppDomain.CurrentDomain.BaseDirectory + "\\CHM\\aws_zh_CN.chm";
                // Opens the help file in the CHM folder under the application directory at the
                // computed topic.
                System.Windows.Forms.Help.ShowHelp(null, chmPath, System.Windows.Forms.HelpNavigator.Topic, chmNO);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }
    }
}
