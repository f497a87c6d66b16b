/*
 * Base form for the application's windows. When a derived form loads, it translates visible text
 * from a word table keyed by the form's Name, applies per-grid column visibility read from an XML
 * file, and hides context-menu items the user has no permission for. The constructor attaches
 * AfterLoad to Load, which runs SetLanguage before SetAuth. SetLanguage reads the XML dataset
 * first because the recursive control walk in ChgLang consults it whenever it reaches a
 * DataGridView. The loaded word table stays in dtLang, where derived forms and AddtOperationLog
 * look up texts by ControlName; AddtOperationLog compares an old and a new DataTable and writes
 * field-level change records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Xml;
using Common;
using AutoScale.Model;
using UserAuthority.Model;
using UserAuthority.Common;
using AutoScale.BLL;
using AutoScale.BLL.Forms;
namespace AutoScale.Forms.frmTemplates
{
    /// <summary>
    /// 所有Forms窗体的子窗体
    /// </summary>
    public class FrmTemp : Form
    {
        /// <summary>
        /// 定义方法的委托类型
        /// </summary>
        /// <param name="p">string类型的数组</param>
        public delegate void DelegCommon(string[] p);
        /// <summary>
        /// Backing multicast delegate for the doDelegCommon event; it stays null until a handler is
        /// added, which DoDelegCommon checks before invoking it.
        /// </summary>
        private DelegCommon doDelegCommonHandler;
        /// <summary>
        /// 当前窗体的模块语言信息
        /// </summary>
        protected DataTable dtLang = new DataTable();
        /// <summary>
        /// Filled by GetReportColumnDisplayDataSet from the XML file, with each table named after a
        /// form plus a grid; it stays empty when the file is absent, and then no grid column
        /// visibility is changed.
        /// </summary>
        private DataSet dsReportColumnDisplay = new DataSet();

        /// <summary>
        /// 权限列表
        /// </summary>
        public List<AuthModel> listAuthModel = null;

        /// <summary>
        /// FrmTemp's own InitializeComponent creates no container, so this stays null and Dispose
        /// skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 构造函数,调用InitializeComponent方法
        /// </summary>
        public FrmTemp()
        {
            // Runs before any derived constructor, so the Name "FrmTemp" set here is later
            // overwritten by each subclass's InitializeComponent; the Name used by the language
            // and XML lookups is therefore the most derived form's.
            InitializeComponent();
            // Subscribed in the base constructor, so this handler is added before any Load handler
            // a derived designer attaches; multicast delegates run in subscription order, so
            // translation and permission filtering happen before the derived form's own Load code,
            // such as data binding.
            Load += AfterLoad;
        }

        /// <summary>
        /// 引发方法的委托方法
        /// </summary>
        public event DelegCommon doDelegCommon
        {
            // The event exposes only add and remove, so handlers can be raised only through
            // DoDelegCommon.
            add { doDelegCommonHandler += value; }
            remove { doDelegCommonHandler -= value; }
        }
        /// <summary>
        /// 含有一个参数的方法
        /// </summary>
        /// <param name="p">string类型的数组</param>
        public void DoDelegCommon(params string[] p)
        {
            try
            {
                // With no subscribers the call does nothing; the params array lets callers pass
                // any number of strings, and passing none gives the handlers an empty array.
                if (doDelegCommonHandler != null)
                {
                    // Handlers run synchronously on the caller's thread, and an exception from any
                    // of them propagates to the caller through the rethrow below.
                    doDelegCommonHandler(p);
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Exceptions from SetLanguage are caught and shown inside it, while exceptions from
        /// SetAuth propagate out of the Load event.
        /// </summary>
        private void AfterLoad(object sender, EventArgs e)
        {
            // 切换语言
            SetLanguage();
            // 修改权限
            SetAuth();
        }

        /// <summary>
        /// 加载当前窗体的模块语言信息
        /// </summary>
        protected void SetLanguage()
        {
            try
            {
                // Must run before ChgLang, whose DataGridView branch reads dsReportColumnDisplay;
                // the dataset is not cleared first, so calling SetLanguage again reads the file
                // into the same dataset once more.
                GetReportColumnDisplayDataSet();
                B_WordBank bllWordBank = new B_WordBank();
                // Words are fetched by the form's runtime Name, e.g. "frm_FormulaGroup" for that
                // form, and the result replaces dtLang, so later lookups in derived forms use this
                // table.
                dtLang = bllWordBank.GetMultiLanguageWords(Name);
                // A null or empty table skips both passes, so neither the translations nor the XML
                // column visibility, which is applied only inside ChgLang, take effect.
                if (dtLang != null && dtLang.Rows.Count > 0)
                {
                    // The walk starts at the form itself, so a row named after the form supplies
                    // the window title.
                    ChgLang(this, dtLang);
                    ChgLang2(dtLang);
                }
            }
            catch (Exception err)
            {
                // Any failure, including one from the XML step or a missing ControlText column,
                // only shows the message; the form still opens with its designer texts.
                MessageBox.Show(err.Message);
            }
        }
        /// <summary>
        /// 加载控件的语言信息
        /// </summary>
        /// <param name="ctl"></param>
        /// <param name="dt"></param>
        private void ChgLang(Control ctl, DataTable dt)
        {
            string ControlName = string.Empty;
            ControlName = ctl.Name;
            // The first row whose ControlName equals the control's Name supplies the text, and
            // later duplicates are ignored; the name is placed inside quotes in a DataTable filter
            // expression.
            DataRow[] dr = dt.Select("ControlName='" + ControlName + "'");
            // Labels and Buttons are skipped here because the parent's loop below has already set
            // their text with line-break conversion; the check compares exact types, so subclasses
            // of Label or Button are translated here, without that conversion.
            if (dr.Length > 0 && ctl.GetType() != typeof(Label) && ctl.GetType() != typeof(Button)) ctl.Text = dr[0]["ControlText"].ToString();
            foreach (Control c in ctl.Controls)
            {
                // Exact type comparison, so only plain Label, Button and DataGridView instances
                // take these branches.
                if (c.GetType() == typeof(Label))
                {
                    ControlName = ((System.Windows.Forms.Label)c).Name;
                    dr = dt.Select("ControlName='" + ControlName + "'");
                    if (dr.Length > 0)
                    {
                        System.Text.StringBuilder sb = new System.Text.StringBuilder(dr[0]["ControlText"].ToString());
                        // Turns the two-character sequences backslash-r and backslash-n stored in
                        // the word table into a real line break, e.g. stored text Gross\r\nWeight
                        // is shown on two lines.
                        sb.Replace("\\r\\n", "\r\n");
                        ((System.Windows.Forms.Label)c).Text = sb.ToString();
                    }
                }
                else if (c.GetType() == typeof(Button))
                {
                    ControlName = ((System.Windows.Forms.Button)c).Name;
                    dr = dt.Select("ControlName='" + ControlName + "'");
                    if (dr.Length > 0)
                    {
                        System.Text.StringBuilder sb = new System.Text.StringBuilder(dr[0]["ControlText"].ToString());
                        sb.Replace("\\r\\n", "\r\n");
                        ((System.Windows.Forms.Button)c).Text = sb.ToString();
                    }
                }
                else if (c.GetType() == typeof(DataGridView))
                {
                    // Column visibility from the XML is applied before the header texts, and
                    // headers are matched by column Name, not by DataPropertyName.
                    SetReportColumnDisplay((DataGridView)c);
                    foreach (DataGridViewColumn d in ((DataGridView)c).Columns)
                    {
                        ControlName = d.Name;
                        dr = dt.Select("ControlName='" + ControlName + "'");
                        if (dr.Length > 0)
                        {
                            System.Text.StringBuilder sb = new System.Text.StringBuilder(dr[0]["ControlText"].ToString());
                            sb.Replace("\\r\\n", "\r\n");
                            d.HeaderText = sb.ToString();
                        }
                    }
                }
                // Recurses into every child, including Labels, Buttons and grids, so controls
                // nested in panels or group boxes are reached; each child's own Text is handled at
                // the top of that call.
                ChgLang(c, dt);
            }
        }
        /// <summary>
        /// 显示界面帮助信息
        /// </summary>
        /// <param name="dt">数据表</param>
        private void ChgLang2(DataTable dt)
        {
            // GetFields on the runtime type with NonPublic returns private fields declared by that
            // type but not private fields of its base types, so this finds the designer fields of
            // the concrete form.
            FieldInfo[] fildInfo = this.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
            for (int i = 0; i < fildInfo.Length; i++)
            {
                // Compares the field's declared type name exactly, so a field typed as a subclass
                // of these strips is not visited.
                switch (fildInfo[i].FieldType.Name)
                {
                    case "ContextMenuStrip":
                        ContextMenuStrip cms = (ContextMenuStrip)fildInfo[i].GetValue(this);
                        // Only top-level items are translated. The foreach casts every item to
                        // ToolStripItem, the common base of
                        // ToolStripMenuItem.
                        foreach (ToolStripItem item in cms.Items)
                        {
                            // Menu items are matched by their Name, and the first matching row
                            // wins.
                            DataRow[] dr = dt.Select("ControlName='" + item.Name + "'");
                            if (dr.Length > 0)
                            {
                                System.Text.StringBuilder sb = new System.Text.StringBuilder(dr[0]["ControlText"].ToString());
                                sb.Replace("\\r\\n", "\r\n");
                                item.Text = sb.ToString(); ;
                            }
                        }
                        break;
                    case "StatusStrip":
                        StatusStrip ss = (StatusStrip)fildInfo[i].GetValue(this);
                        // Only items whose exact type is ToolStripStatusLabel are translated, and
                        // their text is used as stored, without the line-break conversion applied
                        // elsewhere.
                        foreach (object component in ss.Items)
                        {
                            if (component.GetType() == typeof(ToolStripStatusLabel))
                            {
                                ToolStripStatusLabel tssl = (ToolStripStatusLabel)component;
                                DataRow[] dr = dt.Select("ControlName='" + tssl.Name + "'");
                                if (dr.Length > 0)
                                    tssl.Text = dr[0]["ControlText"].ToString();
                            }
                        }
                        break;
                }
            }

        }
        /// <summary>
        /// 修改权限
        /// </summary>
        protected void SetAuth()
        {
            try
            {
                // Permissions are applied only when a caller has assigned listAuthModel before
                // Load; if it is left null, every menu item keeps its designer visibility.
                if (listAuthModel != null)
                {
                    _SetAuth();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 修改权限
        /// </summary>
        private void _SetAuth()
        {
            try
            {
                // Uses the same reflection as ChgLang2, so only context menus declared on the
                // concrete form are filtered, and only their top-level items.
                FieldInfo[] fildInfo = this.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic);

                for (int i = 0; i < fildInfo.Length; i++)
                {
                    switch (fildInfo[i].FieldType.Name)
                    {
                        case "ContextMenuStrip":
                            ContextMenuStrip cms = (ContextMenuStrip)fildInfo[i].GetValue(this);
                            foreach (ToolStripItem item in cms.Items)
                            {
                                // Items with no Tag or a blank Tag are left unchanged; a tagged
                                // item becomes visible only if some AuthModel's AuthNo equals the
                                // tag after both are trimmed, e.g. Tag " A01" matches AuthNo "A01
                                // ", and is hidden otherwise.
                                if (item.Tag != null && item.Tag.ToString().Trim() != "")
                                {
                                    bool flag = false;

                                    foreach (AuthModel model in listAuthModel)
                                    {
                                        if (model.AuthNo.Trim() == item.Tag.ToString().Trim())
                                        {
                                            flag = true;
                                            break;
                                        }
                                    }
                                    // Visibility is always overwritten, so an item hidden in the
                                    // designer becomes visible when the user holds its permission.
                                    item.Visible = flag; ;
                                }
                            }
                            break;
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 使用XML数据控制DataGridView列的显示隐藏和显示顺序
        /// </summary>
        private void GetReportColumnDisplayDataSet()
        {
            try
            {
                // The file is looked up in an XML folder under the executable's startup directory;
                // if it is missing, nothing is read and the dataset stays empty.
                if (File.Exists(Application.StartupPath + "/XML/ReportColumnDisplay.xml"))
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // DTDs are prohibited and no resolver is set, so a file that contains a DTD
                    // raises an XmlException, which the catch below shows and logs.
                    settings.DtdProcessing = DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    using (XmlReader reader = XmlReader.Create(Application.StartupPath + "/XML/ReportColumnDisplay.xml", settings))
                    {
                        // ReadXml infers the schema from the document and turns each repeated
                        // element into a table named after that element, so the element names must
                        // be a form Name followed by a grid Name.
                        dsReportColumnDisplay.ReadXml(reader);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.PCManualScale);
            }
        }
        /// <summary>
        /// 使用XML数据控制DataGridView列的显示隐藏和显示顺序
        /// </summary>
        /// <param name="c"></param>
        private void SetReportColumnDisplay(DataGridView c)
        {
            try
            {
                // The table name is the form Name joined directly to the grid Name, e.g.
                // "frm_FormulaGroup" plus "dgvFormulaGroup" gives
                // "frm_FormulaGroupdgvFormulaGroup"; grids with no such table keep their designer
                // settings.
                if (dsReportColumnDisplay.Tables.Count > 0 && dsReportColumnDisplay.Tables.Contains(Name + c.Name))
                {
                    SetDataGridViewColumnDisplay(dsReportColumnDisplay.Tables[Name + c.Name], c);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.PCManualScale);
            }
        }
        /// <summary>
        /// 使用XML数据控制DataGridView列的显示隐藏和显示顺序
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="dgv"></param>
        private void SetDataGridViewColumnDisplay(DataTable dt,DataGridView dgv)
        {
            try
            {
                string ColumnName = "";
                foreach (DataRow dr in dt.Rows)
                {
                    // Each row needs ColumnName and Visible columns; a missing column throws, and
                    // the catch below then stops processing the remaining rows.
                    ColumnName = dr["ColumnName"].ToString();
                    // Names that are not in the grid are skipped, and grid columns that are not
                    // listed keep their designer visibility.
                    if (dgv.Columns.Contains(ColumnName))
                    {
                        // Only the exact text "Y" shows a column; "N", a lowercase "y" or an empty
                        // value all hide it.
                        dgv.Columns[ColumnName].Visible = dr["Visible"].ToString() == "Y" ? true : false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.PCManualScale);
            }
        }
        /// <summary>
        /// 操作记录
        /// </summary>
        public void AddtOperationLog(DataTable olddt, DataTable dt, DataGridView dgv, string OperatingForm, int num, string Str = null, string LanguageCode = null)
        {
            try
            {
                // 操作记录
                List<OperationLog> ListOperationLog = new List<OperationLog>();
                // Each row of olddt is matched against dt by its value in column index num, which
                // serves as the key; the loop below reads olddt by positions taken from dt's
                // columns, so both tables need the same column layout.
                foreach (DataRow or in olddt.Rows)
                {
                    // Flag stays true until this key's first changed field, which adds the header
                    // entries once per old row.
                    bool Flag = true;
                    // This header record is passed with the entry list to AddOperationLogs; its
                    // OperatingType is set below depending on whether the key still exists in dt.
                    OperationLog log = new OperationLog();
                    log.Operator = UserAuthority.Common.Mtd.UserNickName;
                    log.OperatingForm = OperatingForm;     // 操作页面
                    log.OperatingObject = or[num].ToString();   // 操作对象
                    log.OperatingTime = DateTime.Now;    // 操作时间
                    // Single quotes in the key are doubled so the value stays one literal in the
                    // filter, e.g. A'1 becomes 'A''1'.
                    DataRow[] nr = dt.Select(dt.Columns[num].ColumnName + "= '" + or[num].ToString().Replace("'", "''") + "'");
                    if (nr.Count() > 0)
                    {
                        log.OperatingType = "W1191"; // 操作类型:修改
                        foreach (DataRow o in nr)
                        {
                            for (int i = 0; i < o.ItemArray.Count(); i++)
                            {
                                // Only columns that the grid shows under the same Name and that
                                // are editable are compared, and the comparison is on ToString
                                // text, before any number formatting.
                                if (dgv.Columns.Contains(dt.Columns[i].ColumnName) == true)
                                {
                                    if (dgv.Columns[dt.Columns[i].ColumnName].ReadOnly == false && or[i].ToString() != o[i].ToString())
                                    {
                                        OperationLog log2 = new OperationLog();
                                        if (Flag == true)
                                        {
                                            // When Str is given, an extra entry with Field set to
                                            // LanguageCode and NewValue set to Str is written
                                            // first, once per key.
                                            if (Str != null)
                                            {
                                                log2.Field = LanguageCode;
                                                log2.NewValue = Str;
                                                ListOperationLog.Add(log2);
                                            }
                                            log2 = new OperationLog();
                                            // 通过获取 模块语言类中 模块英文名称返回对 应语言中的模块名称
                                            DataRow[] info = dtLang.Select(string.Format("ControlName = '{0}'", dt.Columns[num].ColumnName));
                                            log2.Field = info[0][2].ToString();
                                            log2.NewValue = or[num].ToString();  // 新值      
                                            ListOperationLog.Add(log2);
                                            Flag = false;
                                        }
                                        log2 = new OperationLog();
                                        // A changed field falls back to the grid's header text
                                        // when dtLang has no row for its column.
                                        DataRow[] info2 = dtLang.Select(string.Format("ControlName = '{0}'", dt.Columns[i].ColumnName));
                                        if (info2.Count() > 0)
                                        {
                                            log2.Field = info2[0][2].ToString();
                                        }
                                        else
                                        {
                                            log2.Field = dgv.Columns[dt.Columns[i].ColumnName].HeaderText;
                                        }
                                        // Values that Common.Mtd.isFloat accepts are reformatted
                                        // with "0.#", which keeps at most one decimal, e.g.
                                        // "12.50" becomes "12.5" and "7.00" becomes "7"; empty
                                        // text is logged as "0", and other text is logged
                                        // unchanged.
                                        log2.OldValve = new global::Common.Mtd().isFloat(or[i].ToString()) ? Convert.ToDecimal(or[i].ToString()).ToString("0.#") : or[i].ToString() != "" ? or[i].ToString() : "0"; // 操作前数值
                                        log2.NewValue = new global::Common.Mtd().isFloat(o[i].ToString()) ? Convert.ToDecimal(o[i].ToString()).ToString("0.#") : o[i].ToString() != "" ? o[i].ToString() : "0"; // 新值      
                                        ListOperationLog.Add(log2);
                                    }
                                }
                            }
                        }
                        B_OperationLog ge = new B_OperationLog();
                        // Called once for each matched key, even when no field differed, in which
                        // case the list passed is empty; clearing afterwards keeps entries out of
                        // the next key's record.
                        ge.AddOperationLogs(ListOperationLog, log);
                        ListOperationLog.Clear();
                    }
                    else
                    {
                        OperationLog log2 = new OperationLog();
                        // An old row whose key is not found in dt gets a single entry naming the
                        // key, under a different operation type; a missing dtLang row throws here
                        // as well.
                        DataRow[] info = dtLang.Select(string.Format("ControlName = '{0}'", dt.Columns[num].ColumnName));
                        log2.Field = info[0][2].ToString();
                        log2.NewValue = or[num].ToString();
                        ListOperationLog.Add(log2);
                        log.OperatingType = "W1190"; // 操作类型:[新增/修改/删除]
                        B_OperationLog ge = new B_OperationLog();
                        ge.AddOperationLogs(ListOperationLog, log);
                        ListOperationLog.Clear();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 释放窗体中所有正在使用的资源 - 使用者无需释放窗体中使用的资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Private and not virtual, so FrmTemp's constructor always runs this version, and each
        /// derived template calls its own afterwards.
        /// </summary>
        void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FrmTemp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Name = "FrmTemp";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
