namespace RemoteABMTransactionProcessor.Config
{
    partial class PrintTemplatesControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listView1 = new System.Windows.Forms.ListView();
            this.colTitle = new System.Windows.Forms.ColumnHeader();
            this.colTemplateName = new System.Windows.Forms.ColumnHeader();
            this.colGrouping = new System.Windows.Forms.ColumnHeader();
            this.colDataQueryTag = new System.Windows.Forms.ColumnHeader();
            this.colFileName = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuAddTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRemoveTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuDesignTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colTitle,
            this.colTemplateName,
            this.colGrouping,
            this.colDataQueryTag,
            this.colFileName});
            this.listView1.ContextMenuStrip = this.contextMenuStrip1;
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(837, 281);
            this.listView1.TabIndex = 2;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
            // 
            // colTitle
            // 
            this.colTitle.Text = "Title";
            this.colTitle.Width = 108;
            // 
            // colTemplateName
            // 
            this.colTemplateName.Text = "Type";
            this.colTemplateName.Width = 161;
            // 
            // colGrouping
            // 
            this.colGrouping.Text = "Grouping";
            this.colGrouping.Width = 156;
            // 
            // colDataQueryTag
            // 
            this.colDataQueryTag.Text = "Data Tag Query";
            this.colDataQueryTag.Width = 208;
            // 
            // colFileName
            // 
            this.colFileName.Text = "File Name";
            this.colFileName.Width = 476;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuAddTemplate,
            this.menuEditTemplate,
            this.menuRemoveTemplate,
            this.toolStripMenuItem4,
            this.menuDesignTemplate});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(127, 98);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // menuAddTemplate
            // 
            this.menuAddTemplate.Name = "menuAddTemplate";
            this.menuAddTemplate.Size = new System.Drawing.Size(126, 22);
            this.menuAddTemplate.Text = "Add...";
            this.menuAddTemplate.Click += new System.EventHandler(this.menuAddTemplate_Click);
            // 
            // menuEditTemplate
            // 
            this.menuEditTemplate.Name = "menuEditTemplate";
            this.menuEditTemplate.Size = new System.Drawing.Size(126, 22);
            this.menuEditTemplate.Text = "Edit...";
            this.menuEditTemplate.Click += new System.EventHandler(this.menuEditTemplate_Click);
            // 
            // menuRemoveTemplate
            // 
            this.menuRemoveTemplate.Name = "menuRemoveTemplate";
            this.menuRemoveTemplate.Size = new System.Drawing.Size(126, 22);
            this.menuRemoveTemplate.Text = "Remove...";
            this.menuRemoveTemplate.Click += new System.EventHandler(this.menuRemoveTemplate_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(123, 6);
            // 
            // menuDesignTemplate
            // 
            this.menuDesignTemplate.Name = "menuDesignTemplate";
            this.menuDesignTemplate.Size = new System.Drawing.Size(126, 22);
            this.menuDesignTemplate.Text = "Design...";
            this.menuDesignTemplate.Click += new System.EventHandler(this.menuDesignTemplate_Click);
            // 
            // PrintTemplatesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView1);
            this.Name = "PrintTemplatesControl";
            this.Size = new System.Drawing.Size(837, 281);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader colTitle;
        private System.Windows.Forms.ColumnHeader colTemplateName;
        private System.Windows.Forms.ColumnHeader colGrouping;
        private System.Windows.Forms.ColumnHeader colDataQueryTag;
        private System.Windows.Forms.ColumnHeader colFileName;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuAddTemplate;
        private System.Windows.Forms.ToolStripMenuItem menuEditTemplate;
        private System.Windows.Forms.ToolStripMenuItem menuRemoveTemplate;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem menuDesignTemplate;
    }
}
