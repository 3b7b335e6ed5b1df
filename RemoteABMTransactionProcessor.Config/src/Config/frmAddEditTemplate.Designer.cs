namespace RemoteABMTransactionProcessor.Config
{
    partial class frmAddEditTemplate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelDescription = new System.Windows.Forms.Label();
            this.textDescription = new System.Windows.Forms.TextBox();
            this.labelFileName = new System.Windows.Forms.Label();
            this.textFileName = new System.Windows.Forms.TextBox();
            this.labelGrouping = new System.Windows.Forms.Label();
            this.textGrouping = new System.Windows.Forms.TextBox();
            this.labelDataQueryTag = new System.Windows.Forms.Label();
            this.textDataQueryTag = new System.Windows.Forms.TextBox();
            this.labelEvents = new System.Windows.Forms.Label();
            this.listEvents = new System.Windows.Forms.CheckedListBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(12, 15);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(30, 13);
            this.labelDescription.TabIndex = 0;
            this.labelDescription.Text = "Title:";
            // 
            // textDescription
            // 
            this.textDescription.Location = new System.Drawing.Point(110, 12);
            this.textDescription.Name = "textDescription";
            this.textDescription.Size = new System.Drawing.Size(400, 20);
            this.textDescription.TabIndex = 1;
            // 
            // labelFileName
            // 
            this.labelFileName.AutoSize = true;
            this.labelFileName.Location = new System.Drawing.Point(12, 41);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(72, 13);
            this.labelFileName.TabIndex = 2;
            this.labelFileName.Text = "Template file:";
            // 
            // textFileName
            // 
            this.textFileName.Location = new System.Drawing.Point(110, 38);
            this.textFileName.Name = "textFileName";
            this.textFileName.Size = new System.Drawing.Size(400, 20);
            this.textFileName.TabIndex = 3;
            // 
            // labelGrouping
            // 
            this.labelGrouping.AutoSize = true;
            this.labelGrouping.Location = new System.Drawing.Point(12, 67);
            this.labelGrouping.Name = "labelGrouping";
            this.labelGrouping.Size = new System.Drawing.Size(53, 13);
            this.labelGrouping.TabIndex = 4;
            this.labelGrouping.Text = "Grouping:";
            // 
            // textGrouping
            // 
            this.textGrouping.Location = new System.Drawing.Point(110, 64);
            this.textGrouping.Name = "textGrouping";
            this.textGrouping.Size = new System.Drawing.Size(400, 20);
            this.textGrouping.TabIndex = 5;
            // 
            // labelDataQueryTag
            // 
            this.labelDataQueryTag.AutoSize = true;
            this.labelDataQueryTag.Location = new System.Drawing.Point(12, 93);
            this.labelDataQueryTag.Name = "labelDataQueryTag";
            this.labelDataQueryTag.Size = new System.Drawing.Size(84, 13);
            this.labelDataQueryTag.TabIndex = 6;
            this.labelDataQueryTag.Text = "Data tag query:";
            // 
            // textDataQueryTag
            // 
            this.textDataQueryTag.Location = new System.Drawing.Point(110, 90);
            this.textDataQueryTag.Name = "textDataQueryTag";
            this.textDataQueryTag.Size = new System.Drawing.Size(400, 20);
            this.textDataQueryTag.TabIndex = 7;
            // 
            // labelEvents
            // 
            this.labelEvents.AutoSize = true;
            this.labelEvents.Location = new System.Drawing.Point(12, 119);
            this.labelEvents.Name = "labelEvents";
            this.labelEvents.Size = new System.Drawing.Size(50, 13);
            this.labelEvents.TabIndex = 8;
            this.labelEvents.Text = "Print on:";
            // 
            // listEvents
            // 
            this.listEvents.CheckOnClick = true;
            this.listEvents.Location = new System.Drawing.Point(110, 116);
            this.listEvents.Name = "listEvents";
            this.listEvents.Size = new System.Drawing.Size(400, 184);
            this.listEvents.TabIndex = 9;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(354, 310);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 10;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(435, 310);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 11;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // frmAddEditTemplate
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(524, 345);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.textDescription);
            this.Controls.Add(this.labelFileName);
            this.Controls.Add(this.textFileName);
            this.Controls.Add(this.labelGrouping);
            this.Controls.Add(this.textGrouping);
            this.Controls.Add(this.labelDataQueryTag);
            this.Controls.Add(this.textDataQueryTag);
            this.Controls.Add(this.labelEvents);
            this.Controls.Add(this.listEvents);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddEditTemplate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Template";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.TextBox textDescription;
        private System.Windows.Forms.Label labelFileName;
        private System.Windows.Forms.TextBox textFileName;
        private System.Windows.Forms.Label labelGrouping;
        private System.Windows.Forms.TextBox textGrouping;
        private System.Windows.Forms.Label labelDataQueryTag;
        private System.Windows.Forms.TextBox textDataQueryTag;
        private System.Windows.Forms.Label labelEvents;
        private System.Windows.Forms.CheckedListBox listEvents;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
