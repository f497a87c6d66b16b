/*
 * Dialog for editing numeric system settings in four grids: vibration open time, vibration close
 * time, measuring timeout and other parameters. The settings constructor runs the designer layout
 * first. InitLoad then turns the line-1 setting groups into SystemSettingItem lists, binds them to
 * the grids and localizes their names, and ChgLang then localizes the form, tabs, column headers
 * and menus. Showing a tab raises TagSelected, and values pushed back through RefreshDoubleValue
 * are matched to rows by ClientHandle and redrawn. Saving from the right-click menu reads the
 * selected tab's grid into a ClientHandle-to-double map and raises SaveDoubleValue. Failures are
 * logged rather than thrown.
 */
using AutoScale.Model.XML;
using CustomScale.Business.Common.SystemManage;
using CustomScale.Business.Common.SystemManage.SystemClass;
using CustomScale.Business.Common.SystemManage.SystemEnum;
using CustomScale.Business.CustomModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Common;
using System.Text;
using System.Reflection;
using System.Drawing;

namespace CustomScale.Business.SystemConfig
{
    /// <summary>
    /// RefreshDoubleValue, RefreshBoolenValue, SaveParameter and the grid handlers are virtual, and
    /// the tab pages and menu are protected, so a subclass can change or extend them.
    /// </summary>
    public class SystemConfigBase : Form
    {
        /// <summary>
        /// The dictionary maps each row's ClientHandle to the value to save; LineNo tells which
        /// line the values belong to.
        /// </summary>
        public delegate void SaveDoubleValueEventArgs(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue);
        public event SaveDoubleValueEventArgs SaveDoubleValue;
        public delegate void SaveBoolenValueEventArgs(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue);
        public event SaveBoolenValueEventArgs SaveBoolenValue;
        /// <summary>
        /// Raised with a line number and setting type whenever a tab is shown, including on form
        /// load.
        /// </summary>
        public delegate void TagSelectedEventArgs(int LineNo, SystemSettingTypeEnum SystemSettingType);
        public event TagSelectedEventArgs TagSelected;
        /// <summary>
        /// Compared with the LanguageCode of word-code entries to pick translated texts.
        /// </summary>
        protected string Lanaguage = "";
        /// <summary>
        /// Only groups with LineNo 1 are read by InitLoad.
        /// </summary>
        protected List<SystemSettingGroup> listGroups;
        /// <summary>
        /// EachScaleBucketNum times ScaleNum limits how many rows the first three grids receive.
        /// </summary>
        protected SystemSetting systemSetting;
        /// <summary>
        /// These lists are the grids' DataSource; InitLoad clears and refills them and
        /// RefreshDoubleValue edits their items in place, so the grids show the same objects.
        /// </summary>
        List<SystemSettingItem> listVibrationOpenConfig = new List<SystemSettingItem>();
        List<SystemSettingItem> listVibrationCloseConfig = new List<SystemSettingItem>();
        List<SystemSettingItem> listMeasuringTimeoutConfig = new List<SystemSettingItem>();
        List<SystemSettingItem> listOtherSystemParameterConfig = new List<SystemSettingItem>();
        /// <summary>
        /// Builds the controls only, so the grids stay empty and texts stay as designed; the Load
        /// handler still raises TagSelected.
        /// </summary>
        public SystemConfigBase()
        {
            InitializeComponent();
        }
        public SystemConfigBase(List<SystemSettingGroup> listGroups, string Lanaguage, SystemSetting systemSetting)
        {
            InitializeComponent();
            this.listGroups = listGroups;
            this.systemSetting = systemSetting;
            this.Lanaguage = Lanaguage;
            // InitLoad needs the grids created by InitializeComponent, and ChgLang runs afterwards
            // so it localizes the finished layout.
            InitLoad();
            ChgLang(this);
        }
        /// <summary>
        /// Each known group is turned into display rows: a localized name plus ClientHandle and
        /// DecimalDigit, with Value left for RefreshDoubleValue to fill.
        /// </summary>
        private void InitLoad()
        {
            try
            {
                if (listGroups != null)
                {
                    int row = 1;
                    // Example: 4 buckets per scale and 3 scales allow at most 12 rows per grid.
                    int scaleNum = systemSetting.EachScaleBucketNum * systemSetting.ScaleNum;
                    foreach (var itemGroup in listGroups.Where(n => n.LineNo == 1))
                    {
                        // Word-code groups are looked up by the setting group's name; when none
                        // exists, model.Name is never assigned.
                        WordCodeGroupModel group = LoadDeviceXml.listWordCodeGroupModels.Where(gName => gName.GroupName == itemGroup.Name).FirstOrDefault();
                        // Groups with any other name hit the default branch and are ignored.
                        switch (itemGroup.Name)
                        {
                            case "VibrationOpen":
                                listVibrationOpenConfig.Clear();
                                // The counter restarts per group, so each grid is capped on its
                                // own.
                                row = 1;
                                // Inside the switch, continue moves to the next group, so
                                // SetDgvDataSource is skipped and the already cleared list is not
                                // rebound.
                                if (itemGroup.ListItems == null)
                                    continue;
                                foreach (var item in itemGroup.ListItems)
                                {
                                    SystemSettingItem model = new SystemSettingItem();
                                    if (group != null)
                                    {
                                        // Takes the first entry whose Code equals the item's
                                        // WordCode in the chosen language; when none exists, the
                                        // item's own Name is shown.
                                        object objName = group.ListWordCodeModels.Where(code => item.WordCode == code.Code && code.LanguageCode == Lanaguage).Select(code => code.LanguageText).FirstOrDefault();
                                        if (objName != null)
                                        {
                                            model.Name = objName.ToString();
                                        }
                                        else
                                        {
                                            model.Name = item.Name;
                                        }
                                    }

                                    model.ClientHandle = item.ClientHandle;
                                    model.DecimalDigit = item.DecimalDigit;
                                    listVibrationOpenConfig.Add(model);
                                    row++;
                                    // The check runs after adding, so with scaleNum 12 the 12th
                                    // item makes row 13 and ends the loop; at least one item is
                                    // taken from a non-empty list.
                                    if (row > scaleNum)
                                        break;
                                }
                                SetDgvDataSource(listVibrationOpenConfig, itemGroup.Name);
                                break;
                            case "VibrationClose":
                                listVibrationCloseConfig.Clear();
                                row = 1;
                                if (itemGroup.ListItems == null)
                                    continue;
                                foreach (var item in itemGroup.ListItems)
                                {
                                    SystemSettingItem model = new SystemSettingItem();

                                    if (group != null)
                                    {
                                        object objName = group.ListWordCodeModels.Where(code => item.WordCode == code.Code && code.LanguageCode == Lanaguage).Select(code => code.LanguageText).FirstOrDefault();
                                        if (objName != null)
                                        {
                                            model.Name = objName.ToString();
                                        }
                                        else
                                        {
                                            model.Name = item.Name;
                                        }
                                    }
                                    model.ClientHandle = item.ClientHandle;
                                    model.DecimalDigit = item.DecimalDigit;
                                    listVibrationCloseConfig.Add(model);
                                    row++;
                                    if (row > scaleNum)
                                        break;
                                }
                                SetDgvDataSource(listVibrationCloseConfig, itemGroup.Name);
                                break;
                            case "MeasuringTimeout":
                                listMeasuringTimeoutConfig.Clear();
                                row = 1;
                                if (itemGroup.ListItems == null)
                                    continue;
                                foreach (var item in itemGroup.ListItems)
                                {
                                    SystemSettingItem model = new SystemSettingItem();
                                    if (group != null)
                                    {
                                        object objName = group.ListWordCodeModels.Where(code => item.WordCode == code.Code && code.LanguageCode == Lanaguage).Select(code => code.LanguageText).FirstOrDefault();
                                        if (objName != null)
                                        {
                                            model.Name = objName.ToString();
                                        }
                                        else
                                        {
                                            model.Name = item.Name;
                                        }
                                    }
                                    model.ClientHandle = item.ClientHandle;
                                    model.DecimalDigit = item.DecimalDigit;
                                    listMeasuringTimeoutConfig.Add(model);
                                    row++;
                                    if (row > scaleNum)
                                        break;
                                }
                                SetDgvDataSource(listMeasuringTimeoutConfig, itemGroup.Name);
                                break;
                            case "OtherSystemParameter":
                                // No row counter here: every item of this group is listed,
                                // whatever the scale count.
                                listOtherSystemParameterConfig.Clear();
                                if (itemGroup.ListItems == null)
                                    continue;
                                foreach (var item in itemGroup.ListItems)
                                {
                                    SystemSettingItem model = new SystemSettingItem();

                                    if (group != null)
                                    {
                                        object objName = group.ListWordCodeModels.Where(code => item.WordCode == code.Code && code.LanguageCode == Lanaguage).Select(code => code.LanguageText).FirstOrDefault();
                                        if (objName != null)
                                        {
                                            model.Name = objName.ToString();
                                        }
                                        else
                                        {
                                            model.Name = item.Name;
                                        }
                                    }
                                    model.ClientHandle = item.ClientHandle;
                                    model.DecimalDigit = item.DecimalDigit;
                                    listOtherSystemParameterConfig.Add(model);
                                }
                                SetDgvDataSource(listOtherSystemParameterConfig, itemGroup.Name);
                                break;
                            default:
                                continue;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining groups; lists and grids already filled keep
                // their contents.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Same signature as SetDgvDataSource, so Invoke can call the method again on the UI
        /// thread.
        /// </summary>
        private delegate void dgvDelegate(List<SystemSettingItem> listConfigItems, string groupName);
        /// <summary>
        /// Rebinding may be requested from any thread; each branch marshals onto the thread that
        /// owns its grid.
        /// </summary>
        private void SetDgvDataSource(List<SystemSettingItem> listConfigItems, string groupName)
        {
            try
            {
                switch (groupName)
                {
                    case "VibrationOpen":
                        if (dgvVibrationOpen.InvokeRequired)
                        {
                            // Invoke blocks until the UI thread has run the call; on that thread
                            // InvokeRequired is false, so the else branch binds.
                            dgvVibrationOpen.Invoke(new dgvDelegate(SetDgvDataSource), listConfigItems, groupName);
                        }
                        else
                        {
                            // With AutoGenerateColumns off, only the designer columns appear,
                            // filled through their DataPropertyName (ClientHandle, Name,
                            // DecimalDigit, Value).
                            dgvVibrationOpen.AutoGenerateColumns = false;
                            dgvVibrationOpen.DataSource = listConfigItems;
                            // Refresh forces a repaint so values changed in place on the bound
                            // items are drawn.
                            dgvVibrationOpen.Refresh();
                        }
                        break;
                    case "VibrationClose":
                        if (dgvVibrationClose.InvokeRequired)
                        {
                            dgvVibrationClose.Invoke(new dgvDelegate(SetDgvDataSource), listConfigItems, groupName);
                        }
                        else
                        {
                            dgvVibrationClose.AutoGenerateColumns = false;
                            dgvVibrationClose.DataSource = listConfigItems;
                            dgvVibrationClose.Refresh();
                        }
                        break;
                    case "MeasuringTimeout":
                        if (dgvMeasuringTimeout.InvokeRequired)
                        {
                            dgvMeasuringTimeout.Invoke(new dgvDelegate(SetDgvDataSource), listConfigItems, groupName);
                        }
                        else
                        {
                            dgvMeasuringTimeout.AutoGenerateColumns = false;
                            dgvMeasuringTimeout.DataSource = listConfigItems;
                            dgvMeasuringTimeout.Refresh();
                        }
                        break;
                    case "OtherSystemParameter":
                        if (dgvOtherSystemParameter.InvokeRequired)
                        {
                            dgvOtherSystemParameter.Invoke(new dgvDelegate(SetDgvDataSource), listConfigItems, groupName);
                        }
                        else
                        {
                            dgvOtherSystemParameter.AutoGenerateColumns = false;
                            dgvOtherSystemParameter.DataSource = listConfigItems;
                            dgvOtherSystemParameter.Refresh();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Example: dicValue {5: 1.2} with type VibrationOpen sets Value to 1.2 on every open-time
        /// row whose ClientHandle is 5, then redraws that grid. Keys matching no row are ignored,
        /// and a null dictionary throws, which is logged.
        /// </summary>
        public virtual void RefreshDoubleValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
            try
            {
                switch (SystemSettingType)
                {
                    // Types without a grid in this form change nothing.
                    case SystemSettingTypeEnum.defualt:
                        break;
                    case SystemSettingTypeEnum.VibrationOpen:
                        foreach (int clienthandle in dicValue.Keys)
                        {
                            int intClientHandle = clienthandle;
                            foreach (SystemSettingItem item in listVibrationOpenConfig)
                            {
                                SystemSettingItem model = item;
                                if (intClientHandle == model.ClientHandle)
                                {
                                    model.Value = dicValue[intClientHandle];
                                }
                            }
                        }
                        SetDgvDataSource(listVibrationOpenConfig, "VibrationOpen");
                        break;
                    case SystemSettingTypeEnum.VibrationClose:
                        foreach (int clienthandle in dicValue.Keys)
                        {
                            int intClientHandle = clienthandle;
                            foreach (SystemSettingItem item in listVibrationCloseConfig)
                            {
                                SystemSettingItem model = item;
                                if (intClientHandle == model.ClientHandle)
                                {
                                    model.Value = dicValue[intClientHandle];
                                }
                            }
                        }
                        SetDgvDataSource(listVibrationCloseConfig, "VibrationClose");
                        break;
                    case SystemSettingTypeEnum.MeasuringTimeout:
                        foreach (int clienthandle in dicValue.Keys)
                        {
                            int intClientHandle = clienthandle;
                            foreach (SystemSettingItem item in listMeasuringTimeoutConfig)
                            {
                                SystemSettingItem model = item;
                                if (intClientHandle == model.ClientHandle)
                                {
                                    model.Value = dicValue[intClientHandle];
                                }
                            }
                        }
                        SetDgvDataSource(listMeasuringTimeoutConfig, "MeasuringTimeout");
                        break;
                    case SystemSettingTypeEnum.OtherSystemParameter:
                        foreach (int clienthandle in dicValue.Keys)
                        {
                            int intClientHandle = clienthandle;
                            foreach (SystemSettingItem item in listOtherSystemParameterConfig)
                            {
                                SystemSettingItem model = item;
                                if (intClientHandle == model.ClientHandle)
                                {
                                    model.Value = dicValue[intClientHandle];
                                }
                            }
                        }
                        SetDgvDataSource(listOtherSystemParameterConfig, "OtherSystemParameter");
                        break;
                    case SystemSettingTypeEnum.MachineType:
                        break;
                    case SystemSettingTypeEnum.BucketType:
                        break;
                    case SystemSettingTypeEnum.EmptyMachine:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        public virtual void RefreshBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
        }
        /// <summary>
        /// Maps the shown tab page, by its Name, to a line number and setting type and raises
        /// TagSelected; unknown page names raise nothing.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                int selectIndex = tabControl1.SelectedIndex;
                // SelectedIndex is -1 when no page is selected.
                if (selectIndex >= 0)
                {
                    TabPage page = tabControl1.TabPages[selectIndex];
                    switch (page.Name)
                    {
                        case "tabVibrationOpen":
                            OnTagSelected(1, SystemSettingTypeEnum.VibrationOpen);
                            break;
                        case "tabVibrationClose":
                            OnTagSelected(1, SystemSettingTypeEnum.VibrationClose);
                            break;
                        case "tabMeasuringTimeout":
                            OnTagSelected(1, SystemSettingTypeEnum.MeasuringTimeout);
                            break;
                        case "tabOtherSystemParameter":
                            OnTagSelected(1, SystemSettingTypeEnum.OtherSystemParameter);
                            break;
                        case "tabVibrationOpen2":
                            OnTagSelected(2, SystemSettingTypeEnum.VibrationOpen);
                            break;
                        case "tabVibrationClose2":
                            OnTagSelected(2, SystemSettingTypeEnum.VibrationClose);
                            break;
                        case "tabMeasuringTimeout2":
                            OnTagSelected(2, SystemSettingTypeEnum.MeasuringTimeout);
                            break;
                        default:
                            break;

                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// The grid to save is chosen from the selected tab's name, not from the grid the menu was
        /// opened on.
        /// </summary>
        private void tsmiSave_Click(object sender, EventArgs e)
        {
            SaveParameter(tabControl1.SelectedTab.Name);
        }
        protected virtual void SaveParameter(string TabName)
        {
            try
            {
                Dictionary<int, double> dicValue = new Dictionary<int, double>();
                switch (TabName)
                {
                    case "tabVibrationOpen":
                        // EndEdit commits a cell still being edited, otherwise the value just
                        // typed would not yet be in the cell's Value.
                        dgvVibrationOpen.EndEdit();
                        dicValue.Clear();
                        foreach (DataGridViewRow dgvRow in dgvVibrationOpen.Rows)
                        {
                            // Rows without a handle are skipped, and an empty value cell is sent
                            // as 0.
                            if (dgvRow.Cells["ClientHandle"].Value != null)
                            {
                                // Example: handle "7" with value "2.5" adds 7 → 2.5. A duplicate
                                // handle makes Add throw, and an unparsable value makes
                                // double.Parse (current culture) throw; both end in the catch
                                // below and nothing is raised.
                                dicValue.Add(int.Parse(dgvRow.Cells["ClientHandle"].Value.ToString()),
                                            double.Parse(dgvRow.Cells["IOValue"].Value == null ? "0" : dgvRow.Cells["IOValue"].Value.ToString()));
                            }
                        }
                        if (SaveDoubleValue != null)
                        {
                            // Nothing is raised when no row had a handle.
                            if (dicValue.Count > 0)
                            {
                                SaveDoubleValue(1, SystemSettingTypeEnum.VibrationOpen, dicValue);
                            }
                        }
                        break;
                    case "tabVibrationClose":
                        dgvVibrationClose.EndEdit();
                        dicValue.Clear();
                        foreach (DataGridViewRow dgvRow in dgvVibrationClose.Rows)
                        {
                            // Each grid has its own column names, suffixed 2, 3 and 4, and these
                            // strings must match the designer's Name values.
                            if (dgvRow.Cells["ClientHandle2"].Value != null)
                            {
                                dicValue.Add(int.Parse(dgvRow.Cells["ClientHandle2"].Value.ToString()),
                                            double.Parse(dgvRow.Cells["IOValue2"].Value == null ? "0" : dgvRow.Cells["IOValue2"].Value.ToString()));
                            }
                        }
                        if (SaveDoubleValue != null)
                        {
                            if (dicValue.Count > 0)
                            {
                                SaveDoubleValue(1, SystemSettingTypeEnum.VibrationClose, dicValue);
                            }
                        }
                        break;
                    case "tabMeasuringTimeout":
                        dgvMeasuringTimeout.EndEdit();
                        dicValue.Clear();
                        foreach (DataGridViewRow dgvRow in dgvMeasuringTimeout.Rows)
                        {
                            if (dgvRow.Cells["ClientHandle3"].Value != null)
                            {
                                dicValue.Add(int.Parse(dgvRow.Cells["ClientHandle3"].Value.ToString()),
                                            double.Parse(dgvRow.Cells["IOValue3"].Value == null ? "0" : dgvRow.Cells["IOValue3"].Value.ToString()));
                            }
                        }
                        if (SaveDoubleValue != null)
                        {
                            if (dicValue.Count > 0)
                            {
                                SaveDoubleValue(1, SystemSettingTypeEnum.MeasuringTimeout, dicValue);
                            }
                        }
                        break;
                    case "tabOtherSystemParameter":
                        dgvOtherSystemParameter.EndEdit();
                        dicValue.Clear();
                        foreach (DataGridViewRow dgvRow in dgvOtherSystemParameter.Rows)
                        {
                            if (dgvRow.Cells["ClientHandle4"].Value != null)
                            {
                                dicValue.Add(int.Parse(dgvRow.Cells["ClientHandle4"].Value.ToString()),
                                            double.Parse(dgvRow.Cells["IOValue4"].Value == null ? "0" : dgvRow.Cells["IOValue4"].Value.ToString()));
                            }
                        }
                        if (SaveDoubleValue != null)
                        {
                            if (dicValue.Count > 0)
                            {
                                SaveDoubleValue(1, SystemSettingTypeEnum.OtherSystemParameter, dicValue);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // The user sees the exception message; values collected before the failure are
                // discarded.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Highlights the cell being edited and hooks the numeric key filter onto its text box.
        /// </summary>
        protected virtual void dgv_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                e.CellStyle.BackColor = Color.Aquamarine;
                // The editing control must be a TextBox; any other editor throws here, which is
                // logged, and then no filter is attached.
                TextBox control = (TextBox)((DataGridView)sender).CurrentCell.DataGridView.EditingControl;
                // Grids reuse their editing control, so this hook may run again for the same text
                // box; the filter's result is the same however often it runs.
                control.KeyPress += cotrol_KeyPress;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Accepts only digits, one decimal point and control keys, so a minus sign or letters
        /// cannot be typed and entries stay unsigned decimals.
        /// </summary>
        private void cotrol_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Characters above 31 that are not digits reach this branch: '.' is judged below
                // and everything else is rejected.
                if (!(e.KeyChar >= '0' && e.KeyChar <= '9') && e.KeyChar > 31)
                {
                    if (e.KeyChar == '.')  //小数点确定 
                    {
                        // Example: with text "3.5" a second '.' is rejected, while "35" accepts
                        // it.
                        if (((DataGridViewTextBoxEditingControl)sender).Text.Trim().IndexOf('.') > -1)
                            e.Handled = true;
                    }
                    else
                        e.Handled = true;
                }
                else
                {
                    if (e.KeyChar <= 31)  //控制键 
                    {
                        // Example: Backspace (8) always passes, even when four decimals are
                        // already present.
                        e.Handled = false;
                    }
                    else if (((DataGridViewTextBoxEditingControl)sender).Text.Trim().IndexOf('.') > -1) //小数点已经存在情况 
                    {
                        // The whole text is checked: "3.1415" rejects a further '9', while "3.141"
                        // still accepts '5'.
                        if (((DataGridViewTextBoxEditingControl)sender).Text.Trim().Substring(((DataGridViewTextBoxEditingControl)sender).Text.Trim().IndexOf('.') + 1).Length >= 4)//小数点后最多保留四位 
                            e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Right-click opens the save menu at the cursor; MousePosition is already in screen
        /// coordinates, which this Show overload expects.
        /// </summary>
        protected virtual void dgv_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                cms1.Show(MousePosition.X, MousePosition.Y);
            }
        }
        /// <summary>
        /// Protected raisers let subclasses fire the events without repeating the null check.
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
        /// <summary>
        /// Looks up texts in the word-code group "SystemConfigBaseForm" for the chosen language and
        /// applies them to the given control, its direct TabControls with their pages and grid
        /// headers, and the form's context menus and status bars. When that group is missing,
        /// nothing changes.
        /// </summary>
        private void ChgLang(Control ctl)
        {
            try
            {
                WordCodeGroupModel group = LoadDeviceXml.listWordCodeGroupModels.Where(gName => gName.GroupName == "SystemConfigBaseForm").FirstOrDefault();
                if (group == null) return;
                string sName = string.Empty;
                sName = ctl.Name;
                WordCodeModel item = group.ListWordCodeModels.Where(n => n.ControlName == ctl.Name && n.LanguageCode == Lanaguage).FirstOrDefault();
                // Without a translation the control's Name replaces its text, so the form title
                // then reads "SystemConfigBase".
                ctl.Text = item != null ? item.LanguageText : ctl.Name;

                foreach (var item1 in ctl.Controls)
                {
                    // The exact-type comparison skips controls derived from TabControl, and only
                    // direct children of ctl are searched.
                    if (item1.GetType() == typeof(TabControl)) //tab控件处理
                    {
                        foreach (System.Windows.Forms.TabPage tabpage in ((TabControl)item1).TabPages)
                        {
                            sName = tabpage.Name;
                            string strTabpageText = group.ListWordCodeModels.Where(n => n.ControlName == sName && n.LanguageCode == Lanaguage).Select(n => n.LanguageText).FirstOrDefault() ?? "";
                            if ((strTabpageText ?? "") != "")
                            {
                                StringBuilder sb = new StringBuilder(strTabpageText);
                                // Stored texts may hold a literal backslash-r-backslash-n
                                // sequence, which is turned into a real line break for the tab or
                                // header.
                                sb.Replace(@"\r\n", "\r\n");
                                tabpage.Text = sb.ToString();
                            }
                            foreach (var item2 in tabpage.Controls)
                            {
                                // Only grids placed directly on a tab page are handled; their
                                // columns are matched by column Name.
                                if (item2.GetType() == typeof(DataGridView))
                                {
                                    foreach (DataGridViewColumn col in ((DataGridView)item2).Columns)
                                    {
                                        sName = col.Name;
                                        string strDisplayName = group.ListWordCodeModels.Where(n => n.ControlName == sName && n.LanguageCode == Lanaguage).Select(n => n.LanguageText).FirstOrDefault() ?? "";
                                        if ((strDisplayName ?? "") != "")
                                        {
                                            StringBuilder sb = new StringBuilder(strDisplayName);
                                            sb.Replace(@"\r\n", "\r\n");
                                            col.HeaderText = sb.ToString();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Reflection over the runtime type finds menus and status bars held in fields,
                // including the protected cms1 and non-public fields of a subclass.
                FieldInfo[] info = GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
                for (int i = 0; i < info.Length; i++)
                {
                    switch (info[i].FieldType.Name)
                    {
                        case "ContextMenuStrip":
                            ContextMenuStrip myContextMenuStrip = (ContextMenuStrip)info[i].GetValue(this);
                            // Every item of a context menu must be a ToolStripMenuItem; another
                            // item type makes the cast throw and ends the rest of the translation.
                            foreach (ToolStripMenuItem t in myContextMenuStrip.Items)
                            {
                                string strText = group.ListWordCodeModels.Where(n => n.ControlName == t.Name && n.LanguageCode == Lanaguage).Select(n => n.LanguageText).FirstOrDefault() ?? "";
                                if ((strText ?? "") != "")
                                {
                                    StringBuilder sb = new StringBuilder(strText);
                                    sb.Replace(@"\r\n", "\r\n");
                                    t.Text = sb.ToString();
                                }
                            }
                            break;
                        case "StatusStrip":
                            StatusStrip statusStrip = (StatusStrip)info[i].GetValue(this);
                            foreach (var ctl1 in statusStrip.Items)
                            {
                                // Only status labels are translated, and their text keeps any
                                // escape sequences as written.
                                if (ctl1.GetType() == typeof(ToolStripStatusLabel))
                                {
                                    ToolStripStatusLabel tl = (ToolStripStatusLabel)ctl1;
                                    string strText = group.ListWordCodeModels.Where(n => n.ControlName == tl.Name && n.LanguageCode == Lanaguage).Select(n => n.LanguageText).FirstOrDefault() ?? "";
                                    if ((strText ?? "") != "")
                                        tl.Text = strText;
                                }

                            }
                            break;
                        default:
                            continue;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        private void SystemConfigBase_Load(object sender, EventArgs e)
        {
            // The first tab is shown at load without a SelectedIndexChanged, so listeners are told
            // about it here.
            OnTagSelected(1, SystemSettingTypeEnum.VibrationOpen);
        }

        /// <summary>
        /// Owns designer components such as cms1, which Dispose releases with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Control Names set here ("ClientHandle", "IOValue2", "tabVibrationOpen" and so on) are
        /// matched as strings in SaveParameter, tabControl_SelectedIndexChanged and ChgLang, so
        /// renaming one breaks those lookups. EditOnEnter starts editing on entry, which fires
        /// EditingControlShowing and attaches the key filter.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabVibrationOpen = new System.Windows.Forms.TabPage();
            this.dgvVibrationOpen = new System.Windows.Forms.DataGridView();
            this.ClientHandle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DecimalDigit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabVibrationClose = new System.Windows.Forms.TabPage();
            this.dgvVibrationClose = new System.Windows.Forms.DataGridView();
            this.ClientHandle2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOName2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DecimalDigit2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOValue2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabMeasuringTimeout = new System.Windows.Forms.TabPage();
            this.dgvMeasuringTimeout = new System.Windows.Forms.DataGridView();
            this.ClientHandle3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOName3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DecimalDigit3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOValue3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabOtherSystemParameter = new System.Windows.Forms.TabPage();
            this.dgvOtherSystemParameter = new System.Windows.Forms.DataGridView();
            this.ClientHandle4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOName4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DecimalDigit4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOValue4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cms1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1.SuspendLayout();
            this.tabVibrationOpen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVibrationOpen)).BeginInit();
            this.tabVibrationClose.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVibrationClose)).BeginInit();
            this.tabMeasuringTimeout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMeasuringTimeout)).BeginInit();
            this.tabOtherSystemParameter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOtherSystemParameter)).BeginInit();
            this.cms1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabVibrationOpen);
            this.tabControl1.Controls.Add(this.tabVibrationClose);
            this.tabControl1.Controls.Add(this.tabMeasuringTimeout);
            this.tabControl1.Controls.Add(this.tabOtherSystemParameter);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(614, 706);
            this.tabControl1.TabIndex = 2;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabVibrationOpen
            // 
            this.tabVibrationOpen.Controls.Add(this.dgvVibrationOpen);
            this.tabVibrationOpen.Location = new System.Drawing.Point(4, 22);
            this.tabVibrationOpen.Name = "tabVibrationOpen";
            this.tabVibrationOpen.Padding = new System.Windows.Forms.Padding(3);
            this.tabVibrationOpen.Size = new System.Drawing.Size(606, 680);
            this.tabVibrationOpen.TabIndex = 0;
            this.tabVibrationOpen.Text = "气锤振动开时间";
            this.tabVibrationOpen.UseVisualStyleBackColor = true;
            // 
            // dgvVibrationOpen
            // 
            this.dgvVibrationOpen.AllowUserToAddRows = false;
            this.dgvVibrationOpen.AllowUserToDeleteRows = false;
            this.dgvVibrationOpen.AllowUserToResizeRows = false;
            this.dgvVibrationOpen.BackgroundColor = System.Drawing.Color.White;
            this.dgvVibrationOpen.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvVibrationOpen.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ClientHandle,
            this.IOName,
            this.DecimalDigit,
            this.IOValue});
            this.dgvVibrationOpen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvVibrationOpen.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvVibrationOpen.Location = new System.Drawing.Point(3, 3);
            this.dgvVibrationOpen.Name = "dgvVibrationOpen";
            this.dgvVibrationOpen.RowTemplate.Height = 23;
            this.dgvVibrationOpen.Size = new System.Drawing.Size(600, 674);
            this.dgvVibrationOpen.TabIndex = 0;
            this.dgvVibrationOpen.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgv_EditingControlShowing);
            this.dgvVibrationOpen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseDown);
            // 
            // ClientHandle
            // 
            this.ClientHandle.DataPropertyName = "ClientHandle";
            this.ClientHandle.Frozen = true;
            this.ClientHandle.HeaderText = "ClientHandle";
            this.ClientHandle.Name = "ClientHandle";
            this.ClientHandle.Visible = false;
            // 
            // IOName
            // 
            this.IOName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.IOName.DataPropertyName = "Name";
            this.IOName.FillWeight = 200F;
            this.IOName.Frozen = true;
            this.IOName.HeaderText = "参数名称";
            this.IOName.MinimumWidth = 200;
            this.IOName.Name = "IOName";
            this.IOName.ReadOnly = true;
            this.IOName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.IOName.Width = 200;
            // 
            // DecimalDigit
            // 
            this.DecimalDigit.DataPropertyName = "DecimalDigit";
            this.DecimalDigit.Frozen = true;
            this.DecimalDigit.HeaderText = "小数位数";
            this.DecimalDigit.Name = "DecimalDigit";
            this.DecimalDigit.ReadOnly = true;
            this.DecimalDigit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // IOValue
            // 
            this.IOValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.IOValue.DataPropertyName = "Value";
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.IOValue.DefaultCellStyle = dataGridViewCellStyle1;
            this.IOValue.Frozen = true;
            this.IOValue.HeaderText = "参数值";
            this.IOValue.MinimumWidth = 100;
            this.IOValue.Name = "IOValue";
            this.IOValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tabVibrationClose
            // 
            this.tabVibrationClose.Controls.Add(this.dgvVibrationClose);
            this.tabVibrationClose.Location = new System.Drawing.Point(4, 22);
            this.tabVibrationClose.Name = "tabVibrationClose";
            this.tabVibrationClose.Padding = new System.Windows.Forms.Padding(3);
            this.tabVibrationClose.Size = new System.Drawing.Size(606, 680);
            this.tabVibrationClose.TabIndex = 1;
            this.tabVibrationClose.Text = "气锤振动关时间";
            this.tabVibrationClose.UseVisualStyleBackColor = true;
            // 
            // dgvVibrationClose
            // 
            this.dgvVibrationClose.AllowUserToAddRows = false;
            this.dgvVibrationClose.AllowUserToDeleteRows = false;
            this.dgvVibrationClose.AllowUserToResizeRows = false;
            this.dgvVibrationClose.BackgroundColor = System.Drawing.Color.White;
            this.dgvVibrationClose.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvVibrationClose.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ClientHandle2,
            this.IOName2,
            this.DecimalDigit2,
            this.IOValue2});
            this.dgvVibrationClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvVibrationClose.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvVibrationClose.Location = new System.Drawing.Point(3, 3);
            this.dgvVibrationClose.Name = "dgvVibrationClose";
            this.dgvVibrationClose.RowTemplate.Height = 23;
            this.dgvVibrationClose.Size = new System.Drawing.Size(600, 674);
            this.dgvVibrationClose.TabIndex = 1;
            this.dgvVibrationClose.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgv_EditingControlShowing);
            this.dgvVibrationClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseDown);
            // 
            // ClientHandle2
            // 
            this.ClientHandle2.DataPropertyName = "ClientHandle";
            this.ClientHandle2.Frozen = true;
            this.ClientHandle2.HeaderText = "ClientHandle";
            this.ClientHandle2.Name = "ClientHandle2";
            this.ClientHandle2.Visible = false;
            // 
            // IOName2
            // 
            this.IOName2.DataPropertyName = "Name";
            this.IOName2.Frozen = true;
            this.IOName2.HeaderText = "参数名称";
            this.IOName2.MinimumWidth = 200;
            this.IOName2.Name = "IOName2";
            this.IOName2.ReadOnly = true;
            this.IOName2.Width = 200;
            // 
            // DecimalDigit2
            // 
            this.DecimalDigit2.DataPropertyName = "DecimalDigit";
            this.DecimalDigit2.Frozen = true;
            this.DecimalDigit2.HeaderText = "小数位数";
            this.DecimalDigit2.Name = "DecimalDigit2";
            this.DecimalDigit2.ReadOnly = true;
            this.DecimalDigit2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // IOValue2
            // 
            this.IOValue2.DataPropertyName = "Value";
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.IOValue2.DefaultCellStyle = dataGridViewCellStyle2;
            this.IOValue2.Frozen = true;
            this.IOValue2.HeaderText = "参数值";
            this.IOValue2.MinimumWidth = 100;
            this.IOValue2.Name = "IOValue2";
            // 
            // tabMeasuringTimeout
            // 
            this.tabMeasuringTimeout.Controls.Add(this.dgvMeasuringTimeout);
            this.tabMeasuringTimeout.Location = new System.Drawing.Point(4, 22);
            this.tabMeasuringTimeout.Name = "tabMeasuringTimeout";
            this.tabMeasuringTimeout.Padding = new System.Windows.Forms.Padding(3);
            this.tabMeasuringTimeout.Size = new System.Drawing.Size(606, 680);
            this.tabMeasuringTimeout.TabIndex = 2;
            this.tabMeasuringTimeout.Text = "计量逾时时间";
            this.tabMeasuringTimeout.UseVisualStyleBackColor = true;
            // 
            // dgvMeasuringTimeout
            // 
            this.dgvMeasuringTimeout.AllowUserToAddRows = false;
            this.dgvMeasuringTimeout.AllowUserToDeleteRows = false;
            this.dgvMeasuringTimeout.AllowUserToResizeRows = false;
            this.dgvMeasuringTimeout.BackgroundColor = System.Drawing.Color.White;
            this.dgvMeasuringTimeout.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMeasuringTimeout.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ClientHandle3,
            this.IOName3,
            this.DecimalDigit3,
            this.IOValue3});
            this.dgvMeasuringTimeout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvMeasuringTimeout.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvMeasuringTimeout.Location = new System.Drawing.Point(3, 3);
            this.dgvMeasuringTimeout.Name = "dgvMeasuringTimeout";
            this.dgvMeasuringTimeout.RowTemplate.Height = 23;
            this.dgvMeasuringTimeout.Size = new System.Drawing.Size(600, 674);
            this.dgvMeasuringTimeout.TabIndex = 1;
            this.dgvMeasuringTimeout.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgv_EditingControlShowing);
            this.dgvMeasuringTimeout.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseDown);
            // 
            // ClientHandle3
            // 
            this.ClientHandle3.DataPropertyName = "ClientHandle";
            this.ClientHandle3.Frozen = true;
            this.ClientHandle3.HeaderText = "ClientHandle";
            this.ClientHandle3.Name = "ClientHandle3";
            this.ClientHandle3.Visible = false;
            // 
            // IOName3
            // 
            this.IOName3.DataPropertyName = "Name";
            this.IOName3.Frozen = true;
            this.IOName3.HeaderText = "参数名称";
            this.IOName3.MinimumWidth = 200;
            this.IOName3.Name = "IOName3";
            this.IOName3.ReadOnly = true;
            this.IOName3.Width = 200;
            // 
            // DecimalDigit3
            // 
            this.DecimalDigit3.DataPropertyName = "DecimalDigit";
            this.DecimalDigit3.Frozen = true;
            this.DecimalDigit3.HeaderText = "小数位数";
            this.DecimalDigit3.Name = "DecimalDigit3";
            this.DecimalDigit3.ReadOnly = true;
            this.DecimalDigit3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // IOValue3
            // 
            this.IOValue3.DataPropertyName = "Value";
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.IOValue3.DefaultCellStyle = dataGridViewCellStyle3;
            this.IOValue3.Frozen = true;
            this.IOValue3.HeaderText = "参数值";
            this.IOValue3.MinimumWidth = 100;
            this.IOValue3.Name = "IOValue3";
            // 
            // tabOtherSystemParameter
            // 
            this.tabOtherSystemParameter.Controls.Add(this.dgvOtherSystemParameter);
            this.tabOtherSystemParameter.Location = new System.Drawing.Point(4, 22);
            this.tabOtherSystemParameter.Name = "tabOtherSystemParameter";
            this.tabOtherSystemParameter.Padding = new System.Windows.Forms.Padding(3);
            this.tabOtherSystemParameter.Size = new System.Drawing.Size(606, 680);
            this.tabOtherSystemParameter.TabIndex = 3;
            this.tabOtherSystemParameter.Text = "其他参数";
            this.tabOtherSystemParameter.UseVisualStyleBackColor = true;
            // 
            // dgvOtherSystemParameter
            // 
            this.dgvOtherSystemParameter.AllowUserToAddRows = false;
            this.dgvOtherSystemParameter.AllowUserToDeleteRows = false;
            this.dgvOtherSystemParameter.AllowUserToResizeRows = false;
            this.dgvOtherSystemParameter.BackgroundColor = System.Drawing.Color.White;
            this.dgvOtherSystemParameter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOtherSystemParameter.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ClientHandle4,
            this.IOName4,
            this.DecimalDigit4,
            this.IOValue4});
            this.dgvOtherSystemParameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvOtherSystemParameter.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvOtherSystemParameter.Location = new System.Drawing.Point(3, 3);
            this.dgvOtherSystemParameter.Name = "dgvOtherSystemParameter";
            this.dgvOtherSystemParameter.RowTemplate.Height = 23;
            this.dgvOtherSystemParameter.Size = new System.Drawing.Size(600, 674);
            this.dgvOtherSystemParameter.TabIndex = 1;
            this.dgvOtherSystemParameter.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgv_EditingControlShowing);
            this.dgvOtherSystemParameter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseDown);
            // 
            // ClientHandle4
            // 
            this.ClientHandle4.DataPropertyName = "ClientHandle";
            this.ClientHandle4.Frozen = true;
            this.ClientHandle4.HeaderText = "ClientHandle";
            this.ClientHandle4.Name = "ClientHandle4";
            this.ClientHandle4.Visible = false;
            // 
            // IOName4
            // 
            this.IOName4.DataPropertyName = "Name";
            this.IOName4.Frozen = true;
            this.IOName4.HeaderText = "参数名称";
            this.IOName4.MinimumWidth = 200;
            this.IOName4.Name = "IOName4";
            this.IOName4.ReadOnly = true;
            this.IOName4.Width = 200;
            // 
            // DecimalDigit4
            // 
            this.DecimalDigit4.DataPropertyName = "DecimalDigit";
            this.DecimalDigit4.Frozen = true;
            this.DecimalDigit4.HeaderText = "小数位数";
            this.DecimalDigit4.Name = "DecimalDigit4";
            this.DecimalDigit4.ReadOnly = true;
            this.DecimalDigit4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // IOValue4
            // 
            this.IOValue4.DataPropertyName = "Value";
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.IOValue4.DefaultCellStyle = dataGridViewCellStyle4;
            this.IOValue4.Frozen = true;
            this.IOValue4.HeaderText = "参数值";
            this.IOValue4.MinimumWidth = 100;
            this.IOValue4.Name = "IOValue4";
            // 
            // cms1
            // 
            this.cms1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSave});
            this.cms1.Name = "cms1";
            this.cms1.Size = new System.Drawing.Size(116, 26);
            // 
            // tsmiSave
            // 
            this.tsmiSave.Name = "tsmiSave";
            this.tsmiSave.Size = new System.Drawing.Size(115, 22);
            this.tsmiSave.Text = "存档(&S)";
            this.tsmiSave.Click += new System.EventHandler(this.tsmiSave_Click);
            // 
            // SystemConfigBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(614, 706);
            this.Controls.Add(this.tabControl1);
            this.MaximizeBox = false;
            this.Name = "SystemConfigBase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "系统参数设定";
            this.Load += new System.EventHandler(this.SystemConfigBase_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabVibrationOpen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvVibrationOpen)).EndInit();
            this.tabVibrationClose.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvVibrationClose)).EndInit();
            this.tabMeasuringTimeout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMeasuringTimeout)).EndInit();
            this.tabOtherSystemParameter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvOtherSystemParameter)).EndInit();
            this.cms1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The Name of each page is what the tab-change and save handlers switch on.
        /// </summary>
        protected System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.DataGridView dgvVibrationOpen;
        private System.Windows.Forms.DataGridView dgvVibrationClose;
        private System.Windows.Forms.DataGridView dgvMeasuringTimeout;
        private System.Windows.Forms.DataGridView dgvOtherSystemParameter;
        /// <summary>
        /// Protected so ChgLang's reflection finds it and subclasses can add items; every item must
        /// stay a ToolStripMenuItem.
        /// </summary>
        protected System.Windows.Forms.ContextMenuStrip cms1;
        private System.Windows.Forms.ToolStripMenuItem tsmiSave;
        protected System.Windows.Forms.TabPage tabVibrationOpen;
        protected System.Windows.Forms.TabPage tabVibrationClose;
        protected System.Windows.Forms.TabPage tabMeasuringTimeout;
        protected System.Windows.Forms.TabPage tabOtherSystemParameter;
        /// <summary>
        /// Hidden column that carries the row's ClientHandle; SaveParameter reads it by this
        /// column's Name to key the saved values.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ClientHandle;
        private System.Windows.Forms.DataGridViewTextBoxColumn IOName;
        private System.Windows.Forms.DataGridViewTextBoxColumn DecimalDigit;
        /// <summary>
        /// The only editable column in its grid; SaveParameter parses it as double.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn IOValue;
        /// <summary>
        /// Suffix 3 belongs to the measuring-timeout grid, 4 to other parameters and 2 to the
        /// vibration-close grid.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ClientHandle3;
        private System.Windows.Forms.DataGridViewTextBoxColumn IOName3;
        private System.Windows.Forms.DataGridViewTextBoxColumn DecimalDigit3;
        private System.Windows.Forms.DataGridViewTextBoxColumn IOValue3;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClientHandle4;
        private System.Windows.Forms.DataGridViewTextBoxColumn IOName4;
        private System.Windows.Forms.DataGridViewTextBoxColumn DecimalDigit4;
        private System.Windows.Forms.DataGridViewTextBoxColumn IOValue4;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClientHandle2;
        private System.Windows.Forms.DataGridViewTextBoxColumn IOName2;
        private System.Windows.Forms.DataGridViewTextBoxColumn DecimalDigit2;
        private System.Windows.Forms.DataGridViewTextBoxColumn IOValue2;
    }
}
