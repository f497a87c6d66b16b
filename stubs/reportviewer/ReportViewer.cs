// Stand-in for Microsoft.Reporting.WinForms (the ReportViewer control, an outside library no registry
// serves): only the members the report forms call. It renders no RDLC: RefreshReport shows each of the
// report's data sources in a grid of its own tab, and the parameters set on the report in a line above.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public enum DisplayMode { Normal, PrintLayout }

    public enum ZoomMode { FullPage, PageWidth, Percent }

    public class ReportDataSource
    {
        public ReportDataSource() { }
        public ReportDataSource(string name, object dataSourceValue) { Name = name; Value = dataSourceValue; }
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value) { Name = name; Values.Add(value); }
        public string Name { get; set; }
        public List<string> Values { get; } = new List<string>();
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource>
    {
        public ReportDataSource this[string name] { get { return this.FirstOrDefault(d => d.Name == name); } }
    }

    public class LocalReport
    {
        /// <summary>
        /// ReportPath is kept but never read here. The real LocalReport loads the RDLC report
        /// definition from this path.
        /// </summary>
        public string ReportPath { get; set; }
        public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();
        public Dictionary<string, ReportParameter> Parameters { get; } = new Dictionary<string, ReportParameter>();

        public void SetParameters(ReportParameter parameter) { Parameters[parameter.Name] = parameter; }

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (ReportParameter p in parameters) SetParameters(p);
        }
    }

    public class ReportViewer : UserControl
    {
        readonly Label lblParameters = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 20 };
        readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };

        public ReportViewer()
        {
            Controls.Add(tabs);
            Controls.Add(lblParameters);
        }

        public LocalReport LocalReport { get; } = new LocalReport();
        /// <summary>
        /// DisplayMode, ZoomMode and ZoomPercent are only stored. The real viewer redraws the
        /// report in print layout or at the set zoom.
        /// </summary>
        public DisplayMode DisplayMode { get; private set; }
        public ZoomMode ZoomMode { get; set; }
        public int ZoomPercent { get; set; } = 100;

        public void SetDisplayMode(DisplayMode mode) { DisplayMode = mode; }

        public void RefreshReport()
        {
            lblParameters.Text = string.Join("  ", LocalReport.Parameters.Values.Select(p => p.Name + ": " + string.Join(",", p.Values)));
            tabs.TabPages.Clear();
            foreach (ReportDataSource source in LocalReport.DataSources)
            {
                var page = new TabPage(source.Name) { Name = source.Name };
                page.Controls.Add(new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, DataSource = source.Value });
                tabs.TabPages.Add(page);
            }
        }
    }
}
