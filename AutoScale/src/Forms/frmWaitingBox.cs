/*
 * Shows a borderless modal waiting form while a given method runs on another thread. The
 * constructor blocks in ShowDialog. The Shown handler starts the method, and the timer polls the
 * result and closes the form once the method completes. The constructor then calls EndInvoke to
 * finish the call.
 */
using System;
using System.Windows.Forms;
using AutoScale.Forms.frmTemplates;

namespace AutoScale.Forms
{
    public partial class frmWaitingBox : Form
    {
        System.IAsyncResult _AsyncResult;
        System.EventHandler<System.EventArgs> _Method;

        /// <summary>
        /// Polling interval in milliseconds. Initialize sets it to 500 and copies it to the timer,
        /// so setting it later does not change the running timer.
        /// </summary>
        public int TimeSpan { get; set; }
        public bool FormEffectEnable { get; set; }

        public frmWaitingBox(System.EventHandler<System.EventArgs> method)
        {
            Initialize(method);
            this.ShowDialog();
            if (_AsyncResult != null)
                _Method.EndInvoke(_AsyncResult);
        }

        void Initialize(System.EventHandler<System.EventArgs> method)
        {
            InitializeComponent();
            this.Opacity = 1;
            this.TimeSpan = 500;
            _Method = method;
            timer1.Interval = this.TimeSpan;
            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The result stays null until Shown starts the method, so earlier ticks do nothing.
            if (_AsyncResult != null)
            {
                if (_AsyncResult.IsCompleted)
                {
                    timer1.Stop();
                    this.Close();
                }
            }
        }

        private void frmWaitingBox_Shown(object sender, EventArgs e)
        {
            // BeginInvoke runs method on a pool thread with null sender and args. Its exceptions
            // are rethrown to the caller by EndInvoke in the constructor.
            _AsyncResult = _Method.BeginInvoke(null, null, null, null);
        }
    }
}
