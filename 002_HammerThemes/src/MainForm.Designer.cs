namespace HammerThemes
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
		protected override void Dispose(bool disposing) {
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
		private void InitializeComponent() {
			this.themesListBox = new System.Windows.Forms.ListBox();
			this.newButton = new System.Windows.Forms.Button();
			this.openButton = new System.Windows.Forms.Button();
			this.saveButton = new System.Windows.Forms.Button();
			this.applyButton = new System.Windows.Forms.Button();
			this.currentThemeLabel = new System.Windows.Forms.Label();
			this.nameLabel = new System.Windows.Forms.Label();
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.filterPanel = new HammerThemes.RadioGroupPanel();
			this.allRadioButton = new System.Windows.Forms.RadioButton();
			this.usedRadioButton = new System.Windows.Forms.RadioButton();
			this.colorsListView = new BrightIdeasSoftware.ObjectListView();
			this.descriptionLabel = new System.Windows.Forms.Label();
			this.enabledCheckBox = new System.Windows.Forms.CheckBox();
			this.scalesCheckBox = new System.Windows.Forms.CheckBox();
			this.colorButton = new System.Windows.Forms.Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.colorDialog = new System.Windows.Forms.ColorDialog();
			this.filterPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// themesListBox
			// 
			this.themesListBox.Location = new System.Drawing.Point(12, 12);
			this.themesListBox.Name = "themesListBox";
			this.themesListBox.Size = new System.Drawing.Size(160, 277);
			this.themesListBox.TabIndex = 0;
			this.themesListBox.SelectedIndexChanged += new System.EventHandler(this.themesListBox_SelectedIndexChanged);
			// 
			// newButton
			// 
			this.newButton.Location = new System.Drawing.Point(12, 300);
			this.newButton.Name = "newButton";
			this.newButton.Size = new System.Drawing.Size(75, 23);
			this.newButton.TabIndex = 1;
			this.newButton.Text = "New";
			this.newButton.Click += new System.EventHandler(this.newButton_Click);
			// 
			// openButton
			// 
			this.openButton.Location = new System.Drawing.Point(97, 300);
			this.openButton.Name = "openButton";
			this.openButton.Size = new System.Drawing.Size(75, 23);
			this.openButton.TabIndex = 2;
			this.openButton.Text = "Open...";
			this.openButton.Click += new System.EventHandler(this.openButton_Click);
			// 
			// saveButton
			// 
			this.saveButton.Location = new System.Drawing.Point(12, 329);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(75, 23);
			this.saveButton.TabIndex = 3;
			this.saveButton.Text = "Save...";
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// applyButton
			// 
			this.applyButton.Location = new System.Drawing.Point(97, 329);
			this.applyButton.Name = "applyButton";
			this.applyButton.Size = new System.Drawing.Size(75, 23);
			this.applyButton.TabIndex = 4;
			this.applyButton.Text = "Apply";
			this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
			// 
			// currentThemeLabel
			// 
			this.currentThemeLabel.AutoSize = true;
			this.currentThemeLabel.Location = new System.Drawing.Point(12, 362);
			this.currentThemeLabel.Name = "currentThemeLabel";
			this.currentThemeLabel.TabIndex = 5;
			// 
			// nameLabel
			// 
			this.nameLabel.AutoSize = true;
			this.nameLabel.Location = new System.Drawing.Point(184, 15);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.TabIndex = 6;
			this.nameLabel.Text = "Name:";
			// 
			// nameTextBox
			// 
			this.nameTextBox.Location = new System.Drawing.Point(230, 12);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(358, 20);
			this.nameTextBox.TabIndex = 7;
			this.nameTextBox.TextChanged += new System.EventHandler(this.nameTextBox_TextChanged);
			// 
			// filterPanel
			// 
			this.filterPanel.Controls.Add(this.allRadioButton);
			this.filterPanel.Controls.Add(this.usedRadioButton);
			this.filterPanel.Location = new System.Drawing.Point(184, 40);
			this.filterPanel.Name = "filterPanel";
			this.filterPanel.Size = new System.Drawing.Size(404, 26);
			this.filterPanel.TabIndex = 8;
			this.filterPanel.SelectedChanged += new System.EventHandler(this.filterPanel_SelectedChanged);
			// 
			// allRadioButton
			// 
			this.allRadioButton.AutoSize = true;
			this.allRadioButton.Checked = true;
			this.allRadioButton.Name = "allRadioButton";
			this.allRadioButton.TabIndex = 0;
			this.allRadioButton.TabStop = true;
			this.allRadioButton.Tag = "0";
			this.allRadioButton.Text = "All colors";
			// 
			// usedRadioButton
			// 
			this.usedRadioButton.AutoSize = true;
			this.usedRadioButton.Name = "usedRadioButton";
			this.usedRadioButton.TabIndex = 1;
			this.usedRadioButton.Tag = "1";
			this.usedRadioButton.Text = "Used colors only";
			// 
			// colorsListView
			// 
			this.colorsListView.Location = new System.Drawing.Point(184, 72);
			this.colorsListView.Name = "colorsListView";
			this.colorsListView.Size = new System.Drawing.Size(404, 217);
			this.colorsListView.TabIndex = 9;
			this.colorsListView.UseFiltering = true;
			this.colorsListView.SelectedIndexChanged += new System.EventHandler(this.colorsListView_SelectedIndexChanged);
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.Location = new System.Drawing.Point(184, 300);
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.Size = new System.Drawing.Size(404, 23);
			this.descriptionLabel.TabIndex = 10;
			// 
			// enabledCheckBox
			// 
			this.enabledCheckBox.AutoSize = true;
			this.enabledCheckBox.Location = new System.Drawing.Point(184, 333);
			this.enabledCheckBox.Name = "enabledCheckBox";
			this.enabledCheckBox.TabIndex = 11;
			this.enabledCheckBox.Text = "Enabled";
			this.enabledCheckBox.CheckedChanged += new System.EventHandler(this.enabledCheckBox_CheckedChanged);
			// 
			// scalesCheckBox
			// 
			this.scalesCheckBox.AutoSize = true;
			this.scalesCheckBox.Location = new System.Drawing.Point(280, 333);
			this.scalesCheckBox.Name = "scalesCheckBox";
			this.scalesCheckBox.TabIndex = 12;
			this.scalesCheckBox.Text = "Scales";
			this.scalesCheckBox.CheckedChanged += new System.EventHandler(this.scalesCheckBox_CheckedChanged);
			// 
			// colorButton
			// 
			this.colorButton.Location = new System.Drawing.Point(513, 329);
			this.colorButton.Name = "colorButton";
			this.colorButton.Size = new System.Drawing.Size(75, 23);
			this.colorButton.TabIndex = 13;
			this.colorButton.Text = "Color...";
			this.colorButton.Click += new System.EventHandler(this.colorButton_Click);
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(600, 390);
			this.Controls.Add(this.themesListBox);
			this.Controls.Add(this.newButton);
			this.Controls.Add(this.openButton);
			this.Controls.Add(this.saveButton);
			this.Controls.Add(this.applyButton);
			this.Controls.Add(this.currentThemeLabel);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.filterPanel);
			this.Controls.Add(this.colorsListView);
			this.Controls.Add(this.descriptionLabel);
			this.Controls.Add(this.enabledCheckBox);
			this.Controls.Add(this.scalesCheckBox);
			this.Controls.Add(this.colorButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.Text = "Hammer Themes";
			this.filterPanel.ResumeLayout(false);
			this.filterPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		internal System.Windows.Forms.ListBox themesListBox;
		internal System.Windows.Forms.Button newButton;
		internal System.Windows.Forms.Button openButton;
		internal System.Windows.Forms.Button saveButton;
		internal System.Windows.Forms.Button applyButton;
		internal System.Windows.Forms.Label currentThemeLabel;
		internal System.Windows.Forms.Label nameLabel;
		internal System.Windows.Forms.TextBox nameTextBox;
		internal HammerThemes.RadioGroupPanel filterPanel;
		internal System.Windows.Forms.RadioButton allRadioButton;
		internal System.Windows.Forms.RadioButton usedRadioButton;
		internal BrightIdeasSoftware.ObjectListView colorsListView;
		internal System.Windows.Forms.Label descriptionLabel;
		internal System.Windows.Forms.CheckBox enabledCheckBox;
		internal System.Windows.Forms.CheckBox scalesCheckBox;
		internal System.Windows.Forms.Button colorButton;
		internal System.Windows.Forms.OpenFileDialog openFileDialog;
		internal System.Windows.Forms.SaveFileDialog saveFileDialog;
		internal System.Windows.Forms.ColorDialog colorDialog;
	}
}
