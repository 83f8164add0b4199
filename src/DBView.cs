using System.ComponentModel;
using System.Windows.Forms;

namespace DalraLix
{
    public partial class DBView : Form
    {
        public DBView()
        {
            InitializeComponent();
        }
        private void Form1_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps the form and its grid for reuse.
            this.Hide();
            e.Cancel = true;
        }
    }
}
