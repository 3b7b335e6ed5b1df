/*
 * Shows a fixed-size dialog with a user name box and a masked password box. The caller prefills
 * both with SetUsernamePassword, shows the dialog, then reads the typed values back through
 * UserName and Password.
 */
using System.Windows.Forms;

namespace ABM_RTP_Service
{
    /// <summary>
    /// Asks for the account that the service runs as.
    /// </summary>
    public partial class CredentialsForm : Form
    {
        public CredentialsForm()
        {
            InitializeComponent();
        }

        public void SetUsernamePassword(string userName, string password)
        {
            textUserName.Text = userName;
            textPassword.Text = password;
        }

        public string UserName
        {
            get { return textUserName.Text; }
        }

        public string Password
        {
            get { return textPassword.Text; }
        }
    }
}
