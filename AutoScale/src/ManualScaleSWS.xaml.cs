/*
 * Builds a window that lays out eight ManualAutoScale panels in a two-row, four-column grid on
 * GridSWS. All eight share one ManualAutoScaleState, whose PlcConnection flag follows a
 * ConnectionState watcher. On load it starts a background clock and subscribes to
 * B_MainForm.RefreshSWSWorkOrder, sending each work-order refresh to the panel whose number
 * matches. It then fills each panel's MaterialNo from the bucket table. Menu commands reload
 * bucket materials or stock for all eight panels. Once the window is rendered, it wires the
 * authority delegates, loads the menu, logs in and hides menu M041 when Mtd.FoolProofing is true.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using AutoScale.BLL;
using AutoScale.Business.CustomMachine;
using AutoScale.Business.CustomModel;
using AutoScale.Business.StationUI.Manual;
using AutoScale.BLL.Forms;
using Common;
using System.Data;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using UserAuthority.BLL;
using AutoScale.UserControls;
using System.Configuration;
using ConnectionState = AutoScale.Business.StationUI.Manual.ConnectionState;

namespace AutoScale
{
    /// <summary>
    /// ManualScaleSWS.xaml 的交互逻辑
    /// </summary>
    public partial class ManualScaleSWS : BaseWindow
    {
        //连接状态
        ConnectionState cs01 = null;

        //自动计量实体类
        ManualAutoScale mas01 = null;
        /// <summary>
        /// Panel n gets MachineID n, BucketNo n and a deviceServiceName of "1" followed by n, so
        /// mas01 pairs "1" with "11" and mas08 pairs "8" with "18".
        /// </summary>
        ManualAutoScale mas02 = null;
        ManualAutoScale mas03 = null;
        ManualAutoScale mas04 = null;
        ManualAutoScale mas05 = null;
        ManualAutoScale mas06 = null;
        ManualAutoScale mas07 = null;
        ManualAutoScale mas08 = null;

        /// <summary>
        /// The same instance is passed to every panel constructor, so all eight panels hold one
        /// shared state object.
        /// </summary>
        ManualAutoScaleState mass01 = null;
        private B_Api bu = new B_Api();
        /// <summary>
        /// Created in Window_Loaded only when the FoolProofing setting is "Y"; otherwise it stays
        /// null.
        /// </summary>
        BarcodeScanSWS bss;

        public ManualScaleSWS()
        {
            InitializeComponent();
            // An exception here is logged and not rethrown, so every panel after the failing step,
            // and cs01, stays null.
            try
            {
                mass01 = new ManualAutoScaleState();
                // Cell placement follows row = (n-1)/4 and column = (n-1)%4; for example mas05
                // gives (5-1)/4 = 1 and (5-1)%4 = 0, so it sits at row 1, column 0.
                mas01 = new ManualAutoScale(
                    new ManualAutoScaleParameter() { MachineID = "1", deviceServiceName = "11" }, mass01);
                mas01.BucketNo = "1";
                mas01.BlankingCategory = "S"; //SWS or DWS
                GridSWS.Children.Add(mas01);
                Grid.SetRow(mas01, 0);
                Grid.SetColumn(mas01, 0);

                mas02 = new ManualAutoScale(
                    new ManualAutoScaleParameter() { MachineID = "2", deviceServiceName = "12" }, mass01);
                mas02.BucketNo = "2";
                mas02.BlankingCategory = "S"; //SWS or DWS
                GridSWS.Children.Add(mas02);
                Grid.SetRow(mas02, 0);
                Grid.SetColumn(mas02, 1);

                mas03 = new ManualAutoScale(
                    new ManualAutoScaleParameter() { MachineID = "3", deviceServiceName = "13" }, mass01);
                mas03.BucketNo = "3";
                mas03.BlankingCategory = "S"; //SWS or DWS
                GridSWS.Children.Add(mas03);
                Grid.SetRow(mas03, 0);
                Grid.SetColumn(mas03, 2);

                mas04 = new ManualAutoScale(
                    new ManualAutoScaleParameter() { MachineID = "4", deviceServiceName = "14" }, mass01);
                mas04.BucketNo = "4";
                mas04.BlankingCategory = "S"; //SWS or DWS
                GridSWS.Children.Add(mas04);
                Grid.SetRow(mas04, 0);
                Grid.SetColumn(mas04, 3);

                mas05 = new ManualAutoScale(
                    new ManualAutoScaleParameter() { MachineID = "5", deviceServiceName = "15" }, mass01);
                mas05.BucketNo = "5";
                mas05.BlankingCategory = "S"; //SWS or DWS
                GridSWS.Children.Add(mas05);
                Grid.SetRow(mas05, 1);
                Grid.SetColumn(mas05, 0);

                mas06 = new ManualAutoScale(
                    new ManualAutoScaleParameter() { MachineID = "6", deviceServiceName = "16" }, mass01);
                mas06.BucketNo = "6";
                mas06.BlankingCategory = "S"; //SWS or DWS
                GridSWS.Children.Add(mas06);
                Grid.SetRow(mas06, 1);
                Grid.SetColumn(mas06, 1);

                mas07 = new ManualAutoScale(
                    new ManualAutoScaleParameter() { MachineID = "7", deviceServiceName = "17" }, mass01);
                mas07.BucketNo = "7";
                mas07.BlankingCategory = "S"; //SWS or DWS
                GridSWS.Children.Add(mas07);
                Grid.SetRow(mas07, 1);
                Grid.SetColumn(mas07, 2);

                mas08 = new ManualAutoScale(
                    new ManualAutoScaleParameter() { MachineID = "8", deviceServiceName = "18" }, mass01);
                mas08.BucketNo = "8";
                mas08.BlankingCategory = "S"; //SWS or DWS
                GridSWS.Children.Add(mas08);
                Grid.SetRow(mas08, 1);
                Grid.SetColumn(mas08, 3);

                // Built with "11", the same deviceServiceName given to mas01; its
                // ConnectionComplete event is routed to cs01_ConnectionComplete.
                cs01 = new ConnectionState("11");
                cs01.ConnectionComplete += new ConnectionState.StateCompleteEventArgs(cs01_ConnectionComplete);

                // The M1State element binds to the watcher's plcConnectionState object, so the
                // indicator reads from cs01 rather than from the shared state.
                M1State.DataContext = cs01.plcConnectionState;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.系统日志);
            }
        }

        /// <summary>
        /// Copies the reported flag onto the shared state object, so all eight panels see the same
        /// PlcConnection value; failures are logged.
        /// </summary>
        void cs01_ConnectionComplete(bool state)
        {
            try
            {
                mass01.PlcConnection = state;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.系统日志);
            }
        }

        //加载窗体
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The loop never exits and nothing cancels it. Each pass uses Dispatcher.Invoke to
                // write the date and time on the UI thread, which blocks the worker until the UI
                // has updated, and then sleeps one second.
                Task task = new Task(new Action(() => {
                    while (true)
                    {
                        GridTime.Dispatcher.Invoke(new Action(() => {
                            DateTime now = System.DateTime.Now;
                            this.EquipDate.Text = now.ToString("yyyy/MM/dd");
                            this.EquipTime.Text = now.ToString("HH:mm:ss");
                        }));
                        Thread.Sleep(1000);
                    }
                }));
                task.Start();

                // The text of obj picks the panel: "1" through "8" refresh the matching panel's
                // schedule. Any other text does nothing, and a null obj throws from ToString.
                B_MainForm.AddWorkOrderEventArgs e1 = new B_MainForm.AddWorkOrderEventArgs(delegate (object obj)
                {
                    switch (obj.ToString())
                    {
                        case "1":
                            mas01.GetWorkOrderSchedule();
                            break;
                        case "2":
                            mas02.GetWorkOrderSchedule();
                            break;
                        case "3":
                            mas03.GetWorkOrderSchedule();
                            break;
                        case "4":
                            mas04.GetWorkOrderSchedule();
                            break;
                        case "5":
                            mas05.GetWorkOrderSchedule();
                            break;
                        case "6":
                            mas06.GetWorkOrderSchedule();
                            break;
                        case "7":
                            mas07.GetWorkOrderSchedule();
                            break;
                        case "8":
                            mas08.GetWorkOrderSchedule();
                            break;
                    }
                });
                B_MainForm.RefreshSWSWorkOrder += e1;
                BindBucketsInfo();

                // If the key is absent, the indexer returns null and ToString throws; the catch
                // then shows that message in a box and bss stays null.
                if (ConfigurationManager.AppSettings["FoolProofing"].ToString() == "Y")
                {
                    bss = new BarcodeScanSWS();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void BindBucketsInfo()
        {
            try
            {
                // BindBucketsInfo makes one query and reuses a single DataView, changing its
                // RowFilter for each panel.
                B_ManualScale bll = new B_ManualScale();
                DataTable dt = bll.GetBucketsInfo();   
                System.Data.DataView dv = new System.Data.DataView(dt);
                // Matches rows whose BucketNo text and MachineCode both equal the panel number.
                // The first match's PartNo becomes MaterialNo; with no match the value is an empty
                // string.
                dv.RowFilter = "BucketNo='1' and MachineCode=1";
                this.mas01.MaterialNo = dv.Count > 0 ? dv[0]["PartNo"].ToString() : ""; 

                dv.RowFilter = "BucketNo='2' and MachineCode=2";
                this.mas02.MaterialNo = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";  

                dv.RowFilter = "BucketNo='3' and MachineCode=3";
                this.mas03.MaterialNo = dv.Count > 0 ? dv[0]["PartNo"].ToString() : ""; 


                dv.RowFilter = "BucketNo='4' and MachineCode=4";
                this.mas04.MaterialNo = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";  

                dv.RowFilter = "BucketNo='5' and MachineCode=5";
                this.mas05.MaterialNo = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";   
                dv.RowFilter = "BucketNo='6' and MachineCode=6";
                this.mas06.MaterialNo = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";   
                dv.RowFilter = "BucketNo='7' and MachineCode=7";
                this.mas07.MaterialNo = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";  
                dv.RowFilter = "BucketNo='8' and MachineCode=8";
                this.mas08.MaterialNo = dv.Count > 0 ? dv[0]["PartNo"].ToString() : "";
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
        /// <summary>
        /// "MaterialAndBucket" re-reads bucket materials, and "BucketStock" asks every panel for
        /// its stock. Any other menu code is ignored.
        /// </summary>
        private void Menu1_AfterMenuClick(string MenuCode)
        {
            switch (MenuCode)
            {
                case "MaterialAndBucket":
                    {
                        // Runs BindBucketsInfo through the grid's dispatcher, because it sets
                        // panel properties; when this is called on the UI thread it runs directly.
                        this.GridSWS.Dispatcher.Invoke(new Action(() => { BindBucketsInfo(); }));
                        break;
                    }
                case "BucketStock":
                    {
                        mas01.GetMaterialStock();
                        mas02.GetMaterialStock();
                        mas03.GetMaterialStock();
                        mas04.GetMaterialStock();
                        mas05.GetMaterialStock();
                        mas06.GetMaterialStock();
                        mas07.GetMaterialStock();
                        mas08.GetMaterialStock();
                        break;
                    }
                default:
                    break;
            }
        }
        private void Menu1_ChangeLang(string MenuCode)
        {
        }
        //窗体被绘制事件
        private void WindowRendered(object sender, EventArgs e)
        {
            try
            {
                // Both authority hooks are set to deleg1 before MenuLoad and Login, so they are in
                // place when the menu and login run.
                bu.SetFormAuthCheckDelegentEvent(deleg1);
                bu.SetFormAuthInitDelegentEvent(deleg1);
                this.Menu1.MenuLoad();
                bu.Login();
                System.Windows.Controls.MenuItem cur = bu.GetMenu("M041");
                if (cur != null)
                {
                    // When Mtd.FoolProofing is true, the M041 item is collapsed; otherwise it is
                    // shown. If GetMenu finds no item, nothing changes.
                    cur.Visibility = (Mtd.FoolProofing == true ? Visibility.Collapsed : Visibility.Visible);
                }
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.ToString());

            }

        }
        /// <summary>
        /// Ignores p and asks bu for the authority entries of menu M037. The bare throw passes any
        /// exception on to the caller unchanged.
        /// </summary>
        void deleg1(string[] p)
        {
            try
            {
                List<UserAuthority.Model.AuthModel> authList = bu.GetAuthByMenuNo("M037");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Hands the menu number and its authority list to the base window's handler.
        /// </summary>
        private void MenuClickEvent(string pMenuNo, List<UserAuthority.Model.AuthModel> pListAuth)
        {
            base.OnMenuClickEvent(pMenuNo, pListAuth);
        }

        /// <summary>
        /// Passes the new language code to Menu1 so that the menu relabels itself.
        /// </summary>
        protected override void OnChangeLanguage(string LanguageCode)
        {
            this.Menu1._changeLanguage(LanguageCode);
        }

        /// <summary>
        /// Base-window menu clicks go through the same switch as Menu1_AfterMenuClick, so both
        /// paths reload buckets or stock in the same way.
        /// </summary>
        protected override void OnMenuAfterMenuClick(string MenuCode)
        {
            this.Menu1_AfterMenuClick(MenuCode);
        }
    }
}
