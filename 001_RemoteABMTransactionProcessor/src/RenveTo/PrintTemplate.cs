using System;
using System.Linq;
using DrateVex.Common;

namespace RenveTo
{
    /// <summary>
    /// A label print template as saved in ProgramSettings. Name is the template type
    /// (LabelTemplateTypes), Grouping a comma list and Events a ';' list of PrintLabelTypes names.
    /// </summary>
    public class PrintTemplate
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Order { get; set; }
        public string User { get; set; }
        public string Extra { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        public string Grouping { get; set; }
        public string DataQueryTag { get; set; }
        public string Events { get; set; }

        /// <summary>
        /// A template with no grouping belongs to every group.
        /// </summary>
        public bool BelongsToAGroup(string group)
        {
            var groups = Grouping.CleanUpCommaValues();
            return groups == "" || groups.Split(',').Contains((group ?? "").Trim(), StringComparer.OrdinalIgnoreCase);
        }

        public bool SupportsEvent(string printEvent)
        {
            return Util.SplitInLine(Events ?? "").Contains(printEvent, StringComparer.OrdinalIgnoreCase);
        }
    }
}
