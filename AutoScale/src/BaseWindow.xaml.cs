/*
 * Serves as a base window class: its menu dispatcher turns a menu code into a modal dialog, a
 * language change, a shell command or a call to a virtual hook, and its constructor runs the
 * dongle check and starts an hourly cleanup loop. The hooks OnMenuAfterMenuClick, OnChangeLanguage
 * and ffrm_MachineVATParameters_SaveParams are empty here, so those menu codes only take effect
 * when a derived window overrides them. The constructor and the menu code both read the static
 * Common.Mtd settings that App_Startup loads, so those must be set before a BaseWindow is built.
 */
using AutoScale.BLL.Forms;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Forms;
using AutoScale.Model;
using Common;
using DataBackupRestore;
using DBDataClear;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using UserAuthority.BLL;
using UserAuthority.FormsStyle2;
using UserAuthority.Model;


namespace AutoScale
{
    public class BaseWindow : Window
    {
        #region
        /// <summary>
        /// Receives a plain key rather than a menu code: "MaterialAndBucket", "BucketStock",
        /// "SystemConfig", "FactoryParaConf", "WindowsShutDown" or "Monitorflow". The base body is
        /// empty, so those menu entries do nothing unless a derived window overrides it.
        /// </summary>
        protected virtual void OnMenuAfterMenuClick(String MenuCode)
        {

        }
        /// <summary>
        /// Called after the chosen culture code has been stored in
        /// UserAuthority.Common.Mtd.Language; the base version is empty, so applying the new
        /// language is left to an override.
        /// </summary>
        protected virtual void OnChangeLanguage(String LanguageCode)
        {

        }
        /// <summary>
        /// Maps a menu code to one action, and every form opens with ShowDialog, so the call blocks
        /// until that dialog closes. M001, M006, M009, M012, M021, M023, M033, M036, M037 and any
        /// unknown code do nothing, and pListAuth reaches only the material-and-bucket and
        /// work-order forms. Any exception, including a failed Process.Start, is shown with its
        /// full ToString text and the window stays open.
        /// </summary>
        protected virtual void OnMenuClickEvent(String pMenuNo, List<AuthModel> pListAuth)
        {
            try
            {
                // Created on every call, although only the logout (M031) and login (M032) cases
                // use it.
                UserAuthority.BLL.B_Api b_api = new UserAuthority.BLL.B_Api();
                switch (pMenuNo)
                {
                    case "M001":
                        break;
                    case "M003":
                        frm_MaterialAndBucket ma = new frm_MaterialAndBucket();
                        ma.listAuthModel = pListAuth;
                        // The handler ignores the string array it receives and only forwards the
                        // "MaterialAndBucket" key, so the window can react whenever the dialog
                        // raises doDelegCommon.
                        ma.doDelegCommon += new Forms.frmTemplates.FrmTemp.DelegCommon(delegate(string[] p) {
                                        OnMenuAfterMenuClick("MaterialAndBucket");
                        });
                        ma.ShowDialog();
                        break;
                    case "M004":
                        //配方管理
                        frm_Formula frmFormula = new frm_Formula();
                        frmFormula.ShowDialog();
                        break;
                    case "M005":
                        //退出
                        Application.Current.MainWindow.Close();
                        break;
                    case "M006":
                        //条码复称
                        break;
                    case "M007":
                        //解除防呆
                        frm_MaterialBarcode materialBarcode = new frm_MaterialBarcode();
                        materialBarcode.ShowDialog();
                        break;
                    case "M008":
                        frm_BucketStockAdjust BucketStockAdjust = new frm_BucketStockAdjust();
                        // Stock adjustment here and the storage form under M041 both forward
                        // "BucketStock", so one override serves both.
                        BucketStockAdjust.doDelegCommon += new Forms.frmTemplates.FrmTemp.DelegCommon(delegate(string[] p) {
                                        OnMenuAfterMenuClick("BucketStock");
                        });
                        BucketStockAdjust.ShowDialog();
                        break;
                    case "M009":
                        //清除桶内
                        break;
                    case "M010":
                        //工单录入
                        new frm_WorkOrder() { listAuthModel = pListAuth }.ShowDialog();
                        break;
                    case "M011":
                        //完成工单
                        frm_FinishWorkOrder frmFinishWorkOrder = new frm_FinishWorkOrder();
                        frmFinishWorkOrder.ShowDialog();
                        break;
                    case "M012":
                        //消耗统计报表
                        break;
                    case "M013":
                        //称量记录查询
                        frm_Rpt_WeighingRecord WeighingRecord = new frm_Rpt_WeighingRecord();
                        WeighingRecord.ShowDialog();
                        break;
                    case "M014":
                        //条码补传
                        frm_WeighingBarcode frmWeighingBarcode = new frm_WeighingBarcode();
                        frmWeighingBarcode.ShowDialog();
                        break;
                    case "M015":
                        frm_Rpt_ErrorLog frmRptErrorLog = new frm_Rpt_ErrorLog();
                        frmRptErrorLog.ShowDialog();
                        break;
                    case "M016":
                        frm_Rpt_BucketStockAdjust frmRptBucketStockAdjust = new frm_Rpt_BucketStockAdjust();
                        frmRptBucketStockAdjust.ShowDialog();
                        break;
                    case "M017":
                        frm_Rpt_WorkOrderCostAnalysis frmRptWorkOrderCostAnalysis = new frm_Rpt_WorkOrderCostAnalysis();
                        frmRptWorkOrderCostAnalysis.ShowDialog();
                        break;
                    case "M018":
                        frm_Rpt_BucketStockInRecord frmRptBucketStockInRecord = new frm_Rpt_BucketStockInRecord();
                        frmRptBucketStockInRecord.ShowDialog();
                        break;
                    case "M019":
                        frm_Rpt_MaterialConsumption frmRptMaterialConsumption = new frm_Rpt_MaterialConsumption();
                        frmRptMaterialConsumption.ShowDialog();
                        break;
                    case "M020":
                        frm_Rpt_ManualWeighingInquiry
                            l_ManualWeighingInquiry = new frm_Rpt_ManualWeighingInquiry();
                        l_ManualWeighingInquiry.ShowDialog();
                        break;
                    case "M071":
                        frm_Rpt_ProductionStatistics frmRptProductionStatistics = new frm_Rpt_ProductionStatistics();
                        frmRptProductionStatistics.ShowDialog();
                        break;
                    case "M072":
                        frm_Rpt_OperationLog frmRptOperationLog = new frm_Rpt_OperationLog();
                        frmRptOperationLog.ShowDialog();
                        break;
                    case "M021":
                        break;
                    case "M022":
                        frm_UserChangePassword frmUserChangePassword = new frm_UserChangePassword();
                        frmUserChangePassword.ShowDialog();
                        break;
                    case "M023":
                        break;
                    case "M024":
                        // The language entries write the UserAuthority library's Language, not the
                        // Common.Mtd.Language that App_Startup used for culture and resources,
                        // then pass the code to OnChangeLanguage; e.g. M026 stores and passes
                        // "en-US".
                        UserAuthority.Common.Mtd.Language = "zh-CN";
                        OnChangeLanguage("zh-CN");
                        break;
                    case "M025":
                        UserAuthority.Common.Mtd.Language = "zh-TW";
                        OnChangeLanguage("zh-TW");
                        break;
                    case "M026":
                        UserAuthority.Common.Mtd.Language = "en-US";
                        OnChangeLanguage("en-US");
                        break;
                    case "M027":
                        UserAuthority.Common.Mtd.Language = "id-ID";
                        OnChangeLanguage("id-ID");
                        break;
                    case "M028":
                        UserAuthority.Common.Mtd.Language = "vi-VN";
                        OnChangeLanguage("vi-VN");
                        break;
                    case "M053":
                        UserAuthority.Common.Mtd.Language = "th-TH";
                        OnChangeLanguage("th-TH");
                        break;
                    case "M061":
                        UserAuthority.Common.Mtd.Language = "ko-KR";
                        OnChangeLanguage("ko-KR");
                        break;
                    case "M062":
                        UserAuthority.Common.Mtd.Language = "es-ES";
                        OnChangeLanguage("es-ES");
                        break;
                    case "M029":
                        // All three CommType branches forward the same "SystemConfig" key; a
                        // CommType other than 0, 1 or 2 forwards nothing.
                        if (Common.Mtd.CommType==0)
                        {
                            OnMenuAfterMenuClick("SystemConfig");
                        }
                        else if (Common.Mtd.CommType==1)
                        {
                            OnMenuAfterMenuClick("SystemConfig");
                        }
                        else if (Common.Mtd.CommType == 2)
                        {
                            OnMenuAfterMenuClick("SystemConfig");
                        }
                        break;
                    case "M030":
                        // As with M029, each listed CommType forwards "FactoryParaConf", and any
                        // other value does nothing.
                        if (Common.Mtd.CommType == 0)
                        {
                            OnMenuAfterMenuClick("FactoryParaConf");
                        }
                        else if (Common.Mtd.CommType == 1)
                        {
                            OnMenuAfterMenuClick("FactoryParaConf");
                        }
                        else if (Common.Mtd.CommType == 2)
                        {
                            OnMenuAfterMenuClick("FactoryParaConf");
                        }
                        break;
                    case "M031":
                        // In security mode, logout first runs the command held in
                        // Common.Mtd.CloseExplorer, the same one App_Startup runs, and then calls
                        // B_Api.Logout.
                        if (Common.Mtd.SysSecurityMode)
                            new Common.Mtd().CmdExecute(Common.Mtd.CloseExplorer);
                        b_api.Logout();
                        break;
                    case "M032":
                        b_api.Login();
                        break;
                    case "M033":
                        break;
                    case "M034":
                        UserAuthority.FormsStyle2.frm_UserGroup frmUserGroup = new UserAuthority.FormsStyle2.frm_UserGroup();
                        frmUserGroup.ShowDialog();
                        break;
                    case "M035":
                        UserAuthority.FormsStyle2.frm_GroupAuthUserWinform frmGroupAuthUserWinform = new UserAuthority.FormsStyle2.frm_GroupAuthUserWinform();
                        frmGroupAuthUserWinform.ShowDialog();
                        break;
                    case "M036":
                        break;
                    case "M037":
                        break;
                    case "M038":
                        UserAuthority.FormsStyle2.frm_User frmUserUserCtrl = new UserAuthority.FormsStyle2.frm_User();
                        frmUserUserCtrl.ShowDialog();
                        break;
                    case "M039":
                        UserAuthority.FormsStyle2.frm_UserGroupMapping
                                               _frm_UserGroupMapping = new UserAuthority.FormsStyle2.frm_UserGroupMapping();
                        _frm_UserGroupMapping.ShowDialog();
                        break;
                    case "M040":
                        frm_Rpt_BatchReport frmRptBatchReport = new frm_Rpt_BatchReport();
                        frmRptBatchReport.ShowDialog();
                        break;
                    case "M041":
                        frm_TankStorageAdd tankStorageAdd = new frm_TankStorageAdd();
                        tankStorageAdd.doDelegCommon += new Forms.frmTemplates.FrmTemp.DelegCommon(delegate(string[] p) {
                                        OnMenuAfterMenuClick("BucketStock");
                        });
                        tankStorageAdd.ShowDialog();
                        break;
                    case "M042":
                        UserAuthority.FormsStyle2.frm_Init frm_Init = new UserAuthority.FormsStyle2.frm_Init();
                        frm_Init.ShowDialog();
                        break;
                    case "M043":
                        frm_FormulaGroup frm_FormulaGroup = new frm_FormulaGroup();
                        frm_FormulaGroup.ShowDialog();
                        break;
                    case "M044":
                        frm_MFG_InterfaceLog frm_MFG_InterfaceLog = new frm_MFG_InterfaceLog();
                        frm_MFG_InterfaceLog.ShowDialog();
                        break;
                    case "M045":
                        // The backup/restore dialog here and the data-clear dialog under M050 get
                        // Common.Mtd.Language through their constructors, not the UserAuthority
                        // language that the language menus change.
                        PCDataBackRestore pcDataBackRestore = new PCDataBackRestore(Common.Mtd.Language);
                        pcDataBackRestore.ShowDialog();
                        break;
                    case "M046":
                        frm_Material frm_Material = new frm_Material();
                        frm_Material.ShowDialog();
                        break;
                    case "M047":
                        Forms.ReportsForms.frm_Rpt_DataAnalyse frm_Rpt_DataAnalyse = new Forms.ReportsForms.frm_Rpt_DataAnalyse();
                        frm_Rpt_DataAnalyse.ShowDialog();
                        break;
                    case "M050":
                        DBDataClear.DBDataClear clear = new DBDataClear.DBDataClear(Common.Mtd.Language);
                        clear.ShowDialog();
                        break;
                    case "M051":
                        frm_Groups frm_Groups = new frm_Groups();
                        frm_Groups.ShowDialog();
                        break;
                    case "M052":
                        frm_Shifts frm_Shifts = new frm_Shifts();
                        frm_Shifts.ShowDialog();
                        break;
                    case "M054":
                        frm_Rpt_EmptyBucketCheckScaleRecord frm_Rpt_EmptyBucketCheckScaleRecord = new frm_Rpt_EmptyBucketCheckScaleRecord();
                        frm_Rpt_EmptyBucketCheckScaleRecord.ShowDialog();
                        break;
                    case "M058":
                        frm_Rpt_AutoCheckScaleRecord frm_Rpt_AutoCheckScaleRecord = new frm_Rpt_AutoCheckScaleRecord();
                        frm_Rpt_AutoCheckScaleRecord.ShowDialog();
                        break;
                    case "M055":
                        frm_ReportView frm_ReportView = new frm_ReportView();
                        frm_ReportView.ShowDialog();
                        break;
                    case "M056":
                        frm_PrintBarcode frm_PrintBarcode = new frm_PrintBarcode();
                        frm_PrintBarcode.ShowDialog();
                        break;
                    case "M060":
                        frm_MachineVATParameters frm_MachineVATParameters = new frm_MachineVATParameters();
                        // SaveParams is wired to the virtual handler below, so the model saved in
                        // the dialog reaches a derived window's override; the base handler does
                        // nothing with it.
                        frm_MachineVATParameters.SaveParams += new frm_MachineVATParameters.SaveParamsEventArgs(ffrm_MachineVATParameters_SaveParams);
                        frm_MachineVATParameters.ShowDialog();
                        break;
                    case "M063":
                        // The executable is looked up in the application's base directory; if it
                        // is missing, Process.Start throws and the catch at the end of this method
                        // shows the error.
                        Process.Start(AppDomain.CurrentDomain.BaseDirectory + "\\TeamViewerPY.exe");
                        break;
                    case "M064":
                        new Common.Mtd().CmdExecute(Common.Mtd.OpenFile);
                        break;
                    case "M065":
                        new Common.Mtd().CmdExecute(Common.Mtd.NetConnections);
                        break;
                    case "M066":
                        if (Common.Mtd.SysSecurityMode)
                        {
                            // Acts only in security mode: while an explorer process exists, a left
                            // Windows key press and release is simulated; otherwise the command
                            // held in Common.Mtd.OpenExplorer runs.
                            bool explorerState = new Common.Mtd().IsExistProcess("explorer");
                            if (explorerState)
                            {
                                Forms.Classes.KeyboardSimulator.KeyboardSend.KeyDown(System.Windows.Forms.Keys.LWin);
                                Forms.Classes.KeyboardSimulator.KeyboardSend.KeyUp(System.Windows.Forms.Keys.LWin);
                            }
                            else
                            {
                                new Common.Mtd().CmdExecute(Common.Mtd.OpenExplorer);
                            }
                        }
                        break;
                    case "M067":
                        OnMenuAfterMenuClick("WindowsShutDown");
                        break;
                    case "M068":
                        OnMenuAfterMenuClick("Monitorflow");
                        break;
                    case "M069":
                        frm_UserFingerManage _frm_UserFingerManage = new frm_UserFingerManage();
                        _frm_UserFingerManage.ShowDialog();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Target of the SaveParams subscription made for M060; empty here, so saved parameters are
        /// only used by an override.
        /// </summary>
        protected virtual void ffrm_MachineVATParameters_SaveParams(MachineVATParametersModel MachineVATParameter)
        {

        }
        #endregion

        #region
        /// <summary>
        /// Field initializers run before this body, so BFlow already exists when the cleanup task
        /// starts. The dongle check is skipped only when FunctionType is 3 and MachineType is 99
        /// together; any other pair, e.g. 3 with 20, runs it. If the check throws, the error is
        /// shown and the cleanup task is not started, but construction still completes.
        /// </summary>
        public BaseWindow()
        {
            try
            {
                if (Common.Mtd.FunctionType != 3 || Common.Mtd.MachineType != 99)
                {
               
                    // The notify flag is set before AppEncryptDogCheck runs, and each BaseWindow
                    // that is built runs the check on a new EncryptDogMtd.
                    Business.Common.SystemClass.RealTimeSoftDogValue.RealTimeSoftDogNotify.isInitLoad = true;
                    EncryptDogMtd _EncryptDogMtd = new EncryptDogMtd();
                    _EncryptDogMtd.AppEncryptDogCheck();
                
                }
                TaskDeleteWorkOrderElmeRenModels();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Sets menu visibility from the startup flags; each entry is found through B_Api.GetMenu,
        /// and a null result, meaning no item with that code, is skipped. Nothing in this class
        /// calls it, so a derived window decides when it runs.
        /// </summary>
        protected void OnMenuInitLoad()
        {
            try
            {
                UserAuthority.BLL.B_Api b_api = new UserAuthority.BLL.B_Api();
                MenuItem menuItem1 = b_api.GetMenu("M007");
                if (menuItem1 != null)
                {
                    // FoolProofing makes M007 and M041 mutually exclusive: when it is on, M007
                    // shows and M041 hides; when it is off, the reverse.
                    menuItem1.Visibility = Common.Mtd.FoolProofing ? Visibility.Visible : Visibility.Collapsed;
                }
                MenuItem menuItem2 = b_api.GetMenu("M041");
                if (menuItem2 != null)
                {
                    menuItem2.Visibility = Common.Mtd.FoolProofing ? Visibility.Collapsed : Visibility.Visible;
                }
                MenuItem menuItem3 = b_api.GetMenu("M005");
                if (menuItem3 != null)
                {
                    // Security mode hides the exit entry M005, so the program cannot be closed
                    // from the menu, and shows the shell entries M063 to M067.
                    menuItem3.Visibility = Common.Mtd.SysSecurityMode ? Visibility.Collapsed : Visibility.Visible;
                }
                MenuItem menuItem4 = b_api.GetMenu("M063");
                if (menuItem4 != null)
                {
                    menuItem4.Visibility = Common.Mtd.SysSecurityMode ? Visibility.Visible : Visibility.Collapsed;
                }
                MenuItem menuItem5 = b_api.GetMenu("M064");
                if (menuItem5 != null)
                {
                    menuItem5.Visibility = Common.Mtd.SysSecurityMode ? Visibility.Visible : Visibility.Collapsed;
                }
                MenuItem menuItem6 = b_api.GetMenu("M065");
                if (menuItem6 != null)
                {
                    menuItem6.Visibility = Common.Mtd.SysSecurityMode ? Visibility.Visible : Visibility.Collapsed;
                }
                MenuItem menuItem7 = b_api.GetMenu("M066");
                if (menuItem7 != null)
                {
                    menuItem7.Visibility = Common.Mtd.SysSecurityMode ? Visibility.Visible : Visibility.Collapsed;
                }
                MenuItem menuItem8 = b_api.GetMenu("M067");
                if (menuItem8 != null)
                {
                    menuItem8.Visibility = Common.Mtd.SysSecurityMode ? Visibility.Visible : Visibility.Collapsed;
                }
                MenuItem menuItem9 = b_api.GetMenu("M069");
                if (menuItem9 != null)
                {
                    // Follows IsUseFinger, which App_Startup takes from the first FingerConfig
                    // field.
                    menuItem9.Visibility = Common.Mtd.IsUseFinger ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        #endregion
        #region

        /// <summary>
        /// Starts a task that calls BFlow.DeleteWorkOrderElmeRenModels at once and then every
        /// 3,600,000 ms (one hour) with no end condition. Nothing stops or awaits the task, and
        /// every BaseWindow constructor that reaches this call starts another loop.
        /// </summary>
        public void TaskDeleteWorkOrderElmeRenModels()
        {
            System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(() =>
            {
                while (true)
                {
                    try
                    {
                        BFlow.DeleteWorkOrderElmeRenModels();
                       

                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.BTN_DeleteWorkOrderElmeRenModels);
                    }
                    // The sleep comes after the catch, so a failing pass is logged and the next
                    // attempt still waits the full hour.
                    System.Threading.Thread.Sleep(3600000);
                }
            });
            task.Start();
        }
        /// <summary>
        /// One B_Flow per window, used only by that window's cleanup task.
        /// </summary>
        B_Flow BFlow = new B_Flow();
        #endregion
    }
}
