using System;
using System.Linq;
using DrateVex.Common;

namespace RenveTo
{
    /// <summary>
    /// A label print template as saved in ProgramSettings: the fields that GetTemplates hands out,
    /// plus its template file and Events, a ';' list of PrintLabelTypes names. Name is the template
    /// type (LabelTemplateTypes) and Grouping a comma list.
    /// </summary>
    public class PrintTemplate : ABM_RTP_Common.Service.PrintLabelTemplate
    {
        public string FileName { get; set; }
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
