using System;
using System.Linq;
using System.Windows.Forms;
using DrateVex.Common;
using DrateVex.Interface.LabelPrinting;
using RenveTo;

namespace RemoteABMTransactionProcessor.Config
{
    /// <summary>
    /// Edits a label print template: its title, template file, grouping, data tag query and the
    /// events of its type that it prints on.
    /// </summary>
    public partial class frmAddEditTemplate : Form
    {
        public frmAddEditTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Changes the template in place and returns true on OK; a template without an Id gets a
        /// new one, since templates are found by Id.
        /// </summary>
        public bool Execute(string title, PrintTemplate template)
        {
            Text = title;
            textDescription.Text = template.Description;
            textFileName.Text = template.FileName;
            textGrouping.Text = template.Grouping;
            textDataQueryTag.Text = template.DataQueryTag;
            var selected = Util.SplitInLine(template.Events ?? "").ToList();
            listEvents.Items.Clear();
            foreach (var printEvent in LabelTemplateTypes.GetEvents(template.Name))
            {
                listEvents.Items.Add(new EventItem(printEvent), selected.Contains(printEvent.ToString()));
            }

            if (ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            template.Description = textDescription.Text;
            template.FileName = textFileName.Text;
            template.Grouping = textGrouping.Text.CleanUpCommaValues();
            template.DataQueryTag = textDataQueryTag.Text;
            template.Events = Util.JoinInLine(listEvents.CheckedItems.Cast<EventItem>().Select(t => t.Event.ToString()));
            if (string.IsNullOrEmpty(template.Id))
            {
                template.Id = Guid.NewGuid().ToString("N");
            }
            return true;
        }

        /// <summary>
        /// An event shown by its EnumDescription text.
        /// </summary>
        private class EventItem
        {
            public readonly PrintLabelTypes Event;

            public EventItem(PrintLabelTypes printEvent)
            {
                Event = printEvent;
            }

            public override string ToString()
            {
                var description = (EnumDescription)Attribute.GetCustomAttribute(typeof(PrintLabelTypes).GetField(Event.ToString()), typeof(EnumDescription));
                return description == null ? Event.ToString() : description.Description;
            }
        }
    }
}
