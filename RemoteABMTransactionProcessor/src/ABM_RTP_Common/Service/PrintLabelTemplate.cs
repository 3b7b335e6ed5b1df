/*
 * Carries a print template's identifying and routing fields as plain strings. The second
 * constructor copies all eight properties from a RenveTo.PrintTemplate. The parameterless one
 * leaves every property null, for serializers.
 */
namespace ABM_RTP_Common.Service
{
    public class PrintLabelTemplate
    {
        public PrintLabelTemplate()
        {
        }
        /// <summary>
        /// The values are copied at construction, so later changes to pt are not reflected here.
        /// </summary>
        public PrintLabelTemplate(RenveTo.PrintTemplate pt)
        {
            Id = pt.Id;
            Name = pt.Name;
            Order = pt.Order;
            User = pt.User;
            Extra = pt.Extra;
            Description = pt.Description;
            Grouping = pt.Grouping;
            DataQueryTag = pt.DataQueryTag;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public string Order { get; set; }
        public string User { get; set; }
        public string Extra { get; set; }
        public string Description { get; set; }
        public string Grouping { get; set; }
        public string DataQueryTag { get; set; }
    }
}
