/*
 * Builds the second production line's page of a factory settings form: one grid of bucket
 * conveying switches with per-bucket weighing parameters, and one group of machine-type radio
 * buttons. InitLoad takes the line-2 setting groups from the base class, copies their items into
 * two private lists and binds them through SetDgvDataSource. RefreshBoolenValue later writes
 * switch values from outside into those same lists and rebinds them. SaveParameter reads the
 * edited grid and radio buttons back, stores the bucket parameters through B_SystemConfig, and
 * passes the switch states on with OnSaveBoolenValue, using line number 2.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AutoScale.BLL;
using AutoScale.Model;
using ElmeRen.MicroScale.Business.CustomModel;
using System.Windows.Forms;
using AutoScale.BLL.Forms;
using Common;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;
using System.Linq;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using FactoryConfigBase = Melvirix.MicroScale.Business.SystemConfig.FactoryConfigBase;
using AutoScale.Model.XML;

namespace ElmeRen.MicroScale.Business.SystemConfig
{
    public class TwoFactoryConfig : FactoryConfigBase
    {
        /// <summary>
        /// Working copies of the line-2 BlankingWay and MachineType items. InitLoad fills them,
        /// RefreshBoolenValue changes their Value by ClientHandle, and SetDgvDataSource binds or
        /// reads them, so every path shares these same list instances.
        /// </summary>
        List<SystemSettingItem> listBlankingWayConfig = new List<SystemSettingItem>();
        List<SystemSettingItem> listMachineTypeConfig = new List<SystemSettingItem>();

        /// <summary>
        /// Has the same signature as SetDgvDataSource, so the method can pass itself to
        /// Control.Invoke when it is called from a thread that does not own the controls.
        /// </summary>
        private delegate void dgvDelegate(List<SystemSettingItem> listConfigItems, string groupName);

        /// <summary>
        /// Builds only the controls. InitLoad never runs here, so both item lists stay empty and
        /// the refresh and save paths find nothing to match.
        /// </summary>
        public TwoFactoryConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The base constructor runs first and stores the groups and settings that InitLoad reads.
        /// InitializeComponent must come before InitLoad because SetDgvDataSource needs
        /// dgvBlankingWay2 and gMachineType to exist already.
        /// </summary>
        public TwoFactoryConfig(List<SystemSettingGroup> listGroups, String Lanaguage, SystemSetting systemSetting, List<WordCodeGroupModel> listWordCodeGroupModels)
            : base(listGroups, Lanaguage, systemSetting, listWordCodeGroupModels)
        {
            InitializeComponent();

            InitLoad();
        }

        /// <summary>
        /// Rebuilds both lists from the line-2 groups. Any exception is logged and ends the whole
        /// load, so groups after the failing one stay unbound.
        /// </summary>
        private void InitLoad()
        {
            try
            {
                if (listGroups != null)
                {
                    // Counts the bucket rows taken so far. It is reset for each group, and the row
                    // cap below is checked against it.
                    int index = 1;
                    //二线号数=每主仓斗值*磅桶数量
                    int MaxRecordNum = systemSetting.EachScaleBucketNum * systemSetting.Scale2Num;
                    WordCodeGroupModel wcModel;

                    foreach (SystemSettingGroup itemGroup in listGroups.Where(n => n.LineNo == 2))
                    {
                        wcModel = LoadDeviceXml.listWordCodeGroupModels.Where(gName => gName.GroupName == itemGroup.Name).FirstOrDefault();

                        switch (itemGroup.Name)
                        {
                            // With rows in the inherited dt table, each row is paired with the
                            // group item whose channel label it carries, and the row supplies that
                            // item's parameters. Without rows, the items are copied with no
                            // parameters.
                            case "BlankingWay":
                                listBlankingWayConfig.Clear();
                                if (null != dt && dt.Rows.Count > 0)
                                {
                                    index = 1;
                                    if (itemGroup.ListItems != null)
                                    {
                                        // The list follows the row order of dt, not the item
                                        // order. A row that matches no item adds nothing.
                                        foreach (DataRow row in dt.Rows)
                                        {
                                            foreach (SystemSettingItem item in itemGroup.ListItems)
                                            {
                                                // Line-2 channel labels are shifted past the line-1
                                                // channels: ClientHandle 3 with ScaleNum 2 and
                                                // EachScaleBucketNum 4 gives 3+8=11, formatted as
                                                // "NO.11". A handle of 1 with no shift gives
                                                // "NO.01", with the zero padding.
                                                SystemSettingItem oldItem = item;
                                                //比较DCS分配给释放订单的开始数据与头尾信息保持的通道数据
                                                if (string.Format("NO.{0:00}", (oldItem.ClientHandle + systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)) == row["ChannelNo"].ToString())
                                                {
                                                    //磅桶数
                                                    if (index <= MaxRecordNum)
                                                    {
                                                        // Only the first item that matches a row is used,
                                                        // because of the break below. Once the cap is
                                                        // reached, later matching rows are skipped, but the
                                                        // loops keep running. The name gets the channel
                                                        // label added, as in "Name_NO.11". The Parse calls
                                                        // throw on DBNull or on text that is not a number,
                                                        // and that ends InitLoad in the outer catch.
                                                        SystemSettingItem newItem = new SystemSettingItem();
                                                        newItem.Name = oldItem.Name + "_" + row["ChannelNo"].ToString(); ;
                                                        newItem.ClientHandle = oldItem.ClientHandle;
                                                        newItem.DecimalDigit = oldItem.DecimalDigit;
                                                        newItem.Value = false;//将所有值赋值为0
                                                        // pid keeps the database key of the parameter row,
                                                        // so SaveParameter can write the edited values back
                                                        // to the same record.
                                                        newItem.pid = int.Parse(row["pid"].ToString());
                                                        newItem.Speed2 = decimal.Parse(row["Speed2"].ToString());
                                                        newItem.Speed3 = decimal.Parse(row["Speed3"].ToString());
                                                        newItem.Inching = decimal.Parse(row["Inching"].ToString());
                                                        newItem.DropDiff = decimal.Parse(row["DropDiff"].ToString());
                                                        newItem.Tolerance = decimal.Parse(row["Tolerance"].ToString());
                                                        listBlankingWayConfig.Add(newItem);
                                                        index++;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        SetDgvDataSource(listBlankingWayConfig, itemGroup.Name);
                                    }
                                }//无记录信息使用没有手工赋值参数初始化操作
                                else
                                {
                                    index = 1;
                                    if (itemGroup.ListItems != null)
                                    {
                                        // Takes items in group order until the cap is reached.
                                        // With a cap of 8, index is 9 after the eighth item is
                                        // added, so the loop stops at exactly 8 items. If the cap
                                        // is 0 or less, one item is still added before the check
                                        // runs.
                                        foreach (SystemSettingItem item in itemGroup.ListItems)
                                        {
                                            SystemSettingItem oldItem = item;

                                            SystemSettingItem newItem = new SystemSettingItem();
                                            newItem.Name = oldItem.Name;
                                            newItem.ClientHandle = oldItem.ClientHandle;
                                            newItem.DecimalDigit = oldItem.DecimalDigit;
                                            newItem.Value = false;//将所有值赋值为0
                                            listBlankingWayConfig.Add(newItem);
                                            index++;
                                            if (index > MaxRecordNum)
                                            {
                                                break;
                                            }
                                        }
                                        SetDgvDataSource(listBlankingWayConfig, itemGroup.Name);
                                    }
                                }
                                break;
                            case "MachineType":
                                listMachineTypeConfig.Clear();
                                index = 1;
                                if (itemGroup.ListItems != null)
                                {
                                    // Machine types have no cap and no parameters. Every item is
                                    // copied with its switch set off, until RefreshBoolenValue
                                    // supplies the real states.
                                    foreach (SystemSettingItem item in itemGroup.ListItems)
                                    {
                                        SystemSettingItem oldItem = item;
                                        SystemSettingItem newItem = new SystemSettingItem();
                                        newItem.Name = oldItem.Name;
                                        newItem.ClientHandle = oldItem.ClientHandle;
                                        newItem.DecimalDigit = oldItem.DecimalDigit;
                                        newItem.Value = false;//将所有值赋值为0
                                        listMachineTypeConfig.Add(newItem);
                                    }
                                    SetDgvDataSource(listMachineTypeConfig, itemGroup.Name);
                                }
                                break;
                        }
                    }

                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 设置DataGridView数据源
        /// </summary>
        /// <param name="listConfigItems"></param>
        private void SetDgvDataSource(List<SystemSettingItem> listConfigItems, string groupName)
        {
            // Each branch first checks InvokeRequired. If a call comes from another thread, it
            // runs again on the UI thread with the same arguments and then returns, so the
            // controls are only changed on their own thread.
            try
            {
                switch (groupName)
                {
                    case "BlankingWay":
                        if (dgvBlankingWay2.InvokeRequired)
                        {
                            dgvBlankingWay2.Invoke(new dgvDelegate(SetDgvDataSource), listConfigItems, groupName);
                            return;
                        }
                        else
                        {
                            // With AutoGenerateColumns off, only the designer columns appear, each
                            // bound through its DataPropertyName to a property of
                            // SystemSettingItem.
                            this.dgvBlankingWay2.AutoGenerateColumns = false;
                            this.dgvBlankingWay2.DataSource = listConfigItems;
                            this.dgvBlankingWay2.Refresh();
                        }
                        break;
                    case "MachineType":
                        if (gMachineType.InvokeRequired)
                        {
                            gMachineType.Invoke(new dgvDelegate(SetDgvDataSource), listConfigItems, groupName);
                            return;
                        }
                        else
                        {
                            try
                            {
                                // Links each item to the radio button named "M" plus the item
                                // name, so an item named "MT0404" would match MMT0404. The
                                // ClientHandle stored in Tag is what SaveParameter uses later to
                                // find the button again.
                                foreach (SystemSettingItem item in listConfigItems)
                                {
                                    foreach (var gMachine in gMachineType.Controls)
                                    {
                                        //机型控件为RadionButton类型
                                        RadioButton tempRadio = (RadioButton)gMachine;

                                        if (("M" + item.Name) == tempRadio.Name)
                                        {
                                            //记录当前机型开关量所在通道号
                                            tempRadio.Tag = item.ClientHandle;
                                            //设置机型对应的开关量
                                            tempRadio.Checked = (bool)item.Value;
                                            break;
                                        }
                                    }
                                }
                            }
                            catch (Exception exp)
                            {
                                Log.GetIns().WriteErrorLog(exp, Log.LogType.ERROR);
                            }
                        }
                        break;
                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 刷新布尔量值
        /// </summary>
        /// <param name="LineNo">二线磅机器</param>
        /// <param name="SystemSettingType">枚举参数</param>
        /// <param name="dicValue">布尔量集合信息</param>
        public override void RefreshBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
            if (LineNo == 1)
            {
                base.RefreshBoolenValue(LineNo, SystemSettingType, dicValue);
            }
            else if (LineNo == 2)
            {
                try
                {
                    int clientHandle;

                    switch (SystemSettingType)
                    {
                        case SystemSettingTypeEnum.MachineType:
                            // Every item with the same ClientHandle gets the new value. Keys that
                            // match no item are skipped. The list is then bound again so the
                            // screen shows the change.
                            foreach (int m in dicValue.Keys)
                            {
                                clientHandle = m;
                                foreach (SystemSettingItem item in listMachineTypeConfig)
                                {
                                    SystemSettingItem oldItem = item;
                                    if (clientHandle == oldItem.ClientHandle)
                                    {
                                        oldItem.Value = dicValue[clientHandle];
                                    }
                                }
                            }
                            SetDgvDataSource(listMachineTypeConfig, "MachineType");
                            break;
                        case SystemSettingTypeEnum.BucketType:
                            foreach (int bucket in dicValue.Keys)
                            {
                                clientHandle = bucket;
                                foreach (SystemSettingItem item in listBlankingWayConfig)
                                {
                                    SystemSettingItem oldItem = item;
                                    if (clientHandle == oldItem.ClientHandle)
                                    {
                                        oldItem.Value = dicValue[clientHandle];
                                    }
                                }
                            }
                            SetDgvDataSource(listBlankingWayConfig, "BlankingWay");
                            break;

                    }
                }
                catch (Exception exp)
                {
                    Log.GetIns().WriteErrorLog(exp, Log.LogType.ERROR);
                }
            }
        }

        /// <summary>
        /// 刷新双精度参数值
        /// </summary>
        /// <param name="LineNo"></param>
        /// <param name="SystemSettingType"></param>
        /// <param name="dicValue"></param>
        public override void RefreshDoubleValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
        }
        /// <summary>
        /// 保存磅桶参数及机型开关量
        /// </summary>
        /// <param name="TabName"></param>
        protected override void SaveParameter(string TabName)
        {
            // The base class saves its own tabs first. This class then handles only its two line-2
            // tab names, and any other name falls through with no effect here.
            base.SaveParameter(TabName);
            var dicSwitchConfig = new Dictionary<int, bool>();//线号对应标签名称
            try
            {
                switch (TabName)
                {
                    case "tabBlankingWay2":
                        dicSwitchConfig.Clear();
                        // Validate commits a cell that is still being edited, so its new value is
                        // included in the rows read below.
                        this.Validate();
                        try
                        {
                            List<MachineParametersModel> listParameters = new List<MachineParametersModel>();
                            // Cells are looked up by the column Name set in the designer, so
                            // renaming a column breaks this loop. An empty text cell is saved as
                            // 0. A duplicate ClientHandle, a null cell or text that is not a
                            // number throws, which skips SaveMachineParameter. The switch states
                            // collected before the failure are still passed on below.
                            foreach (DataGridViewRow row in dgvBlankingWay2.Rows)
                            {
                                //记录磅桶传送方式开关量
                                dicSwitchConfig.Add((int)row.Cells["ClientHandle"].Value, bool.Parse(row.Cells["IOValue"].Value.ToString()));

                                MachineParametersModel parameter = new MachineParametersModel();
                                parameter.id = row.Cells["pid"].Value == null ? 0 : int.Parse(row.Cells["pid"].Value.ToString());
                                parameter.Speed2 = string.IsNullOrEmpty(row.Cells["Speed2"].Value.ToString()) ? 0m : decimal.Parse(row.Cells["Speed2"].Value.ToString());
                                parameter.Speed3 = string.IsNullOrEmpty(row.Cells["Speed3"].Value.ToString()) ? 0m : decimal.Parse(row.Cells["Speed3"].Value.ToString());
                                parameter.Inching = string.IsNullOrEmpty(row.Cells["Inching"].Value.ToString()) ? 0m : decimal.Parse(row.Cells["Inching"].Value.ToString());
                                parameter.DropDiff = string.IsNullOrEmpty(row.Cells["DropDiff"].Value.ToString()) ? 0m : decimal.Parse(row.Cells["DropDiff"].Value.ToString());
                                parameter.Tolerance = string.IsNullOrEmpty(row.Cells["Tolerance"].Value.ToString()) ? 0m : decimal.Parse(row.Cells["Tolerance"].Value.ToString());
                                listParameters.Add(parameter);
                            }
                            new B_SystemConfig().SaveMachineParameter(listParameters);
                        }
                        catch (Exception exp)
                        {
                            Log.GetIns().WriteErrorLog(exp, Log.LogType.ERROR);
                        }

                        // The switch states go out only when at least one row was read, so an
                        // empty grid sends nothing.
                        if (dicSwitchConfig.Count > 0)
                        {
                            OnSaveBoolenValue(2, SystemSettingTypeEnum.BucketType, dicSwitchConfig);
                        }
                        break;
                    case "tabMachineType2":
                        dicSwitchConfig.Clear();
                        // Reads each machine-type state from the radio button whose Tag holds that
                        // item's ClientHandle. Buttons that SetDgvDataSource never tagged are
                        // skipped. All the buttons sit in one GroupBox, so at most one of them is
                        // checked. A duplicate ClientHandle makes Add throw, and that is caught at
                        // the end.
                        foreach (SystemSettingItem item in listMachineTypeConfig)
                        {
                            foreach (var gMachine in gMachineType.Controls)
                            {
                                //机型为RadionButton类型
                                RadioButton tempRadio = (RadioButton)gMachine;

                                if (tempRadio.Tag != null && item.ClientHandle == (int)tempRadio.Tag)
                                {
                                    //记录当前的机型对应的开关量控制ClientHandle,值默认为false
                                    dicSwitchConfig.Add(item.ClientHandle, tempRadio.Checked);
                                    break;
                                }
                            }
                        }

                        if (dicSwitchConfig.Count > 0)
                        {
                            //这里是2条线的所有机型被激活状态都保存至Dictionary保存至数据库
                            OnSaveBoolenValue(2, SystemSettingTypeEnum.MachineType, dicSwitchConfig);
                        }
                        break;
                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// TAB页签点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void tabPage_MouseDown(object sender, MouseEventArgs e)
        {
            base.tabPage_MouseDown(sender, e);
        }

        /// <summary>
        /// DGV编辑列点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void dgv_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Index 3 is the IOValue check-box column, the fourth entry in the grid's AddRange.
            // Only that column skips the base editing-control handler, so reordering the columns
            // changes which column is skipped.
            var cellIndex = ((DataGridView)sender).CurrentCell.ColumnIndex;
            switch (cellIndex)
            {
                case 3:
                    break;
                default:
                    base.dgv_EditingControlShowing(sender, e);
                    break;
            }


        }

        /// <summary>
        /// DGV关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void dgv_MouseDown(object sender, MouseEventArgs e)
        {
            base.dgv_MouseDown(sender, e);
        }

        #region 自动生成内容

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it was created and disposal is explicit, and
            // base.Dispose always runs after it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.TabPage tabMachineType2;
        private System.Windows.Forms.TabPage tabBlankingWay2;
        private System.Windows.Forms.DataGridView dgvBlankingWay2;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
        private System.Windows.Forms.DataGridViewTextBoxColumn IOName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClientHandle;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IOValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn pid;
        private System.Windows.Forms.DataGridViewTextBoxColumn Speed2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Speed3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Inching;
        private System.Windows.Forms.DataGridViewTextBoxColumn DropDiff;
        private System.Windows.Forms.DataGridViewTextBoxColumn Tolerance;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton3;
        private RadioButton radioButton4;
        private RadioButton radioButton5;
        private RadioButton radioButton7;
        private RadioButton radioButton6;
        private RadioButton MT1010;
        private RadioButton MT0808;
        private RadioButton MT0909;
        private RadioButton MT0707;
        private RadioButton MT0606;
        private RadioButton MT0505;
        private RadioButton MT0404;
        /// <summary>
        /// Holds the only radio buttons that SetDgvDataSource and SaveParameter search, and their
        /// names carry the "M" prefix that the items are matched by. Adding a control of any other
        /// type here makes the RadioButton casts throw.
        /// </summary>
        private GroupBox gMachineType;
        private RadioButton MMT1010;
        private RadioButton MMT0808;
        private RadioButton MMT0909;
        private RadioButton MMT2412;
        private RadioButton MMT0707;
        private RadioButton MMT2010;
        private RadioButton MMT0606;
        private RadioButton MMT1608;
        private RadioButton MMT0505;
        private RadioButton MMT1206;
        private RadioButton MMT0404;
        private RadioButton MMT0804;

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabMachineType2 = new System.Windows.Forms.TabPage();
            this.gMachineType = new System.Windows.Forms.GroupBox();
            this.MMT1010 = new System.Windows.Forms.RadioButton();
            this.MMT0808 = new System.Windows.Forms.RadioButton();
            this.MMT0909 = new System.Windows.Forms.RadioButton();
            this.MMT2412 = new System.Windows.Forms.RadioButton();
            this.MMT0707 = new System.Windows.Forms.RadioButton();
            this.MMT2010 = new System.Windows.Forms.RadioButton();
            this.MMT0606 = new System.Windows.Forms.RadioButton();
            this.MMT1608 = new System.Windows.Forms.RadioButton();
            this.MMT0505 = new System.Windows.Forms.RadioButton();
            this.MMT1206 = new System.Windows.Forms.RadioButton();
            this.MMT0404 = new System.Windows.Forms.RadioButton();
            this.MMT0804 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.tabBlankingWay2 = new System.Windows.Forms.TabPage();
            this.dgvBlankingWay2 = new System.Windows.Forms.DataGridView();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClientHandle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOValue = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.pid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Speed2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Speed3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Inching = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DropDiff = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Tolerance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.radioButton7 = new System.Windows.Forms.RadioButton();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.MT1010 = new System.Windows.Forms.RadioButton();
            this.MT0808 = new System.Windows.Forms.RadioButton();
            this.MT0909 = new System.Windows.Forms.RadioButton();
            this.MT0707 = new System.Windows.Forms.RadioButton();
            this.MT0606 = new System.Windows.Forms.RadioButton();
            this.MT0505 = new System.Windows.Forms.RadioButton();
            this.MT0404 = new System.Windows.Forms.RadioButton();
            this.tabControl1.SuspendLayout();
            this.tabMachineType2.SuspendLayout();
            this.gMachineType.SuspendLayout();
            this.tabBlankingWay2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBlankingWay2)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabMachineType2);
            this.tabControl1.Controls.Add(this.tabBlankingWay2);
            this.tabControl1.Size = new System.Drawing.Size(777, 598);
            this.tabControl1.Controls.SetChildIndex(this.tabBlankingWay2, 0);
            this.tabControl1.Controls.SetChildIndex(this.tabMachineType2, 0);
            // 
            // tabMachineType2
            // 
            this.tabMachineType2.Controls.Add(this.gMachineType);
            this.tabMachineType2.Location = new System.Drawing.Point(4, 22);
            this.tabMachineType2.Name = "tabMachineType2";
            this.tabMachineType2.Padding = new System.Windows.Forms.Padding(3);
            this.tabMachineType2.Size = new System.Drawing.Size(769, 572);
            this.tabMachineType2.TabIndex = 5;
            this.tabMachineType2.Text = "2线机器型号设定";
            this.tabMachineType2.UseVisualStyleBackColor = true;
            // 
            // gMachineType
            // 
            this.gMachineType.Controls.Add(this.MMT1010);
            this.gMachineType.Controls.Add(this.MMT0808);
            this.gMachineType.Controls.Add(this.MMT0909);
            this.gMachineType.Controls.Add(this.MMT2412);
            this.gMachineType.Controls.Add(this.MMT0707);
            this.gMachineType.Controls.Add(this.MMT2010);
            this.gMachineType.Controls.Add(this.MMT0606);
            this.gMachineType.Controls.Add(this.MMT1608);
            this.gMachineType.Controls.Add(this.MMT0505);
            this.gMachineType.Controls.Add(this.MMT1206);
            this.gMachineType.Controls.Add(this.MMT0404);
            this.gMachineType.Controls.Add(this.MMT0804);
            this.gMachineType.Location = new System.Drawing.Point(8, 25);
            this.gMachineType.Name = "gMachineType";
            this.gMachineType.Size = new System.Drawing.Size(270, 336);
            this.gMachineType.TabIndex = 3;
            this.gMachineType.TabStop = false;
            this.gMachineType.Text = "机型选择";
            // 
            // MMT1010
            // 
            this.MMT1010.AutoSize = true;
            this.MMT1010.Location = new System.Drawing.Point(119, 246);
            this.MMT1010.Name = "MMT1010";
            this.MMT1010.Size = new System.Drawing.Size(71, 16);
            this.MMT1010.TabIndex = 2;
            this.MMT1010.Text = "10口10磅";
            this.MMT1010.UseVisualStyleBackColor = true;
            // 
            // MMT0808
            // 
            this.MMT0808.AutoSize = true;
            this.MMT0808.Location = new System.Drawing.Point(119, 180);
            this.MMT0808.Name = "MMT0808";
            this.MMT0808.Size = new System.Drawing.Size(59, 16);
            this.MMT0808.TabIndex = 2;
            this.MMT0808.Text = "8口8磅";
            this.MMT0808.UseVisualStyleBackColor = true;
            // 
            // MMT0909
            // 
            this.MMT0909.AutoSize = true;
            this.MMT0909.Location = new System.Drawing.Point(119, 214);
            this.MMT0909.Name = "MMT0909";
            this.MMT0909.Size = new System.Drawing.Size(59, 16);
            this.MMT0909.TabIndex = 3;
            this.MMT0909.Text = "9口9磅";
            this.MMT0909.UseVisualStyleBackColor = true;
            // 
            // MMT2412
            // 
            this.MMT2412.AutoSize = true;
            this.MMT2412.Location = new System.Drawing.Point(6, 180);
            this.MMT2412.Name = "MMT2412";
            this.MMT2412.Size = new System.Drawing.Size(71, 16);
            this.MMT2412.TabIndex = 2;
            this.MMT2412.Text = "24口12磅";
            this.MMT2412.UseVisualStyleBackColor = true;
            // 
            // MMT0707
            // 
            this.MMT0707.AutoSize = true;
            this.MMT0707.Location = new System.Drawing.Point(119, 149);
            this.MMT0707.Name = "MMT0707";
            this.MMT0707.Size = new System.Drawing.Size(59, 16);
            this.MMT0707.TabIndex = 3;
            this.MMT0707.Text = "7口7磅";
            this.MMT0707.UseVisualStyleBackColor = true;
            // 
            // MMT2010
            // 
            this.MMT2010.AutoSize = true;
            this.MMT2010.Location = new System.Drawing.Point(6, 149);
            this.MMT2010.Name = "MMT2010";
            this.MMT2010.Size = new System.Drawing.Size(71, 16);
            this.MMT2010.TabIndex = 3;
            this.MMT2010.Text = "20口10磅";
            this.MMT2010.UseVisualStyleBackColor = true;
            // 
            // MMT0606
            // 
            this.MMT0606.AutoSize = true;
            this.MMT0606.Location = new System.Drawing.Point(119, 118);
            this.MMT0606.Name = "MMT0606";
            this.MMT0606.Size = new System.Drawing.Size(59, 16);
            this.MMT0606.TabIndex = 4;
            this.MMT0606.Text = "6口6磅";
            this.MMT0606.UseVisualStyleBackColor = true;
            // 
            // MMT1608
            // 
            this.MMT1608.AutoSize = true;
            this.MMT1608.Location = new System.Drawing.Point(6, 118);
            this.MMT1608.Name = "MMT1608";
            this.MMT1608.Size = new System.Drawing.Size(65, 16);
            this.MMT1608.TabIndex = 4;
            this.MMT1608.Text = "16口8磅";
            this.MMT1608.UseVisualStyleBackColor = true;
            // 
            // MMT0505
            // 
            this.MMT0505.AutoSize = true;
            this.MMT0505.Location = new System.Drawing.Point(119, 86);
            this.MMT0505.Name = "MMT0505";
            this.MMT0505.Size = new System.Drawing.Size(59, 16);
            this.MMT0505.TabIndex = 5;
            this.MMT0505.Text = "5口5磅";
            this.MMT0505.UseVisualStyleBackColor = true;
            // 
            // MMT1206
            // 
            this.MMT1206.AutoSize = true;
            this.MMT1206.Location = new System.Drawing.Point(6, 86);
            this.MMT1206.Name = "MMT1206";
            this.MMT1206.Size = new System.Drawing.Size(65, 16);
            this.MMT1206.TabIndex = 5;
            this.MMT1206.Text = "12口6磅";
            this.MMT1206.UseVisualStyleBackColor = true;
            // 
            // MMT0404
            // 
            this.MMT0404.AutoSize = true;
            this.MMT0404.Location = new System.Drawing.Point(119, 54);
            this.MMT0404.Name = "MMT0404";
            this.MMT0404.Size = new System.Drawing.Size(59, 16);
            this.MMT0404.TabIndex = 6;
            this.MMT0404.Text = "4口4磅";
            this.MMT0404.UseVisualStyleBackColor = true;
            // 
            // MMT0804
            // 
            this.MMT0804.AutoSize = true;
            this.MMT0804.Location = new System.Drawing.Point(6, 54);
            this.MMT0804.Name = "MMT0804";
            this.MMT0804.Size = new System.Drawing.Size(59, 16);
            this.MMT0804.TabIndex = 6;
            this.MMT0804.Text = "8口4磅";
            this.MMT0804.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(6, 180);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(71, 16);
            this.radioButton1.TabIndex = 2;
            this.radioButton1.Text = "24口12磅";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(6, 149);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(71, 16);
            this.radioButton2.TabIndex = 3;
            this.radioButton2.Text = "20口10磅";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(6, 118);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(65, 16);
            this.radioButton3.TabIndex = 4;
            this.radioButton3.Text = "16口8磅";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(6, 86);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(65, 16);
            this.radioButton4.TabIndex = 5;
            this.radioButton4.Text = "12口6磅";
            this.radioButton4.UseVisualStyleBackColor = true;
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Location = new System.Drawing.Point(6, 54);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(59, 16);
            this.radioButton5.TabIndex = 6;
            this.radioButton5.Text = "8口4磅";
            this.radioButton5.UseVisualStyleBackColor = true;
            // 
            // tabBlankingWay2
            // 
            this.tabBlankingWay2.Controls.Add(this.dgvBlankingWay2);
            this.tabBlankingWay2.Location = new System.Drawing.Point(4, 22);
            this.tabBlankingWay2.Name = "tabBlankingWay2";
            this.tabBlankingWay2.Padding = new System.Windows.Forms.Padding(3);
            this.tabBlankingWay2.Size = new System.Drawing.Size(769, 572);
            this.tabBlankingWay2.TabIndex = 6;
            this.tabBlankingWay2.Text = "2线磅桶传送方式";
            this.tabBlankingWay2.UseVisualStyleBackColor = true;
            // 
            // dgvBlankingWay2
            // 
            this.dgvBlankingWay2.AllowUserToAddRows = false;
            this.dgvBlankingWay2.AllowUserToDeleteRows = false;
            this.dgvBlankingWay2.AllowUserToResizeRows = false;
            this.dgvBlankingWay2.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvBlankingWay2.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvBlankingWay2.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvBlankingWay2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBlankingWay2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.id,
            this.IOName,
            this.ClientHandle,
            this.IOValue,
            this.pid,
            this.Speed2,
            this.Speed3,
            this.Inching,
            this.DropDiff,
            this.Tolerance});
            this.dgvBlankingWay2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvBlankingWay2.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvBlankingWay2.Location = new System.Drawing.Point(3, 3);
            this.dgvBlankingWay2.Name = "dgvBlankingWay2";
            this.dgvBlankingWay2.RowTemplate.Height = 23;
            this.dgvBlankingWay2.Size = new System.Drawing.Size(763, 566);
            this.dgvBlankingWay2.TabIndex = 2;
            this.dgvBlankingWay2.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgv_EditingControlShowing);
            this.dgvBlankingWay2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseDown);
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            this.id.Frozen = true;
            this.id.HeaderText = "id";
            this.id.Name = "id";
            this.id.ReadOnly = true;
            this.id.Visible = false;
            this.id.Width = 42;
            // 
            // IOName
            // 
            this.IOName.DataPropertyName = "Name";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.IOName.DefaultCellStyle = dataGridViewCellStyle2;
            this.IOName.HeaderText = "磅桶桶号";
            this.IOName.Name = "IOName";
            this.IOName.ReadOnly = true;
            this.IOName.Width = 78;
            // 
            // ClientHandle
            // 
            this.ClientHandle.DataPropertyName = "ClientHandle";
            this.ClientHandle.HeaderText = "ClientHandle";
            this.ClientHandle.Name = "ClientHandle";
            this.ClientHandle.Visible = false;
            this.ClientHandle.Width = 102;
            // 
            // IOValue
            // 
            this.IOValue.DataPropertyName = "Value";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle3.NullValue = false;
            this.IOValue.DefaultCellStyle = dataGridViewCellStyle3;
            this.IOValue.HeaderText = "传送型式(勾选为螺旋,否则为皮带)";
            this.IOValue.Name = "IOValue";
            this.IOValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.IOValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.IOValue.Width = 216;
            // 
            // pid
            // 
            this.pid.DataPropertyName = "pid";
            this.pid.HeaderText = "参数ID";
            this.pid.Name = "pid";
            this.pid.ReadOnly = true;
            this.pid.Visible = false;
            this.pid.Width = 66;
            // 
            // Speed2
            // 
            this.Speed2.DataPropertyName = "Speed2";
            dataGridViewCellStyle4.Format = "N1";
            this.Speed2.DefaultCellStyle = dataGridViewCellStyle4;
            this.Speed2.HeaderText = "二段速(g)";
            this.Speed2.Name = "Speed2";
            this.Speed2.Width = 84;
            // 
            // Speed3
            // 
            this.Speed3.DataPropertyName = "Speed3";
            dataGridViewCellStyle5.Format = "N1";
            this.Speed3.DefaultCellStyle = dataGridViewCellStyle5;
            this.Speed3.HeaderText = "三段速(g)";
            this.Speed3.Name = "Speed3";
            this.Speed3.Width = 84;
            // 
            // Inching
            // 
            this.Inching.DataPropertyName = "Inching";
            dataGridViewCellStyle6.Format = "N1";
            this.Inching.DefaultCellStyle = dataGridViewCellStyle6;
            this.Inching.HeaderText = "寸动(g)";
            this.Inching.Name = "Inching";
            this.Inching.Width = 72;
            // 
            // DropDiff
            // 
            this.DropDiff.DataPropertyName = "DropDiff";
            dataGridViewCellStyle7.Format = "N1";
            this.DropDiff.DefaultCellStyle = dataGridViewCellStyle7;
            this.DropDiff.HeaderText = "落差(g)";
            this.DropDiff.Name = "DropDiff";
            this.DropDiff.Width = 72;
            // 
            // Tolerance
            // 
            this.Tolerance.DataPropertyName = "Tolerance";
            dataGridViewCellStyle8.Format = "N1";
            this.Tolerance.DefaultCellStyle = dataGridViewCellStyle8;
            this.Tolerance.HeaderText = "超差(g)";
            this.Tolerance.Name = "Tolerance";
            this.Tolerance.Width = 72;
            // 
            // radioButton7
            // 
            this.radioButton7.AutoSize = true;
            this.radioButton7.Location = new System.Drawing.Point(141, 246);
            this.radioButton7.Name = "radioButton7";
            this.radioButton7.Size = new System.Drawing.Size(71, 16);
            this.radioButton7.TabIndex = 7;
            this.radioButton7.Text = "10口10磅";
            this.radioButton7.UseVisualStyleBackColor = true;
            // 
            // radioButton6
            // 
            this.radioButton6.AutoSize = true;
            this.radioButton6.Location = new System.Drawing.Point(141, 180);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Size = new System.Drawing.Size(59, 16);
            this.radioButton6.TabIndex = 8;
            this.radioButton6.Text = "8口8磅";
            this.radioButton6.UseVisualStyleBackColor = true;
            // 
            // MT1010
            // 
            this.MT1010.AutoSize = true;
            this.MT1010.Location = new System.Drawing.Point(119, 246);
            this.MT1010.Name = "MT1010";
            this.MT1010.Size = new System.Drawing.Size(71, 16);
            this.MT1010.TabIndex = 2;
            this.MT1010.Text = "10口10磅";
            this.MT1010.UseVisualStyleBackColor = true;
            // 
            // MT0808
            // 
            this.MT0808.AutoSize = true;
            this.MT0808.Location = new System.Drawing.Point(119, 180);
            this.MT0808.Name = "MT0808";
            this.MT0808.Size = new System.Drawing.Size(59, 16);
            this.MT0808.TabIndex = 2;
            this.MT0808.Text = "8口8磅";
            this.MT0808.UseVisualStyleBackColor = true;
            // 
            // MT0909
            // 
            this.MT0909.AutoSize = true;
            this.MT0909.Location = new System.Drawing.Point(119, 214);
            this.MT0909.Name = "MT0909";
            this.MT0909.Size = new System.Drawing.Size(59, 16);
            this.MT0909.TabIndex = 3;
            this.MT0909.Text = "9口9磅";
            this.MT0909.UseVisualStyleBackColor = true;
            // 
            // MT0707
            // 
            this.MT0707.AutoSize = true;
            this.MT0707.Location = new System.Drawing.Point(119, 149);
            this.MT0707.Name = "MT0707";
            this.MT0707.Size = new System.Drawing.Size(59, 16);
            this.MT0707.TabIndex = 3;
            this.MT0707.Text = "7口7磅";
            this.MT0707.UseVisualStyleBackColor = true;
            // 
            // MT0606
            // 
            this.MT0606.AutoSize = true;
            this.MT0606.Location = new System.Drawing.Point(119, 118);
            this.MT0606.Name = "MT0606";
            this.MT0606.Size = new System.Drawing.Size(59, 16);
            this.MT0606.TabIndex = 4;
            this.MT0606.Text = "6口6磅";
            this.MT0606.UseVisualStyleBackColor = true;
            // 
            // MT0505
            // 
            this.MT0505.AutoSize = true;
            this.MT0505.Location = new System.Drawing.Point(119, 86);
            this.MT0505.Name = "MT0505";
            this.MT0505.Size = new System.Drawing.Size(59, 16);
            this.MT0505.TabIndex = 5;
            this.MT0505.Text = "5口5磅";
            this.MT0505.UseVisualStyleBackColor = true;
            // 
            // MT0404
            // 
            this.MT0404.AutoSize = true;
            this.MT0404.Location = new System.Drawing.Point(119, 54);
            this.MT0404.Name = "MT0404";
            this.MT0404.Size = new System.Drawing.Size(59, 16);
            this.MT0404.TabIndex = 6;
            this.MT0404.Text = "4口4磅";
            this.MT0404.UseVisualStyleBackColor = true;
            // 
            // TwoFactoryConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(777, 598);
            this.Name = "TwoFactoryConfig";
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.tabControl1.ResumeLayout(false);
            this.tabMachineType2.ResumeLayout(false);
            this.gMachineType.ResumeLayout(false);
            this.gMachineType.PerformLayout();
            this.tabBlankingWay2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBlankingWay2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
