/*
 * Fixed-size, centered template form with no minimize or maximize box; it inherits FrmTemp's
 * load-time translation, column visibility and permission handling.
 */
using System.Windows.Forms;

namespace AutoScale.Forms.frmTemplates
{
    /// <summary>
    /// 固定尺寸的工具窗口
    /// 禁用最大化按钮,禁用最小化按钮,禁用尺寸:FormBorderStyle = FormBorderStyle.FixedToolWindow,MinimizeBox = false,MaximizeBox = false
    /// 窗口显示位置为：屏幕的中央,调用InitializeComponent方法
    /// </summary>
    public class FrmTemp1 : FrmTemp
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 构造函数,调用InitializeComponent方法
        /// </summary>
        public FrmTemp1()
        {
            // Runs after FrmTemp's constructor, so the size, border style and Name set here
            // replace the base values; a concrete form's own InitializeComponent then replaces
            // Name again.
            InitializeComponent();
        }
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

        void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FrmTemp1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(840, 649);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmTemp1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);

        }
    }
}
