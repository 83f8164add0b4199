using System.Windows.Forms;

namespace WelvevikFleetMannagerTest
{
    /// <summary>
    /// A TextBox that takes digits only, and spaces where AllowSpace is set.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        public bool AllowSpace { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && !(AllowSpace && e.KeyChar == ' '))
                e.Handled = true;
        }
    }
}
