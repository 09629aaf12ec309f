namespace QuaneLin.DLP
{
    partial class OptionsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
            this.sbOK = new DevExpress.XtraEditors.SimpleButton();
            this.sbCancel = new DevExpress.XtraEditors.SimpleButton();
            this.gcAppearance = new DevExpress.XtraEditors.GroupControl();
            this.ceSkin = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lcSkin = new DevExpress.XtraEditors.LabelControl();
            this.gcCommon = new DevExpress.XtraEditors.GroupControl();
            this.teBufferLength = new DevExpress.XtraEditors.TextEdit();
            this.lcMessagesQueueLen = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.gcAppearance)).BeginInit();
            this.gcAppearance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceSkin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcCommon)).BeginInit();
            this.gcCommon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teBufferLength.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // sbOK
            // 
            resources.ApplyResources(this.sbOK, "sbOK");
            this.sbOK.Name = "sbOK";
            this.sbOK.Click += new System.EventHandler(this.sbOK_Click);
            // 
            // sbCancel
            // 
            resources.ApplyResources(this.sbCancel, "sbCancel");
            this.sbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.sbCancel.Name = "sbCancel";
            this.sbCancel.Click += new System.EventHandler(this.sbCancel_Click);
            // 
            // gcAppearance
            // 
            this.gcAppearance.Controls.Add(this.ceSkin);
            this.gcAppearance.Controls.Add(this.lcSkin);
            resources.ApplyResources(this.gcAppearance, "gcAppearance");
            this.gcAppearance.Name = "gcAppearance";
            // 
            // ceSkin
            // 
            resources.ApplyResources(this.ceSkin, "ceSkin");
            this.ceSkin.Name = "ceSkin";
            this.ceSkin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ceSkin.Properties.Buttons"))))});
            this.ceSkin.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ceSkin.SelectedValueChanged += new System.EventHandler(this.ceSkin_SelectedValueChanged);
            // 
            // lcSkin
            // 
            resources.ApplyResources(this.lcSkin, "lcSkin");
            this.lcSkin.Name = "lcSkin";
            // 
            // gcCommon
            // 
            this.gcCommon.Controls.Add(this.teBufferLength);
            this.gcCommon.Controls.Add(this.lcMessagesQueueLen);
            resources.ApplyResources(this.gcCommon, "gcCommon");
            this.gcCommon.Name = "gcCommon";
            // 
            // teBufferLength
            // 
            resources.ApplyResources(this.teBufferLength, "teBufferLength");
            this.teBufferLength.Name = "teBufferLength";
            // 
            // lcMessagesQueueLen
            // 
            resources.ApplyResources(this.lcMessagesQueueLen, "lcMessagesQueueLen");
            this.lcMessagesQueueLen.Name = "lcMessagesQueueLen";
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.sbOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.sbCancel;
            this.Controls.Add(this.gcCommon);
            this.Controls.Add(this.gcAppearance);
            this.Controls.Add(this.sbCancel);
            this.Controls.Add(this.sbOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.OptionsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gcAppearance)).EndInit();
            this.gcAppearance.ResumeLayout(false);
            this.gcAppearance.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceSkin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcCommon)).EndInit();
            this.gcCommon.ResumeLayout(false);
            this.gcCommon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teBufferLength.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.SimpleButton sbOK;
        private DevExpress.XtraEditors.SimpleButton sbCancel;
        private DevExpress.XtraEditors.GroupControl gcAppearance;
        private DevExpress.XtraEditors.ComboBoxEdit ceSkin;
        private DevExpress.XtraEditors.LabelControl lcSkin;
        private DevExpress.XtraEditors.GroupControl gcCommon;
        private DevExpress.XtraEditors.TextEdit teBufferLength;
        private DevExpress.XtraEditors.LabelControl lcMessagesQueueLen;
    }
}
