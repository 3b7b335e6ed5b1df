/*
 * Attribute holding a text description, set by its constructor and read through Description.
 */
using System;

namespace DrateVex.Interface.LabelPrinting
{
    /// <summary>
    /// Declares no AttributeUsage, so any target, not only enum members, may carry it.
    /// </summary>
    public class EnumDescription : Attribute
    {
        public string Description { get; set; }

        public EnumDescription(string s)
        {
            this.Description = s;
        }
    }
}
