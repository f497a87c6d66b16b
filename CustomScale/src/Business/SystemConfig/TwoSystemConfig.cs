using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CustomScale.Business.CustomModel;
using CustomScale.Business.Common.SystemManage.SystemClass;
using CustomScale.Business.Common.SystemManage.SystemEnum;
using Common;
using System.Linq;
using AutoScale.Model.XML;

namespace CustomScale.Business.SystemConfig
{
    /// <summary>
    /// Settings screen for line 2. It adds three tabs (vibration on, vibration off, measuring
    /// timeout) next to the base screen's line-1 tabs. Line-1 refresh calls and all saves also go
    /// through the base class.
    /// </summary>
    public class TwoSystemConfig : SystemConfigBase
    {
        #region ---控件 ----

        /// <summary>
        /// These three pages are added to the base form's tabControl1 in InitializeComponent.
        /// SaveParameter recognises them by their Name values.
        /// </summary>
        private TabPage tabVibrationOpen2;
        private TabPage tabVibrationClose2;
        private TabPage tabMeasuringTimeout2;
        /// <summary>
        /// Each grid shows exactly one of the lists below once SetDgvDataSource has bound it.
        /// </summary>
        DataGridView dgvVibrationOpen2;
        DataGridView dgvVibrationClose2;
        DataGridView dgvMeasuringTimeout2;

        #endregion ---控件 end ----

        #region 变量
        /// <summary>
        /// Each list is both the data source of its grid and the target of RefreshDoubleValue.
        /// Values are written into the existing items, so the grid and the list always hold the
        /// same objects.
        /// </summary>
        List<SystemSettingItem> listVibrationOpenConfig = new List<SystemSettingItem>();
        List<SystemSettingItem> listVibrationCloseConfig = new List<SystemSettingItem>();
        List<SystemSettingItem> listMeasuringTimeoutConfig = new List<SystemSettingItem>();
        List<SystemSettingItem> listOtherSystemParameterConfig = new List<SystemSettingItem>();
        private IContainer components = null;
        /// <summary>
        /// Columns without a suffix belong to dgvVibrationOpen2, "2" to dgvVibrationClose2 and "3"
        /// to dgvMeasuringTimeout2. SaveParameter and ChgLang look them up by these Name strings.
        /// </summary>
        private DataGridViewTextBoxColumn ClientHandle;
        private DataGridViewTextBoxColumn IOName;
        private DataGridViewTextBoxColumn DecimalDigit;
        private DataGridViewTextBoxColumn IOValue;
        private DataGridViewTextBoxColumn ClientHandle2;
        private DataGridViewTextBoxColumn IOName2;
        private DataGridViewTextBoxColumn DecimalDigit2;
        private DataGridViewTextBoxColumn IOValue2;
        private DataGridViewTextBoxColumn ClientHandle3;
        private DataGridViewTextBoxColumn IOName3;
        private DataGridViewTextBoxColumn DecimalDigit3;
        private DataGridViewTextBoxColumn IOValue3;
        #endregion
        /// <summary>
        /// This constructor only builds the designer controls. InitLoad and ChgLang are not called,
        /// so the lists stay empty, the grids stay unbound and the designer texts remain.
        /// </summary>
        public TwoSystemConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters: the designer controls must exist before InitLoad binds the grids, and
        /// ChgLang runs last so it can relabel the tabs and columns that were just set up.
        /// </summary>
        public TwoSystemConfig(List<SystemSettingGroup> listGroups, string Lanaguage, SystemSetting systemSetting)
            : base(listGroups, Lanaguage, systemSetting)
        {
            InitializeComponent();
            // InitLoad reads listGroups, systemSetting and Lanaguage, which the base constructor
            // receives before this body runs.
            InitLoad();
            ChgLang(this);
        }

        #region 初始化
        /// <summary>
        /// 初始化加载
        /// </summary>
        private void InitLoad()
        {
            try
            {
                // With no groups at all, the three lists stay empty and no grid is bound.
                if (listGroups != null)
                {
                    // iIndex is the 1-based position of an item within the current group. Each
                    // case resets it, so numbering and the row cap start again for every group.
                    int iIndex = 1;
                    // Row cap for each line-2 table: buckets per scale times the line-2 scale
                    // count. With 4 buckets and 2 scales the lists stop at 8 items, and any
                    // further ListItems are dropped.
                    int iRowCount = systemSetting.EachScaleBucketNum * systemSetting.Scale2Num;//每线有多少个仓
                    WordCodeGroupModel wordCodeGroupModel;
                    SystemSettingItem config;
                    //两个系统时，就取线号为2的配置信息
                    foreach (var itemGroup in listGroups.Where(n=>n.LineNo ==2))
                    {
                        // Labels come from the word-code group whose name equals the setting
                        // group's name. If that group is missing, wordCodeGroupModel is null and
                        // Name stays unset, but the handle and digits are still loaded.
                        wordCodeGroupModel = LoadDeviceXml.listWordCodeGroupModels.Where(gName => gName.GroupName == itemGroup.Name).FirstOrDefault();
                        switch (itemGroup.Name)
                        {
                            case "VibrationOpen":
                                // Clearing first means that calling this again rebuilds the list
                                // rather than adding to it. The grid keeps the same list instance
                                // as its DataSource.
                                listVibrationOpenConfig.Clear();
                                // The reset is needed because an earlier group in the loop may
                                // have advanced iIndex.
                                iIndex = 1;
                                if (itemGroup.ListItems != null)
                                {
                                    foreach (var item in itemGroup.ListItems)
                                    {
                                        config = new SystemSettingItem();
                                        if (wordCodeGroupModel != null)
                                        {
                                            // The bin number continues on from line 1's bins. With
                                            // ScaleNum 2 and 4 buckets per scale, the first line-2
                                            // item is labelled "#9", then "#10" and so on. If no
                                            // text matches the item's word code and language,
                                            // FirstOrDefault returns null and the label is only
                                            // the "(#n)" suffix.
                                            config.Name = wordCodeGroupModel.ListWordCodeModels.Where(code => item.WordCode == code.ControlName && code.LanguageCode == Lanaguage).Select(code => code.LanguageText).FirstOrDefault() + "(#" + (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum + iIndex) + ")";
                                        }
                                        // Handle and decimal digits are copied even when no label
                                        // could be built, so such rows can still be refreshed and
                                        // saved.
                                        config.ClientHandle = item.ClientHandle;
                                        config.DecimalDigit = item.DecimalDigit;
                                        listVibrationOpenConfig.Add(config);
                                        iIndex++;
                                        // The check comes after the add. A cap of 0, when either
                                        // factor is 0, still keeps the first item: iIndex becomes
                                        // 2, and 2 > 0 stops the loop after one row.
                                        if (iIndex > iRowCount)
                                        {
                                            break;
                                        }
                                    }
                                    // The grid is only bound when the group has items. Otherwise
                                    // it keeps no data source, and a later refresh of this type
                                    // binds the empty list.
                                    SetDgvDataSource(listVibrationOpenConfig, itemGroup.Name);
                                }
                                break;
                            // Same steps as VibrationOpen, filling the close list from this
                            // group's items.
                            case "VibrationClose":
                                listVibrationCloseConfig.Clear();
                                iIndex = 1;
                                if (itemGroup.ListItems != null)
                                {
                                    foreach (var item in itemGroup.ListItems)
                                    {
                                        config = new SystemSettingItem();
                                        if (wordCodeGroupModel != null)
                                        {
                                            config.Name = wordCodeGroupModel.ListWordCodeModels.Where(code => item.WordCode == code.ControlName && code.LanguageCode == Lanaguage).Select(code => code.LanguageText).FirstOrDefault() + "(#" + (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum + iIndex) + ")";
                                        }
                                        config.ClientHandle = item.ClientHandle;
                                        config.DecimalDigit = item.DecimalDigit;
                                        listVibrationCloseConfig.Add(config);
                                        iIndex++;
                                        if (iIndex > iRowCount)
                                        {
                                            break;
                                        }
                                    }
                                    SetDgvDataSource(listVibrationCloseConfig, itemGroup.Name);
                                }
                                break;
                            // Same steps again for the measuring-timeout list.
                            case "MeasuringTimeout":
                                listMeasuringTimeoutConfig.Clear();
                                iIndex = 1;
                                if (itemGroup.ListItems != null)
                                {
                                    foreach (var item in itemGroup.ListItems)
                                    {
                                        config = new SystemSettingItem();
                                        if (wordCodeGroupModel != null)
                                        {
                                            config.Name = wordCodeGroupModel.ListWordCodeModels.Where(code => item.WordCode == code.ControlName && code.LanguageCode == Lanaguage).Select(code => code.LanguageText).FirstOrDefault() + "(#" + (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum + iIndex) + ")";
                                        }
                                        config.ClientHandle = item.ClientHandle;
                                        config.DecimalDigit = item.DecimalDigit;
                                        listMeasuringTimeoutConfig.Add(config);
                                        iIndex++;
                                        if (iIndex > iRowCount)
                                        {
                                            break;
                                        }
                                    }
                                    SetDgvDataSource(listMeasuringTimeoutConfig, itemGroup.Name);
                                }
                                break;
                            case "OtherSystemParameter":
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during the load is logged and dropped, so the screen still opens,
                // possibly with some tables unfilled.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.UserInterface);
            }
        }
        #endregion

        #region 刷新数值
        /// <summary>
        /// 刷新布尔值的
        /// </summary>
        /// <param name="LineNo"></param>
        /// <param name="SystemSettingType"></param>
        /// <param name="dicValue"></param>
        public override void RefreshBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {
                // Line-1 values are handed to the base screen. No boolean settings are shown for
                // line 2, so those cases do nothing.
                if (LineNo == 1)
                {
                    base.RefreshBoolenValue(LineNo, SystemSettingType, dicValue);
                }
                else if (LineNo == 2)
                {
                    switch (SystemSettingType)
                    {
                        case SystemSettingTypeEnum.VibrationOpen://气锤振动开
                            break;
                        case SystemSettingTypeEnum.VibrationClose://气锤振动关
                            break;
                        case SystemSettingTypeEnum.MeasuringTimeout://计量逾时
                            break;
                        case SystemSettingTypeEnum.OtherSystemParameter://其它系统参数
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged here. The caller gets no exception and no message box.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.UserInterface);
            }
        }

        /// <summary>
        /// 刷新Double值的
        /// </summary>
        /// <param name="LineNo"></param>
        /// <param name="SystemSettingType"></param>
        /// <param name="dicValue"></param>
        public override void RefreshDoubleValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
            try
            {
                // Unlike the boolean refresh, every line other than 1 is treated as line 2 here.
                if (LineNo == 1)
                {
                    base.RefreshDoubleValue(LineNo, SystemSettingType, dicValue);
                }
                else
                {
                    switch (SystemSettingType)
                    {
                        // The enum member is spelled this way in its declaration, and this branch
                        // does nothing.
                        case SystemSettingTypeEnum.defualt:
                            break;
                        case SystemSettingTypeEnum.VibrationOpen://气锤振动开
                            #region 气锤振动开
                            // A null dicValue throws on .Keys, and the catch below logs it. The
                            // work grows as keys times rows. For example, dicValue {101: 2.5} sets
                            // Value to 2.5 on the row whose ClientHandle is 101 and leaves every
                            // other row as it was.
                            int iHandleOpen;
                            // Values are matched to rows by ClientHandle. Keys with no matching
                            // row are ignored, and rows with no key keep their old Value. If one
                            // handle appears in several rows, all of them are updated.
                            foreach (var keyOpen in dicValue.Keys)
                            {
                                iHandleOpen = keyOpen;
                                foreach (var config in listVibrationOpenConfig)
                                {
                                    if (iHandleOpen == config.ClientHandle)
                                    {
                                        config.Value = dicValue[iHandleOpen];
                                    }
                                }
                            }
                            // The same list is bound again so the grid shows the new values. This
                            // call also moves the update to the UI thread when the refresh arrives
                            // from another thread.
                            SetDgvDataSource(listVibrationOpenConfig, SystemSettingTypeEnum.VibrationOpen.ToString());
                            #endregion
                            break;
                        // Same matching as VibrationOpen, applied to the close list.
                        case SystemSettingTypeEnum.VibrationClose://气锤振动关
                            #region 气锤振动关
                            int iHandleClose;
                            foreach (var keyClose in dicValue.Keys)
                            {
                                iHandleClose = keyClose;
                                foreach (var config in listVibrationCloseConfig)
                                {
                                    if (iHandleClose == config.ClientHandle)
                                    {
                                        config.Value = dicValue[iHandleClose];
                                    }
                                }
                            }
                            SetDgvDataSource(listVibrationCloseConfig, SystemSettingTypeEnum.VibrationClose.ToString());
                            #endregion
                            break;
                        // Same matching again, applied to the timeout list.
                        case SystemSettingTypeEnum.MeasuringTimeout://计量逾时
                            #region 计量逾时
                            int iHandleTimeOut;
                            foreach (var keyTimeOut in dicValue.Keys)
                            {
                                iHandleTimeOut = keyTimeOut;
                                foreach (var config in listMeasuringTimeoutConfig)
                                {
                                    if (iHandleTimeOut == config.ClientHandle)
                                    {
                                        config.Value = dicValue[iHandleTimeOut];
                                    }
                                }
                            }
                            SetDgvDataSource(listMeasuringTimeoutConfig, SystemSettingTypeEnum.MeasuringTimeout.ToString());
                            #endregion
                            break;
                        // These types have no line-2 table on this screen, so their values are
                        // dropped.
                        case SystemSettingTypeEnum.OtherSystemParameter://其它系统参数
                            break;
                        case SystemSettingTypeEnum.MachineType://机型
                            break;
                        case SystemSettingTypeEnum.BucketType://仓型
                            break;
                        case SystemSettingTypeEnum.EmptyMachine://空斗机号
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.UserInterface);
            }
        }
        #endregion

        /// <summary>
        /// 保存参数
        /// </summary>
        protected override void SaveParameter(string TabName)
        {
            // The base class gets the tab name first. Its line-1 tabs save there, and this
            // override only acts on the three line-2 tab names.
            base.SaveParameter(TabName);
            try
            {
                // One dictionary serves whichever tab is saved. Each case fills it only from its
                // own grid.
                Dictionary<int, Double> dic = new Dictionary<int, double>();
                switch (TabName)
                {
                    // These labels must equal the TabPage.Name values from InitializeComponent, or
                    // the save for that tab does nothing.
                    case "tabVibrationOpen2":
                        // EndEdit commits the cell that is still being edited, so its typed text
                        // is read instead of the previous value.
                        dgvVibrationOpen2.EndEdit();
                        dic.Clear();
                        foreach (DataGridViewRow row in dgvVibrationOpen2.Rows)
                        {
                            // Rows without a handle are skipped. An empty value cell is sent as 0.
                            // Text that cannot be parsed throws, so nothing from this tab is sent
                            // and the error is only logged. A repeated handle also throws, because
                            // Dictionary.Add refuses duplicate keys.
                            if (row.Cells["ClientHandle"].Value != null)
                            {
                                // Cells are read by column Name. The second and third grids use
                                // the "2"- and "3"-suffixed names from the designer, so a renamed
                                // column leaves its value unread.
                                dic.Add(int.Parse(row.Cells["ClientHandle"].Value.ToString()), double.Parse(row.Cells["IOValue"].Value == null ? "0" : row.Cells["IOValue"].Value.ToString()));
                            }
                        }
                        // Nothing is sent when the grid has no rows with handles.
                        if (dic.Count > 0)
                        {
                            // 2 is the line number, so the values go out as line-2 settings of
                            // this type.
                            OnSaveDoubleValue(2, SystemSettingTypeEnum.VibrationOpen, dic);
                        }
                        break;
                    // The close grid's columns carry the "2" suffix, so those names are read here.
                    case "tabVibrationClose2":
                        dgvVibrationClose2.EndEdit();
                        dic.Clear();
                        // The grids do not allow user-added rows, so no empty new-row line
                        // appears. Rows without a handle can only come from list items whose
                        // ClientHandle is null.
                        foreach (DataGridViewRow row in dgvVibrationClose2.Rows)
                        {
                            if (row.Cells["ClientHandle2"].Value != null)
                            {
                                dic.Add(int.Parse(row.Cells["ClientHandle2"].Value.ToString()), double.Parse(row.Cells["IOValue2"].Value == null ? "0" : row.Cells["IOValue2"].Value.ToString()));
                            }
                        }
                        if (dic.Count > 0)
                        {
                            OnSaveDoubleValue(2, SystemSettingTypeEnum.VibrationClose, dic);
                        }
                        break;
                    // The timeout grid's columns carry the "3" suffix.
                    case "tabMeasuringTimeout2":
                        dgvMeasuringTimeout2.EndEdit();
                        dic.Clear();
                        foreach (DataGridViewRow row in dgvMeasuringTimeout2.Rows)
                        {
                            if (row.Cells["ClientHandle3"].Value != null)
                            {
                                // int.Parse and double.Parse use the current culture. Whether
                                // "1.5" or "1,5" parses therefore depends on the machine's
                                // regional settings.
                                dic.Add(int.Parse(row.Cells["ClientHandle3"].Value.ToString()), double.Parse(row.Cells["IOValue3"].Value == null ? "0" : row.Cells["IOValue3"].Value.ToString()));
                            }
                        }
                        if (dic.Count > 0)
                        {
                            OnSaveDoubleValue(2, SystemSettingTypeEnum.MeasuringTimeout, dic);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.UserInterface);
                // Unlike the refresh methods, a failed save is also shown to the user.
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region 更新Dgv
        /// <summary>
        /// 赋值
        /// </summary>
        /// <param name="listConfigItems"></param>
        private void SetDgvDataSource(List<SystemSettingItem> listConfigItems, string groupName)
        {
            try
            {
                // The case labels match SystemSettingTypeEnum.ToString() for the three types, so
                // refreshes and InitLoad reach the same branches with their own strings.
                switch (groupName)
                {
                    //气锤振动开
                    case "VibrationOpen":
                        // Control.Invoke is synchronous: the calling thread waits until the UI
                        // thread has finished the rebinding.
                        if (dgvVibrationOpen2.InvokeRequired)
                        {
                            // The method calls itself on the UI thread with the same arguments.
                            // There InvokeRequired is false, so the else branch runs.
                            dgvVibrationOpen2.Invoke(new dgvDelegate(SetDgvDataSource), new object[] { listConfigItems, groupName });
                        }
                        else
                        {
                            // AutoGenerateColumns is off so the designer's four columns stay the
                            // only ones. They bind by DataPropertyName (ClientHandle, Name,
                            // DecimalDigit, Value).
                            dgvVibrationOpen2.AutoGenerateColumns = false;
                            dgvVibrationOpen2.DataSource = listConfigItems;
                            // List<T> sends no change notifications, so the grid shows edited
                            // values only through this rebind and repaint.
                            dgvVibrationOpen2.Refresh();
                        }
                        break;
                    //气锤振动关
                    case "VibrationClose":
                        if (dgvVibrationClose2.InvokeRequired)
                        {
                            dgvVibrationClose2.Invoke(new dgvDelegate(SetDgvDataSource), new object[] { listConfigItems, groupName });
                        }
                        else
                        {
                            dgvVibrationClose2.AutoGenerateColumns = false;
                            dgvVibrationClose2.DataSource = listConfigItems;
                            dgvVibrationClose2.Refresh();
                        }
                        break;
                    //计量逾时
                    case "MeasuringTimeout":
                        if (dgvMeasuringTimeout2.InvokeRequired)
                        {
                            dgvMeasuringTimeout2.Invoke(new dgvDelegate(SetDgvDataSource), new object[] { listConfigItems, groupName });
                        }
                        else
                        {
                            dgvMeasuringTimeout2.AutoGenerateColumns = false;
                            dgvMeasuringTimeout2.DataSource = listConfigItems;
                            dgvMeasuringTimeout2.Refresh();
                        }
                        break;
                    // No grid exists for this group, so it is ignored like any unknown name.
                    case "OtherSystemParameter":
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any binding failure, including one on the marshalled call, is logged and
                // swallowed here.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.UserInterface);
            }
        }

        /// <summary>
        /// Signature matches SetDgvDataSource so it can marshal itself to the UI thread.
        /// </summary>
        private delegate void dgvDelegate(List<SystemSettingItem> listConfigItems, string groupName);

        /// <summary>
        /// The designer hooks this override to all three line-2 grids, so they get the base class's
        /// editing-control behaviour unchanged.
        /// </summary>
        protected override void dgv_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            base.dgv_EditingControlShowing(sender, e);
        }

        /// <summary>
        /// Same pass-through for mouse presses on the line-2 grids.
        /// </summary>
        protected override void dgv_MouseDown(object sender, MouseEventArgs e)
        {
            base.dgv_MouseDown(sender, e);
        }
        #endregion

        #region 切换到活动语言
        /// <summary>
        /// Relabels the form, its tab pages and its grid column headers from the
        /// "TwoSystemConfigForm" word-code group in the current language. Only TabControls that are
        /// direct children of the form are searched. If the group is missing, nothing changes.
        /// </summary>
        private void ChgLang(Control ctl)
        {
            try
            {
                // The first group with this name is used if several exist.
                var gName = (from g in LoadDeviceXml.listWordCodeGroupModels
                             where g.GroupName == "TwoSystemConfigForm"
                             select g).FirstOrDefault();
                // Without the group, even the form title keeps its designer text.
                if (gName == null) return;

                string sName = string.Empty;
                WordCodeModel result;

                sName = ctl.Name;
                result = (from n in gName.ListWordCodeModels
                          where n.ControlName == ctl.Name
                             && n.LanguageCode == this.Lanaguage
                          select n).FirstOrDefault();
                // The form falls back to its control name when no text is found. Tabs and columns
                // instead keep their designer text.
                ctl.Text = result != null ? result.LanguageText : ctl.Name;

                // Only direct children are searched. The base form's tabControl1 is one, so its
                // line-1 and line-2 tabs are relabelled together.
                foreach (object obj in ctl.Controls)
                {
                    // An exact type comparison, so a class derived from TabControl would not be
                    // relabelled.
                    if (obj.GetType() == typeof(TabControl))
                    {
                        foreach (TabPage tabCtl in ((TabControl)obj).TabPages)
                        {
                            sName = tabCtl.Name;
                            result = (from n in gName.ListWordCodeModels
                                      where n.ControlName == sName
                                         && n.LanguageCode == this.Lanaguage
                                      select n).FirstOrDefault();

                            // An entry with an empty text is treated like a missing one, so the
                            // tab keeps its current text.
                            string sLanText = result != null ? result.LanguageText : "";
                            if (sLanText != "")
                            {
                                StringBuilder sb = new StringBuilder(sLanText);
                                // In the stored texts a line break is written as a backslash pair
                                // followed by "r" and "n", so those four characters are turned
                                // into a real CRLF for multi-line headers.
                                sb.Replace("\\r\\n", "\r\n");
                                tabCtl.Text = sb.ToString();
                            }

                            // Only grids placed directly on a tab page are searched for column
                            // headers.
                            foreach (Object o in tabCtl.Controls)
                            {
                                if (o.GetType() == typeof(DataGridView))
                                {
                                    // Column names are the lookup keys, for example "IOName2".
                                    // Each suffixed column therefore needs its own word-code
                                    // entry.
                                    foreach (DataGridViewColumn c in ((DataGridView)o).Columns)
                                    {
                                        sName = c.Name;
                                        result = (from n in gName.ListWordCodeModels
                                                  where n.ControlName == sName
                                                     && n.LanguageCode == this.Lanaguage
                                                  select n).FirstOrDefault();

                                        string strLan = result != null ? result.LanguageText : "";
                                        if (strLan != "")
                                        {
                                            StringBuilder sb = new StringBuilder(strLan);
                                            sb.Replace("\\r\\n", "\r\n");
                                            c.HeaderText = sb.ToString();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.UserInterface);
            }
        }
        #endregion

        /// <summary>
        /// The container is disposed only when one was assigned. Then the base class releases
        /// everything else.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds the three line-2 pages to the base tabControl1 and builds their grids. Each
        /// SetChildIndex(x, 0) moves x to the front, so the calls in sequence leave the tab order
        /// as VibrationOpen, VibrationClose, MeasuringTimeout, OtherSystemParameter,
        /// VibrationOpen2, VibrationClose2, MeasuringTimeout2. In each grid only the value column
        /// can be edited, the ClientHandle column is hidden, and the columns bind by
        /// DataPropertyName to SystemSettingItem properties. EditOnEnter opens the editor as soon
        /// as a cell gets focus.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabVibrationOpen2 = new System.Windows.Forms.TabPage();
            this.dgvVibrationOpen2 = new System.Windows.Forms.DataGridView();
            this.ClientHandle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DecimalDigit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabVibrationClose2 = new System.Windows.Forms.TabPage();
            this.dgvVibrationClose2 = new System.Windows.Forms.DataGridView();
            this.ClientHandle2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOName2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DecimalDigit2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOValue2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabMeasuringTimeout2 = new System.Windows.Forms.TabPage();
            this.dgvMeasuringTimeout2 = new System.Windows.Forms.DataGridView();
            this.ClientHandle3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOName3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DecimalDigit3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOValue3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabControl1.SuspendLayout();
            this.tabVibrationOpen2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVibrationOpen2)).BeginInit();
            this.tabVibrationClose2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVibrationClose2)).BeginInit();
            this.tabMeasuringTimeout2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMeasuringTimeout2)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabVibrationOpen2);
            this.tabControl1.Controls.Add(this.tabVibrationClose2);
            this.tabControl1.Controls.Add(this.tabMeasuringTimeout2);
            this.tabControl1.Size = new System.Drawing.Size(1267, 655);
            this.tabControl1.Controls.SetChildIndex(this.tabMeasuringTimeout2, 0);
            this.tabControl1.Controls.SetChildIndex(this.tabVibrationClose2, 0);
            this.tabControl1.Controls.SetChildIndex(this.tabVibrationOpen2, 0);
            this.tabControl1.Controls.SetChildIndex(this.tabOtherSystemParameter, 0);
            this.tabControl1.Controls.SetChildIndex(this.tabMeasuringTimeout, 0);
            this.tabControl1.Controls.SetChildIndex(this.tabVibrationClose, 0);
            this.tabControl1.Controls.SetChildIndex(this.tabVibrationOpen, 0);
            // 
            // tabVibrationOpen
            // 
            this.tabVibrationOpen.Size = new System.Drawing.Size(1259, 629);
            // 
            // tabVibrationOpen2
            // 
            this.tabVibrationOpen2.Controls.Add(this.dgvVibrationOpen2);
            this.tabVibrationOpen2.Location = new System.Drawing.Point(4, 22);
            this.tabVibrationOpen2.Name = "tabVibrationOpen2";
            this.tabVibrationOpen2.Padding = new System.Windows.Forms.Padding(3);
            this.tabVibrationOpen2.Size = new System.Drawing.Size(606, 680);
            this.tabVibrationOpen2.TabIndex = 4;
            this.tabVibrationOpen2.Text = "2线气锤振动开时间";
            this.tabVibrationOpen2.UseVisualStyleBackColor = true;
            // 
            // dgvVibrationOpen2
            // 
            this.dgvVibrationOpen2.AllowUserToAddRows = false;
            this.dgvVibrationOpen2.AllowUserToDeleteRows = false;
            this.dgvVibrationOpen2.AllowUserToResizeRows = false;
            this.dgvVibrationOpen2.BackgroundColor = System.Drawing.Color.White;
            this.dgvVibrationOpen2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvVibrationOpen2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ClientHandle,
            this.IOName,
            this.DecimalDigit,
            this.IOValue});
            this.dgvVibrationOpen2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvVibrationOpen2.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvVibrationOpen2.Location = new System.Drawing.Point(3, 3);
            this.dgvVibrationOpen2.Name = "dgvVibrationOpen2";
            this.dgvVibrationOpen2.RowTemplate.Height = 23;
            this.dgvVibrationOpen2.Size = new System.Drawing.Size(600, 674);
            this.dgvVibrationOpen2.TabIndex = 1;
            this.dgvVibrationOpen2.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgv_EditingControlShowing);
            this.dgvVibrationOpen2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseDown);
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
            // tabVibrationClose2
            // 
            this.tabVibrationClose2.Controls.Add(this.dgvVibrationClose2);
            this.tabVibrationClose2.Location = new System.Drawing.Point(4, 22);
            this.tabVibrationClose2.Name = "tabVibrationClose2";
            this.tabVibrationClose2.Padding = new System.Windows.Forms.Padding(3);
            this.tabVibrationClose2.Size = new System.Drawing.Size(1259, 629);
            this.tabVibrationClose2.TabIndex = 5;
            this.tabVibrationClose2.Text = "2线气锤振动关时间";
            this.tabVibrationClose2.UseVisualStyleBackColor = true;
            // 
            // dgvVibrationClose2
            // 
            this.dgvVibrationClose2.AllowUserToAddRows = false;
            this.dgvVibrationClose2.AllowUserToDeleteRows = false;
            this.dgvVibrationClose2.AllowUserToResizeRows = false;
            this.dgvVibrationClose2.BackgroundColor = System.Drawing.Color.White;
            this.dgvVibrationClose2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvVibrationClose2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ClientHandle2,
            this.IOName2,
            this.DecimalDigit2,
            this.IOValue2});
            this.dgvVibrationClose2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvVibrationClose2.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvVibrationClose2.Location = new System.Drawing.Point(3, 3);
            this.dgvVibrationClose2.Name = "dgvVibrationClose2";
            this.dgvVibrationClose2.RowTemplate.Height = 23;
            this.dgvVibrationClose2.Size = new System.Drawing.Size(1253, 623);
            this.dgvVibrationClose2.TabIndex = 2;
            this.dgvVibrationClose2.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgv_EditingControlShowing);
            this.dgvVibrationClose2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseDown);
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
            // tabMeasuringTimeout2
            // 
            this.tabMeasuringTimeout2.Controls.Add(this.dgvMeasuringTimeout2);
            this.tabMeasuringTimeout2.Location = new System.Drawing.Point(4, 22);
            this.tabMeasuringTimeout2.Name = "tabMeasuringTimeout2";
            this.tabMeasuringTimeout2.Padding = new System.Windows.Forms.Padding(3);
            this.tabMeasuringTimeout2.Size = new System.Drawing.Size(606, 680);
            this.tabMeasuringTimeout2.TabIndex = 6;
            this.tabMeasuringTimeout2.Text = "2线计量逾时时间";
            this.tabMeasuringTimeout2.UseVisualStyleBackColor = true;
            // 
            // dgvMeasuringTimeout2
            // 
            this.dgvMeasuringTimeout2.AllowUserToAddRows = false;
            this.dgvMeasuringTimeout2.AllowUserToDeleteRows = false;
            this.dgvMeasuringTimeout2.AllowUserToResizeRows = false;
            this.dgvMeasuringTimeout2.BackgroundColor = System.Drawing.Color.White;
            this.dgvMeasuringTimeout2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMeasuringTimeout2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ClientHandle3,
            this.IOName3,
            this.DecimalDigit3,
            this.IOValue3});
            this.dgvMeasuringTimeout2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvMeasuringTimeout2.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvMeasuringTimeout2.Location = new System.Drawing.Point(3, 3);
            this.dgvMeasuringTimeout2.Name = "dgvMeasuringTimeout2";
            this.dgvMeasuringTimeout2.RowTemplate.Height = 23;
            this.dgvMeasuringTimeout2.Size = new System.Drawing.Size(600, 674);
            this.dgvMeasuringTimeout2.TabIndex = 2;
            this.dgvMeasuringTimeout2.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgv_EditingControlShowing);
            this.dgvMeasuringTimeout2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseDown);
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
            // TwoSystemConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1267, 655);
            this.Name = "TwoSystemConfig";
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.tabControl1.ResumeLayout(false);
            this.tabVibrationOpen2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvVibrationOpen2)).EndInit();
            this.tabVibrationClose2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvVibrationClose2)).EndInit();
            this.tabMeasuringTimeout2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMeasuringTimeout2)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
