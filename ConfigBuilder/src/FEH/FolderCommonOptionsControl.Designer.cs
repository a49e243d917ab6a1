namespace ConfigBuilder.FEH
{
    partial class FolderCommonOptionsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor _logInfoCheckBox;
        private System.Windows.Forms.BindingSource _bindingSource;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _maxThreadsEditBox;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.label1 = new System.Windows.Forms.Label();
            this._logInfoCheckBox = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this._bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._maxThreadsEditBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this._bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._maxThreadsEditBox)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(9, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 23);
            this.label1.TabIndex = 5;
            this.label1.Text = "Maximum threads";
            // 
            // _logInfoCheckBox
            // 
            this._logInfoCheckBox.BackColor = System.Drawing.Color.Transparent;
            this._logInfoCheckBox.Checked = true;
            this._logInfoCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this._logInfoCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._bindingSource, "LogInfo", true));
            this._logInfoCheckBox.Location = new System.Drawing.Point(12, 19);
            this._logInfoCheckBox.Name = "_logInfoCheckBox";
            this._logInfoCheckBox.Size = new System.Drawing.Size(184, 20);
            this._logInfoCheckBox.TabIndex = 3;
            this._logInfoCheckBox.Text = "Log information";
            // 
            // _bindingSource
            // 
            this._bindingSource.DataSource = typeof(ConfigBuilder.FEH.BusinessEntities.MSMQClass);
            // 
            // _maxThreadsEditBox
            // 
            appearance3.TextHAlign = Infragistics.Win.HAlign.Right;
            this._maxThreadsEditBox.Appearance = appearance3;
            this._maxThreadsEditBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._bindingSource, "MaxThreads", true));
            this._maxThreadsEditBox.Location = new System.Drawing.Point(101, 45);
            this._maxThreadsEditBox.Name = "_maxThreadsEditBox";
            this._maxThreadsEditBox.Size = new System.Drawing.Size(95, 21);
            this._maxThreadsEditBox.TabIndex = 43;
            // 
            // FolderCommonOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._maxThreadsEditBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._logInfoCheckBox);
            this.Name = "FEH";
            this.Size = new System.Drawing.Size(383, 203);
            ((System.ComponentModel.ISupportInitialize)(this._bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._maxThreadsEditBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
