/*
 * Shows the print templates held in program settings as rows of a list view and lets the user add,
 * edit, remove or open them in the report designer, through the context menu or by activating a
 * row. Each row keeps its template object in Tag, and every action starts from the single selected
 * row. Add, edit and remove each load a new settings object, apply the change, save it, and then
 * rebuild the list from settings so the rows show what was saved.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using RenveTo;

namespace RemoteABMTransactionProcessor.Config
{
    public partial class PrintTemplatesControl : UserControl
    {
        public PrintTemplatesControl()
        {
            InitializeComponent();
            PopulatePrintTemplates();
        }

        private void PopulatePrintTemplates()
        {
            // Clearing first stops the rebuild after each save from adding duplicate rows.
            listView1.Items.Clear();
            foreach (PrintTemplate template in new DrateVex.ProgramSettings().PrintTemplates)
            {
                // The row text and the four sub-items must stay in the same order as the
                // designer's columns: Title, Type, Grouping, Data Tag Query, File Name.
                ListViewItem item = listView1.Items.Add(template.Description);
                item.SubItems.Add(LabelTemplateTypes.GetName(template.Name));
                item.SubItems.Add(template.Grouping);
                item.SubItems.Add(template.DataQueryTag);
                item.SubItems.Add(template.FileName);
                // GetSelectedTemplate reads the template back from Tag, so the handlers never have
                // to look it up from the row's text.
                item.Tag = template;
            }
        }

        private void OnEditTemplate(PrintTemplate pt)
        {
            frmAddEditTemplate form = new frmAddEditTemplate();
            if (form.Execute("Edit Template", pt))
            {
                DrateVex.ProgramSettings settings = new DrateVex.ProgramSettings();
                // The settings are freshly loaded, so the entry is matched by Id. If no entry has
                // that Id, index is -1, nothing is replaced, and the settings are still saved and
                // the list rebuilt.
                int index = settings.PrintTemplates.FindIndex(t => t.Id == pt.Id);
                if (index >= 0)
                {
                    settings.PrintTemplates[index] = pt;
                }
                settings.Save();
                PopulatePrintTemplates();
            }
        }

        private void OnAddTemplate()
        {
            frmAddEditTemplate form = new frmAddEditTemplate();
            // The template type is chosen before the edit form opens, and a null or empty name
            // stops the add with nothing saved.
            PrintTemplate template = new PrintTemplate { Name = new RemoteABMTransactionProcessor.Forms.FormTemplateType().Execute() };
            if (string.IsNullOrEmpty(template.Name))
            {
                return;
            }
            if (form.Execute("Add Template", template))
            {
                DrateVex.ProgramSettings settings = new DrateVex.ProgramSettings();
                settings.PrintTemplates.Add(template);
                settings.Save();
                PopulatePrintTemplates();
            }
        }

        private void OnDeleteTemplate(PrintTemplate pt)
        {
            if (MessageBox.Show("Delete selected template?", "Delete Template", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                DrateVex.ProgramSettings settings = new DrateVex.ProgramSettings();
                // If no entry matches the Id, FirstOrDefault gives null and nothing is removed,
                // but the settings are still saved and the list reloaded.
                settings.PrintTemplates.Remove(settings.PrintTemplates.Where(t => t.Id == pt.Id).FirstOrDefault());
                settings.Save();
                PopulatePrintTemplates();
            }
        }

        private void OnDesignTemplate(PrintTemplate pt)
        {
            Task task = new Task(() =>
            {
                FastReport.Report report = new FastReport.Report();
                DataSet data = new DataSet();
                // The path is the settings folder and the template Id joined with no separator, so
                // a folder ending in a separator and Id 7 give "7.xml" inside that folder.
                string dataFile = AbmTransactionProcessor.Config.AppSettings.SettingsFolder + pt.Id + ".xml";
                if (File.Exists(dataFile))
                {
                    // ReadSchema uses the schema stored in the file. When the file is missing, the
                    // empty DataSet is still registered.
                    data.ReadXml(dataFile, XmlReadMode.ReadSchema);
                }
                report.Load(pt.FileName);
                // Templates see the sample data under the name "DRATEVEX", so that name must stay
                // the same for saved templates to bind.
                report.RegisterData(data, "DRATEVEX");
                report.Design(true);
            });
            // RunSynchronously runs the task on the calling UI thread, so this control waits until
            // the designer window is closed.
            task.RunSynchronously();
        }

        private PrintTemplate GetSelectedTemplate()
        {
            // Anything other than exactly one selected row gives null, and every handler then does
            // nothing.
            if (listView1.SelectedItems.Count != 1)
            {
                return null;
            }
            return listView1.SelectedItems[0].Tag as PrintTemplate;
        }

        private void listView1_ItemActivate(object sender, EventArgs e)
        {
            PrintTemplate template = GetSelectedTemplate();
            if (template == null)
            {
                return;
            }
            OnEditTemplate(template);
        }

        private void menuAddTemplate_Click(object sender, EventArgs e)
        {
            OnAddTemplate();
        }

        private void menuEditTemplate_Click(object sender, EventArgs e)
        {
            PrintTemplate template = GetSelectedTemplate();
            if (template == null)
            {
                return;
            }
            OnEditTemplate(template);
        }

        private void menuRemoveTemplate_Click(object sender, EventArgs e)
        {
            PrintTemplate template = GetSelectedTemplate();
            if (template == null)
            {
                return;
            }
            OnDeleteTemplate(template);
        }

        private void menuDesignTemplate_Click(object sender, EventArgs e)
        {
            PrintTemplate template = GetSelectedTemplate();
            if (template == null)
            {
                return;
            }
            OnDesignTemplate(template);
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Add is always enabled, while the other items need exactly one selected row, the same
            // rule GetSelectedTemplate applies.
            bool hasSelection = listView1.SelectedItems.Count == 1;
            menuAddTemplate.Enabled = true;
            menuDesignTemplate.Enabled = hasSelection;
            menuEditTemplate.Enabled = hasSelection;
            menuRemoveTemplate.Enabled = hasSelection;
        }

        private void listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
        }
    }
}
