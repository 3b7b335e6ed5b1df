// Example: shows PrintTemplatesControl, the list of label print templates, in a window.
using System;
using System.Windows.Forms;
using RemoteABMTransactionProcessor.Config;

namespace TemplatesExample
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            var form = new Form { Text = "Label print templates", Width = 860, Height = 320 };
            form.Controls.Add(new PrintTemplatesControl { Dock = DockStyle.Fill });
            Application.Run(form);
        }
    }
}
