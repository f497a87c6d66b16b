/*
 * Resizable, centered tool-window template that inherits FrmTemp's load-time translation, column
 * visibility and permission handling.
 */
using System.Windows.Forms;
using Common;
using AutoScale.Model;
using AutoScale.BLL.Forms;

namespace AutoScale.Forms.frmTemplates
{
    /// <summary>
    /// 可调整尺寸的工具窗口:FormBorderStyle = FormBorderStyle.SizableToolWindow
    /// 窗口显示位置为：屏幕的中央,调用InitializeComponent方法
    /// </summary>
    public class FrmTemp2 : FrmTemp
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 构造函数,调用InitializeComponent方法
        /// </summary>
        public FrmTemp2()
        {
            // Runs after FrmTemp's constructor, so the settings here replace the base ones, and a
            // concrete form's InitializeComponent later replaces Name again.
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
            // FrmTemp2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(611, 485);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "FrmTemp2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);

        }
    }
}
