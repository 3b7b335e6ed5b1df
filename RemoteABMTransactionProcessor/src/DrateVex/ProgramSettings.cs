/*
 * Holds service settings and a list of print templates, both kept in the same INI file as
 * AppSettings. The constructor fills the attribute-marked properties from the file and then reads
 * the templates. Save writes properties and templates back into the in-memory INI and only then
 * saves the file, so changes to PrintTemplates persist only through Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrateVex.Common;
using AbmTransactionProcessor.Config;

namespace DrateVex
{
    public sealed class ProgramSettings
    {
        private static readonly object syncRoot = new object();
  
        private Utility.IniFileLight ini;

        public ProgramSettings()
        {
            PrintTemplates = new List<RenveTo.PrintTemplate>();
            ini = new Utility.IniFileLight(AppSettings.ConfigFileName);
            
            ini.Populate(this);
            ReadTemplates();
        }

        public void Save()
        {
            ini.WriteBack(this);
            WriteTemplates();

            ini.Save(AppSettings.ConfigFileName);
        }

        [Utility.Ini("service", "http://localhost:5890/RenveTo")]
        public string Binding { get; set; }

        [Utility.Ini("request", true)]
        public bool SaveData { get; set; }

        public List<RenveTo.PrintTemplate> PrintTemplates { get; private set; }

        void ReadTemplates()
        {
            int count = 0;

            PrintTemplates.Clear();
            try
            {
                // A missing or unparseable Count leaves count at 0, so no templates are loaded and
                // no error is raised.
                count = int.Parse(ini.Read("PrintTemplate", "Count"));
            }
            catch (Exception)
            { }
            for (int x = 0; x < count; x++)
            {

                // Template x lives in section PrintTemplate_x, and some keys differ from the
                // property names: Name is stored as match, Description as desc, Grouping as group
                // and DataQueryTag as queryTag.
                var template = new RenveTo.PrintTemplate
                {
                    Name = ini.Read("PrintTemplate_" + x, "match"),
                    Order = ini.Read("PrintTemplate_" + x, "order"),
                    Extra = ini.Read("PrintTemplate_" + x, "extra"),
                    User = ini.Read("PrintTemplate_" + x, "user"),
                    Description = ini.Read("PrintTemplate_" + x, "desc"),
                    FileName = ini.Read("PrintTemplate_" + x, "file"),
                    Id = ini.Read("PrintTemplate_" + x, "id"),
                    Grouping = ini.Read("PrintTemplate_" + x, "group"),
                    DataQueryTag = ini.Read("PrintTemplate_" + x, "queryTag"),
                    Events = ini.Read("PrintTemplate_" + x, "events")
                };
                PrintTemplates.Add(template);
            }
        }

        void WriteTemplates()
        {
            // Count is written first, followed by sections 0 to Count-1. ReadTemplates reads only
            // indexes below Count, so a section left from a longer earlier list has no effect.
            ini.Write("PrintTemplate", "Count", PrintTemplates.Count.ToString());
            for (var x = 0; x < PrintTemplates.Count; x++)
            {
                var template = PrintTemplates[x];

                ini.Write("PrintTemplate_" + x, "match", template.Name);
                ini.Write("PrintTemplate_" + x, "desc", template.Description);
                ini.Write("PrintTemplate_" + x, "file", template.FileName);
                ini.Write("PrintTemplate_" + x, "id", template.Id);
                ini.Write("PrintTemplate_" + x, "order", template.Order);
                ini.Write("PrintTemplate_" + x, "extra", template.Extra);
                ini.Write("PrintTemplate_" + x, "user", template.User);
                ini.Write("PrintTemplate_" + x, "group", template.Grouping);
                ini.Write("PrintTemplate_" + x, "queryTag", template.DataQueryTag);
                ini.Write("PrintTemplate_" + x, "events", template.Events);
            }
        }
    }
}
