using System.Collections.Generic;
using System.IO;
using System.Linq;
using AbmTransactionProcessor.Config;
using DrateVex;
using RemoteABMTransactionProcessor;
using RenveTo;
using Xunit;

namespace Backend.Tests
{
    public class LabelPrintTests : ServiceTest
    {
        private readonly string templateFile = Path.Combine(Path.GetTempPath(), "pallet-label.frx");

        public LabelPrintTests()
        {
            File.WriteAllText(templateFile, "<Report/>");
            var settings = new ProgramSettings();
            settings.PrintTemplates.Add(new PrintTemplate { Id = "T1", Name = LabelTemplateTypes.SSCC_LABEL, Description = "Pallet", FileName = templateFile, Grouping = "North, South", Events = "OnPrintSalesOrder;OnPrintPurchaseOrder" });
            settings.PrintTemplates.Add(new PrintTemplate { Id = "T2", Name = LabelTemplateTypes.ITEM_LABEL, Description = "Item", FileName = templateFile + ".missing", Grouping = "", Events = "OnPrintItemLabel;OnPrintSalesOrder" });
            settings.PrintTemplates.Add(new PrintTemplate { Id = "T3", Name = LabelTemplateTypes.SSCC_LABEL, Description = "West pallet", FileName = templateFile, Grouping = "West", Events = "OnPrintSalesOrder" });
            settings.Save();
        }

        [Fact]
        public void Print2_prints_the_data_with_the_template_and_spreads_the_copies()
        {
            var fields = new Dictionary<string, string> { { "TEMPLATEID", "T1" }, { "COPIES", "2" }, { "USER", "ann" } };

            // An empty reply means success; the test expects failures to start with ERROR:.
            Assert.Equal("", Service.Print2(fields, Labels("A", "B")));

            var printed = File.ReadAllLines(AppSettings.SettingsFolder + PrintedLabels);
            // The report's own copy count stays 1 even though COPIES is 2, because the copies are
            // spread over the data rows instead.
            Assert.Equal("REPORT " + templateFile + " copies=1", printed[0]);
            // Each label row appears once per copy, with _CopyCount and _CopyIndex columns added:
            // labels A and B with two copies give four rows, A1, A2, B1, B2.
            Assert.Equal(new[] { "Code=A;_CopyCount=2;_CopyIndex=1", "Code=A;_CopyCount=2;_CopyIndex=2", "Code=B;_CopyCount=2;_CopyIndex=1", "Code=B;_CopyCount=2;_CopyIndex=2" },
                printed.Where(t => t.StartsWith("Code=")));
            // The service is expected to leave T1.xml in the settings folder after printing with
            // template T1.
            Assert.True(File.Exists(AppSettings.SettingsFolder + "T1.xml"));
        }

        [Fact]
        public void Print_prints_with_the_template_it_names()
        {
            Assert.Equal("", Service.Print("T1", "SO-1", "", "ann", Labels("C")));

            Assert.Contains("Code=C", Record(PrintedLabels));
        }

        [Fact]
        public void Print2_with_a_missing_template_file_gives_an_error()
        {
            var reply = Service.Print2(new Dictionary<string, string> { { "TEMPLATEID", "T2" } }, Labels("A"));

            Assert.StartsWith("ERROR: ", reply);
            // Nothing was printed, so the record file never exists and Record returns an empty
            // string.
            Assert.Equal("", Record(PrintedLabels));
        }

        [Fact]
        public void GetTemplates_returns_the_templates_of_a_grouping_and_event()
        {
            // The lowercase "south" is expected to match T1's "North, South" despite the case and
            // the space after the comma.
            var south = Service.GetTemplates(new Dictionary<string, string> { { "GROUPING", "south" }, { "EVENT", "OnPrintSalesOrder" } });
            var west = Service.GetTemplates(new Dictionary<string, string> { { "GROUPING", "West" }, { "EVENT", "OnPrintItemLabel" } });

            // T2, whose Grouping is empty, is expected for both groupings, even though its
            // template file is missing. T3 is left out of the West result because its events do
            // not include OnPrintItemLabel.
            Assert.Equal(new[] { "T1", "T2" }, south.Select(t => t.Id));
            Assert.Equal("Pallet", south[0].Description);
            Assert.Equal(new[] { "T2" }, west.Select(t => t.Id));
        }
    }
}
