using AutoScale.BLL.Forms;
using AutoScale.Model;
using AutoScale.Model.XML;
using Common;
using CustomScale.Business.Common.SystemManage.SystemClass;
using CustomScale.Business.Common.SystemManage.SystemEnum;
using CustomScale.Business.CustomModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace CustomScale.Business.SystemConfig
{
    public partial class FactoryConfigBase : Form
    {
        /// <summary>
        /// Settings groups handed in by the caller; only groups with LineNo 1 are read when the
        /// form is built.
        /// </summary>
        protected List<SystemSettingGroup> listGroups;
        /// <summary>
        /// Supplies the scale and bucket counts whose product caps how many items each working list
        /// may hold.
        /// </summary>
        protected SystemSetting systemSetting;

        protected string Lanaguage = "";
        /// <summary>
        /// Parameter table from the database, one row per channel; it stays null when the query
        /// fails, and the feed-type tab then falls back to items with no parameters.
        /// </summary>
        protected DataTable dt;
        /// <summary>
        /// Working copies bound to the three tabs. RefreshBoolenValue writes into them and
        /// SaveParameter reads the model and empty-run lists to find the client handles to report.
        /// </summary>
        List<SystemSettingItem> listBlankingWayConfig = new List<SystemSettingItem>();
        List<SystemSettingItem> listMachineTypeConfig = new List<SystemSettingItem>();
        List<SystemSettingItem> listEmptyMachineConfig = new List<SystemSettingItem>();

        /// <summary>
        /// Raised with the line number, the settings type and a map from client handle to value;
        /// the form leaves it to subscribers to write the values out.
        /// </summary>
        public event SaveDoubleValueEventArgs SaveDoubleValue;
        public event SaveBoolenValueEventArgs SaveBoolenValue;
        /// <summary>
        /// Raised when a settings tab becomes current, telling the owner which line and settings
        /// type to send back through RefreshBoolenValue.
        /// </summary>
        public event TagSelectedEventArgs TagSelected;

        public delegate void SaveDoubleValueEventArgs(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue);
        public delegate void SaveBoolenValueEventArgs(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue);
        public delegate void TagSelectedEventArgs(int LineNo, SystemSettingTypeEnum SystemSettingType);

        /// <summary>
        /// Builds only the controls: with no groups the working lists stay empty and nothing is
        /// bound.
        /// </summary>
        public FactoryConfigBase()
        {
            InitializeComponent();
        }

        public FactoryConfigBase(List<SystemSettingGroup> listGroups, string Lanaguage, SystemSetting systemSetting)
        {
            // The controls must exist before InitLoad, because InitLoad binds the grid and writes
            // Tags and Checked states on the buttons.
            InitializeComponent();
            this.listGroups = listGroups;
            this.Lanaguage = Lanaguage;
            this.systemSetting = systemSetting;

            // Runs in the constructor, before the form is shown, so the lists and controls are
            // filled before Load raises its first TagSelected.
            InitLoad();
        }

        private void InitLoad()
        {
            try
            {
                if (listGroups != null)
                {
                    int i = 1;
                    // Cap on items per list. Example: 6 buckets per scale and 2 scales give 12, so
                    // at most 12 items are copied. A null systemSetting throws here and is only
                    // logged.
                    int iOIItemNum = systemSetting.EachScaleBucketNum * systemSetting.ScaleNum;

                    SystemSettingItem temp;

                    // Groups with other names match no case and are skipped.
                    foreach (SystemSettingGroup itemGroup in listGroups.Where(n => n.LineNo == 1))
                    {
                        WordCodeGroupModel gModel = LoadDeviceXml.listWordCodeGroupModels
                            .Where(gName => gName.GroupName == itemGroup.Name).FirstOrDefault();

                        switch (itemGroup.Name)
                        {
                            case "BlankingWay":
                                // Cleared first so a rebuild never keeps items from an earlier
                                // load.
                                listBlankingWayConfig.Clear();
                                #region [ 磅桶传送型式 ]
                                try
                                {
                                    // Only this query is guarded on its own, so a database failure
                                    // leaves dt as it was and the code moves on to the fallback
                                    // branch.
                                    dt = new B_SystemConfig().GetMachineDefaultParameter();
                                }
                                catch (Exception ex)
                                {
                                    Log.GetIns().WriteErrorLog(ex, Log.LogType.LOG_STATUS); ;
                                }

                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    i = 1;
                                    if (itemGroup.ListItems != null)
                                    {
                                        // Rows drive the outer loop, so the grid keeps the table's
                                        // row order, not the group's item order.
                                        foreach (DataRow row in dt.Rows)
                                        {
                                            foreach (SystemSettingItem item in itemGroup.ListItems)
                                            {
                                                // A row is paired with an item when the channel text
                                                // equals the handle padded to two digits: handle 3
                                                // gives "NO.03", and handle 12 gives "NO.12". A row
                                                // that matches no item adds nothing.
                                                if (string.Format("NO.{0:00}", item.ClientHandle) == row["ChannelNo"].ToString())
                                                {
                                                    temp = new SystemSettingItem();
                                                    temp.Name = item.Name;
                                                    temp.ClientHandle = item.ClientHandle;
                                                    temp.DecimalDigit = item.DecimalDigit;
                                                    temp.Value = false;
                                                    // Parsed from the row's text; a null or non-numeric
                                                    // value throws here and the error reaches the outer
                                                    // catch, which stops the whole load.
                                                    temp.pid = int.Parse(row["pid"].ToString());
                                                    temp.Speed2 = decimal.Parse(row["Speed2"].ToString());
                                                    temp.Speed3 = decimal.Parse(row["Speed3"].ToString());
                                                    temp.Inching = decimal.Parse(row["Inching"].ToString());
                                                    temp.DropDiff = decimal.Parse(row["DropDiff"].ToString());
                                                    temp.Tolerance = decimal.Parse(row["Tolerance"].ToString());
                                                    listBlankingWayConfig.Add(temp);

                                                    i++;
                                                    // Stops at the first matching item, so each row adds
                                                    // at most one entry.
                                                    break;
                                                }
                                                // Checked only after an item that did not match, and
                                                // it ends only the scan for this row; the next row
                                                // starts a new scan.
                                                if (i > iOIItemNum)
                                                {
                                                    break;
                                                }
                                            }
                                            // Rebinds after every row, so the grid shows the full
                                            // list once the last row has been handled.
                                            SetDgvDataSource(listBlankingWayConfig, itemGroup.Name);
                                        }
                                    }
                                }
                                else
                                {
                                    i = 1;
                                    if (itemGroup.ListItems != null)
                                    {
                                        // Fallback without database rows: each item gets Value
                                        // false and no feeding parameters. With a cap of 12 and 20
                                        // items, i reaches 13 after the twelfth copy and the loop
                                        // stops with 12 entries.
                                        foreach (SystemSettingItem item in itemGroup.ListItems)
                                        {
                                            temp = new SystemSettingItem();
                                            temp.Name = item.Name;
                                            temp.ClientHandle = item.ClientHandle;
                                            temp.DecimalDigit = item.DecimalDigit;
                                            temp.Value = false;
                                            listBlankingWayConfig.Add(temp);

                                            i++;
                                            if (i > iOIItemNum)
                                            {
                                                break;
                                            }
                                        }
                                        SetDgvDataSource(listBlankingWayConfig, itemGroup.Name);
                                    }
                                }
                                break;
                            #endregion
                            case "MachineType":
                                listMachineTypeConfig.Clear();
                                #region [ 机型选择 ]
                                // The same bucket-times-scale cap limits the model list, so with a
                                // product of 4 only the first 4 model items get a radio button
                                // bound.
                                i = 1;
                                if (itemGroup.ListItems != null)
                                {
                                    foreach (SystemSettingItem item in itemGroup.ListItems)
                                    {
                                        temp = new SystemSettingItem();
                                        temp.Name = item.Name;
                                        temp.ClientHandle = item.ClientHandle;
                                        temp.DecimalDigit = item.DecimalDigit;
                                        temp.Value = false;
                                        listMachineTypeConfig.Add(temp);

                                        i++;
                                        if (i > iOIItemNum)
                                        {
                                            break;
                                        }
                                    }
                                    SetDgvDataSource(listMachineTypeConfig, itemGroup.Name);
                                }
                                break;
                            #endregion
                            case "EmptyMachine":
                                listEmptyMachineConfig.Clear();
                                #region [ 空车试机 ]
                                // Same copy-and-cap pass as the model list; items are later
                                // matched to the check boxes in the empty-run group box by name.
                                i = 1;
                                if (itemGroup.ListItems != null)
                                {
                                    foreach (SystemSettingItem item in itemGroup.ListItems)
                                    {
                                        temp = new SystemSettingItem();
                                        temp.Name = item.Name;
                                        temp.ClientHandle = item.ClientHandle;
                                        temp.DecimalDigit = item.DecimalDigit;
                                        temp.Value = false;
                                        listEmptyMachineConfig.Add(temp);

                                        i++;
                                        if (i > iOIItemNum)
                                        {
                                            break;
                                        }
                                    }
                                    SetDgvDataSource(listEmptyMachineConfig, itemGroup.Name);
                                }
                                break;
                                #endregion
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.LOG_EXCEPT);
            }
        }


        /// <summary>
        /// Has the same signature as SetDgvDataSource, so the method can re-invoke itself on the UI
        /// thread.
        /// </summary>
        delegate void dgvDelegate(List<SystemSettingItem> listConfigItems, string groupName);
        /// <summary>
        /// Moves a working list onto its controls by group name. Each branch first checks
        /// InvokeRequired and, from another thread, calls itself again through Invoke, so controls
        /// are only touched on the thread that created them. Any other group name does nothing.
        /// </summary>
        private void SetDgvDataSource(List<SystemSettingItem> listConfigItems, string groupName)
        {
            SystemSettingItem tempItem;
            object item;
            RadioButton rb;
            try
            {
                switch (groupName)
                {
                    #region [ BlankingWay ]
                    case "BlankingWay":
                        if (dgvBlankingWay.InvokeRequired)
                        {
                            dgvBlankingWay.Invoke(new dgvDelegate(this.SetDgvDataSource), listConfigItems, groupName);
                        }
                        else
                        {
                            dgvBlankingWay.AutoGenerateColumns = false;
                            // Clearing the source first forces the grid to rebind even when the
                            // same list object is set again, which is how changed Values get
                            // shown.
                            dgvBlankingWay.DataSource = null;
                            dgvBlankingWay.DataSource = listConfigItems;
                            dgvBlankingWay.Refresh();
                        }
                        break;
                    #endregion
                    case "MachineType":
                        #region [ MachineType ]
                        if (gbModel.InvokeRequired)
                        {
                            gbModel.Invoke(new dgvDelegate(this.SetDgvDataSource), listConfigItems, groupName);
                        }
                        else
                        {
                            try
                            {
                                // For each item, the radio button whose Name equals the item's
                                // Name gets the item's handle as its Tag and its Value as its
                                // check state. Buttons in one group box uncheck one another, so if
                                // several items hold true the last one wins.
                                foreach (SystemSettingItem settingItem in listConfigItems)
                                {
                                    tempItem = settingItem;

                                    foreach (object ic in gbModel.Controls)
                                    {
                                        item = ic;
                                        // The cast holds only while the group box holds nothing
                                        // but radio buttons; any other control would throw and be
                                        // logged here.
                                        rb = (RadioButton)item;

                                        if (tempItem.Name == rb.Name)
                                        {
                                            // SaveParameter reads this Tag back to find each
                                            // item's handle; a button no item matched keeps a null
                                            // Tag.
                                            rb.Tag = tempItem.ClientHandle;
                                            // Value must be a boxed bool; anything else makes the
                                            // cast throw, which the catch below logs, leaving
                                            // later items unapplied.
                                            rb.Checked = (Boolean)tempItem.Value;
                                            break;
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.GetIns().WriteErrorLog(ex, Log.LogType.LOG_EXCEPT); ;
                            }

                        }
                        break;
                    #endregion
                    case "EmptyMachine":
                        #region [ EmptyMachie ]
                        if (gbEmpty.InvokeRequired)
                        {
                            gbEmpty.Invoke(new dgvDelegate(this.SetDgvDataSource), listConfigItems, groupName);
                        }
                        else
                        {
                            try
                            {
                                CheckBox cb;
                                foreach (SystemSettingItem settingItem in listConfigItems)
                                {
                                    tempItem = settingItem;

                                    // Same name match as the model tab, but check boxes are
                                    // independent, so each one takes its own item's value.
                                    foreach (object ic in gbEmpty.Controls)
                                    {
                                        item = ic;
                                        cb = (CheckBox)item;

                                        if (tempItem.Name == cb.Name)
                                        {
                                            cb.Tag = tempItem.ClientHandle;
                                            cb.Checked = (Boolean)tempItem.Value;
                                            break;
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.GetIns().WriteErrorLog(ex, Log.LogType.LOG_EXCEPT); ;
                            }
                        }
                        break;
                        #endregion
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.LOG_EXCEPT); ;
            }
        }

        /// <summary>
        /// Does nothing here; the tabs in this form hold only switch values.
        /// </summary>
        public virtual void RefreshDoubleValue(int LineNo, SystemSettingTypeEnum SystemSettingType,
            Dictionary<int, double> dicValue)
        {
        }

        /// <summary>
        /// 刷新界面上的开关值
        /// </summary>
        /// <param name="LineNo"></param>
        /// <param name="SystemSettingType"></param>
        /// <param name="dicValue"></param>
        public virtual void RefreshBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType,
            Dictionary<int, bool> dicValue)
        {
            // Copies incoming values into the list named by the type, then rebinds it. Keys with
            // no matching handle are ignored, and every item sharing a handle gets the value.
            // BucketType is the type that drives the feed-type grid.
            try
            {
                switch (SystemSettingType)
                {
                    #region [ MachineType ]
                    case SystemSettingTypeEnum.MachineType:
                        // dicValue must not be null; a null map throws on Keys and the catch only
                        // logs it.
                        foreach (int item in dicValue.Keys)
                        {
                            int clientHandle = item;
                            foreach (SystemSettingItem temp in listMachineTypeConfig)
                            {
                                if (clientHandle == temp.ClientHandle)
                                {
                                    // Only the working list changes here; the controls show it
                                    // after the rebind below.
                                    temp.Value = dicValue[clientHandle];
                                }
                            }
                        }
                        SetDgvDataSource(listMachineTypeConfig, "MachineType");
                        break;
                    #endregion

                    #region [ BlankingWay ]
                    case SystemSettingTypeEnum.BucketType:
                        foreach (int item in dicValue.Keys)
                        {
                            int clientHandle = item;
                            foreach (SystemSettingItem temp in listBlankingWayConfig)
                            {
                                if (clientHandle == temp.ClientHandle)
                                {
                                    temp.Value = dicValue[clientHandle];
                                }
                            }
                        }
                        SetDgvDataSource(listBlankingWayConfig, "BlankingWay");
                        break;
                    #endregion

                    #region [ EmptyMachine ]
                    case SystemSettingTypeEnum.EmptyMachine:
                        foreach (int item in dicValue.Keys)
                        {
                            int clientHandle = item;
                            foreach (SystemSettingItem temp in listEmptyMachineConfig)
                            {
                                if (clientHandle == temp.ClientHandle)
                                {
                                    temp.Value = dicValue[clientHandle];
                                }
                            }
                        }
                        SetDgvDataSource(listEmptyMachineConfig, "EmptyMachine");
                        break;
                        #endregion
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.LOG_EXCEPT); ;
            }
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedIndex is -1 when no tab is selected; the check skips that case.
                int selectedIndex = tabControl1.SelectedIndex;
                if (selectedIndex >= 0)
                {
                    TabPage tab = tabControl1.TabPages[selectedIndex];
                    switch (tab.Name)
                    {
                        case "tabBlankingWay":
                            OnTagSelected(1, SystemSettingTypeEnum.BucketType);
                            break;
                        case "tabMachineType":
                            OnTagSelected(1, SystemSettingTypeEnum.MachineType);
                            break;
                        case "tabEmptyMachine":
                            OnTagSelected(1, SystemSettingTypeEnum.EmptyMachine);
                            break;
                        case "tabBlankingWay2":
                            OnTagSelected(2, SystemSettingTypeEnum.BucketType);
                            break;
                        case "tabMachineType2":
                            OnTagSelected(2, SystemSettingTypeEnum.MachineType);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.LOG_EXCEPT); ;
            }
        }
        private void tsmiSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves whatever tab is current, so the same menu item serves every tab; a null
                // SelectedTab throws and is only logged.
                SaveParameter(tabControl1.SelectedTab.Name);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.LOG_EXCEPT); ;
            }
        }


        protected virtual void SaveParameter(string TabName)
        {
            try
            {
                Dictionary<int, bool> dicValue = new Dictionary<int, bool>();
                SystemSettingItem item;
                object ic;
                RadioButton rb;
                CheckBox cb;
                switch (TabName)
                {
                    #region [ 磅桶传送型式 ]
                    case "tabBlankingWay":
                        dicValue.Clear();
                        // Validates the active control so an edit still in progress in the grid is
                        // committed before its rows are read.
                        this.Validate();

                        // This inner catch keeps a failure local: the database write is skipped,
                        // but the event below still fires with the entries gathered before the
                        // failure.
                        try
                        {
                            List<MachineParametersModel> lould = new List<MachineParametersModel>();

                            foreach (DataGridViewRow dr in dgvBlankingWay.Rows)
                            {
                                // Adding a handle that is already in the map throws, stopping the
                                // row loop and skipping the database write.
                                dicValue.Add((int)dr.Cells["ClientHandle"].Value, Boolean.Parse(dr.Cells["IOValue"].Value.ToString()));

                                //更新参数
                                MachineParametersModel machineParametersModel = new MachineParametersModel();
                                // A null pid becomes 0. The numeric cells are read as text, and
                                // empty text becomes 0: "12.5" gives 12.5 and "" gives 0.
                                machineParametersModel.id = dr.Cells["pid"].Value == null ? 0 : int.Parse(dr.Cells["pid"].Value.ToString());
                                machineParametersModel.Speed2 = string.IsNullOrEmpty(dr.Cells["Speed2"].Value.ToString()) ? 0 : decimal.Parse(dr.Cells["Speed2"].Value.ToString());
                                machineParametersModel.Speed3 = string.IsNullOrEmpty(dr.Cells["Speed3"].Value.ToString()) ? 0 : decimal.Parse(dr.Cells["Speed3"].Value.ToString());
                                machineParametersModel.Inching = string.IsNullOrEmpty(dr.Cells["Inching"].Value.ToString()) ? 0 : decimal.Parse(dr.Cells["Inching"].Value.ToString());
                                machineParametersModel.DropDiff = string.IsNullOrEmpty(dr.Cells["DropDiff"].Value.ToString()) ? 0 : decimal.Parse(dr.Cells["DropDiff"].Value.ToString());
                                machineParametersModel.Tolerance = string.IsNullOrEmpty(dr.Cells["Tolerance"].Value.ToString()) ? 0 : decimal.Parse(dr.Cells["Tolerance"].Value.ToString());

                                lould.Add(machineParametersModel);
                            }

                            // The parameters are written to the database before the switch values
                            // are sent out.
                            new B_SystemConfig().SaveMachineParameter(lould);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.LOG_EXCEPT); ;
                        }
                        if (SaveBoolenValue != null)
                        {
                            if (dicValue.Count > 0)
                            {
                                SaveBoolenValue(1, SystemSettingTypeEnum.BucketType, dicValue);
                            }
                        }
                        break;
                    #endregion

                    #region [ 机型选择 ]
                    case "tabMachineType":
                        dicValue.Clear();
                        // Matches each item to the button whose Tag holds its handle, so
                        // SetDgvDataSource must have tagged the buttons first. A button still
                        // holding a null Tag makes the unboxing throw, the outer catch logs it and
                        // nothing is sent.
                        foreach (SystemSettingItem iItem in listMachineTypeConfig)
                        {
                            item = iItem;

                            foreach (object containerControl in gbModel.Controls)
                            {
                                ic = containerControl;
                                rb = (RadioButton)ic;

                                if (item.ClientHandle == (Int32)rb.Tag)
                                {
                                    dicValue.Add(item.ClientHandle, rb.Checked);
                                    break;
                                }
                            }
                        }
                        if (SaveBoolenValue != null)
                        {
                            if (dicValue.Count > 0)
                            {
                                SaveBoolenValue(1, SystemSettingTypeEnum.MachineType, dicValue);
                            }
                        }
                        break;
                    #endregion

                    #region [ 空桶防呆 ]
                    case "tabEmptyMachine":
                        dicValue.Clear();
                        // Same handle match as the model tab, using the check box Tags set when
                        // the list was bound.
                        foreach (SystemSettingItem iItem in listEmptyMachineConfig)
                        {
                            item = iItem;

                            foreach (object containerControl in gbEmpty.Controls)
                            {
                                ic = containerControl;
                                cb = (CheckBox)ic;

                                if (item.ClientHandle == (Int32)cb.Tag)
                                {
                                    dicValue.Add(item.ClientHandle, cb.Checked);
                                    break;
                                }
                            }
                        }
                        if (SaveBoolenValue != null)
                        {
                            if (dicValue.Count > 0)
                            {
                                SaveBoolenValue(1, SystemSettingTypeEnum.EmptyMachine, dicValue);
                            }
                        }
                        break;
                        #endregion
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.LOG_EXCEPT); ;
            }
        }

        /// <summary>
        /// These helpers raise each event only when there is a subscriber, so a form with no owner
        /// attached simply does nothing.
        /// </summary>
        protected void OnSaveDoubleValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
            if (SaveDoubleValue != null)
            {
                SaveDoubleValue(LineNo, SystemSettingType, dicValue);
            }
        }
        protected void OnSaveBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
            if (SaveBoolenValue != null)
            {
                SaveBoolenValue(LineNo, SystemSettingType, dicValue);
            }
        }
        protected void OnTagSelected(int LineNo, SystemSettingTypeEnum SystemSettingType)
        {
            if (TagSelected != null)
            {
                TagSelected(LineNo, SystemSettingType);
            }
        }
        #region [ dgv 输入验证 ]

        /// <summary>
        /// Column 3 is the bool column (id 0, name 1, handle 2, feed type 3), so it gets no text
        /// handling. Every other edited column uses a text box, which is shaded and gets the
        /// numeric key filter.
        /// </summary>
        protected virtual void dgv_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                if (((DataGridView)sender).CurrentCell.ColumnIndex == 3)//布尔值不输入
                {
                    return;
                }

                e.CellStyle.BackColor = System.Drawing.Color.Aquamarine;
                TextBox tb = (TextBox)(((DataGridView)sender).CurrentCell.DataGridView.EditingControl);
                tb.KeyPress += new KeyPressEventHandler(cotrol_KeyPress);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.LOG_EXCEPT);; ;
            }
        }

        /// <summary>
        /// Keeps typed input to a non-negative decimal with at most four decimal places. Control
        /// keys below 32, such as backspace, always pass; minus and letters are rejected.
        /// </summary>
        void cotrol_KeyPress(object sender, KeyPressEventArgs e)
        {
            //控制键显示
            //0-9:48-57
            //返格：8
            //删除：46
            try
            {
                // A printable key that is not a digit: a dot passes only while the text has no dot
                // yet, and any other key is dropped.
                if ((e.KeyChar < 48 || e.KeyChar > 57) && e.KeyChar > 31)
                {
                    if (e.KeyChar == '.')
                    {
                        if (((DataGridViewTextBoxEditingControl)sender).Text.Trim().IndexOf('.') > -1)
                            e.Handled = true;
                    }
                    else
                        e.Handled = true;
                }
                else
                {
                    if (e.KeyChar > 31)//判断是否输入退格键、删除键.退格键和删除键为控制键，控制键ASCII码小于32
                    {
                        e.Handled = false;

                        if (((DataGridViewTextBoxEditingControl)sender).Text.Trim().IndexOf('.') > -1)
                        {
                            // Counts the characters after the dot in the whole text, not at the
                            // caret. Example: with "1.2345" any further digit is rejected, even
                            // one typed before the dot.
                            if (((DataGridViewTextBoxEditingControl)sender).Text.Trim().Substring(((DataGridViewTextBoxEditingControl)sender).Text.Trim().IndexOf('.') + 1).Length >= 4)
                                e.Handled = true;
                        }
                    }
                    else
                    {
                        e.Handled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.LOG_EXCEPT); ;
            }
        }
        #endregion

        protected virtual void dgv_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // MousePosition is in screen coordinates, which is what this Show overload
                // expects, so the menu opens at the cursor.
                cms1.Show(MousePosition.X, MousePosition.Y);
            }
        }

        private void btnClearDatabase_Click(object sender, EventArgs e)
        {
            try
            {
                // Answering No stops here before anything is collected or cleared.
                if (MessageBox.Show("该操作将清除您选中的所有类型数据,请慎重考虑.\r\n" +
                       "确定执行此操作?", "数据库初始化",
                           MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No) return;

                System.Collections.Generic.List<string> listClearTypes = new System.Collections.Generic.List<string>();

                // Collects the Tag of each checked box on this tab, such as "Buckets" or
                // "WordBank". The exact type test skips the buttons, and an empty list is still
                // passed on.
                foreach (Control container in tabPage3.Controls)
                {
                    if (container.GetType() == typeof(CheckBox))
                    {
                        CheckBox cb = (CheckBox)container;

                        if (cb.Checked) listClearTypes.Add(cb.Tag.ToString());
                    }
                }
                // Failures here reach the catch below and are shown to the user in a message box
                // rather than logged.
                new B_SystemConfig().ClearDatabase(listClearTypes);

                System.Windows.Forms.MessageBox.Show("执行成功!");
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private void btnAppConfig_Click(object sender, EventArgs e)
        {
            try
            {
                AppConfig frm = new AppConfig();
                // Modal, so this form waits until the config dialog closes.
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        protected virtual void tabPage_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                cms1.Show(MousePosition.X, MousePosition.Y);
            }
        }

        private void FactoryConfigBase_Load(object sender, EventArgs e)
        {
            // The model tab is selected when the form opens, and no tab change fires for that
            // first selection, so its values are requested here.
            OnTagSelected(1, SystemSettingTypeEnum.MachineType);
        }
    }
}
