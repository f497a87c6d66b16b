/*
 * Base form that translates its own interface from a word table keyed by the form's Name. The
 * constructor hooks AfterLoad to Load before any derived designer code attaches its own Load
 * handler, so translation and dtLang are ready when a derived form's Load runs. ChgLang walks the
 * control tree recursively for control text, Label and Button text and DataGridView headers.
 * ChgLang2 uses reflection on the form's fields to reach context menu and status strip items,
 * which are not Controls. Derived forms reuse dtLang to look up their own message texts.
 */
using System;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using UserAuthority.BLL;

namespace UserAuthority.FormsStyle2
{
    public partial class frm_template : Form
    {
        public frm_template()
        {
            InitializeComponent();
            // Attached here, ahead of any handler a derived form adds, so SetLanguage runs first
            // on Load.
            this.Load += new EventHandler(AfterLoad);
        }
        //定义代理
        public delegate void DelegEvent(string[] p);
        //创建事件，供子窗体调用
        public event DelegEvent delegEventCommon;
        //触发事件
        public void DoDelegEventCommon(string[] p)
        {
            try
            {
                // Raises the event only when a subscriber exists; exceptions from subscribers
                // reach the caller.
                if (delegEventCommon != null)
                {
                    delegEventCommon(p);
                }
            }
            catch
            {
                throw;
            }
        }
        #region Public Datatable
        /// <summary>
        /// Starts empty and is replaced on Load; derived forms query it with ControlName filters
        /// and read ControlText.
        /// </summary>
        public DataTable dtLang = new DataTable();
        #endregion
        #region 页面加载
        private void AfterLoad(object sender, System.EventArgs e)
        {
            SetLanguage();
        }
        #endregion
        #region 设置语言
        protected void SetLanguage()
        {
            try
            {
                B_WordBank bWordBank = new B_WordBank();
                // Keyed by this.Name, which for a derived form is its own designer name, so each
                // form gets its own rows.
                dtLang = bWordBank.GetMultiLanguageWords(this.Name);
                // When no rows come back, every control keeps its designer text.
                if (dtLang != null && dtLang.Rows.Count > 0)
                {
                    //设置Control
                    ChgLang(this, dtLang);
                    //设置ContextMenuStrip、ToolStrip上的语言
                    ChgLang2(dtLang);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// The control passed in gets its Text replaced unless its type is exactly Label or Button,
        /// which are handled in their parent's loop with the line-break replacement. Because the
        /// type checks are exact, a subclass of Label or Button falls under the first rule instead.
        /// </summary>
        private void ChgLang(Control ctl, DataTable dt)
        {
            string _Name = string.Empty;
            _Name = ctl.Name;
            DataRow[] _dr = dt.Select("ControlName='" + _Name + "'");
            if (_dr.Length > 0 && ctl.GetType() != typeof(Label) && ctl.GetType() != typeof(Button)) ctl.Text = _dr[0]["ControlText"].ToString();
            foreach (object control in ctl.Controls)
            {
                if (control.GetType() == typeof(Label))
                {
                    _Name = ((Label)control).Name;
                    _dr = dt.Select("ControlName='" + _Name + "'");
                    if (_dr.Length > 0)
                    {
                        //替换换行时产生的特殊字符
                        StringBuilder sb = new StringBuilder(_dr[0]["ControlText"].ToString());
                        // The stored text holds a literal backslash-r-backslash-n; this turns it
                        // into a real line break, so a value with that sequence between two words
                        // shows on two lines.
                        sb.Replace("\\r\\n", "\r\n");
                        ((Label)(control)).Text = sb.ToString();
                    }
                }
                else if (control.GetType() == typeof(Button))
                {
                    _Name = ((Button)control).Name;
                    _dr = dt.Select("ControlName='" + _Name + "'");
                    if (_dr.Length > 0)
                    {
                        //替换回车时产生的特殊字符
                        StringBuilder sb = new StringBuilder(_dr[0]["ControlText"].ToString());
                        sb.Replace("\\r\\n", "\r\n");
                        ((Button)control).Text = sb.ToString();
                    }
                }
                else if (control.GetType() == typeof(DataGridView))
                {
                    // Grid columns are not controls, so headers are matched by column Name.
                    foreach (DataGridViewColumn dc in ((DataGridView)control).Columns)
                    {
                        _Name = dc.Name;
                        _dr = dt.Select("ControlName='" + _Name + "'");
                        if (_dr.Length > 0)
                        {
                            //替换回车时产生的特殊字符
                            StringBuilder sb = new StringBuilder(_dr[0]["ControlText"].ToString());
                            sb.Replace("\\r\\n", "\r\n");
                            dc.HeaderText = sb.ToString();
                        }
                    }
                }
                // Recursion also covers children of Label, Button and DataGridView, and re-applies
                // Text to the child itself unless it is exactly a Label or Button.
                ChgLang((Control)control, dt);
            }
        }

        private void ChgLang2(DataTable dt)
        {
            // Reads the non-public instance fields of the actual derived type, which is where the
            // designer-generated component fields are declared.
            FieldInfo[] ff = this.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < ff.Length; i++)
            {
                // Matches the field type's exact name, so subclasses of these strips are skipped.
                switch (ff[i].FieldType.Name)
                {
                    case "ContextMenuStrip":
                        ContextMenuStrip ms = ((ContextMenuStrip)(ff[i].GetValue(this)));
                        // The foreach takes every item as a ToolStripItem, the common base of
                        // menu items and separators.
                        foreach (ToolStripItem item in ms.Items)
                        {
                            DataRow[] _dr = dt.Select("ControlName='" + item.Name + "'");
                            if (_dr.Length > 0)
                            {
                                //替换回车时产生的特殊字符
                                StringBuilder sb = new StringBuilder(_dr[0]["ControlText"].ToString());
                                sb.Replace("\\r\\n", "\r\n");
                                item.Text = sb.ToString();
                            }
                        }
                        break;
                    case "StatusStrip":
                        StatusStrip ss = (StatusStrip)ff[i].GetValue(this);
                        foreach (var item in ss.Items)
                        {
                            if (item.GetType() == typeof(ToolStripStatusLabel))
                            {
                                ToolStripStatusLabel sl = (ToolStripStatusLabel)(item);
                                DataRow[] _dr = dt.Select("ControlName='" + sl.Name + "'");
                                // Status labels get their text without the line-break replacement
                                // used elsewhere.
                                if (_dr.Length > 0) sl.Text = _dr[0]["ControlText"].ToString();
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion
    }
}
