/*
 * Shows the description dialog modally and returns its result; the typed text comes back only on
 * OK and an empty string otherwise, and the form is disposed afterwards.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QuaneLin.DLP.Dialogs {
    public partial class EnterDescriptionForm : XtraForm {
        public static DialogResult Execute(IWin32Window owner, out string description)
        {
            using (var form = new EnterDescriptionForm())
            {
                var result = form.ShowDialog(owner);
                description = (result == DialogResult.OK ? form.teDescription.Text : string.Empty);
                return result;
            }
        }
    }
}
