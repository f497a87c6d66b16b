/*
 * Loads a data set from BarcodePrintMtd.SendOut into a shared static field and shows its first
 * table in a grid, then lets the user choose a paper size, custom label size, label printer, DPI
 * and landscape before previewing. The preview button turns those choices into a width and height
 * and hands the grid, titles and sizes to PrintClass_V2, whose print() does the output. The check
 * box handlers keep the controls consistent: custom size ticks the label printer box, which in
 * turn enables the DPI list and disables landscape.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MyDLL = AutoScale.BarcodePrint.BarcodePrintMtd;

namespace AutoScale.Forms
{
    /// <summary>
    /// 打印窗体
    /// </summary>
    public class Frm_PrintSet_V2 : System.Windows.Forms.Form
    {
        /// <summary>
        /// 数据集
        /// </summary>
        public static DataSet MyDS_Grid;
        /// <summary>
        /// 线的颜色
        /// </summary>
        public System.Drawing.Color linecolor = System.Drawing.Color.Black;
        /// <summary>
        /// 表头高度
        /// </summary>
        public int header = 30;
        /// <summary>
        /// 表格行高度
        /// </summary>
        public int row = 23;
        /// <summary>
        /// 线的宽度
        /// </summary>
        public int linewidth = 1;
        /// <summary>
        /// 是否打印水平
        /// </summary>
        public bool Aspect = true;
        /// <summary>
        /// 是否循环
        /// </summary>
        public bool boundary = false;
        /// <summary>
        /// 第一行内容
        /// </summary>
        public string title = "主磅批次报表";
        /// <summary>
        /// 第二行内容
        /// </summary>
        public string title2 = "工单号：WO1606270001 批次：3 配方号：F001 配方名称：配方1";
        /// <summary>
        /// 第三行内容
        /// </summary>
        public string title3 = "生产时间：";

        #region UI
        /// <summary>
        /// Shows the loaded table and is the same control passed to PrintClass_V2, so the preview
        /// prints whatever the grid holds.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label lblPaperSize;
        /// <summary>
        /// Item order must match the switch cases 0-18 in btnPreview_Click and the index 17 picked
        /// on load; reordering items changes which size each name gets.
        /// </summary>
        private System.Windows.Forms.ComboBox cbPageSize;
        private System.Windows.Forms.Button btnPreview;
        private Label label1;
        /// <summary>
        /// Holds only "203". Its text is parsed as a double whenever a label size is in use, even
        /// while the list is disabled.
        /// </summary>
        private ComboBox cbPrintDPI;
        private Label label2;
        private Label label3;
        private TextBox txtPaperWidth;
        private TextBox txtPaperHeight;
        private GroupBox groupBox1;
        private CheckBox chkBxCustom;
        private CheckBox chkBxUseLabelPrinter;
        private GroupBox groupBox2;
        private CheckBox chkAspect;
        private System.ComponentModel.IContainer components = null;
        #endregion UI
        /// <summary>
        /// 构造函数
        /// </summary>
        public Frm_PrintSet_V2()
        {
            // Creates the controls and wires the Load, Click and CheckedChanged handlers, so it
            // must run before any of them can fire.
            InitializeComponent();
        }
        //加载窗体 
        private void Frm_PrintSet_V2_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Replaces the static data set that every instance of this form shares. Tables[0]
                // below needs at least one table, or the error is shown.
                MyDS_Grid = MyDLL.SendOut();
                // The grid disallows adding rows, so only rows from the loaded table appear.
                dataGridView1.DataSource = MyDS_Grid.Tables[0];
                // Index 17 is "76x38". If loading the data throws, this and the DPI pick are
                // skipped, so both lists stay unselected.
                cbPageSize.SelectedIndex = 17;
                cbPrintDPI.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // Shows the full exception text and leaves the form open with whatever was set
                // before the failure.
                MessageBox.Show(ex.ToString());
            }
        }

        //打印预览
        private void btnPreview_Click(object sender, System.EventArgs e)
        {
            // A non-numeric or empty custom width, height or DPI text throws from Parse here, so
            // no print object is built and only the message is shown.
            try
            {
                int iPaperSize = cbPageSize.SelectedIndex;

                int WidthPaperSize = 827;
                int HeightPaperSize = 1169;
                string sPaperName = "";

                // Indices 0-18 are matched. Index -1 (nothing selected) keeps the A4 defaults and
                // an empty paper name.
                switch (iPaperSize)
                {
                    case 0: sPaperName = "A4"; WidthPaperSize = 827; HeightPaperSize = 1169; break;
                    case 1: sPaperName = "A5"; WidthPaperSize = 583; HeightPaperSize = 827; break;
                    case 2: sPaperName = "A6"; WidthPaperSize = 413; HeightPaperSize = 583; break;
                    case 3: sPaperName = "B5(ISO)"; WidthPaperSize = 693; HeightPaperSize = 984; break;
                    case 4: sPaperName = "B5(JIS)"; WidthPaperSize = 717; HeightPaperSize = 1012; break;
                    case 5: sPaperName = "Double Post Card"; WidthPaperSize = 583; HeightPaperSize = 787; break;
                    case 6: sPaperName = "Envelope #10"; WidthPaperSize = 412; HeightPaperSize = 950; break;
                    case 7: sPaperName = "Envelope B5"; WidthPaperSize = 693; HeightPaperSize = 984; break;
                    case 8: sPaperName = "Envelope C5"; WidthPaperSize = 638; HeightPaperSize = 902; break;
                    case 9: sPaperName = "Envelope DL"; WidthPaperSize = 433; HeightPaperSize = 866; break;
                    case 10: sPaperName = "Envelope Monarch"; WidthPaperSize = 387; HeightPaperSize = 750; break;
                    case 11: sPaperName = "ExeCutive"; WidthPaperSize = 725; HeightPaperSize = 1015; break;
                    case 12: sPaperName = "Legal"; WidthPaperSize = 850; HeightPaperSize = 1400; break;
                    case 13: sPaperName = "Letter"; WidthPaperSize = 850; HeightPaperSize = 1100; break;
                    case 14: sPaperName = "Post Card"; WidthPaperSize = 394; HeightPaperSize = 583; break;
                    case 15: sPaperName = "16K"; WidthPaperSize = 775; HeightPaperSize = 1075; break;
                    case 16: sPaperName = "8.5x13"; WidthPaperSize = 850; HeightPaperSize = 1300; break;
                    case 17: sPaperName = "76x38"; WidthPaperSize = 76; HeightPaperSize = 38; break;
                    case 18: sPaperName = "76x76"; WidthPaperSize = 76; HeightPaperSize = 76; break;
                }

                // One margin value of 5 fills both margin arguments of PrintClass_V2.
                int Margin = 5;
                // A ticked custom size replaces the selection. The label sizes (76x38, 76x76 and a
                // custom size) are in millimetres and go through GetPix at the chosen DPI: 76 mm at
                // 203 dpi is 607.4 dots, halved to 303.7, truncated to 303. The other papers are
                // already in hundredths of an inch.
                if (chkBxCustom.Checked) { WidthPaperSize = int.Parse(txtPaperWidth.Text); HeightPaperSize = int.Parse(txtPaperHeight.Text); }
                // Only 76x38 and 76x76 (indices 17 and 18) or a custom size count as labels; A4 at
                // index 0 passes 827 and 1169 through unchanged.
                bool isLabel = chkBxCustom.Checked || iPaperSize >= 17;
                // With custom ticked, the paper name still comes from the disabled list's last
                // selection while the size comes from the text boxes.
                int PrintWidth = isLabel ? (int)GetPix(WidthPaperSize, double.Parse(cbPrintDPI.Text)) : WidthPaperSize;
                int PrintHeight = isLabel ? (int)GetPix(HeightPaperSize, double.Parse(cbPrintDPI.Text)) : HeightPaperSize;

                // Orientation is read from chkAspect.Checked, not from the Aspect field; a
                // landscape tick made before the label printer was ticked still reaches the print
                // object.
                PrintClass_V2 mp = new PrintClass_V2(dataGridView1, title, Margin, Margin, chkAspect.Checked, chkBxUseLabelPrinter.Checked, sPaperName, PrintWidth, PrintHeight);
                // Set after construction and before print() so the preview carries the second and
                // third title lines.
                mp.title2 = title2;
                mp.title3 = title3;

                // Any exception thrown while printing is caught below like the setup errors.
                mp.print();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Keeps the custom size boxes and the paper list mutually exclusive, so only one source of
        /// size is editable at a time.
        /// </summary>
        private void chkBxCustom_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                txtPaperHeight.Enabled = chkBxCustom.Checked;
                txtPaperWidth.Enabled = chkBxCustom.Checked;
                // The list keeps its selection while disabled; unticking custom makes that
                // selection apply again.
                cbPageSize.Enabled = !chkBxCustom.Checked;
                // Ticking custom size also ticks the label printer box. That box's own handler
                // then enables the DPI list and disables landscape, and unticking reverses both.
                chkBxUseLabelPrinter.Checked = chkBxCustom.Checked;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void chkBxUseLabelPrinter_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The DPI list starts disabled, so it is editable only while this box is ticked; a
                // 76x38 or 76x76 pick without the box still uses its current text.
                cbPrintDPI.Enabled = chkBxUseLabelPrinter.Checked;
                // Landscape is disabled while the label printer is in use, but chkAspect keeps its
                // last state and Aspect keeps its value.
                chkAspect.Enabled = !chkBxUseLabelPrinter.Checked;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void chkAspect_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Mirrors the check box into the public field; the preview itself reads the check
                // box.
                Aspect = chkAspect.Checked;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        #region 计算
        /// <summary>
        /// Converts millimetres to printer dots and halves the result. For example, GetPix(38, 203)
        /// = 1.496 in * 203 = 303.7 dots, returned as 151.85.
        /// </summary>
        private double GetPix(double mm, double dpi)
        {
            // 25.4 mm per inch.
            double Inch = mm / 25.4;
            double Total_Pix = Inch * dpi;
            return Total_Pix / 2;
        }
        #endregion

        #region UI

        /// <summary>
        /// Releases the component container when disposing from code, then lets the base Form
        /// dispose its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.lblPaperSize = new System.Windows.Forms.Label();
            this.cbPageSize = new System.Windows.Forms.ComboBox();
            this.btnPreview = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cbPrintDPI = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtPaperWidth = new System.Windows.Forms.TextBox();
            this.txtPaperHeight = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkBxCustom = new System.Windows.Forms.CheckBox();
            this.chkBxUseLabelPrinter = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkAspect = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.Location = new System.Drawing.Point(12, 12);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(587, 435);
            this.dataGridView1.TabIndex = 3;
            // 
            // lblPaperSize
            // 
            this.lblPaperSize.Location = new System.Drawing.Point(20, 30);
            this.lblPaperSize.Name = "lblPaperSize";
            this.lblPaperSize.Size = new System.Drawing.Size(111, 12);
            this.lblPaperSize.TabIndex = 19;
            this.lblPaperSize.Text = "纸张大小：";
            this.lblPaperSize.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cbPageSize
            // 
            this.cbPageSize.FormattingEnabled = true;
            this.cbPageSize.Items.AddRange(new object[] {
            "A4",
            "A5",
            "A6",
            "B5(ISO)",
            "B5(JIS)",
            "Double Post Card",
            "Envelope #10",
            "Envelope B5",
            "Envelope C5",
            "Envelope DL",
            "Envelope Monarch",
            "ExeCutive",
            "Legal",
            "Letter",
            "Post Card",
            "16K",
            "8.5x13",
            "76x38",
            "76x76"});
            this.cbPageSize.Location = new System.Drawing.Point(132, 27);
            this.cbPageSize.Name = "cbPageSize";
            this.cbPageSize.Size = new System.Drawing.Size(100, 20);
            this.cbPageSize.TabIndex = 18;
            // 
            // btnPreview
            // 
            this.btnPreview.Location = new System.Drawing.Point(633, 288);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(105, 23);
            this.btnPreview.TabIndex = 17;
            this.btnPreview.Text = "打印预览";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 12);
            this.label1.TabIndex = 21;
            this.label1.Text = "打印机DPI：";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cbPrintDPI
            // 
            this.cbPrintDPI.Enabled = false;
            this.cbPrintDPI.FormattingEnabled = true;
            this.cbPrintDPI.Items.AddRange(new object[] {
            "203"});
            this.cbPrintDPI.Location = new System.Drawing.Point(118, 44);
            this.cbPrintDPI.Name = "cbPrintDPI";
            this.cbPrintDPI.Size = new System.Drawing.Size(100, 20);
            this.cbPrintDPI.TabIndex = 20;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(20, 81);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(111, 12);
            this.label2.TabIndex = 22;
            this.label2.Text = "宽：";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(20, 110);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(111, 12);
            this.label3.TabIndex = 23;
            this.label3.Text = "高：";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtPaperWidth
            // 
            this.txtPaperWidth.Enabled = false;
            this.txtPaperWidth.Location = new System.Drawing.Point(132, 78);
            this.txtPaperWidth.Name = "txtPaperWidth";
            this.txtPaperWidth.Size = new System.Drawing.Size(100, 21);
            this.txtPaperWidth.TabIndex = 24;
            // 
            // txtPaperHeight
            // 
            this.txtPaperHeight.Enabled = false;
            this.txtPaperHeight.Location = new System.Drawing.Point(132, 105);
            this.txtPaperHeight.Name = "txtPaperHeight";
            this.txtPaperHeight.Size = new System.Drawing.Size(100, 21);
            this.txtPaperHeight.TabIndex = 25;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkBxCustom);
            this.groupBox1.Controls.Add(this.txtPaperHeight);
            this.groupBox1.Controls.Add(this.lblPaperSize);
            this.groupBox1.Controls.Add(this.txtPaperWidth);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cbPageSize);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(633, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(258, 144);
            this.groupBox1.TabIndex = 26;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "纸张大小";
            // 
            // chkBxCustom
            // 
            this.chkBxCustom.AutoSize = true;
            this.chkBxCustom.Location = new System.Drawing.Point(132, 56);
            this.chkBxCustom.Name = "chkBxCustom";
            this.chkBxCustom.Size = new System.Drawing.Size(60, 16);
            this.chkBxCustom.TabIndex = 0;
            this.chkBxCustom.Text = "自定义";
            this.chkBxCustom.UseVisualStyleBackColor = true;
            this.chkBxCustom.CheckedChanged += new System.EventHandler(this.chkBxCustom_CheckedChanged);
            // 
            // chkBxUseLabelPrinter
            // 
            this.chkBxUseLabelPrinter.AutoSize = true;
            this.chkBxUseLabelPrinter.Location = new System.Drawing.Point(118, 20);
            this.chkBxUseLabelPrinter.Name = "chkBxUseLabelPrinter";
            this.chkBxUseLabelPrinter.Size = new System.Drawing.Size(108, 16);
            this.chkBxUseLabelPrinter.TabIndex = 27;
            this.chkBxUseLabelPrinter.Text = "使用条码打印机";
            this.chkBxUseLabelPrinter.UseVisualStyleBackColor = true;
            this.chkBxUseLabelPrinter.CheckedChanged += new System.EventHandler(this.chkBxUseLabelPrinter_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkBxUseLabelPrinter);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.cbPrintDPI);
            this.groupBox2.Location = new System.Drawing.Point(633, 170);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(258, 80);
            this.groupBox2.TabIndex = 28;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "是否使用条码打印机";
            // 
            // chkAspect
            // 
            this.chkAspect.Location = new System.Drawing.Point(633, 263);
            this.chkAspect.Name = "chkAspect";
            this.chkAspect.Size = new System.Drawing.Size(92, 16);
            this.chkAspect.TabIndex = 29;
            this.chkAspect.Text = "横向打印";
            this.chkAspect.UseVisualStyleBackColor = true;
            this.chkAspect.CheckedChanged += new System.EventHandler(this.chkAspect_CheckedChanged);
            // 
            // Frm_PrintSet_V2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(910, 459);
            this.Controls.Add(this.chkAspect);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnPreview);
            this.Controls.Add(this.dataGridView1);
            this.Name = "Frm_PrintSet_V2";
            this.Text = "打印设置";
            this.Load += new System.EventHandler(this.Frm_PrintSet_V2_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion UI

    }
}
