namespace MetroFramework.Demo
{
	partial class MainForm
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
			if (disposing && (components != null)) {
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.metroStyleManager = new MetroFramework.Components.MetroStyleManager(this.components);
            this.metroStyleExtender = new MetroFramework.Components.MetroStyleExtender(this.components);
            this.Update_checkProgressBar = new MetroFramework.Controls.MetroProgressBar();
            this.HeaderLabel = new MetroFramework.Controls.MetroLabel();
            this.Current_ver_Label = new MetroFramework.Controls.MetroLabel();
            this.Ver_Cur_Label = new MetroFramework.Controls.MetroLabel();
            this.Ver_last_Label = new MetroFramework.Controls.MetroLabel();
            this.DLmanuallyButton = new MetroFramework.Controls.MetroButton();
            this.DLProgressBar = new MetroFramework.Controls.MetroProgressBar();
            this.ChangeLogTextBox = new MetroFramework.Controls.MetroTextBox();
            this.Last_Ver_Label = new MetroFramework.Controls.MetroLabel();
            ((System.ComponentModel.ISupportInitialize)(this.metroStyleManager)).BeginInit();
            this.SuspendLayout();
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // metroStyleManager
            // 
            this.metroStyleManager.Owner = this;
            this.metroStyleManager.Style = MetroFramework.MetroColorStyle.Green;
            // 
            // metroStyleExtender
            // 
            this.metroStyleExtender.Theme = MetroFramework.MetroThemeStyle.Light;
            // 
            // Update_checkProgressBar
            // 
            this.Update_checkProgressBar.Location = new System.Drawing.Point(18, 66);
            this.Update_checkProgressBar.Name = "Update_checkProgressBar";
            this.Update_checkProgressBar.ProgressBarStyle = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.Update_checkProgressBar.Size = new System.Drawing.Size(332, 23);
            this.Update_checkProgressBar.Step = 15;
            this.Update_checkProgressBar.TabIndex = 0;
            // 
            // HeaderLabel
            // 
            this.HeaderLabel.AutoSize = true;
            this.HeaderLabel.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.HeaderLabel.Location = new System.Drawing.Point(50, 32);
            this.HeaderLabel.Name = "HeaderLabel";
            this.HeaderLabel.Size = new System.Drawing.Size(267, 20);
            this.HeaderLabel.TabIndex = 1;
            this.HeaderLabel.Text = "Cheching new Update , please wait ...";
            this.HeaderLabel.UseStyleColors = true;
            // 
            // Current_ver_Label
            // 
            this.Current_ver_Label.AutoSize = true;
            this.Current_ver_Label.FontSize = MetroFramework.MetroLabelSize.Small;
            this.Current_ver_Label.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.Current_ver_Label.Location = new System.Drawing.Point(18, 136);
            this.Current_ver_Label.Name = "Current_ver_Label";
            this.Current_ver_Label.Size = new System.Drawing.Size(85, 17);
            this.Current_ver_Label.TabIndex = 2;
            this.Current_ver_Label.Text = "Current ver :";
            this.Current_ver_Label.UseStyleColors = true;
            // 
            // Ver_Cur_Label
            // 
            this.Ver_Cur_Label.AutoSize = true;
            this.Ver_Cur_Label.FontSize = MetroFramework.MetroLabelSize.Small;
            this.Ver_Cur_Label.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.Ver_Cur_Label.Location = new System.Drawing.Point(109, 136);
            this.Ver_Cur_Label.Name = "Ver_Cur_Label";
            this.Ver_Cur_Label.Size = new System.Drawing.Size(48, 17);
            this.Ver_Cur_Label.TabIndex = 3;
            this.Ver_Cur_Label.Text = "0.0.0.0";
            this.Ver_Cur_Label.UseStyleColors = true;
            // 
            // Ver_last_Label
            // 
            this.Ver_last_Label.AutoSize = true;
            this.Ver_last_Label.FontSize = MetroFramework.MetroLabelSize.Small;
            this.Ver_last_Label.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.Ver_last_Label.Location = new System.Drawing.Point(109, 117);
            this.Ver_last_Label.Name = "Ver_last_Label";
            this.Ver_last_Label.Size = new System.Drawing.Size(48, 17);
            this.Ver_last_Label.TabIndex = 5;
            this.Ver_last_Label.Text = "0.0.0.0";
            this.Ver_last_Label.UseStyleColors = true;
            // 
            // DLmanuallyButton
            // 
            this.DLmanuallyButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DLmanuallyButton.Enabled = false;
            this.DLmanuallyButton.Location = new System.Drawing.Point(226, 117);
            this.DLmanuallyButton.Name = "DLmanuallyButton";
            this.DLmanuallyButton.Size = new System.Drawing.Size(124, 36);
            this.DLmanuallyButton.TabIndex = 6;
            this.DLmanuallyButton.Text = "Download manually";
            this.DLmanuallyButton.UseSelectable = true;
            this.DLmanuallyButton.UseStyleColors = true;
            this.DLmanuallyButton.Click += new System.EventHandler(this.DLmanuallyButton_Click);
            // 
            // DLProgressBar
            // 
            this.DLProgressBar.FontWeight = MetroFramework.MetroProgressBarWeight.Bold;
            this.DLProgressBar.HideProgressText = false;
            this.DLProgressBar.Location = new System.Drawing.Point(18, 66);
            this.DLProgressBar.Name = "DLProgressBar";
            this.DLProgressBar.Size = new System.Drawing.Size(332, 23);
            this.DLProgressBar.TabIndex = 7;
            this.DLProgressBar.Visible = false;
            // 
            // ChangeLogTextBox
            // 
            this.ChangeLogTextBox.FontWeight = MetroFramework.MetroTextBoxWeight.Bold;
            this.ChangeLogTextBox.Lines = new string[0];
            this.ChangeLogTextBox.Location = new System.Drawing.Point(21, 178);
            this.ChangeLogTextBox.MaxLength = 32767;
            this.ChangeLogTextBox.Multiline = true;
            this.ChangeLogTextBox.Name = "ChangeLogTextBox";
            this.ChangeLogTextBox.PasswordChar = '\0';
            this.ChangeLogTextBox.ReadOnly = true;
            this.ChangeLogTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ChangeLogTextBox.SelectedText = "";
            this.ChangeLogTextBox.Size = new System.Drawing.Size(329, 103);
            this.ChangeLogTextBox.TabIndex = 8;
            this.ChangeLogTextBox.UseSelectable = true;
            this.ChangeLogTextBox.UseStyleColors = true;
            // 
            // Last_Ver_Label
            // 
            this.Last_Ver_Label.AutoSize = true;
            this.Last_Ver_Label.FontSize = MetroFramework.MetroLabelSize.Small;
            this.Last_Ver_Label.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.Last_Ver_Label.Location = new System.Drawing.Point(18, 117);
            this.Last_Ver_Label.Name = "Last_Ver_Label";
            this.Last_Ver_Label.Size = new System.Drawing.Size(90, 17);
            this.Last_Ver_Label.TabIndex = 9;
            this.Last_Ver_Label.Text = "Last version :";
            this.Last_Ver_Label.UseStyleColors = true;
            // 
            // MainForm
            // 
            this.ApplyImageInvert = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(370, 300);
            this.Controls.Add(this.Last_Ver_Label);
            this.Controls.Add(this.ChangeLogTextBox);
            this.Controls.Add(this.DLProgressBar);
            this.Controls.Add(this.DLmanuallyButton);
            this.Controls.Add(this.Ver_last_Label);
            this.Controls.Add(this.Ver_Cur_Label);
            this.Controls.Add(this.Current_ver_Label);
            this.Controls.Add(this.HeaderLabel);
            this.Controls.Add(this.Update_checkProgressBar);
            this.DisplayHeader = false;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Padding = new System.Windows.Forms.Padding(0, 30, 0, 0);
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.DropShadow;
            this.Style = MetroFramework.MetroColorStyle.Green;
            this.StyleManager = this.metroStyleManager;
            this.Text = "Garena Owner Update";
            this.TransparencyKey = System.Drawing.Color.Empty;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.metroStyleManager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private MetroFramework.Components.MetroStyleManager metroStyleManager;
        private MetroFramework.Components.MetroStyleExtender metroStyleExtender;
        private MetroFramework.Controls.MetroProgressBar Update_checkProgressBar;
        private MetroFramework.Controls.MetroLabel HeaderLabel;
        private MetroFramework.Controls.MetroLabel Ver_Cur_Label;
        private MetroFramework.Controls.MetroLabel Current_ver_Label;
        private MetroFramework.Controls.MetroLabel Ver_last_Label;
        private MetroFramework.Controls.MetroButton DLmanuallyButton;
        private MetroFramework.Controls.MetroProgressBar DLProgressBar;
        private MetroFramework.Controls.MetroTextBox ChangeLogTextBox;
        private MetroFramework.Controls.MetroLabel Last_Ver_Label;
		#endregion
	}
}
