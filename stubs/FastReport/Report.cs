// Stand-in for FastReport's Report, as the label printing uses it: Load reads a template file and
// Print, in place of a label printer, writes the registered rows to a file beside the running program.
// Design shows a plain window with the template file and the registered tables; no report designer.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FastReport
{
    /// <summary>
    /// Report records what it would print. Load only checks that the file exists, RegisterData
    /// keeps data sets by name, and Print writes a REPORT line with PrintSettings.Copies, then a
    /// TABLE line and one column=value;... line for each row. ShowDialog and AutoFillDataSet are
    /// never read here, whereas FastReport shows a print dialog when ShowDialog is set.
    /// </summary>
    public class PrintSettings
    {
        public int Copies { get; set; } = 1;
        public bool ShowDialog { get; set; } = true;
    }

    public class Report : IDisposable
    {
        private readonly Dictionary<string, DataSet> data = new Dictionary<string, DataSet>();
        private string fileName;

        public PrintSettings PrintSettings { get; } = new PrintSettings();
        public bool AutoFillDataSet { get; set; }

        public void Load(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Report file not found: " + fileName, fileName);
            this.fileName = fileName;
        }

        public void RegisterData(DataSet dataSet, string name)
        {
            data[name] = dataSet;
        }

        public void Print()
        {
            if (fileName == null)
                throw new InvalidOperationException("No report is loaded.");
            var lines = new List<string> { "REPORT " + fileName + " copies=" + PrintSettings.Copies };
            foreach (var source in data)
                foreach (DataTable table in source.Value.Tables)
                {
                    lines.Add("TABLE " + source.Key + "." + table.TableName);
                    lines.AddRange(table.Rows.Cast<DataRow>().Select(row =>
                        string.Join(";", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName + "=" + row[c]))));
                }
            File.AppendAllLines(Path.Combine(Path.GetDirectoryName(typeof(Report).Assembly.Location), "FastReport.printed.txt"), lines);
        }

        public void Design(bool modal)
        {
            var list = new ListBox { Dock = DockStyle.Fill };
            foreach (var source in data)
                foreach (DataTable table in source.Value.Tables)
                    list.Items.Add(source.Key + "." + table.TableName + ": " + string.Join(", ", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
            var form = new Form { Text = "Report designer - " + fileName, Width = 600, Height = 400 };
            form.Controls.Add(list);
            form.Controls.Add(new Label { Text = fileName, Dock = DockStyle.Top });
            if (modal)
                form.ShowDialog();
            else
                form.Show();
        }

        public void Clear()
        {
            data.Clear();
            fileName = null;
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
