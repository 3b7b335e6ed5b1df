/*
 * Saves one template, then builds PrintTemplatesControl and expects a single ListView row. Its
 * columns should be the description, the display text for the name, the grouping, the data query
 * tag and the file name.
 */
using System.Linq;
using System.Windows.Forms;
using DrateVex;
using RemoteABMTransactionProcessor;
using RemoteABMTransactionProcessor.Config;
using RenveTo;
using Xunit;

namespace Backend.Tests
{
    public class PrintTemplatesControlTests : ServiceTest
    {
        [Fact]
        public void The_control_lists_the_saved_templates()
        {
            var settings = new ProgramSettings();
            settings.PrintTemplates.Add(new PrintTemplate { Id = "C1", Name = LabelTemplateTypes.LOCATION_LABEL, Description = "Bins", Grouping = "a,b", DataQueryTag = "bin", FileName = "/tmp/bins.frx" });
            settings.Save();

            using (var control = new PrintTemplatesControl())
            {
                // Single throws unless the control holds exactly one ListView with exactly one
                // item.
                var item = control.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Single();
                Assert.Equal(new[] { "Bins", "Location Label Template", "a,b", "bin", "/tmp/bins.frx" },
                    item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(t => t.Text));
            }
        }
    }
}
