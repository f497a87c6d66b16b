/*
 * Prints the rows of a DataGridView as one table on one page, through a print preview dialog. The
 * constructor builds the fonts from the given sizes, sets the orientation, attaches the PrintPage
 * handler and records the paper name and size. print() turns those into a custom paper size and
 * shows the preview, whose rendering raises printdocument_printpage. That handler draws three
 * centered title lines, then the grid lines and the cell text, scaling each column with positive
 * width to the page width minus the margins. PrintPageWidth and PrintPageHeight are shared: the
 * constructor sets them, print() reads them, and each rendered page overwrites them with its
 * bounds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing; //  设定页面
using System.IO; //File

namespace AutoScale.Forms
{
    /// <summary>
    /// 列印規格列表
    /// </summary>
    public class PrintClass_V2
    {
        private DataGridView datagrid;
        private PrintDocument printdocument;
        private PrintPreviewDialog printpreviewdialog;
        public string title = "";
        public string title2 = "工单号：WO1606270001 批次：3 配方号：F001 配方名称：配方1";
        public string title3 = "列印时间：";

        /// <summary>
        /// Point sizes for the title and content fonts; the constructor replaces both defaults.
        /// </summary>
        private Int32 titlesize = 5;
        private Int32 contentFontSize = 5;

        public System.Drawing.Font titlefont = new System.Drawing.Font("arial", 5, FontStyle.Bold);  // 列印標題
        public System.Drawing.Font titlefont2 = new System.Drawing.Font("arial", 5, FontStyle.Bold);  // 列印標題
        public System.Drawing.Font titlefont3 = new System.Drawing.Font("arial", 5);  // 列印標題 

        public System.Drawing.Font contentFont = new System.Drawing.Font("arial", 5);  // 列印字型 5
        public System.Drawing.Brush brush = new SolidBrush(Color.Black);
        public System.Drawing.Font headerfont = new System.Drawing.Font("arial", 5, FontStyle.Bold);  // 列印表頭字型
        public Color LineColor = Color.Black;
        public bool PageAspect = false;  // True 橫向 False :縱向
        public bool UseLabelPrinter = true;
        private string PaperName = "";

        public int x = 0;
        /// <summary>
        /// Page size handed to PaperSize in print(), where it is read in hundredths of an inch.
        /// </summary>
        public int PrintPageHeight = 304;
        public int PrintPageWidth = 152;

        /// <summary>
        /// 建構式 via 列印標題, 欄位字型大小
        /// </summary>
        /// <param name="pTitle"></param>
        /// <param name="titleFontSize"></param>
        public PrintClass_V2(DataGridView datagrid, string pTitle, Int32 titleFontSize, Int32 contentFontSize, bool lendscape, bool pUserLabelPrinter, string pPaperName, int PaperWidth, int PaperHeight)
        {
            title = pTitle;
            titlesize = titleFontSize;
            this.contentFontSize = contentFontSize;
            // The three title lines take the title size; the grid and its header take the content size.
            titlefont = new System.Drawing.Font("arial", titlesize, FontStyle.Bold);
            titlefont2 = new System.Drawing.Font("arial", titlesize, FontStyle.Bold);
            titlefont3 = new System.Drawing.Font("arial", titlesize);
            contentFont = new System.Drawing.Font("arial", contentFontSize);
            headerfont = new System.Drawing.Font("arial", contentFontSize, FontStyle.Bold);
            this.datagrid = datagrid; //  記錄呼叫原
            printdocument = new PrintDocument();
            printpreviewdialog = new PrintPreviewDialog();
            printpreviewdialog.Document = printdocument;
            printpreviewdialog.FormBorderStyle = FormBorderStyle.Fixed3D;
            UseLabelPrinter = pUserLabelPrinter;
            // Orientation is set only when no label printer is used; otherwise the document's
            // default orientation stays.
            if (!UseLabelPrinter)
            {
                if (lendscape)
                {
                    printdocument.DefaultPageSettings.Landscape = lendscape; // 列印方向設定. true:横向 false:纵向
                }
                else
                {
                    printdocument.DefaultPageSettings.Landscape = lendscape; // 列印方向設定. true:横向 false:纵向
                }
            }
            // Attached once per instance; each preview render raises it.
            printdocument.PrintPage +=
                new PrintPageEventHandler(printdocument_printpage);
            PrintPageWidth = PaperWidth;
            PrintPageHeight = PaperHeight;
            PaperName = pPaperName;
        }

        // create event to print
        private void printdocument_printpage(object sender,
            PrintPageEventArgs e)
        {
            // 宣告
            PrintPageWidth = e.PageBounds.Width;
            // Bounds of the page actually being laid out drive the centering and the column
            // scaling, not the constructor values.
            PrintPageHeight = e.PageBounds.Height;
            int x = 0; // 列印x 座標
            int y = 0;  // 列印y 座標
            int pagevalue = 0; // 累積圖示高度
            int ls = 2; // 列印行間距

            // 列印標題
            int width = (int)e.Graphics.MeasureString(title,
                titlefont).Width;
            pagevalue += (int)e.Graphics.MeasureString(title,
                titlefont).Height;
            int Height = (int)e.Graphics.MeasureString(title,
                titlefont).Height;
            //  置中
              x = ( PrintPageWidth - width) / 2;
            e.Graphics.DrawString(title, titlefont, brush, x, y);
            y += Height;
            y += ls;

            // 列印標題2 
            width = (int)e.Graphics.MeasureString(title2,
                titlefont2).Width;
            int Height2 = (int)e.Graphics.MeasureString(title2,
               titlefont2).Height;
            pagevalue += (int)e.Graphics.MeasureString(title2,
                titlefont2).Height+ ls;
            // 置中
            x = (PrintPageWidth - width) / 2;
            e.Graphics.DrawString(title2, titlefont2, brush, x, y);
            y += Height2;
            y += ls;

            // 列印時間
            width = (int)e.Graphics.MeasureString(title3,
                titlefont3).Width;
            pagevalue += (int)e.Graphics.MeasureString(title3,
                titlefont3).Height + ls;
            // 置中
            x = (PrintPageWidth - width) / 2;
            e.Graphics.DrawString(title3, titlefont3, brush, x, y);

            // 建立表格
            int tablewidth = 0; // 表格寬度
            int boradwidth = 0; // 邊界寬度
            int lineheight = 1;  // 表格高度
            // One more than the grid's row count, for the header row.
            int rows = datagrid.Rows.Count + 1;  // 所有列數
            int cols = datagrid.Columns.Count;
            int position_x = 5; //列印離 x 座標
            int position_x_oringin = 0;  // 初始變數

            // Sum of the positive column widths; it is the denominator when columns are scaled to
            // the page.
            for (int i = 0; i < datagrid.Columns.Count; i++)
            {
                if (datagrid.Columns[i].Width > 0)
                {
                    tablewidth = tablewidth + datagrid.Columns[i].Width + boradwidth;
                }
            }

            // 建立字串
            string drawstring = "";

            // 表格邊界
            position_x = 5; //列印離 x 座標
            // The table starts 15 units below the current y, and its left margin is 5.
            y += position_x + 10;
            position_x_oringin = position_x;
            // Row height is the measured text height plus lineheight above and below. Example:
            // text height 8 gives 10 per row, so 3 rows end 30 below the table top.
            int lineheight_value = (int)e.Graphics.MeasureString("任意文字",
                contentFont).Height;
            int position_y_Origin = y;
            int height = y + (rows * ((lineheight * 2) + lineheight_value));
            // Left border of the table.
            drawline(new Point(position_x, y), new Point(position_x, height), e.Graphics, 0);
            int colw = 0; // colum width
            for (int j = 0; j < datagrid.Columns.Count; j++)
            {
                if (datagrid.Columns[j].Width > 0)
                {
                    // Scaled width example: a 100 wide column in a 200 wide table on a 152 wide
                    // page with margin 5 gives 100 / 200 * (152 - 10) = 71.
                    colw = (int)((double)datagrid.Columns[j].Width / (double)tablewidth *
                        ((double)PrintPageWidth - ((double)position_x_oringin * 2)));

                    position_x = position_x + colw + boradwidth;
                    drawline(new Point(position_x, y), new Point(position_x, height), e.Graphics, 0);
                }
            }

            // 表格線
            y = position_y_Origin;
            // rows + 1 horizontal lines bound the rows. They end at the right edge that the
            // vertical-line loop left in position_x, so that loop has to run first.
            for (int i = 0; i < rows + 1; i++)
            {
                y = position_y_Origin + i * ((lineheight * 2) + lineheight_value);
                drawline(new Point(position_x_oringin, y), new Point(position_x, y), e.Graphics, 0);
            }

            // 標題
            position_x = position_x_oringin + boradwidth;
            // Header text sits lineheight below the top line.
            y = position_y_Origin + lineheight;
            for (int i = 0; i < cols; i++)
            {
                int width1 = datagrid.Columns[i].Width;
                // colw is computed for every column but applied only when the width is positive,
                // so the text stays aligned with the vertical lines.
                colw = (int)((double)datagrid.Columns[i].Width / (double)tablewidth *
                                       ((double)PrintPageWidth - ((double)position_x_oringin * 2)));
                if (width1 > 0)
                {
                    drawstring = datagrid.Columns[i].HeaderText;
                    e.Graphics.DrawString(drawstring, contentFont, brush, position_x, y);
                    position_x = position_x + colw + boradwidth;
                }
            }

            // 列印資料
            for (int i = 0; i < rows-1; i++)
            {
                position_x = position_x_oringin + boradwidth;
                y = y + lineheight + lineheight_value + lineheight;

                for (int j = 0; j < cols; j++)
                {
                    if (datagrid.Columns[j].Width > 0)
                    {
                        // Convert.ToString gives an empty string for a null cell value.
                        drawstring = Convert.ToString(datagrid.Rows[i].Cells[j].Value);
                        e.Graphics.DrawString(drawstring, contentFont, brush, position_x, y);

                        int width1 = datagrid.Columns[j].Width;
                        colw = (int)((double)datagrid.Columns[j].Width / (double)tablewidth *
                            ((double)PrintPageWidth - ((double)position_x_oringin * 2)));
                        position_x = position_x + colw + boradwidth;
                    }
                }
            }
            // All content is drawn on this page; rows past the page bottom do not continue on a
            // second page.
            e.HasMorePages = false;   // 沒有要列印的訊息， 不需要產生另外還有頁面， 避免資料一直列印個不停。
        }

        /// <summary>
        /// 劃線
        /// </summary>
        /// <param name="sp">起始點</param>
        /// <param name="ep">結束點</param>
        /// <param name="gp">列印參數 Graphics</param>
        /// <param name="n">0:一般線  1:加粗線</param>
        private void drawline(Point sp, Point ep, Graphics gp, int n)
        {
            // Width 2 is used only when n is 1, and 1 otherwise; every call here passes 0.
            int pn = 1; // 線寬Size
            if (n == 1) pn = 2;
            Pen p = new Pen(LineColor, pn);
            gp.DrawLine(p, sp, ep);
        }

        /// <summary>
        /// 劃填充矩型
        /// </summary>
        /// <param name="ColorB">顏色框</param>
        /// <param name="P1">開始位置</param>
        /// <param name="P2">寬度和高度</param>
        /// <param name="gp">列印參數 Graphics</param>
        private void drawrectangle(Brush ColorB, Point P1, Point P2, Graphics gp)
        {
            // P2 carries the width and height, not the opposite corner.
            gp.FillRectangle(ColorB, P1.X, P1.Y, P2.X, P2.Y);
        }

        /// <summary>
        /// 叫印開始
        /// </summary>
        public void print()
        {
            System.Drawing.Printing.PageSettings ps = new System.Drawing.Printing.PageSettings();
            // Custom size from the constructor's name, width and height.
            ps.PaperSize = new PaperSize(PaperName,PrintPageWidth, PrintPageHeight);      //添加定制紙張大小
            ps.Landscape = printdocument.DefaultPageSettings.Landscape;
            // This replaces the defaults wholesale; only the orientation set in the constructor
            // carries over.
            printdocument.DefaultPageSettings = ps;
            try
            {
                // ShowDialog blocks until the preview closes; the page is rendered inside it.
                printpreviewdialog.Load += new EventHandler(printpreviewdialog_Load);
                printpreviewdialog.ShowDialog();
            }
            catch (Exception e)
            {
                // Only the message of the caught exception is kept, not the exception itself.
                throw new Exception("printer error." + e.Message);
            }
        }

        /// <summary>
        /// 预览窗体初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void printpreviewdialog_Load(object sender, EventArgs e)
        {
            // Searches the dialog's child controls recursively for the tool strip by name; its
            // first item receives the click handler.
            Control[] searchResult = printpreviewdialog.Controls.Find("toolStrip1", true);
            if (searchResult != null && searchResult.Length > 0)
            {
                ToolStrip ts = searchResult[0] as ToolStrip;
                if (ts != null)
                {
                    ts.Items[0].Click += new EventHandler(dothis);
                }
            }

            // sender is the preview dialog; it is centered and maximized as it loads.
            Form form = sender as Form;
            if (form != null)
            {
                form.StartPosition = FormStartPosition.CenterScreen;
                form.WindowState = FormWindowState.Maximized;
            }
        }

        void dothis(object sender, EventArgs e)
        {
            // 点击预览窗体的打印按钮触发的事件
        }
    }
}
