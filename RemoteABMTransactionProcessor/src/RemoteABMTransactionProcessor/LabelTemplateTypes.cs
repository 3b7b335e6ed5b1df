/*
 * Maps the four label template keys to display names, descriptions and the PrintLabelTypes arrays
 * held in PrintLabelTypesMapping. Each lookup is an exact, case-sensitive string comparison. Any
 * other key gives "n/a" or an empty array rather than throwing. Label_Templates lists the same
 * four keys for callers that enumerate them.
 */
using DrateVex.Interface.LabelPrinting;

namespace RemoteABMTransactionProcessor
{
    public class LabelTemplateTypes
    {
        public const string ITEM_LABEL = "ITEM:LABEL";
        public const string LOCATION_LABEL = "LOCATION:LABEL";
        public const string INVENTORY_LABEL = "INVENTORY:LABEL";
        public const string SSCC_LABEL = "SSCC:LABEL";

        /// <summary>
        /// For example, "SSCC:LABEL" gives the order/pallet/carton description, while "sscc:label"
        /// or null falls through to "n/a".
        /// </summary>
        public static string GetDescription(string template)
        {
            if (template == ITEM_LABEL)
            {
                return "Item Label Template -  For printing item codes, description and barcodes";
            }
            if (template == INVENTORY_LABEL)
            {
                return "Inventory Label Template - For printing inventory items inc. expiry date , serial number etc.";
            }
            if (template == SSCC_LABEL)
            {
                return "Order/Pallet/Carton Label Template - For printing an order specific items incl. SSCC labels orders etc.";
            }
            if (template == LOCATION_LABEL)
            {
                return "Location Label Template - For printing locations/bin labels";
            }
            return "n/a";
        }

        /// <summary>
        /// Print2 passes a template's Name here, so a template whose Name is not one of the four
        /// keys is logged with the type "n/a".
        /// </summary>
        public static string GetName(string template)
        {
            if (template == ITEM_LABEL)
            {
                return "Item Label Template";
            }
            if (template == INVENTORY_LABEL)
            {
                return "Inventory Label Template";
            }
            if (template == SSCC_LABEL)
            {
                return "Pallet/Order/Carton Label Template";
            }
            if (template == LOCATION_LABEL)
            {
                return "Location Label Template";
            }
            return "n/a";
        }

        /// <summary>
        /// The order here is item, inventory, SSCC, location, which differs from the order of the
        /// constant declarations; callers that enumerate see this order.
        /// </summary>
        public static readonly string[] Label_Templates = new string[] { ITEM_LABEL, INVENTORY_LABEL, SSCC_LABEL, LOCATION_LABEL };

        /// <summary>
        /// Unknown keys get a fresh zero-length array, so callers can iterate the result without a
        /// null check.
        /// </summary>
        public static PrintLabelTypes[] GetEvents(string template)
        {
            if (template == ITEM_LABEL)
            {
                return PrintLabelTypesMapping.ItemLables;
            }
            if (template == INVENTORY_LABEL)
            {
                return PrintLabelTypesMapping.InventoryLables;
            }
            if (template == SSCC_LABEL)
            {
                return PrintLabelTypesMapping.PalletLables;
            }
            if (template == LOCATION_LABEL)
            {
                return PrintLabelTypesMapping.LocationLables;
            }
            return new PrintLabelTypes[0];
        }
    }
}
