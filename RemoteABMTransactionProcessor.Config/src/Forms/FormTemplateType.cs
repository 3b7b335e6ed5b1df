using System.Windows.Forms;

namespace RemoteABMTransactionProcessor.Forms
{
    /// <summary>
    /// Lets the user pick the type of a new label template.
    /// </summary>
    public partial class FormTemplateType : Form
    {
        public FormTemplateType()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the chosen type (one of LabelTemplateTypes.Label_Templates), or null on Cancel.
        /// </summary>
        public string Execute()
        {
            listTypes.Items.Clear();
            foreach (var type in LabelTemplateTypes.Label_Templates)
            {
                var item = listTypes.Items.Add(LabelTemplateTypes.GetName(type));
                item.SubItems.Add(LabelTemplateTypes.GetDescription(type));
                item.Tag = type;
            }
            listTypes.Items[0].Selected = true;

            if (ShowDialog() != DialogResult.OK || listTypes.SelectedItems.Count != 1)
            {
                return null;
            }
            return (string)listTypes.SelectedItems[0].Tag;
        }
    }
}
