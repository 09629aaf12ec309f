namespace QuaneLin.DLP.Dialogs {
    partial class EnterDescriptionForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private EnterDescriptionForm() {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnterDescriptionForm));
            this.lcEnterDescription = new DevExpress.XtraEditors.LabelControl();
            this.teDescription = new DevExpress.XtraEditors.TextEdit();
            this.sbOK = new DevExpress.XtraEditors.SimpleButton();
            this.sbCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.teDescription.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lcEnterDescription
            // 
            resources.ApplyResources(this.lcEnterDescription, "lcEnterDescription");
            this.lcEnterDescription.Name = "lcEnterDescription";
            // 
            // teDescription
            // 
            resources.ApplyResources(this.teDescription, "teDescription");
            this.teDescription.Name = "teDescription";
            // 
            // sbOK
            // 
            resources.ApplyResources(this.sbOK, "sbOK");
            this.sbOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.sbOK.Name = "sbOK";
            // 
            // sbCancel
            // 
            resources.ApplyResources(this.sbCancel, "sbCancel");
            this.sbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.sbCancel.Name = "sbCancel";
            // 
            // EnterDescriptionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sbCancel);
            this.Controls.Add(this.sbOK);
            this.Controls.Add(this.teDescription);
            this.Controls.Add(this.lcEnterDescription);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnterDescriptionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.teDescription.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl   lcEnterDescription;
        private DevExpress.XtraEditors.TextEdit       teDescription;
        private DevExpress.XtraEditors.SimpleButton   sbOK;
        private DevExpress.XtraEditors.SimpleButton   sbCancel;
    }
}
