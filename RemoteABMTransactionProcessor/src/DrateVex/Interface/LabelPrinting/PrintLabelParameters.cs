/*
 * Defines the events that trigger label printing and sorts them into item, inventory, location and
 * pallet label sets. It also fixes the prefixes that mark a print reply, and carries one print
 * request as named text fields. PrintLabelParameters keeps every field in a single dictionary that
 * its properties read and write by fixed keys. Encode turns that dictionary into text through
 * Util.DictionaryToString, and the string constructor rebuilds one through
 * Util.StringToDictionary. KeyValues and the dictionary constructor share that store, while Copy
 * builds a separate one, and numbers such as the copy count stay text until GetCopies parses them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using DrateVex.Common;

namespace DrateVex.Interface.LabelPrinting
{
    /// <summary>
    /// Events from which label printing is invoked; the descriptions name the screen or step that
    /// raises each one.
    /// </summary>
    public enum PrintLabelTypes
    {

        //Generic
        [EnumDescription("Invoked from the item enquiry screen")]
        OnPrintItemLabel,
        //Specific
        [EnumDescription("Invoked from the item enquiry screen")]
        OnPrintItemInventoryLabel,
        /// <summary>
        /// The template editor stores checked events by their member names and
        /// PrintTemplate.SupportsEvent matches those names, so renaming a member here leaves saved
        /// Events lists naming an event that no longer exists.
        /// </summary>
        [EnumDescription("Invoked from the item enquiry screen")]
        OnPrintItemPallet,


        //Generic
        [EnumDescription("Invoked from the location screen")]
        OnPrintLocationLabel,

        //Specific
        [EnumDescription("Invoked before receiving a purchase order")]
        OnPrintBeforeReceivingItems,

        [EnumDescription("Invoked after receiving a purchase order")]
        OnPrintAfterReceivingItems,

        [EnumDescription("Invoked from the receive screen")]
        OnPrintPurchaseOrder,


        /// <summary>
        /// This description text, not the member name, is what the template editor's event list
        /// shows for the event.
        /// </summary>
        [EnumDescription("Invoked before picking an sales order (Pick And Pack)")]
        OnPrintBeforePickAndPack,
        [EnumDescription("Invoked after picking an sales order (Pick And Pack)")]
        OnPrintAfterPickAndPack,

        [EnumDescription("Invoked from the dispatch screen")]
        OnPrintSalesOrder,

        //Specific
        [EnumDescription("Invoked before picking an sales order (Pick And Store)")]
        OnPrintBeforePickAndStore,
        [EnumDescription("Invoked after picking an sales order (Pick And Store)")]
        OnPrintAfterPickAndStore,

        //Specific
        [EnumDescription("Invoked before picking consolidated orders")]
        OnPrintBeforeConsolidatingOrders,


        //Specific
        [EnumDescription("Invoked before receiving a shipment (Import Costing)")]
        OnPrintBeforeImportCostingReceival,

        /// <summary>
        /// A new member has to be added by hand to one of the PrintLabelTypesMapping arrays, since
        /// none of them is built from the enum.
        /// </summary>
        [EnumDescription("Invoked after receiving a shipment (Import Costing)")]
        OnPrintAfterImportCostingReceival

    }

    /// <summary>
    /// As written, each of the 15 events appears in exactly one of the four arrays: one each for
    /// item, inventory and location labels, and the other 12 for pallet labels.
    /// </summary>
    public static class PrintLabelTypesMapping
    {
        /// <summary>
        /// Holds a single event; the trailing comma is legal C# and adds no element.
        /// </summary>
        public static PrintLabelTypes[] ItemLables = new PrintLabelTypes[] 
        { 
            PrintLabelTypes.OnPrintItemLabel,
            
        };

        public static PrintLabelTypes[] InventoryLables = new PrintLabelTypes[] 
        { 
            PrintLabelTypes.OnPrintItemInventoryLabel,
            
        };

        public static PrintLabelTypes[] LocationLables = new PrintLabelTypes[] 
        { 
           PrintLabelTypes.OnPrintLocationLabel,
            
        };

        /// <summary>
        /// Every event other than the item, inventory and location labels maps to pallet labels.
        /// </summary>
        public static PrintLabelTypes[] PalletLables = new PrintLabelTypes[] {
        PrintLabelTypes.OnPrintItemPallet,
        PrintLabelTypes.OnPrintAfterReceivingItems,
        PrintLabelTypes.OnPrintBeforeReceivingItems,
        PrintLabelTypes.OnPrintPurchaseOrder,
        PrintLabelTypes.OnPrintAfterPickAndPack,
        PrintLabelTypes.OnPrintBeforePickAndPack,
        PrintLabelTypes.OnPrintSalesOrder,
        PrintLabelTypes.OnPrintAfterPickAndStore,
        PrintLabelTypes.OnPrintBeforePickAndStore,
        PrintLabelTypes.OnPrintBeforeConsolidatingOrders,
        PrintLabelTypes.OnPrintBeforeImportCostingReceival,
        PrintLabelTypes.OnPrintAfterImportCostingReceival
        };
    }
    /// <summary>
    /// Prefixes marking the kind of reply returned to a print caller.
    /// </summary>
    public static class PrintLabelResult
    {
        /// <summary>
        /// No prefix here is the start of another, so a reply can match at most one of them.
        /// </summary>
        public const string ERROR = "ERR:";
        public const string SUCCESS = "OK:";
        public const string SELECT_TEMPLATE = "SELECT_TEMPLATE:";
    }



    /// <summary>
    /// Print request fields held in a case-insensitive string dictionary, encoded as "KEY=value"
    /// lines for transport.
    /// </summary>
    public class PrintLabelParameters
    {
        /// <summary>
        /// Keys are sent as written here; with the default constructor they match
        /// case-insensitively, so "copies" and "COPIES" name the same field.
        /// </summary>
        const string FIELD_ORDER = "ORDER" ;
        const string FIELD_USER = "USER";
        const string FIELD_EVENT = "EVENT";
        const string FIELD_TEMPLATE = "TEMPLATE";
        const string FIELD_EXTRA = "EXTRA";
        const string FIELD_COPIES = "COPIES";
        const string FIELD_GROUP = "GROUPING";
        const string FIELD_TEMPLATEID = "TEMPLATEID";
        const string FIELD_DEVICE = "DEVICE";
        const string FIELD_PRINTJOBID = "PRINTJOBID";
        /// <summary>
        /// Every property reads and writes this one store, so a value set through KeyValues shows
        /// up in the matching property and the other way round.
        /// </summary>
        private readonly Dictionary<string, string> keyValueBucket;


        public PrintLabelParameters()
        {
            keyValueBucket = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        public PrintLabelParameters(Dictionary<string, string> keyValues)
        {
            // The caller's dictionary is used as given, keeping its own key comparer, and later
            // changes are shared both ways.
            keyValueBucket = keyValues;
        }

        /// <summary>
        /// Builds the request from text in the form Encode produces; the key comparer is whatever
        /// Util.StringToDictionary gives the dictionary.
        /// </summary>
        public PrintLabelParameters(string s)
        {
            
            keyValueBucket = Util.StringToDictionary(s);
        }


        /// <summary>
        /// The getters only check that the key exists, so after a property is set to null its
        /// getter returns null, not "".
        /// </summary>
        public string TemplateId
        {
            get
            {
                // Every getter returns "" for a missing key rather than null.
                if (!keyValueBucket.ContainsKey(FIELD_TEMPLATEID)) return "";
                return keyValueBucket[FIELD_TEMPLATEID];
            }
            set
            {
                keyValueBucket[FIELD_TEMPLATEID] = value;
            }
        }

        /// <summary>
        /// Event is plain text; nothing here checks that it names a PrintLabelTypes member.
        /// </summary>
        public string Event
        {

            get
            {
                if (!keyValueBucket.ContainsKey(FIELD_EVENT)) return "";
                return keyValueBucket[FIELD_EVENT];
            }
            set
            {
                keyValueBucket[FIELD_EVENT] = value;
            }
        }

        /// <summary>
        /// The raw text as sent; GetCopies turns it into a usable count.
        /// </summary>
        public string Copies
        {
            get
            {
                if (!keyValueBucket.ContainsKey(FIELD_COPIES)) return "";
                return keyValueBucket[FIELD_COPIES];
            }
            set
            {
                keyValueBucket[FIELD_COPIES] = value;
            }
        }

        public string Order
        {
            get
            {
                if (!keyValueBucket.ContainsKey(FIELD_ORDER)) return "";
                return keyValueBucket[FIELD_ORDER];
            }
            set
            {
                keyValueBucket[FIELD_ORDER] = value;
            }
        }
        public string Extra
        {
            get
            {
                if (!keyValueBucket.ContainsKey(FIELD_EXTRA)) return "";
                return keyValueBucket[FIELD_EXTRA];
            }
            set { 
                keyValueBucket[FIELD_EXTRA] = value; 
            }
        }
        
        public string User
        {
            get { 
                if (!keyValueBucket.ContainsKey(FIELD_USER)) return ""; 
                return keyValueBucket[FIELD_USER]; 
            }
            set { 
                keyValueBucket[FIELD_USER] = value; 
            }
        }

        public string Group
        {
            get
            {
                if (!keyValueBucket.ContainsKey(FIELD_GROUP)) return "";
                return keyValueBucket[FIELD_GROUP];
            }
            set
            {
                keyValueBucket[FIELD_GROUP] = value;
            }
        }

        public string Device
        {
            get
            {
                if (!keyValueBucket.ContainsKey(FIELD_DEVICE)) return "";
                return keyValueBucket[FIELD_DEVICE];
            }
            set
            {
                keyValueBucket[FIELD_DEVICE] = value;
            }
        }

        public string JobID
        {
            get
            {
                if (!keyValueBucket.ContainsKey(FIELD_PRINTJOBID)) return "";
                return keyValueBucket[FIELD_PRINTJOBID];
            }
            set
            {
                keyValueBucket[FIELD_PRINTJOBID] = value;
            }
        }

        public int GetCopies()
        {
            // Copies are clamped to 1..100, with a missing or bad value giving 1; e.g. "0" gives 1
            // and "250" gives 100.
            return Math.Min((int)Math.Max(Util.ParseNumber(Copies, 1L), 1L), 100);
        }
        /// <summary>
        /// Passes the whole dictionary, so keys set through KeyValues that have no property here
        /// are encoded too.
        /// </summary>
        public string Encode()
        {
            return Util.DictionaryToString(keyValueBucket);
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so adding or removing keys through it changes
        /// this request.
        /// </summary>
        public Dictionary<string, string> KeyValues
        {
            get { return keyValueBucket; }
        }

        /// <summary>
        /// The copy always gets a case-insensitive dictionary, whatever the comparer of the source.
        /// </summary>
        public PrintLabelParameters Copy()
        {
          
            // A source with a case-sensitive comparer can hold keys that differ only in case, such
            // as "copies"=2 and "COPIES"=5; in the copy they share one entry, and the one
            // enumerated last wins.
            var c = new PrintLabelParameters();
            foreach (var s in KeyValues.Keys)
            {
                // The values are immutable strings, so later changes to the copy never reach the
                // source, unlike with the dictionary constructor.
                c.KeyValues[s] = KeyValues[s];
            }
            return c;
        }
    }
}
