// Stand-in for Stimulsoft Reports (Stimulsoft.Base / Stimulsoft.Report), which no package registry
// here serves. It renders nothing and drives no printer: it keeps only the members that the IxleMex
// service calls. Each Print writes one UTF-8 text file of the print job (printer, copies, report
// name, variables and the rows of every registered data set) into the folder named by the
// environment variable STI_PRINT_DIR (a folder under the system temp folder when unset).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace Stimulsoft.Base
{
    public static class StiLicense
    {
        public static string Key { get; set; }
    }
}

namespace Stimulsoft.Report.Events
{
    public delegate void StiPagePaintEventHandler(object sender, StiPagePaintEventArgs e);

    public class StiPagePaintEventArgs : EventArgs
    {
        public StiPagePaintEventArgs(Graphics graphics, RectangleF clientRectangle)
        {
            Graphics = graphics;
            ClientRectangle = clientRectangle;
        }

        public Graphics Graphics { get; private set; }
        public RectangleF ClientRectangle { get; private set; }
    }
}

namespace Stimulsoft.Report.Components
{
    public class StiPage
    {
        public static event Events.StiPagePaintEventHandler PagePainting;

        public double Zoom { get; set; } = 1;

        internal void Paint()
        {
            var handler = PagePainting;
            if (handler == null)
                return;
            using (var bitmap = new Bitmap(595, 842))
            using (var graphics = Graphics.FromImage(bitmap))
                handler(this, new Events.StiPagePaintEventArgs(graphics, new RectangleF(0, 0, bitmap.Width, bitmap.Height)));
        }
    }
}

namespace Stimulsoft.Report.Design
{
    public static class StiDesigner
    {
        public static bool DontAskSaveReport { get; set; }
    }
}

namespace Stimulsoft.Report
{
    public class StiPrinterSettings
    {
        public string PrinterName { get; set; } = "";
    }

    public class StiDictionary
    {
        /// <summary>
        /// Synchronize does nothing in this stub, whereas Stimulsoft updates the report dictionary
        /// from the registered data.
        /// </summary>
        public void Synchronize() { }
    }

    public class StiReport
    {
        private static int printCount;
        private readonly Dictionary<string, object> variables = new Dictionary<string, object>();
        private readonly List<KeyValuePair<string, System.Data.DataSet>> data = new List<KeyValuePair<string, System.Data.DataSet>>();
        private string template = "";

        public string ReportName { get; set; } = "";
        public StiPrinterSettings PrinterSettings { get; } = new StiPrinterSettings();
        public StiDictionary Dictionary { get; } = new StiDictionary();

        public object this[string name]
        {
            get { return variables.TryGetValue(name, out object value) ? value : null; }
            set { variables[name] = value; }
        }

        public void Load(string path)
        {
            // The bytes are read and dropped, so a missing file still throws, but only the file
            // name is kept; Stimulsoft parses the template.
            File.ReadAllBytes(path);
            template = Path.GetFileName(path);
        }

        public void Load(byte[] bytes)
        {
            template = "stored report, " + bytes.Length + " bytes";
        }

        /// <summary>
        /// Compile does nothing here, unlike Stimulsoft, which compiles the report's code.
        /// </summary>
        public void Compile() { }

        public void RegData(string name, System.Data.DataSet dataSet)
        {
            data.Add(new KeyValuePair<string, System.Data.DataSet>(name, dataSet));
        }

        /// <summary>
        /// Instead of rendering report pages, this ignores showProgress and only raises
        /// PagePainting once on a blank 595 by 842 bitmap.
        /// </summary>
        public void Render(bool showProgress)
        {
            new Components.StiPage().Paint();
        }

        /// <summary>
        /// showPrintDialog is ignored, so no dialog ever shows, unlike Stimulsoft.
        /// </summary>
        public void Print(bool showPrintDialog, short copies)
        {
            var text = new StringBuilder();
            text.AppendLine("Printer: " + PrinterSettings.PrinterName);
            text.AppendLine("Copies: " + copies);
            text.AppendLine("Report: " + ReportName);
            text.AppendLine("Template: " + template);
            foreach (var variable in variables)
                text.AppendLine("Variable " + variable.Key + ": " + Format(variable.Value));
            foreach (var source in data)
                foreach (DataTable table in source.Value.Tables)
                {
                    text.AppendLine("Table " + source.Key + " / " + table.TableName + ": " + table.Rows.Count + " rows");
                    var columns = new List<string>();
                    foreach (DataColumn column in table.Columns)
                        columns.Add(column.ColumnName);
                    text.AppendLine("Columns: " + string.Join(" | ", columns));
                    foreach (DataRow row in table.Rows)
                    {
                        var cells = new List<string>();
                        foreach (object cell in row.ItemArray)
                            cells.Add(Format(cell));
                        text.AppendLine("Row: " + string.Join(" | ", cells));
                    }
                }
            string folder = Environment.GetEnvironmentVariable("STI_PRINT_DIR");
            if (string.IsNullOrEmpty(folder))
                folder = Path.Combine(Path.GetTempPath(), "sti-print");
            Directory.CreateDirectory(folder);
            string name = DateTime.Now.ToString("yyyyMMdd-HHmmss-fff", CultureInfo.InvariantCulture) + "-" + Interlocked.Increment(ref printCount).ToString("D5") + ".txt";
            File.WriteAllText(Path.Combine(folder, name), text.ToString(), new UTF8Encoding(false));
        }

        private static string Format(object value)
        {
            if (value is DateTime)
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
