namespace UILibrary
{
    partial class MyGDocsForm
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
            this.MyGDocsTabControl = new System.Windows.Forms.TabControl();
            this.SignIn = new System.Windows.Forms.TabPage();
            this.ShareTab = new System.Windows.Forms.TabPage();
            this.Explorer = new System.Windows.Forms.TabPage();
            this.UpdateTab = new System.Windows.Forms.TabPage();
            this.SupportTab = new System.Windows.Forms.TabPage();
            this.tabWeb = new System.Windows.Forms.TabPage();
            this.tabProxy = new System.Windows.Forms.TabPage();
            this.tabSalsaDev = new System.Windows.Forms.TabPage();
            this.listSearchResults = new System.Windows.Forms.ListView();
            this.MyGDocsTabControl.SuspendLayout();
            this.Explorer.SuspendLayout();
            this.SuspendLayout();
            // 
            // MyGDocsTabControl
            // 
            this.MyGDocsTabControl.Controls.Add(this.SignIn);
            this.MyGDocsTabControl.Controls.Add(this.ShareTab);
            this.MyGDocsTabControl.Controls.Add(this.Explorer);
            this.MyGDocsTabControl.Controls.Add(this.UpdateTab);
            this.MyGDocsTabControl.Controls.Add(this.SupportTab);
            this.MyGDocsTabControl.Controls.Add(this.tabWeb);
            this.MyGDocsTabControl.Controls.Add(this.tabProxy);
            this.MyGDocsTabControl.Controls.Add(this.tabSalsaDev);
            this.MyGDocsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MyGDocsTabControl.Location = new System.Drawing.Point(0, 0);
            this.MyGDocsTabControl.Multiline = true;
            this.MyGDocsTabControl.Name = "MyGDocsTabControl";
            this.MyGDocsTabControl.SelectedIndex = 0;
            this.MyGDocsTabControl.Size = new System.Drawing.Size(300, 500);
            this.MyGDocsTabControl.TabIndex = 0;
            // 
            // SignIn
            // 
            this.SignIn.Location = new System.Drawing.Point(4, 22);
            this.SignIn.Name = "SignIn";
            this.SignIn.Size = new System.Drawing.Size(292, 474);
            this.SignIn.TabIndex = 0;
            this.SignIn.Text = "Sign In";
            this.SignIn.UseVisualStyleBackColor = true;
            // 
            // ShareTab
            // 
            this.ShareTab.Location = new System.Drawing.Point(4, 22);
            this.ShareTab.Name = "ShareTab";
            this.ShareTab.Size = new System.Drawing.Size(292, 474);
            this.ShareTab.TabIndex = 1;
            this.ShareTab.Text = "Share";
            this.ShareTab.UseVisualStyleBackColor = true;
            // 
            // Explorer
            // 
            this.Explorer.Controls.Add(this.listSearchResults);
            this.Explorer.Location = new System.Drawing.Point(4, 22);
            this.Explorer.Name = "Explorer";
            this.Explorer.Size = new System.Drawing.Size(292, 474);
            this.Explorer.TabIndex = 2;
            this.Explorer.Text = "Explorer";
            this.Explorer.UseVisualStyleBackColor = true;
            // 
            // listSearchResults
            // 
            this.listSearchResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listSearchResults.Location = new System.Drawing.Point(0, 0);
            this.listSearchResults.Name = "listSearchResults";
            this.listSearchResults.Size = new System.Drawing.Size(292, 474);
            this.listSearchResults.TabIndex = 0;
            this.listSearchResults.UseCompatibleStateImageBehavior = false;
            // 
            // UpdateTab
            // 
            this.UpdateTab.Location = new System.Drawing.Point(4, 22);
            this.UpdateTab.Name = "UpdateTab";
            this.UpdateTab.Size = new System.Drawing.Size(292, 474);
            this.UpdateTab.TabIndex = 3;
            this.UpdateTab.Text = "Update";
            this.UpdateTab.UseVisualStyleBackColor = true;
            // 
            // SupportTab
            // 
            this.SupportTab.Location = new System.Drawing.Point(4, 22);
            this.SupportTab.Name = "SupportTab";
            this.SupportTab.Size = new System.Drawing.Size(292, 474);
            this.SupportTab.TabIndex = 4;
            this.SupportTab.Text = "Support";
            this.SupportTab.UseVisualStyleBackColor = true;
            // 
            // tabWeb
            // 
            this.tabWeb.Location = new System.Drawing.Point(4, 22);
            this.tabWeb.Name = "tabWeb";
            this.tabWeb.Size = new System.Drawing.Size(292, 474);
            this.tabWeb.TabIndex = 5;
            this.tabWeb.Text = "Web";
            this.tabWeb.UseVisualStyleBackColor = true;
            // 
            // tabProxy
            // 
            this.tabProxy.Location = new System.Drawing.Point(4, 22);
            this.tabProxy.Name = "tabProxy";
            this.tabProxy.Size = new System.Drawing.Size(292, 474);
            this.tabProxy.TabIndex = 6;
            this.tabProxy.Text = "Proxy";
            this.tabProxy.UseVisualStyleBackColor = true;
            // 
            // tabSalsaDev
            // 
            this.tabSalsaDev.Location = new System.Drawing.Point(4, 22);
            this.tabSalsaDev.Name = "tabSalsaDev";
            this.tabSalsaDev.Size = new System.Drawing.Size(292, 474);
            this.tabSalsaDev.TabIndex = 7;
            this.tabSalsaDev.Text = "SalsaDev";
            this.tabSalsaDev.UseVisualStyleBackColor = true;
            // 
            // MyGDocsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MyGDocsTabControl);
            this.Name = "MyGDocsForm";
            this.Size = new System.Drawing.Size(300, 500);
            this.MyGDocsTabControl.ResumeLayout(false);
            this.Explorer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        internal System.Windows.Forms.TabControl MyGDocsTabControl;
        private System.Windows.Forms.TabPage SignIn;
        private System.Windows.Forms.TabPage ShareTab;
        private System.Windows.Forms.TabPage Explorer;
        private System.Windows.Forms.TabPage UpdateTab;
        private System.Windows.Forms.TabPage SupportTab;
        private System.Windows.Forms.TabPage tabWeb;
        private System.Windows.Forms.TabPage tabProxy;
        private System.Windows.Forms.TabPage tabSalsaDev;
        internal System.Windows.Forms.ListView listSearchResults;
    }
}
