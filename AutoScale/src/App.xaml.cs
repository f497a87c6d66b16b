/*
 * Runs once at WPF startup to allow only one running copy, copy the appSettings values into the
 * static fields of Common.Mtd, make sure a local SQL Server service is running and choose the
 * first window. Configuration is read first because every later step (culture, resources, the
 * Explorer command, the Modbus server, the StartupUri choice) branches on those statics. Any
 * exception outside the three inner try blocks reaches the outer catch, which shows the message
 * and ends the process, so a missing or unparsable required key stops the program before a window
 * opens.
 */
using System;
using System.Configuration;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using System.Windows;

namespace AutoScale
{
    public partial class App : Application
    {
        /// <summary>
        /// Held in a field for the life of the App, so the named mutex stays owned and referenced
        /// while the program runs and a second launch finds the name taken.
        /// </summary>
        Mutex mutex;
        public App()
        {
            Startup += App_Startup;
        }
        private void App_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                bool userMutex;
                //只能通过mutex打开软件
                mutex = new Mutex(true, "AutoScale", out userMutex);
                // userMutex is true only when this call created the named mutex; false means
                // another process already holds "AutoScale", so this copy warns and exits with
                // code 0 before reading any configuration.
                if (!userMutex)
                {
                    MessageBox.Show("程序已打开", "", MessageBoxButton.OK, MessageBoxImage.Error);
                    Environment.Exit(0);
                }
                else
                {
                    // Each key read with ToString must exist: an absent key gives null, ToString
                    // throws and the outer catch exits. A blank value falls back to a default,
                    // e.g. BU_Code "" becomes "A1" and MachineType "" becomes 20, while a
                    // non-numeric BucketLowGaugeValue makes decimal.Parse throw.
                    Common.Mtd.BU_Code = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["BU_Code"].ToString()) ? "A1" : ConfigurationManager.AppSettings["BU_Code"].ToString();
                    Common.Mtd.MachineID = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["MachineID"].ToString()) ? "1" : ConfigurationManager.AppSettings["MachineID"].ToString();
                    Common.Mtd.BucketLowGaugeValue = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["BucketLowGaugeValue"].ToString()) ? 0 : decimal.Parse(ConfigurationManager.AppSettings["BucketLowGaugeValue"].ToString());
                    Common.Mtd.MachineType = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["MachineType"].ToString()) ? 20 : int.Parse(ConfigurationManager.AppSettings["MachineType"].ToString());
                    Common.Mtd.FunctionType = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["FunctionType"].ToString()) ? 0 : int.Parse(ConfigurationManager.AppSettings["FunctionType"].ToString());
                    Common.Mtd.Language = ConfigurationManager.AppSettings["Language"].ToString();
                    Common.Mtd.BarcodeCheckingType = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["BarcodeCheckingType"].ToString()) ? "1" : ConfigurationManager.AppSettings["BarcodeCheckingType"].ToString();
                    // Flags are true only for the exact string "Y"; "y", "Yes" or blank all give
                    // false.
                    Common.Mtd.MESExist = ConfigurationManager.AppSettings["MESExist"].ToString() == "Y" ? true : false;
                    Common.Mtd.FormulaNeedVerify = ConfigurationManager.AppSettings["FormulaNeedVerify"].ToString() == "Y" ? true : false;
                    Common.Mtd.AllowDeleteFormula = ConfigurationManager.AppSettings["AllowDeleteFormula"].ToString() == "Y" ? true : false;
                    Common.Mtd.FoolProofing = ConfigurationManager.AppSettings["FoolProofing"].ToString() == "Y" ? true : false;
                    Common.Mtd.CompletionBarcodeUpload = ConfigurationManager.AppSettings["CompletionBarcodeUpload"].ToString() == "Y" ? true : false;
                    // CommType and OnLineManualScaleType have no default, so a blank value makes
                    // int.Parse throw and startup ends; CommType later picks the main window.
                    Common.Mtd.CommType = int.Parse(ConfigurationManager.AppSettings["CommType"].ToString());
                    Common.Mtd.OnLineManualScaleType = int.Parse(ConfigurationManager.AppSettings["OnLineManualScaleType"].ToString());
                    Common.Mtd.ISOpenCHM = ConfigurationManager.AppSettings["ISOpenCHM"].ToString() == "Y" ? true : false;
                    // ImportPath is the one key in this group that may be absent: null or blank
                    // gives the hard-coded folder, otherwise the value is trimmed.
                    Common.Mtd.ImportPath = (ConfigurationManager.AppSettings["ImportPath"] != null && !string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["ImportPath"].ToString())) ? ConfigurationManager.AppSettings["ImportPath"].ToString().Trim() : @"D:\File";
                    Common.Mtd.IntegratedDbMode = ConfigurationManager.AppSettings["IntegratedDbMode"].ToString() == "Y" ? true : false;
                    Common.Mtd.EmptyBucketCheckScaleMode = ConfigurationManager.AppSettings["EmptyBucketCheckScaleMode"].ToString();
                    Common.Mtd.ManualScaleConfig = ConfigurationManager.AppSettings["ManualScaleConfig"].ToString();
                    // When UseModbusInterface is absent, Common.Mtd keeps its existing value,
                    // which decides below whether the Modbus TCP server starts.
                    if (ConfigurationManager.AppSettings["UseModbusInterface"] != null)
                    {
                        Common.Mtd.UseModbusInterface = ConfigurationManager.AppSettings["UseModbusInterface"].ToString() == "Y" ? true : false;
                    }
                    #region 解析配置文件-手动秤
                    // Six dash-separated fields read by position, e.g. "1-2-0-1-3-0" gives
                    // MSBucket true, MSBucketNum 2, MSDischargeLock false, MSEntryLock true,
                    // MSScaleType 3, MSCommunicationType 0. Too few fields or a non-number throws
                    // inside this try: the fields before the failing one are already set, the rest
                    // keep their earlier values, and startup continues after the error box.
                    if (ConfigurationManager.AppSettings["ManualScaleConfig"] != null)
                    {
                        try
                        {
                            Common.Mtd.ManualScaleConfig = ConfigurationManager.AppSettings["ManualScaleConfig"].ToString();
                            var ListManualScaleConfig = Common.Mtd.ManualScaleConfig.Split('-').ToList();
                            if (ListManualScaleConfig.Count > 0)
                            {
                                Common.Mtd.MSBucket = ListManualScaleConfig[0] == "1" ? true : false;
                                Common.Mtd.MSBucketNum = Convert.ToInt32(ListManualScaleConfig[1]);
                                Common.Mtd.MSDischargeLock = ListManualScaleConfig[2] == "1" ? true : false;
                                Common.Mtd.MSEntryLock = ListManualScaleConfig[3] == "1" ? true : false;
                                Common.Mtd.MSScaleType = Convert.ToInt32(ListManualScaleConfig[4]);
                                Common.Mtd.MSCommunicationType = Convert.ToInt32(ListManualScaleConfig[5]);
                            }
                        }
                        catch
                        {
                            MessageBox.Show("AppConfig->ManualScaleConfig Error!");
                        }
                    }
                    #endregion
                    #region 解析配置文件-指纹功能
                    Common.Mtd.SysSecurityMode = ConfigurationManager.AppSettings["SysSecurityMode"].ToString() == "Y" ? true : false;
                    if (ConfigurationManager.AppSettings["FingerConfig"] != null)
                    {
                        try
                        {
                            // Two dash-separated Y/N flags, e.g. "Y-N" turns fingerprint use on
                            // and fingerprint login off; a single field throws on index 1 after
                            // IsUseFinger is already set.
                            var FConfigs = ConfigurationManager.AppSettings["FingerConfig"].ToString().Split('-').ToList();
                            if (FConfigs.Count > 0)
                            {
                                Common.Mtd.IsUseFinger = FConfigs[0] == "Y" ? true : false;
                                Common.Mtd.IsFingerLogin = FConfigs[1] == "Y" ? true : false;
                            }
                        }
                        catch
                        {
                            MessageBox.Show("AppConfig->FingerConfig Error!");
                        }
                    }
                    #endregion
                    #region 配方界面/弹窗是否显示配方名称
                    Common.Mtd.ShowFormulaName = ConfigurationManager.AppSettings["ShowFormulaName"].ToString() == "Y" ? true : false;
                    #endregion
                    #region 是否连续熔融指数校验标定配置
                    // The value is "flag-tolerance", e.g. "Y-0.5" sets isAutoCheckScale true and a
                    // tolerance of 0.5; with no try of its own, a missing tolerance or bad number
                    // ends the program through the outer catch.
                    if (ConfigurationManager.AppSettings["AutoCheckScaleParam"] != null)
                    {
                        string strAutoCheckScaleParam = ConfigurationManager.AppSettings["AutoCheckScaleParam"].ToString();
                        var AutoCheckScaleParams = strAutoCheckScaleParam.Split('-').ToList();
                        Common.Mtd.isAutoCheckScale = AutoCheckScaleParams[0] == "Y";
                        Common.Mtd.AutoCheckScaleTolerance = Convert.ToDecimal(AutoCheckScaleParams[1]);
                    }
                    #endregion

                    #region
                    Common.Mtd.IsCE = ConfigurationManager.AppSettings["IsCE"].ToString() == "Y";
                    #endregion

                    #region
                    String dbip = ConfigurationManager.AppSettings["DBIP"].ToString();
                    if (dbip.IndexOf('.') == 0 || dbip.IndexOf("127.0.0.1") == 0)
                    {
                        ServiceController service = new ServiceController();
                        service.MachineName = "localhost";
                        int id = dbip.IndexOf(@"\");
                        string sqlServerName = "MSSQLSERVER";
                        if (id > 0)
                        {
                            sqlServerName = string.Format("MSSQL${0}", dbip.Substring(id + 1).ToUpper());
                        }
                        service.ServiceName = sqlServerName;
                        bool isExistsService = false;
                        // The installed services are scanned by exact, case-sensitive name first,
                        // so Status is only read for a service that exists.
                        var services = ServiceController.GetServices();
                        foreach (var s in services)
                        {
                            if (s.ServiceName == service.ServiceName)
                            {
                                isExistsService = true;
                                break;
                            }
                        }
                        if (isExistsService)
                        {
                            // After Start, the loop polls once a second with no time limit, so
                            // startup waits on the UI thread until the service reports Running.
                            service.Refresh();
                            if (service.Status != ServiceControllerStatus.Running)
                            {
                                service.Start();
                                while (service.Status != ServiceControllerStatus.Running)
                                {
                                    System.Threading.Thread.Sleep(1000);
                                    service.Refresh();
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("Database service does not exist. Please contact your system administrator.");
                            // Ends the process before StartupUri is set, so no main screen is opened.
                            Environment.Exit(0);
                        }
                    }
                    #endregion

                    // The UI culture changes only when Language is set, but the resource
                    // dictionary is always merged from a name built from it, e.g. "en-US" loads
                    // Resources/Resources.en-US.xaml.
                    if (!string.IsNullOrEmpty(Common.Mtd.Language))
                        System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Common.Mtd.Language);
                    string strSource = string.Format("Resources/Resources.{0}.xaml", Common.Mtd.Language);
                    Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(strSource, UriKind.RelativeOrAbsolute) });
                    #region
                    new Common.Mtd().ClearLogs();
                    #endregion
                    // In security mode the command held in Common.Mtd.CloseExplorer runs at
                    // startup; BaseWindow's logout menu runs the same command.
                    if (Common.Mtd.SysSecurityMode)
                        new Common.Mtd().CmdExecute(Common.Mtd.CloseExplorer);
                    try
                    {
                        // A Modbus server failure is shown but, unlike the other startup steps,
                        // does not end the program.
                        if (Common.Mtd.UseModbusInterface)
                            Business.ModbusServer.StartModbusTcpServer(0);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    #region

                    Application app = Application.Current;
                    // FunctionType 0 and 1 choose the same way: CommType 0 opens
                    // ElmeRenMachine.xaml, 1 the _OPC window, 2 the _MTBS window. Any other
                    // FunctionType or CommType leaves StartupUri as it was before this handler.
                    switch (Common.Mtd.FunctionType)
                    {
                        case 0:
                            if (Common.Mtd.CommType == 0)
                            {
                                app.StartupUri = new Uri("ElmeRenMachine.xaml", UriKind.RelativeOrAbsolute);
                            }
                            else if (Common.Mtd.CommType == 1)
                            {
                                app.StartupUri = new Uri("ElmeRenMachine_OPC.xaml", UriKind.RelativeOrAbsolute);
                            }
                            else if (Common.Mtd.CommType == 2)
                            {
                                app.StartupUri = new Uri("ElmeRenMachine_MTBS.xaml", UriKind.RelativeOrAbsolute);
                            }
                            break;
                        case 1:
                            if (Common.Mtd.CommType == 0)
                            {
                                app.StartupUri = new Uri("ElmeRenMachine.xaml", UriKind.RelativeOrAbsolute);
                            }
                            else if (Common.Mtd.CommType == 1)
                            {
                                app.StartupUri = new Uri("ElmeRenMachine_OPC.xaml", UriKind.RelativeOrAbsolute);
                            }
                            else if (Common.Mtd.CommType == 2)
                            {
                                app.StartupUri = new Uri("ElmeRenMachine_MTBS.xaml", UriKind.RelativeOrAbsolute);
                            }
                            break;
                    }
                    #endregion

                    // Runs only when the mode string starts with "1" and the file exists in the
                    // XML folder under the executable's directory.
                    if (Common.Mtd.EmptyBucketCheckScaleMode.StartsWith("1") && System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "/XML/EmptyBucketCheckScaleMode.xml"))
                    {
                        Common.ConfigJudge.SaveEmptyBucketCheckScaleMode(false);
                    }

                    // The database test and the config-list load run last, after the window is
                    // chosen but before it opens; an exception from either ends the program
                    // through the outer catch.
                    new BLL.B_MainForm().TestDBConn();
                    new BLL.Forms.B_AppConfig().GetAppConfigList();
                }
            }
            catch (Exception ex)
            {
                // Only the message text is shown, then the process exits with code 0.
                MessageBox.Show(ex.Message);
                Environment.Exit(0);
            }

        }
    }
}
