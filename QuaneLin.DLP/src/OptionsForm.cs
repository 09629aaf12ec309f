using System;
using System.Windows.Forms;
using QuaneLin.DLP.Properties;

namespace QuaneLin.DLP
{
    public partial class OptionsForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Skin name
        /// </summary>
        string _skinName;


        /// <summary>
        /// Returns the buffer length
        /// </summary>
        int? BufferLength
        {
            get
            {
                int length;
                // Empty, non-numeric or out-of-range input gives null instead of throwing.
                if (int.TryParse(teBufferLength.Text, out length))
                    return length;
                return null;
            }
        }


        /// <summary>
        /// Displays dialog
        /// </summary>
        public static DialogResult Execute(IWin32Window owner)
        {
            using (var form = new OptionsForm())
            {
                var result = form.ShowDialog(owner);
                // The title-bar close box ends the dialog without sbCancel_Click, so any close
                // but OK restores the skin saved on load.
                if (result != DialogResult.OK)
                    Global.SetDefaultSkin(form._skinName);
                return result;
            }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        OptionsForm()
        {
            InitializeComponent();
        }


        /// <summary>
        /// On form loads
        /// </summary>
        private void OptionsForm_Load(object sender, EventArgs e)
        {
            // Saved before the combo is filled and selected, because setting SelectedItem below
            // raises SelectedValueChanged and applies that skin.
            _skinName = Global.GetDefaultSkin();
            ceSkin.Properties.Items.Add(Global.WindowsXPSkinName);
            foreach (DevExpress.Skins.SkinContainer skin in DevExpress.Skins.SkinManager.Default.Skins)
                ceSkin.Properties.Items.Add(skin.SkinName);

            ceSkin.SelectedItem = _skinName;

            // Invariant culture so the number is written without group separators that
            // int.TryParse in BufferLength would reject.
            teBufferLength.Text = Global.CommonListCapacity.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }


        private void ceSkin_SelectedValueChanged(object sender, EventArgs e)
        {
            // Applies the chosen skin at once as a preview, and the OK path never saves it again.
            // Cancel, or any other close but OK, restores the old skin.
            Global.SetDefaultSkin(ceSkin.SelectedItem.ToString());
        }


        /// <summary>
        /// On button OK Click
        /// </summary>
        private void sbOK_Click(object sender, EventArgs e)
        {
            var errorMessages = ValidateForm();
            if (!string.IsNullOrEmpty(errorMessages))
            {
                MessageBox.Show(errorMessages, Resources.DIAGNOSTIC_LOGGING_PROGRAM, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Only reached after ValidateForm returned empty, so BufferLength has a positive value
            // here and .Value cannot throw.
            Global.CommonListCapacity = BufferLength.Value;

            // Setting DialogResult closes the modal dialog. The error path above returns without
            // it, so the form stays open.
            DialogResult = DialogResult.OK;
        }


        /// <summary>
        /// On button Cancel click
        /// </summary>
        private void sbCancel_Click(object sender, EventArgs e)
        {
            // Undoes the live preview from ceSkin_SelectedValueChanged by restoring the skin saved
            // on load. sbCancel has DialogResult.Cancel, so the dialog closes after this.
            Global.SetDefaultSkin(_skinName);
        }


        /// <summary>
        /// Validates form data
        /// </summary>
        string ValidateForm()
        {
            if (!BufferLength.HasValue || BufferLength.Value <= 0)
                return Resources.MESSAGE_BUFFER_LENGTH_VALUE_INCORRECT;
            else
                return string.Empty;
        }
    }
}
