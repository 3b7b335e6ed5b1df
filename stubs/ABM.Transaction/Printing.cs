// Stand-in for the accounting engine's form printing (namespace ABM.Transaction.Printing): no
// printer is driven; a printed form is recorded beside the running program.
using System;

namespace ABM.Transaction.Printing
{
    public enum FormType
    {
        Invoice,
        CreditNote,
        PurchaseOrder,
        DeliveryNote
    }

    public enum PrintOptions
    {
        Printer,
        Email
    }

    public static class FormPrinter
    {
        public static void Print(PrintFormDetails details)
        {
            if (string.IsNullOrEmpty(details.Reference))
                throw new Exception("The form has no reference.");
            Record.Append("ABM.Transaction.printed.txt", string.Format("{0} company={1} user={2} options={3}",
                details, details.Company, details.UserId, details.PrintOptions));
        }
    }
}
