using AutoScale.BLL.Forms;
using AutoScale.Model;
using Common;
using Melvirix.MicroScale.Business.Common.SystemManage;
using Melvirix.MicroScale.Business.CustomModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using SystemEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using SystemClass = ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;
using SystemSettingGroup = ElmeRen.MicroScale.Business.CustomModel.SystemSettingGroup;
using SystemSettingItem = ElmeRen.MicroScale.Business.CustomModel.SystemSettingItem;

namespace Melvirix.MicroScale.Business.SystemConfig
{
    public partial class FactoryConfigBase : Form
    {
        /// <summary>
        /// Signature of SaveDoubleValue: a line number, a setting type and double values keyed by
        /// int.
        /// </summary>
        public delegate void SaveDoubleValueEventArgs(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue);
        /// <summary>
        /// Signature of SaveBoolenValue; SaveParameter fills the dictionary with ClientHandle as
        /// key and the checked state as value.
        /// </summary>
        public delegate void SaveBoolenValueEventArgs(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue);
        public delegate void TagSelectedEventArgs(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType);
        /// <summary>
        /// Returns a string; LicenseEvent uses this signature and the result becomes the text of
        /// lblDogExpiryDate.
        /// </summary>
        public delegate string CustomActionEventArgs(object obj);

        #region 字段
        /// <summary>
        /// Raised through OnTagSelected when the selected tab changes and once from the Load
        /// handler.
        /// </summary>
        public event TagSelectedEventArgs TagSelected;

        /// <summary>
        /// Called with null when a page with no mapped name is selected. With several handlers
        /// attached, only the last handler's return value reaches the label.
        /// </summary>
        public event CustomActionEventArgs LicenseEvent;

        /// <summary>
        /// Raised only through the protected OnSaveDoubleValue.
        /// </summary>
        public event SaveDoubleValueEventArgs SaveDoubleValue;

        public event SaveBoolenValueEventArgs SaveBoolenValue;

        /// <summary>
        /// Groups passed to the constructor. InitLoad reads only those with LineNo 1 and picks the
        /// branch from each group's Name.
        /// </summary>
        protected List<SystemSettingGroup> listGroups = null;

        /// <summary>
        /// Word-code groups, matched in InitLoad by GroupName against the setting group's Name.
        /// </summary>
        protected List<AutoScale.Model.XML.WordCodeGroupModel> listWordCodeGroupModels = null;

        protected string Lanaguage = "";

        /// <summary>
        /// Bound to dgvBlankingWay, one item per bucket channel. InitLoad builds it, and
        /// RefreshBoolenValue updates it for BucketType.
        /// </summary>
        List<SystemSettingItem> listBlankingWayConfig = new List<SystemSettingItem>();

        /// <summary>
        /// One item per model radio button, matched by control Name. Value starts as false until a
        /// refresh.
        /// </summary>
        List<SystemSettingItem> listMachineTypeConfig = new List<SystemSettingItem>();

        /// <summary>
        /// One item per empty-run check box in gbEmpty, matched by control Name.
        /// </summary>
        List<SystemSettingItem> listEmptyMachineConfig = new List<SystemSettingItem>();

        /// <summary>
        /// Supplies ScaleNum and EachScaleBucketNum, whose product InitLoad uses as the row limit.
        /// </summary>
        protected SystemClass.SystemSetting systemSetting = null;

        /// <summary>
        /// Default machine parameters read from the database in the BlankingWay branch. When it is
        /// null or has no rows, grid rows are built without pid or speed values.
        /// </summary>
        protected DataTable dt = null;
        #endregion
        /// <summary>
        /// Builds only the controls. All three lists stay empty, so later refreshes find no items
        /// to update.
        /// </summary>
        public FactoryConfigBase()
        {
            InitializeComponent();
        }

        public FactoryConfigBase(List<SystemSettingGroup> listGroups, string Lanaguage, SystemClass.SystemSetting systemSetting, List<AutoScale.Model.XML.WordCodeGroupModel> listWordCodeGroupModels)
        {
            // Must run first: InitLoad writes to the grid, radio buttons and check boxes that this
            // call creates.
            InitializeComponent();
            this.listGroups = listGroups;
            this.Lanaguage = Lanaguage;
            this.systemSetting = systemSetting;
            this.listWordCodeGroupModels = listWordCodeGroupModels;
            // Runs after the fields are assigned, because InitLoad reads listGroups, systemSetting
            // and listWordCodeGroupModels.
            InitLoad();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitLoad()
        {
            // Any exception, including a null systemSetting or listWordCodeGroupModels, ends
            // processing of all remaining groups. It is only logged, so later pages stay unfilled.
            try
            {
                if (listGroups != null)
                {
                    int Point = 1;
                    // Used as a row limit. With 4 scales of 6 buckets, MaxPoint is 24, and the
                    // branch without database rows stops after adding its 24th item.
                    int MaxPoint = systemSetting.EachScaleBucketNum * systemSetting.ScaleNum;
                    // Groups are handled in list order. Only the BlankingWay case leaves the
                    // switch with break and reaches the row-building code below; every other case
                    // moves on to the next group.
                    foreach (var itemGroup in listGroups.Where(n => n.LineNo == 1))
                    {
                        // FirstOrDefault yields null when no word-code group has this name.
                        AutoScale.Model.XML.WordCodeGroupModel wordCodeGroupModel = listWordCodeGroupModels.Where(gName => gName.GroupName == itemGroup.Name).FirstOrDefault();
                        switch (itemGroup.Name)
                        {
                            case "BlankingWay":
                                listBlankingWayConfig.Clear();
                                try
                                {
                                    // If this throws, the error is logged and dt keeps its earlier
                                    // value (null on first use), so the branch without parameters
                                    // builds the rows.
                                    dt = new B_SystemConfig().GetMachineDefaultParameter();
                                }
                                catch (Exception ex)
                                {
                                    Log.GetIns().WriteErrorLog(ex, Log.LogType.创建设备报错);
                                }
                                break;
                            case "MachineType":
                                listMachineTypeConfig.Clear();
                                Point = 1;
                                // A null ListItems leaves the list empty and the radio buttons
                                // untouched.
                                if (itemGroup.ListItems != null)
                                {
                                    foreach (SystemSettingItem itemConfig in itemGroup.ListItems)
                                    {
                                        // A new item is created instead of reusing the configured
                                        // one, so setting Value to false does not change the
                                        // group's own items.
                                        SystemSettingItem item = new SystemSettingItem();
                                        item.Name = itemConfig.Name;
                                        item.ClientHandle = itemConfig.ClientHandle;
                                        item.DecimalDigit = itemConfig.DecimalDigit;
                                        item.Value = false;
                                        listMachineTypeConfig.Add(item);
                                    }
                                    // Also stores each item's ClientHandle in the matching radio
                                    // button's Tag; SaveParameter later parses it back from there.
                                    SetDgvDataSource(listMachineTypeConfig, itemGroup.Name);
                                }
                                // Skips the grid-building code after the switch, which applies to
                                // BlankingWay only.
                                continue;
                            case "EmptyMachine":
                                listEmptyMachineConfig.Clear();
                                Point = 1;
                                if (itemGroup.ListItems != null)
                                {
                                    foreach (SystemSettingItem itemConfig in itemGroup.ListItems)
                                    {
                                        SystemSettingItem item = new SystemSettingItem();
                                        item.Name = itemConfig.Name;
                                        item.ClientHandle = itemConfig.ClientHandle;
                                        item.DecimalDigit = itemConfig.DecimalDigit;
                                        item.Value = false;
                                        listEmptyMachineConfig.Add(item);
                                    }
                                    // Writes ClientHandle into each matching check box's Tag and
                                    // sets its checked state.
                                    SetDgvDataSource(listEmptyMachineConfig, itemGroup.Name);
                                }
                                continue;
                            default:
                                continue;
                        }

                        // Uses database rows only when the table has at least one row; otherwise
                        // every configured item is listed without parameters.
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            Point = 1;
                            if (itemGroup.ListItems != null)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    foreach (SystemSettingItem itemConfig in itemGroup.ListItems)
                                    {
                                        // Channel names are compared as text. ClientHandle 7
                                        // formats as "NO.07" and 12 as "NO.12", while 123 gives
                                        // "NO.123". ChannelNo must match exactly.
                                        if (string.Format("NO.{0:00}", itemConfig.ClientHandle) == dr["ChannelNo"].ToString())
                                        {
                                            SystemSettingItem item = new SystemSettingItem();
                                            item.Name = itemConfig.Name;
                                            item.ClientHandle = itemConfig.ClientHandle;
                                            item.DecimalDigit = itemConfig.DecimalDigit;
                                            item.Value = false;
                                            // An empty or non-numeric cell makes Parse throw. The
                                            // outer catch logs it and stops loading all remaining
                                            // groups.
                                            item.pid = int.Parse(dr["pid"].ToString());
                                            item.Speed2 = decimal.Parse(dr["Speed2"].ToString());
                                            item.Speed3 = decimal.Parse(dr["Speed3"].ToString());
                                            item.Inching = decimal.Parse(dr["Inching"].ToString());
                                            item.DropDiff = decimal.Parse(dr["DropDiff"].ToString());
                                            item.Tolerance = decimal.Parse(dr["Tolerance"].ToString());
                                            listBlankingWayConfig.Add(item);
                                            // Point counts matched rows. The break leaves the item
                                            // loop, so each database row adds at most one item.
                                            Point++;
                                            break;
                                        }
                                        // Checked only after an item fails to match. Once Point
                                        // passes MaxPoint, the scan of this row stops at the first
                                        // non-matching item.
                                        if (Point > MaxPoint)
                                        {
                                            break;
                                        }
                                    }
                                    // The grid source is set again for every database row, each
                                    // time to the same list; SetDgvDataSource unbinds it first, so
                                    // the grid shows the rows added so far.
                                    SetDgvDataSource(listBlankingWayConfig, itemGroup.Name);
                                }
                            }
                        }
                        else
                        {
                            // Branch for no database rows: items are listed in configuration
                            // order, without pid or parameter values.
                            Point = 1;
                            if (itemGroup.ListItems != null)
                            {
                                foreach (SystemSettingItem itemConfig in itemGroup.ListItems)
                                {
                                    SystemSettingItem item = new SystemSettingItem();
                                    item.Name = itemConfig.Name;
                                    item.ClientHandle = itemConfig.ClientHandle;
                                    item.DecimalDigit = itemConfig.DecimalDigit;
                                    item.Value = false;
                                    listBlankingWayConfig.Add(item);
                                    Point++;
                                    if (Point > MaxPoint)
                                    {
                                        break;
                                    }
                                }
                                // Bound once, after the loop has finished.
                                SetDgvDataSource(listBlankingWayConfig, itemGroup.Name);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Same shape as SetDgvDataSource, so the method can pass itself to Control.Invoke.
        /// </summary>
        delegate void dgvDelegate(List<SystemSettingItem> listConfigItems, string groupName);

        /// <summary>
        /// 设置DGV数据源
        /// </summary>
        /// <param name="listConfigItems">参数项列表</param>
        /// <param name="groupName">分组名称</param>
        private void SetDgvDataSource(List<SystemSettingItem> listConfigItems, string groupName)
        {
            // Picks the target controls by groupName. When called off the UI thread, each branch
            // re-runs itself on the UI thread. Unknown names do nothing.
            try
            {
                switch (groupName)
                {
                    case "BlankingWay":
                        if (dgvBlankingWay.InvokeRequired)
                        {
                            // Invoke is synchronous: the calling thread waits until the UI thread
                            // has run the same call.
                            dgvBlankingWay.Invoke(new dgvDelegate(SetDgvDataSource), new object[] { listConfigItems, groupName });
                        }
                        else
                        {
                            // Keeps only the designer columns, which bind by DataPropertyName to
                            // Name, ClientHandle, Value, pid, Speed2, Speed3, Inching, DropDiff
                            // and Tolerance.
                            dgvBlankingWay.AutoGenerateColumns = false;
                            // A List<T> raises no change notifications, so clearing and
                            // re-assigning the source makes rows added or changed since the last
                            // binding appear.
                            dgvBlankingWay.DataSource = null;
                            dgvBlankingWay.DataSource = listConfigItems;
                            dgvBlankingWay.Refresh();
                        }
                        break;
                    case "MachineType":
                        if (gbModel.InvokeRequired)
                        {
                            gbModel.Invoke(new dgvDelegate(SetDgvDataSource), new object[] { listConfigItems, groupName });
                        }
                        else
                        {
                            try
                            {
                                // Every control in gbModel is cast to RadioButton. Any other
                                // control type throws, and the inner catch logs it, stopping the
                                // rest of the list.
                                foreach (SystemSettingItem item in listConfigItems)
                                {
                                    foreach (Object obj in gbModel.Controls)
                                    {
                                        RadioButton rb = (RadioButton)obj;
                                        if (item.Name == rb.Name)
                                        {
                                            // Tag now holds the int ClientHandle. Until this runs,
                                            // the designer tags are "0" for MT1212 and null for
                                            // the other buttons.
                                            rb.Tag = item.ClientHandle;
                                            // Value must be a bool or the cast throws. Checking a
                                            // radio button unchecks its siblings, so if two items
                                            // are true, the later one in the list stays checked.
                                            rb.Checked = (bool)item.Value;
                                            break;
                                        }
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                Log.GetIns().WriteErrorLog(ex);
                            }
                        }
                        break;
                    case "EmptyMachine":
                        if (gbEmpty.InvokeRequired)
                        {
                            gbEmpty.Invoke(new dgvDelegate(SetDgvDataSource), new object[] { listConfigItems, groupName });
                        }
                        else
                        {
                            try
                            {
                                foreach (SystemSettingItem item in listConfigItems)
                                {
                                    foreach (Object obj in gbEmpty.Controls)
                                    {
                                        // Check boxes are independent, so any number of empty-run
                                        // options can be on at once.
                                        CheckBox cb = (CheckBox)obj;
                                        if (item.Name == cb.Name)
                                        {
                                            cb.Tag = item.ClientHandle;
                                            cb.Checked = (bool)item.Value;
                                            break;
                                        }
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                Log.GetIns().WriteErrorLog(ex);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 刷新数据
        /// </summary>
        /// <param name="LineNo"></param> 
        /// <param name="SystemSettingType"></param>
        /// <param name="dicValue"></param>
        public virtual void RefreshDoubleValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        /// <param name="LineNo"></param>
        /// <param name="SystemSettingType"></param>
        /// <param name="dicValue"></param>
        public virtual void RefreshBoolenValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
            // For each key in dicValue, every item with that ClientHandle takes the new value, and
            // then the whole list is pushed back to its controls. Keys without a matching item are
            // ignored. A null dicValue throws and is only logged.
            try
            {
                switch (SystemSettingType)
                {
                    case SystemEnum.SystemSettingTypeEnum.MachineType:
                        foreach (int key in dicValue.Keys)
                        {
                            foreach (SystemSettingItem item in listMachineTypeConfig)
                            {
                                if (key == item.ClientHandle)
                                {
                                    item.Value = dicValue[key];
                                }
                            }
                        }
                        SetDgvDataSource(listMachineTypeConfig, "MachineType");
                        break;
                    // BucketType updates the blanking-way list and redraws the grid.
                    case SystemEnum.SystemSettingTypeEnum.BucketType:
                        foreach (int key in dicValue.Keys)
                        {
                            foreach (SystemSettingItem item in listBlankingWayConfig)
                            {
                                if (key == item.ClientHandle)
                                {
                                    item.Value = dicValue[key];
                                }
                            }
                        }
                        SetDgvDataSource(listBlankingWayConfig, "BlankingWay");
                        break;
                    // Updates the empty-run check boxes from the dictionary.
                    case SystemEnum.SystemSettingTypeEnum.EmptyMachine:
                        foreach (int key in dicValue.Keys)
                        {
                            foreach (SystemSettingItem item in listEmptyMachineConfig)
                            {
                                if (key == item.ClientHandle)
                                {
                                    item.Value = dicValue[key];
                                }
                            }
                        }
                        SetDgvDataSource(listEmptyMachineConfig, "EmptyMachine");
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 切换页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                int selectedIndex = tabControl1.SelectedIndex;
                // SelectedIndex is -1 when no page is selected, and nothing is raised then.
                if (selectedIndex >= 0)
                {
                    TabPage tab = tabControl1.TabPages[selectedIndex];
                    switch (tab.Name)
                    {
                        case "tabBlankingWay":
                            OnTagSelected(1, SystemEnum.SystemSettingTypeEnum.BucketType);
                            break;

                        case "tabMachineType":
                            OnTagSelected(1, SystemEnum.SystemSettingTypeEnum.MachineType);
                            break;

                        case "tabEmptyMachine":
                            OnTagSelected(1, SystemEnum.SystemSettingTypeEnum.EmptyMachine);
                            break;

                        case "tabBlankingWay2":
                            OnTagSelected(2, SystemEnum.SystemSettingTypeEnum.BucketType);
                            break;

                        case "tabMachineType2":
                            OnTagSelected(2, SystemEnum.SystemSettingTypeEnum.MachineType);
                            break;
                        // Any other page, such as the reset page, asks LicenseEvent for a string
                        // and shows it in lblDogExpiryDate.
                        default:
                            if (LicenseEvent != null)
                            {
                                lblDogExpiryDate.Text = LicenseEvent(null);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 右键菜单 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves whichever page is selected when the menu item is clicked. A null
                // SelectedTab throws, and the exception is logged.
                SaveParameter(tabControl1.SelectedTab.Name);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        protected virtual void SaveParameter(string TabName)
        {
            try
            {
                // One dictionary is shared by all branches; each branch clears it first and then
                // fills it with ClientHandle to checked state.
                Dictionary<int, bool> dicValue = new Dictionary<int, bool>();
                switch (TabName)
                {
                    case "tabBlankingWay":
                        dicValue.Clear();
                        // Validates the focused control, so a pending cell edit is committed
                        // before the rows are read.
                        this.Validate();
                        try
                        {
                            List<MachineParametersModel> listMachine = new List<MachineParametersModel>();
                            foreach (DataGridViewRow dr in dgvBlankingWay.Rows)
                            {
                                // Add throws on a duplicate ClientHandle. Any exception here skips
                                // the database save, but the loop below still raises
                                // SaveBoolenValue with the entries collected before the failure.
                                dicValue.Add(int.Parse(dr.Cells["ClientHandle"].Value.ToString()), bool.Parse(dr.Cells["IOValue"].Value.ToString()));
                                MachineParametersModel model = new MachineParametersModel();
                                // A null pid gives id 0. Empty parameter text is saved as 0.
                                model.id = dr.Cells["pid"].Value == null ? 0 : int.Parse(dr.Cells["pid"].Value.ToString());
                                model.Speed2 = string.IsNullOrEmpty(dr.Cells["Speed2"].Value.ToString()) ? 0 : decimal.Parse(dr.Cells["Speed2"].Value.ToString());
                                model.Speed3 = string.IsNullOrEmpty(dr.Cells["Speed3"].Value.ToString()) ? 0 : decimal.Parse(dr.Cells["Speed3"].Value.ToString());
                                model.Inching = string.IsNullOrEmpty(dr.Cells["Inching"].Value.ToString()) ? 0 : decimal.Parse(dr.Cells["Inching"].Value.ToString());
                                model.DropDiff = string.IsNullOrEmpty(dr.Cells["DropDiff"].Value.ToString()) ? 0 : decimal.Parse(dr.Cells["DropDiff"].Value.ToString());
                                model.Tolerance = string.IsNullOrEmpty(dr.Cells["Tolerance"].Value.ToString()) ? 0 : decimal.Parse(dr.Cells["Tolerance"].Value.ToString());
                                listMachine.Add(model);
                            }
                            // Receives one model per grid row, in grid row order.
                            new B_SystemConfig().SaveMachineParameter(listMachine);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                        // Runs whether or not the database save succeeded.
                        if (SaveBoolenValue != null)
                        {
                            if (dicValue.Count > 0)
                            {
                                SaveBoolenValue(1, SystemEnum.SystemSettingTypeEnum.BucketType, dicValue);
                            }
                        }
                        break;

                    case "tabMachineType":
                        dicValue.Clear();
                        // Each item is paired with the radio button whose Tag parses to the same
                        // ClientHandle, and a null or blank Tag counts as 0. A non-numeric Tag
                        // throws and ends the whole save in the outer catch.
                        foreach (SystemSettingItem item in listMachineTypeConfig)
                        {
                            foreach (Object obj in gbModel.Controls)
                            {
                                RadioButton rb = (RadioButton)obj;
                                int ClientHandle = 0;
                                if (rb.Tag != null && !string.IsNullOrWhiteSpace(rb.Tag.ToString()))
                                {
                                    ClientHandle = int.Parse(rb.Tag.ToString());
                                }
                                if (item.ClientHandle == ClientHandle)
                                {
                                    // A second item with the same ClientHandle would make Add
                                    // throw, aborting the save.
                                    dicValue.Add(item.ClientHandle, (bool)rb.Checked);
                                    break;
                                }
                            }
                        }
                        if (SaveBoolenValue != null)
                        {
                            if (dicValue.Count > 0)
                            {
                                SaveBoolenValue(1, SystemEnum.SystemSettingTypeEnum.MachineType, dicValue);
                            }
                        }
                        break;

                    case "tabEmptyMachine":
                        dicValue.Clear();
                        // Same pairing as for the model buttons. LastScaleNoUse starts with Tag
                        // "0", so before a refresh it pairs with an item whose ClientHandle is 0.
                        foreach (SystemSettingItem item in listEmptyMachineConfig)
                        {
                            foreach (Object obj in gbEmpty.Controls)
                            {
                                CheckBox rb = (CheckBox)obj;
                                int ClientHandle = 0;
                                if (rb.Tag != null && !string.IsNullOrWhiteSpace(rb.Tag.ToString()))
                                {
                                    ClientHandle = int.Parse(rb.Tag.ToString());
                                }
                                if (item.ClientHandle == ClientHandle)
                                {
                                    dicValue.Add(item.ClientHandle, (bool)rb.Checked);
                                    break;
                                }
                            }
                        }
                        if (SaveBoolenValue != null)
                        {
                            if (dicValue.Count > 0)
                            {
                                SaveBoolenValue(1, SystemEnum.SystemSettingTypeEnum.EmptyMachine, dicValue);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        protected void OnSaveDoubleValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
            // Raises the event only when at least one handler is attached.
            if (SaveDoubleValue != null)
            {
                SaveDoubleValue(LineNo, SystemSettingType, dicValue);
            }
        }

        protected void OnSaveBoolenValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
            if (SaveBoolenValue != null)
            {
                SaveBoolenValue(LineNo, SystemSettingType, dicValue);
            }
        }

        protected void OnTagSelected(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType)
        {
            // Raises the event only when at least one handler is attached.
            if (TagSelected != null)
            {
                TagSelected(LineNo, SystemSettingType);
            }
        }

        /// <summary>
        /// 编辑时 限制只能输入数字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void dgv_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                // Column 3 is IOValue, a check-box column; hidden columns still count in the
                // index. Its editor is not a TextBox, so returning here avoids the cast below.
                if (((DataGridView)sender).CurrentCell.ColumnIndex == 3)
                {
                    return;
                }
                e.CellStyle.BackColor = System.Drawing.Color.Aquamarine;
                DataGridViewTextBoxEditingControl control = (DataGridViewTextBoxEditingControl)((DataGridView)sender).CurrentCell.DataGridView.EditingControl;
                // Attaches the numeric key filter to the grid's editing TextBox.
                control.KeyPress += new KeyPressEventHandler(cotrol_KeyPress);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// DataGridView控件KeyPress事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cotrol_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Codes 48 to 57 are the digits 0 to 9, 46 is '.', and 31 or below are control
                // keys such as backspace. A second '.', a minus sign and letters are rejected.
                if ((e.KeyChar < 48 || e.KeyChar > 57) && e.KeyChar > 31)
                {
                    if (e.KeyChar == 46)
                    {//'.'
                        if (((DataGridViewTextBoxEditingControl)sender).Text.Trim().IndexOf('.') > -1)
                            e.Handled = true;
                    }
                    else
                        e.Handled = true;
                }
                else
                {
                    if (e.KeyChar <= 31)
                    {
                        e.Handled = false;
                    }
                    else
                    {
                        // Caps decimals at four by measuring the whole text, not the caret
                        // position. With "12.3456" any digit is rejected, even one typed before
                        // the point; with "12.345" a digit is accepted.
                        if (((DataGridViewTextBoxEditingControl)sender).Text.Trim().IndexOf('.') > -1)
                        {
                            if (((DataGridViewTextBoxEditingControl)sender).Text.Trim().Substring(((DataGridViewTextBoxEditingControl)sender).Text.Trim().IndexOf('.') + 1).Length >= 4)//已经存在小数点
                                e.Handled = true;
                            else
                                e.Handled = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 鼠标右键点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void dgv_MouseDown(object sender, MouseEventArgs e)
        {
            // Opens the Save menu at the screen cursor position.
            if (e.Button == MouseButtons.Right)
            {
                cms1.Show(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y);
            }
        }

        /// <summary>
        /// 清除数据库按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClearDatabase_Click(object sender, EventArgs e)
        {
            try
            {
                // Choosing No leaves everything unchanged; only Yes continues.
                if (MessageBox.Show("该操作将清除您选中的所有类型数据,请慎重考虑.\r\n确定执行此操作?", "数据库初始化", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return;

                List<string> listTypes = new List<string>();
                // Collects the Tag of every checked box placed directly on the reset page; the
                // exact-type test matches CheckBox only. All eight boxes start checked, so by
                // default eight tags are sent. If none are checked, an empty list is still passed.
                foreach (Control ctr in tabPage3.Controls)
                {
                    if (ctr.GetType() == typeof(CheckBox))
                    {
                        CheckBox cb = (CheckBox)ctr;
                        if (cb.Checked) listTypes.Add(cb.Tag.ToString());
                    }
                }
                new B_SystemConfig().ClearDatabase(listTypes);
                // Shown only after ClearDatabase returns without throwing.
                MessageBox.Show("执行成功!");
            }
            catch (Exception ex)
            {
                // Any failure, including the reset itself, is reported only as a message box.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// APP参数配置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAppConfig_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the configuration form modally; the handler returns after the form closes.
                global::Common.AppConfig f = new global::Common.AppConfig();
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 菜单资料
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void tabPage_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Opens the same Save menu on a right-click on a page background.
                cms1.Show(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y);
            }
        }

        private void FactoryConfigBase_Load(object sender, EventArgs e)
        {
            // The first page is selected from the start, so SelectedIndexChanged does not fire for
            // it. This call reports it once on load.
            OnTagSelected(1, SystemEnum.SystemSettingTypeEnum.MachineType);
            // The button shows only when the security-mode flag is set.
            btnExplorer.Visible = global::Common.Mtd.SysSecurityMode;
        }

        private void btnExplorer_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks the flag again, then starts the explorer command only when no process
                // named "explorer" is found.
                if (global::Common.Mtd.SysSecurityMode)
                {
                    bool result = new global::Common.Mtd().IsExistProcess("explorer");
                    if (!result)
                        new global::Common.Mtd().CmdExecute(global::Common.Mtd.OpenExplorer);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
