/*
 * Drives the factory-settings form: it loads settings from the database through B_SystemConfig,
 * reads and writes PLC points through DeviceService.FatekProtocol, and clears chosen database
 * categories. On Load it picks the device-service entry ds, hides model radio buttons that have no
 * ManualMode device, loads the SCREW_USE table, and builds an address list from the table's
 * IOAddress column followed by one address per remaining radio button. It then starts an
 * asynchronous read, and the completion callback fills IOValue and the radio states on the UI
 * thread. Saving conveyor rows writes the database first and then the PLC; a successful write
 * re-reads the PLC and raises ModifyFactoryConfig. The fields ds, dtScrewUse and IOCount are
 * shared by the load, save and callback paths.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AutoScale.Forms.frmTemplates;
using DeviceService;
using AutoScale.Business.Common.SystemClass;
using AutoScale.BLL.Forms;

namespace AutoScale.Forms
{
    public partial class frm_FactoryConfig : FrmTemp1
    {
        /// <summary>
        /// Parameterless delegate type; it is used only as the type of ModifyFactoryConfig.
        /// </summary>
        public delegate void ParamEventArgs();

        /// <summary>
        /// Raised only from fpWrite_WriteMixedDataComplete, after a conveyor-type write reports
        /// success and the success box has been closed, and only when something has subscribed.
        /// </summary>
        public event ParamEventArgs ModifyFactoryConfig;

        /// <summary>
        /// Rows of the SCREW_USE factory config; bindDgv replaces the whole table. The read
        /// callback binds it to dgvScrewUse, and tsmiSave_Click uses its row states to find the
        /// edited rows.
        /// </summary>
        DataTable dtScrewUse = new DataTable();
        /// <summary>
        /// Holds the protocol object of the latest conveyor/model read; LoadPLCValue assigns a new
        /// instance with its own handler on every call.
        /// </summary>
        DeviceService.FatekProtocol fpLoad;

        /// <summary>
        /// Shared by both write paths; each assigns a fresh instance and attaches a different
        /// completion handler, so a table write re-reads the PLC while a model write only reports
        /// the result.
        /// </summary>
        DeviceService.FatekProtocol fpWrite;
        //获取PLC通讯参数及设备站号
        private AutoScale.Business.Common.SystemClass.DeviceService ds = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "MMicroScale01").FirstOrDefault();

        /// <summary>
        /// Counts the ManualMode devices found for the model radio buttons. The count is added to
        /// during load and recounted after each successful conveyor write.
        /// </summary>
        int IOCount = 0;//料桶总数，用于变换机型时，串口通讯地址数组大小

        /// <summary>
        /// Only builds the controls; all database and PLC loading waits for the Load event.
        /// </summary>
        public frm_FactoryConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters: ds must be chosen first, and bindDgv must fill dtScrewUse before its
        /// IOAddress column is copied into the read list.
        /// </summary>
        private void frm_FactoryConfig_Load(object sender, EventArgs e)
        {
            try
            {
                // When FunctionType is 1, the "SMicroScale01" entry replaces the "MMicroScale01"
                // entry from the field initializer, and every later PLC call uses its IP, port and
                // station number.
                if (Common.Mtd.FunctionType == 1)
                {
                    ds = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "SMicroScale01").FirstOrDefault();
                }

                RadioButtonInitialize();
                bindDgv();
                // Table addresses come first and radio addresses follow. The callback looks each
                // value up by address key, so the order of the list does not affect how results
                // are mapped.
                List<string> ltIO = new List<string>();
                foreach (DataRow row in dtScrewUse.Rows)
                {
                    ltIO.Add(row["IOAddress"].ToString());
                }

                // When there is no ManualMode group, tempGroup is null, the dereference below
                // throws, and the catch at the end of Load shows the message.
                Group tempGroup = ds.listGroups
                                            .Where(d => d.Name == "ManualMode").FirstOrDefault();
                foreach (Control c in tabPage2.Controls)
                {
                    if (c.GetType() == typeof(RadioButton))
                    {
                        // The match is by device Title equal to the control Name, e.g. a radio
                        // named MT2010 needs a device titled "MT2010".
                        Device tempDevice = tempGroup.listDevices.Where(p => p.Title == c.Name.ToString()).FirstOrDefault();
                        if (tempDevice != null)
                        {
                            ltIO.Add(tempGroup.listDevices.Where(p => p.Title == c.Name.ToString()).FirstOrDefault().IO_Address);
                            // Counts the radios that have a device; tsmiSave2_Click sizes its
                            // write array with this count. With 5 of the 15 radios matched,
                            // IOCount is 5.
                            IOCount++;
                        }                     
                    }
                }
                // Only starts the read; values arrive later in fpLoad_ReadMixedDataComplete, so
                // the grid stays unbound until then.
                LoadPLCValue(ltIO);

                LoadMenuLevels();

                // A separate single-point read that sets the empty-barrel checkbox.
                LoadEmptyBarrelPLCValue();

                EncryptDogMtd mtd = new EncryptDogMtd();
                lblDogExpiryDate.Text = mtd.GetExpiryDate();
            }
            catch (Exception ex)
            {
                // The first failing step stops the rest of the load; its message is shown and the
                // form stays open with whatever was already set.
                MessageBox.Show(ex.Message);
            }
        }

        //根据PLC点位，判断RadioButton是否显示
        private void RadioButtonInitialize()
        {
            // Hidden radios stay in tabPage2.Controls; the other loops still visit them and skip
            // them only because the same device lookup fails for them.
            try
            {
                foreach (Control c in tabPage2.Controls)
                {
                    if (c.GetType() == typeof(RadioButton))
                    {
                        Device device = ds.listGroups
                                                .Where(d => d.Name == "ManualMode").FirstOrDefault()
                                                .listDevices.Where(p => p.Title == c.Name.ToString()).FirstOrDefault();
                        if (device == null)
                        {
                            RadioButton rb = (RadioButton)c;
                            rb.Visible = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Passes the error up to the catch in frm_FactoryConfig_Load.
                throw ex;
            }
        }

        /// <summary>
        /// Only replaces dtScrewUse; the grid is bound to the new table later, inside the read
        /// callback.
        /// </summary>
        private void bindDgv()
        {
            try
            {
                AutoScale.BLL.Forms.B_SystemConfig conf = new AutoScale.BLL.Forms.B_SystemConfig();
                dtScrewUse = conf.GetFactoryConfig("SCREW_USE");


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads every address in ltIO in one mixed-data request to the station described by ds.
        /// </summary>
        private void LoadPLCValue(List<string> ltIO)
        {
            try
            {
                string[] strAreaValue = ltIO.ToArray();

                fpLoad = new DeviceService.FatekProtocol();
                // The handler is attached before ReadMixedData is called, so a reply raised during
                // the call is still delivered.
                fpLoad.ReadMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(fpLoad_ReadMixedDataComplete);
                // ds.Port is a string; if it is not numeric, int.Parse throws and the caller's
                // catch handles it.
                fpLoad.ReadMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.ReadFX_0X484141_YH, strAreaValue);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Maps the returned address-to-value dictionary onto the table rows and the radio buttons.
        /// </summary>
        void fpLoad_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                foreach (DataRow row in dtScrewUse.Rows)
                {
                    if (pointValue.Keys.Contains(row["IOAddress"].ToString()))
                    {
                        // Any value other than "0" becomes true, e.g. "1" gives true and "0" gives
                        // false; an address missing from the reply gives false.
                        row["IOValue"] = pointValue[row["IOAddress"].ToString()] == "0" ? false : true;
                    }
                    else
                    {
                        row["IOValue"] = false;
                    }
                }
                
                // Control updates go through Invoke on tabControl1, so they run on the UI thread
                // whichever thread raises this event.
                this.tabControl1.Invoke(new Action(
                    delegate { dgvScrewUse.AutoGenerateColumns = false;
                                dgvScrewUse.DataSource = dtScrewUse;

                                Group tempGroup = ds.listGroups
                                            .Where(d => d.Name == "ManualMode").FirstOrDefault();
                                foreach (Control c in tabPage2.Controls)
                                {
                                    if (c.GetType() == typeof(RadioButton))
                                    {
                                        Device device = tempGroup.listDevices.Where(p => p.Title == c.Name.ToString()).FirstOrDefault();
                                        if (device != null)
                                        {
                                            string strIO = device.IO_Address;
                                            RadioButton rb = (RadioButton)c;

                                            // Setting Checked to true on a radio unchecks its
                                            // siblings in tabPage2. When several points read
                                            // non-"0", the last one in Controls order ends up
                                            // checked.
                                            if (pointValue.Keys.Contains(strIO))
                                            {
                                                rb.Checked = pointValue[strIO] == "0" ? false : true;
                                            }
                                            else
                                            {
                                                rb.Checked = false;
                                            }
                                        }                                        
                                    }
                                }

                               
                    }));
            }
            catch (Exception ex)
            {
                // The error is logged, then rethrown to whatever raised the completion event.
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.消息日志);
                throw;
            }
        }

        private void dgvScrewUse_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Saves the edited grid rows to the database, reloads the table, then writes every row's
        /// IOValue to the PLC.
        /// </summary>
        private void tsmiSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Validation commits a grid edit still in progress into dtScrewUse before the row
                // states are read.
                this.Validate();

                List<AutoScale.Model.IOConfigModel> ltIOModel = new List<AutoScale.Model.IOConfigModel>();
                List<AutoScale.Model.MachineParametersModel> ltMachineParam = new List<AutoScale.Model.MachineParametersModel>();

                DataView dv = new DataView(dtScrewUse);
                // Only rows whose state is Modified are collected. When nothing was edited, both
                // lists are empty and SaveFactoryConfig is still called with them.
                dv.RowStateFilter = DataViewRowState.ModifiedCurrent;
                foreach (DataRowView drv in dv)
                {
                    AutoScale.Model.IOConfigModel iom = new AutoScale.Model.IOConfigModel();
                    // Each edited row yields two models: the IO config keyed by id and the machine
                    // parameters keyed by pid.
                    iom.id = int.Parse(drv["id"].ToString());
                    iom.IOValue = bool.Parse(drv["IOValue"].ToString());
                    // A blank UpdateTime is stored as the current time.
                    iom.UpdateTime = (drv["UpdateTime"] != null && drv["UpdateTime"].ToString().Trim() != "")
                                                        ? DateTime.Parse(drv["UpdateTime"].ToString()) : DateTime.Now;
                    ltIOModel.Add(iom);

                    AutoScale.Model.MachineParametersModel mp = new AutoScale.Model.MachineParametersModel();
                    // A row with no parameter record gets id 0.
                    mp.id = (drv["pid"] == null || drv["pid"] == DBNull.Value ? 0 : int.Parse(drv["pid"].ToString()));
                    // Blank speed, inching, drop and tolerance values become 0. Text that
                    // decimal.Parse rejects throws before SaveFactoryConfig, so nothing from this
                    // save reaches the database.
                    mp.Speed2 = (drv["Speed2"] != null && !string.IsNullOrWhiteSpace(drv["Speed2"].ToString()))
                                                        ? decimal.Parse(drv["Speed2"].ToString()) : 0;
                    mp.Speed3 = (drv["Speed3"] != null && !string.IsNullOrWhiteSpace(drv["Speed3"].ToString()))
                                                        ? decimal.Parse(drv["Speed3"].ToString()) : 0;
                    mp.Inching = (drv["Inching"] != null && !string.IsNullOrWhiteSpace(drv["Inching"].ToString()))
                                                        ? decimal.Parse(drv["Inching"].ToString()) : 0;
                    mp.DropDiff = (drv["DropDiff"] != null && !string.IsNullOrWhiteSpace(drv["DropDiff"].ToString()))
                                                        ? decimal.Parse(drv["DropDiff"].ToString()) : 0;
                    mp.Tolerance = (drv["Tolerance"] != null && !string.IsNullOrWhiteSpace(drv["Tolerance"].ToString()))
                                                        ? decimal.Parse(drv["Tolerance"].ToString()) : 0;
                    ltMachineParam.Add(mp);
                }

                AutoScale.BLL.Forms.B_SystemConfig conf = new AutoScale.BLL.Forms.B_SystemConfig();
                conf.SaveFactoryConfig(ltIOModel, ltMachineParam);

                // The reload gives a table whose rows are no longer in the Modified state. The PLC
                // write then sends the stored value of every row, not only the edited ones.
                bindDgv();
                WriteIOValue(dtScrewUse);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void WriteIOValue(DataTable dt)
        {
            try
            {
                // One row per table row: column 0 holds the address and column 1 holds "0" or "1".
                string[,] strIOValue = new string[dt.Rows.Count, 2];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    strIOValue[i, 0] = dt.Rows[i]["IOAddress"].ToString();

                    string strIOValue0 = "0";
	                // "True" becomes "1"; "False" in any case, an empty string, or DBNull (whose
	                // ToString is empty) stays "0".
	                if (dt.Rows[i]["IOValue"]!=null && !string.IsNullOrEmpty(dt.Rows[i]["IOValue"].ToString()) && dt.Rows[i]["IOValue"].ToString().ToUpper() != "FALSE")
                    {
                        strIOValue0 = "1";
                    }

                    strIOValue[i, 1] = strIOValue0;
                }

                fpWrite = new DeviceService.FatekProtocol();
                fpWrite.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(fpWrite_WriteMixedDataComplete);
                // The result arrives in fpWrite_WriteMixedDataComplete.
                fpWrite.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.WriteFX_0X494141_YH, strIOValue);
            }
            catch
            {
                throw;
            }
        }

        void fpWrite_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Only the first entry of the reply is checked, and "0" is taken as success. An
                // empty reply makes First throw.
                if (pointValue[pointValue.Keys.First()] == "0")
                {
                    List<string> ltIO = new List<string>();
                    foreach (DataRow row in dtScrewUse.Rows)
                    {
                        ltIO.Add(row["IOAddress"].ToString());
                    }

                    Group tempGroup = ds.listGroups
                                            .Where(d => d.Name == "ManualMode").FirstOrDefault();
                    // Reset before recounting so the count from Load is not added to again.
                    IOCount = 0;
                    foreach (Control c in tabPage2.Controls)
                    {
                        if (c.GetType() == typeof(RadioButton))
                        {
                            Device tempDevice = tempGroup.listDevices.Where(p => p.Title == c.Name.ToString()).FirstOrDefault();
                            if (tempDevice != null)
                            {
                                ltIO.Add(tempDevice.IO_Address);
                                IOCount++;
                            }   
                        }
                    }
                    // Re-reading refreshes both the grid and the radio states from the PLC after
                    // the write.
                    LoadPLCValue(ltIO);

                    MessageBox.Show("执行成功");
                    if (this.ModifyFactoryConfig != null)
                    {
                        // MessageBox.Show is modal, so subscribers are notified only after the
                        // user closes the success box.
                        this.ModifyFactoryConfig();
                    }
                    DoDelegCommon(null);
                }
                else
                {
                    MessageBox.Show("执行失败");
                }
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// dgvScrewUse has no ContextMenuStrip of its own, so the save menu is shown by hand on a
        /// right click.
        /// </summary>
        private void dgvScrewUse_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    this.cms1.Tag = "ScrewUse";
                    // MousePosition is in screen coordinates, which is what this Show overload
                    // expects.
                    this.cms1.Show(MousePosition.X, MousePosition.Y);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void tsmiSave2_Click(object sender, EventArgs e)
        {
            try
            {
                // The write loop fills one row per radio that has a ManualMode device, so IOCount
                // must equal that number; Load and the write callback set it that way.
                string[,] strIOValue = new string[IOCount, 2];
                int i = 0;

                Group tempGroup = ds.listGroups
                                        .Where(d => d.Name == "ManualMode").FirstOrDefault();
                foreach (Control c in tabPage2.Controls)
                {
                    if (c.GetType() == typeof(RadioButton))
                    {
                        Device device = tempGroup.listDevices.Where(p => p.Title == c.Name.ToString()).FirstOrDefault();
                        
                        if (device != null)
                        {
                            string strIO = device.IO_Address;
                            strIOValue[i, 0] = strIO;
                            RadioButton rb = (RadioButton)c;

                            // Every matched radio is written, checked ones as "1" and the rest as
                            // "0". With MT2010 checked, its address gets "1" and all the others
                            // get "0".
                            strIOValue[i, 1] = rb.Checked ? "1" : "0";
                            i++;
                        }                       
                    }
                }

                fpWrite = new DeviceService.FatekProtocol();
                // This handler only reports the result and does not re-read the PLC.
                fpWrite.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(fpWrite_WriteMixedDataComplete2);
                fpWrite.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.WriteFX_0X494141_YH, strIOValue);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        void fpWrite_WriteMixedDataComplete2(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Uses the same success rule as the table write: the first value must be "0".
                if (pointValue[pointValue.Keys.First()] == "0")
                {
                    MessageBox.Show("执行成功");
                }
                else
                {
                    MessageBox.Show("执行失败");
                }
            }
            catch
            {
                throw;
            }
        }

        private void btnClearDatabase_Click(object sender, EventArgs e)
        {
            try
            {
                // The prompt shows the configured MachineID; choosing No returns before anything
                // is cleared.
                if (MessageBox.Show("该操作将清除您选中的所有类型数据,请慎重考虑.\r\n确定执行此操作?"
                                            + "(配置中的机台编号为【 " + Common.Mtd.MachineID + " 】)",
                "数据库初始化",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning) == DialogResult.No)
                    return;

                List<string> typeList = new List<string>();
                // Collects the Tag of each checked CheckBox on tabPage3 in Controls order, e.g.
                // "Other", "WordBank". If none is checked, an empty list is still passed to
                // ClearDatabase.
                foreach (Control ctrl in tabPage3.Controls)
                {
                    if (ctrl.GetType() == typeof(CheckBox))
                    {
                        CheckBox cb = (CheckBox)ctrl;
                        if (cb.Checked)
                            typeList.Add(cb.Tag.ToString());
                    }
                }
                AutoScale.BLL.Forms.B_SystemConfig conf = new AutoScale.BLL.Forms.B_SystemConfig();
                conf.ClearDatabase(typeList);
                MessageBox.Show("执行成功!");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #region 操作权限维护
        /// <summary>
        /// Menu permission rows; they are saved together with the grid and then reloaded.
        /// </summary>
        DataTable dtMenuLevels = new DataTable();

        private void LoadMenuLevels()
        {
            try
            {
                B_SystemConfig conf = new B_SystemConfig();
                dtMenuLevels = conf.GetMenuLevels();
                // Only the four designer columns are shown; id and MenuName are bound but hidden.
                dgvMenuLevel.AutoGenerateColumns = false;
                dgvMenuLevel.DataSource = dtMenuLevels;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// F6 opens the sub-form modally; when it signals FinishModified, the permission grid is
        /// reloaded from the database.
        /// </summary>
        private void dgvMenuLevel_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.ToString() == "F6")
            {
                frm_FactoryConfigSub frm = new frm_FactoryConfigSub();
                frm.FinishModified += new frm_FactoryConfigSub.ParamEventArgs(delegate()
                    {
                        LoadMenuLevels();
                    });
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// A cell value the grid cannot convert shows the exception text instead of the grid's
        /// default error dialog.
        /// </summary>
        private void dgvMenuLevel_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(e.Exception.Message);
        }

        private void tsmiSave3_Click(object sender, EventArgs e)
        {
            try
            {
                // Commits a pending level edit into dtMenuLevels before the save reads it.
                this.Validate();
                
                B_SystemConfig conf = new B_SystemConfig();
                conf.SaveMenuLevels(dtMenuLevels, dgvMenuLevel);
                // Reloading replaces the table, so the grid shows the levels as stored.
                LoadMenuLevels();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region 空车试机
        /// <summary>
        /// Separate protocol instances keep the empty-barrel read and write from replacing the
        /// conveyor handlers on fpLoad and fpWrite.
        /// </summary>
        DeviceService.FatekProtocol fpEmptyBarrelLoad;

        DeviceService.FatekProtocol fpEmptyBarrelWrite;

        private void LoadEmptyBarrelPLCValue()
        {
            try
            {
                Group tempGroup = ds.listGroups
                                        .Where(d => d.Name == "ManualMode").FirstOrDefault();
                // The point is the device titled "EmptyBarrelTest" in ManualMode; if it is
                // missing, the dereference throws into Load's catch.
                string strIOValue = tempGroup.listDevices.Where(p => p.Title == "EmptyBarrelTest").FirstOrDefault().IO_Address;
                string[] strEmptyBarrelLoad = new string[]{ strIOValue };

                fpEmptyBarrelLoad = new DeviceService.FatekProtocol();
                fpEmptyBarrelLoad.ReadMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(fpLoadEmptyBarrel_ReadMixedDataComplete);
                fpEmptyBarrelLoad.ReadMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.ReadFX_0X484141_YH, strEmptyBarrelLoad);
            }
            catch
            {
                throw;
            }
        }

        void fpLoadEmptyBarrel_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Marshalled through Invoke so the checkbox is changed on the UI thread.
                this.tabControl1.Invoke(new Action(
                    delegate
                    {
                        Group tempGroup = ds.listGroups
                                        .Where(d => d.Name == "ManualMode").FirstOrDefault();

                        string strIOValue = tempGroup.listDevices.Where(p => p.Title == "EmptyBarrelTest").FirstOrDefault().IO_Address;

                        // If the address is missing from the reply, the checkbox keeps its current
                        // state.
                        if (pointValue.Keys.Contains(strIOValue))
                        {
                            // Changing Checked here raises CheckedChanged, which writes the value
                            // just read back to the PLC.
                            EmptyBarrelcheckBox.Checked = pointValue[strIOValue] == "0" ? false : true;                                
                        }
                    }));
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.消息日志);
                throw;
            }
        }

        /// <summary>
        /// Every toggle writes at once: checked sends "1" and unchecked sends "0" to the
        /// EmptyBarrelTest address.
        /// </summary>
        private void EmptyBarrelcheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Group tempGroup = ds.listGroups
                                    .Where(d => d.Name == "ManualMode").FirstOrDefault();
            string strIOValue = tempGroup.listDevices.Where(p => p.Title == "EmptyBarrelTest").FirstOrDefault().IO_Address;

            string[,] strEmptyBarrelWrite = new string[,] { { strIOValue, "0" } };
            if (EmptyBarrelcheckBox.Checked)
            {
                strEmptyBarrelWrite[0, 1] = "1";
            }

            // A new instance is created for each toggle, with its completion handler attached
            // before the write.
            fpEmptyBarrelWrite = new DeviceService.FatekProtocol();
            fpEmptyBarrelWrite.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(fpWriteEmptyBarrel_WriteMixedDataComplete);
            fpEmptyBarrelWrite.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.WriteFX_0X494141_YH, strEmptyBarrelWrite);
        }

        void fpWriteEmptyBarrel_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {

            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.消息日志);
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Opens the program settings dialog modally; the form waits until it is closed.
        /// </summary>
        private void btnAppConfig_Click(object sender, EventArgs e)
        {
            try
            {
                Common.AppConfig ac = new Common.AppConfig();
                ac.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Opens the mail settings dialog modally.
        /// </summary>
        private void btnEmailConfig_Click(object sender, EventArgs e)
        {
            try
            {
                AutoScale.Email.frmEmailConfig frm = new AutoScale.Email.frmEmailConfig();
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Builds MailParameters with only TankNo set and passes it to SendMail.Send.
            AutoScale.Email.MailParameters mp = new AutoScale.Email.MailParameters();
            mp.TankNo = "2";
            new AutoScale.Email.SendMail().Send(mp);
        }

    }
}
