/*
 * Base form that localizes its controls when it loads. On Load it fixes some window properties and
 * calls SetLanguage. SetLanguage builds a ControlName-to-ControlText table for this form's Name
 * and the Language culture name from two XML files under MultiLanguageXML in the application base
 * directory. One file is a word bank of code, language and text, the other a mapping of form,
 * control and word code, joined on the word code. ChgLang applies the table to the control tree
 * and grid headers, ChgLang2 reaches menu and status strips through reflection, and WndProc blanks
 * one system command.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace DogUpgradeTool
{
    public class FrmTemp : Form
    {
        /// <summary>
        /// Holds the table from the last SetLanguage run; it is replaced, not merged, each time,
        /// and becomes null when the lookup returns null.
        /// </summary>
        protected DataTable dtLang = new DataTable();

        private string _language;
        /// <summary>
        /// Compared with == against the word bank's trimmed LanguageCode, so it must match exactly,
        /// case included; a new value takes effect only at the next SetLanguage call.
        /// </summary>
        public string Language
        {
            get { return _language; }
            set { _language = value; }
        }

        public FrmTemp()
        {
            InitializeComponent();
            // The culture name, such as en-US, is the default language key.
            Language = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
            // Localization waits for Load because a derived form's constructor body, and so its
            // InitializeComponent, runs after this base constructor; its controls do not exist yet
            // here.
            this.Load += new System.EventHandler(AfterLoad);

        }

        protected override void WndProc(ref Message m)
        {
            // For message 274 with wParam 61730 the wParam is zeroed, so base.WndProc receives a
            // zero command instead of that value.
            if (m.Msg == 274)
            {
                int control = (int)(IntPtr)m.WParam;
                if (control == 61730)
                {
                    m.WParam = IntPtr.Zero;
                }
            }

            base.WndProc(ref m);
        }

        protected void AfterLoad(object sender, System.EventArgs e)
        {
            // These are forced on every derived form at load, overriding what its designer set.
            this.StartPosition = FormStartPosition.CenterParent;
            this.AutoSize = false;
            this.AutoScroll = false;
            this.MaximizeBox = false;
            SetLanguage();
        }

        protected void SetLanguage()
        {
            // Errors go to a message box instead of propagating, so a malformed XML file leaves
            // the designed texts in place and the Load handler still returns.
            try
            {
                dtLang = GetMultiLanguageWords(this.Name);
                // A null table (blank Language or Name) or a table with no rows leaves every text
                // as designed.
                if (dtLang != null && dtLang.Rows.Count > 0)
                {
                    ChgLang(this, dtLang);

                    ChgLang2(dtLang);
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
        }

        /// <summary>
        /// Recursively sets texts by control Name. The control passed in gets the raw text unless
        /// its type is exactly Label or Button; those are set in their parent's loop, where the XML
        /// text is unescaped. The type tests are exact, so a subclass of Label or Button takes the
        /// raw-text path when it is visited itself.
        /// </summary>
        private void ChgLang(Control ctl, DataTable dt)
        {
            string controlName = string.Empty;
            controlName = ctl.Name;
            // Select returns every matching row, but only the first is used, so later duplicate
            // mappings for the same name have no effect.
            DataRow[] dr = dt.Select("ControlName='" + controlName + "'");
            if (dr.Length > 0 && ctl.GetType() != typeof(Label) && ctl.GetType() != typeof(Button))
                ctl.Text = dr[0]["ControlText"].ToString();

            foreach (Control sctl in ctl.Controls)
            {
                if (sctl.GetType() == typeof(Label))
                {
                    controlName = ((Label)(sctl)).Name;
                    dr = dt.Select("ControlName='" + controlName + "'");
                    if (dr.Length > 0)
                    {
                        StringBuilder msg = new StringBuilder(dr[0]["ControlText"].ToString());
                        // Turns the literal four characters backslash r backslash n into a real
                        // line break, so the XML text A\r\nB shows A and B on two lines.
                        msg.Replace(@"\r\n", "\r\n");
                        ((Label)(sctl)).Text = msg.ToString();
                    }
                }
                else if (sctl.GetType() == typeof(Button))
                {
                    controlName = ((Button)(sctl)).Name;
                    dr = dt.Select("ControlName='" + controlName + "'");
                    if (dr.Length > 0)
                    {
                        StringBuilder msg = new StringBuilder(dr[0]["ControlText"].ToString());
                        msg.Replace(@"\r\n", "\r\n");
                        ((Button)(sctl)).Text = msg.ToString();
                    }
                }
                else if (sctl.GetType() == typeof(DataGridView))
                {
                    // Columns are matched by column Name and change HeaderText; the grid itself is
                    // still visited by the recursive call below.
                    foreach (DataGridViewColumn col in ((DataGridView)(sctl)).Columns)
                    {
                        controlName = col.Name;
                        dr = dt.Select("ControlName='" + controlName + "'");
                        if (dr.Length > 0)
                        {
                            StringBuilder msg = new StringBuilder(dr[0]["ControlText"].ToString());
                            msg.Replace(@"\r\n", "\r\n");
                            col.HeaderText = msg.ToString();
                        }
                    }
                }
                // Every child is recursed into, including Labels and Buttons handled above, which
                // the type test at the top then skips.
                ChgLang(sctl, dt);
            }
        }

        /// <summary>
        /// Reaches strips that are components rather than child controls by reflecting over
        /// non-public instance fields of the runtime type. GetFields does not return private fields
        /// declared in base classes, so only fields of the concrete form are seen. Only fields
        /// whose type name is exactly ContextMenuStrip or StatusStrip are used.
        /// </summary>
        private void ChgLang2(DataTable dt)
        {
            FieldInfo[] finfo = this.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < finfo.Length; i++)
            {
                string Tname = finfo[i].FieldType.Name; //获取这个数据成员类型的名字
                switch (Tname)
                {
                    case @"ContextMenuStrip":
                        ContextMenuStrip TMenu = (ContextMenuStrip)(finfo[i].GetValue(this));
                        // Only top-level items are translated; items inside sub-menus are not
                        // visited.
                        foreach (ToolStripItem sctl in TMenu.Items)
                        {
                            DataRow[] dr = dt.Select("ControlName='" + sctl.Name + "'");
                            if (dr.Length > 0)
                            {
                                StringBuilder msg = new StringBuilder(dr[0]["ControlText"].ToString());
                                msg.Replace(@"\r\n", "\r\n");
                                sctl.Text = msg.ToString();
                            }
                        }
                        break;
                    case @"StatusStrip":
                        StatusStrip TStatus = (StatusStrip)(finfo[i].GetValue(this));
                        foreach (object firstItem in TStatus.Items)// 遍历StatusStrip里的各项
                        {
                            // Only ToolStripStatusLabel items change, and their text is used
                            // without the line-break replacement.
                            if (firstItem.GetType() == typeof(ToolStripStatusLabel)) // 如果为ToolStripStatusLabel
                            {
                                ToolStripStatusLabel sctl = (ToolStripStatusLabel)firstItem;

                                DataRow[] dr = dt.Select("ControlName='" + sctl.Name + "'");
                                if (dr.Length > 0)
                                    sctl.Text = dr[0]["ControlText"].ToString();
                            }
                        }
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Returns null when Language or FormName is blank; otherwise returns a two-column
        /// ControlName/ControlText table, which is empty when nothing matches or a file does not
        /// exist.
        /// </summary>
        private DataTable GetMultiLanguageWords(string FormName)
        {
            DataTable dt = null;
            try
            {
                if (string.IsNullOrWhiteSpace(Language) || string.IsNullOrWhiteSpace(FormName))
                    return dt;

                string MultiLanguageWordBankPath = AppDomain.CurrentDomain.BaseDirectory + "\\MultiLanguageXML" + @"\MultiLanguageWordBank.xml";
                string MultiLanguageFormWordMappingPath = AppDomain.CurrentDomain.BaseDirectory + "\\MultiLanguageXML" + @"\MultiLanguageFormWordMapping.xml";
                //Multi Language Setting
                DataTable MultiLanguageWordBank = null;
                // Both locals are null at this point, so every call reads both XML files from disk
                // again.
                if (MultiLanguageWordBank == null)
                {
                    _ReadXmlToDtMultiWordBank(MultiLanguageWordBankPath, ref MultiLanguageWordBank);
                }
                DataTable MultiLanguageFormWordMapping = null;
                if (MultiLanguageFormWordMapping == null)
                {
                    _ReadXmlToDtMultiMapping(MultiLanguageFormWordMappingPath, ref MultiLanguageFormWordMapping);
                }

                // Inner join on WordCode: mapping rows with no word-bank entry drop out, and a
                // word code with entries in three languages yields three pairs before filtering.
                var Child = from m in MultiLanguageFormWordMapping.AsEnumerable()
                            join w in MultiLanguageWordBank.AsEnumerable()
                               on m.Field<string>("WordCode") equals w.Field<string>("WordCode")
                            select new { m, w };

                // Example: the mapping FrmMain, btnOk, W1 and bank entries W1, en-US, OK and W1,
                // fr-FR, Valider, with Language en-US, give one row btnOk, OK. LanguageCode and
                // FormName are trimmed here, but ControlName is not.
                var result = from e in Child.Where(e => e.w.Field<string>("LanguageCode").Trim() == this.Language && e.m.Field<string>("FormName").Trim() == FormName)
                             select new { ControlName = e.m.Field<string>("ControlName"), ControlText = e.w.Field<string>("LanguageText") };

                dt = new DataTable();
                dt.Columns.Add("ControlName");
                dt.Columns.Add("ControlText");
                // Rows keep join order and duplicates stay; ChgLang uses the first one per name.
                result.ToList().ForEach(q => { dt.Rows.Add(q.ControlName, q.ControlText); });
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// 读取XML到到datatable - WordBank
        /// </summary>
        /// <param name="pFilePath"></param>
        /// <param name="pDt"></param>
        public void _ReadXmlToDtMultiWordBank(string pFilePath, ref DataTable pDt)
        {
            try
            {
                // The table and its columns exist before the file test, so when the file does not
                // exist the join still gets an empty table.
                pDt = new DataTable();
                pDt.Columns.Add("WordCode");
                pDt.Columns.Add("LanguageCode");
                pDt.Columns.Add("LanguageText");
                // 如果文件存在
                if ((System.IO.File.Exists(pFilePath)))
                {
                    System.Xml.XmlDocument myDoc = new System.Xml.XmlDocument();
                    // With no resolver, external resources referenced by the XML are not fetched
                    // while loading.
                    myDoc.XmlResolver = null;
                    myDoc.Load(pFilePath);
                    // 如果得到数据
                    if (myDoc != null)
                    {
                        // Each WordCode element, at any depth, gives its Code attribute, and each
                        // child element adds one row from its LanguageCode and LanguageText
                        // attributes. The child's tag name is not checked. GetAttribute returns an
                        // empty string for an absent attribute, so these columns never hold null.
                        XmlNodeList nodeList = myDoc.DocumentElement.GetElementsByTagName("WordCode");

                        XmlElement el_Code;
                        string Code;

                        XmlElement childEl;

                        foreach (XmlNode n in nodeList)
                        {
                            el_Code = n as XmlElement;
                            if (el_Code != null)
                            {
                                Code = el_Code.GetAttribute("Code");

                                foreach (XmlNode cn in el_Code.ChildNodes)
                                {
                                    // ChildNodes also includes text and comment nodes; the as cast
                                    // skips them.
                                    childEl = cn as XmlElement;
                                    if (childEl != null)
                                    {
                                        pDt.Rows.Add(
                                                                new Object[]{
                                                                        Code,  
                                                                        childEl.GetAttribute("LanguageCode"),  
                                                                        childEl.GetAttribute("LanguageText")
                                                                    }
                                                                );

                                    }
                                }
                            }
                        }

                    }

                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 读取XML到到datatable - Mapping
        /// </summary>
        /// <param name="pFilePath"></param>
        /// <param name="pDt"></param>
        public void _ReadXmlToDtMultiMapping(string pFilePath, ref DataTable pDt)
        {
            try
            {
                // As in the word-bank reader, a file that does not exist gives an empty table with
                // these columns.
                pDt = new DataTable();
                pDt.Columns.Add("FormName");
                pDt.Columns.Add("ControlName");
                pDt.Columns.Add("WordCode");

                // 如果文件存在
                if ((System.IO.File.Exists(pFilePath)))
                {
                    System.Xml.XmlDocument myDoc = new System.Xml.XmlDocument();
                    myDoc.XmlResolver = null;
                    myDoc.Load(pFilePath);
                    // 如果得到数据
                    if (myDoc != null)
                    {
                        // Each Form element, at any depth, supplies FormName from its Name
                        // attribute, and each child element adds ControlName and WordCode from its
                        // attributes.
                        XmlNodeList nodeList = myDoc.DocumentElement.GetElementsByTagName("Form");

                        XmlElement el_Code;
                        string Code;

                        XmlElement childEl;

                        foreach (XmlNode n in nodeList)
                        {
                            el_Code = n as XmlElement;
                            if (el_Code != null)
                            {
                                Code = el_Code.GetAttribute("Name");

                                foreach (XmlNode cn in el_Code.ChildNodes)
                                {
                                    childEl = cn as XmlElement;
                                    if (childEl != null)
                                    {
                                        pDt.Rows.Add(
                                                                new Object[]{
                                                                        Code,  
                                                                        childEl.GetAttribute("ControlName"),  
                                                                        childEl.GetAttribute("WordCode")
                                                                    }
                                                                );

                                    }
                                }
                            }
                        }

                    }

                }
            }
            catch
            {
                throw;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "FrmTemp";
        }

        #endregion
    }
}
