// Stand-in for the fingerprint reader's ActiveX control (AxZKFPEngXControl.AxZKFPEngX) that
// frm_FingerRegister hosts. It is a plain WinForms control with the members the forms call and
// it reports that no fingerprint reader is connected: InitEngine fails, so the engine is never
// initialised and every engine call answers as an engine that is not running.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxZKFPEngXControl
{
    public class IZKFPEngXEvents_OnImageReceivedEvent
    {
        public bool aImageValid;
    }

    public class IZKFPEngXEvents_OnFeatureInfoEvent
    {
        public int aQuality;
    }

    public class IZKFPEngXEvents_OnEnrollEvent
    {
        public bool actionResult;
        public object aTemplate;
    }

    public delegate void IZKFPEngXEvents_OnImageReceivedEventHandler(object sender, IZKFPEngXEvents_OnImageReceivedEvent e);
    public delegate void IZKFPEngXEvents_OnFeatureInfoEventHandler(object sender, IZKFPEngXEvents_OnFeatureInfoEvent e);
    public delegate void IZKFPEngXEvents_OnEnrollEventHandler(object sender, IZKFPEngXEvents_OnEnrollEvent e);

    public class AxZKFPEngX : Control, ISupportInitialize
    {
        /// <summary>
        /// InitEngine's answer when no reader is connected
        /// </summary>
        public const int NoSensor = 1;

        // Raised by a reader; with none connected they never fire.
        public event IZKFPEngXEvents_OnImageReceivedEventHandler OnImageReceived;
        public event IZKFPEngXEvents_OnFeatureInfoEventHandler OnFeatureInfo;
        public event IZKFPEngXEvents_OnEnrollEventHandler OnEnroll;

        public AxHost.State OcxState { get; set; }
        public int EnrollCount { get; set; }
        public int LowestQuality { get; set; }
        public int FakeFunOn { get; set; }
        public string FPEngineVersion { get; set; }
        public bool IsRegister { get { return false; } }
        public int EnrollIndex { get { return 0; } }
        public int LastQuality { get { return 0; } }
        public int ImageWidth { get { return 0; } }
        public int ImageHeight { get { return 0; } }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// 0 when a reader was opened; here none is connected
        /// </summary>
        public int InitEngine() { return NoSensor; }
        public void EndEngine() { }
        public void BeginEnroll() { }
        public void CancelEnroll() { }
        public void PrintImageAt(int hdc, int x, int y, int width, int height) { }
        public string GetTemplateAsStringEx(string fpEngineVersion) { return ""; }

        /// <summary>
        /// Stored templates are Base64 text; the engine takes their bytes
        /// </summary>
        public object DecodeTemplate1(string template) { return Convert.FromBase64String(template); }

        // The template cache belongs to a running engine: 0 (no cache) and failure answers.
        public int CreateFPCacheDB() { return 0; }
        public void FreeFPCacheDB(int fpcHandle) { }
        public int AddRegTemplateToFPCacheDB(int fpcHandle, int fpid, object template) { return 0; }
        public int AddRegTemplateStrToFPCacheDB(int fpcHandle, int fpid, string template) { return 0; }
        public int RemoveRegTemplateFromFPCacheDB(int fpcHandle, int fpid) { return 0; }
        public int IdentificationInFPCacheDB(int fpcHandle, object template, ref int fpid, ref int score) { return -1; }
    }
}
