/*
 * Window logic for editing a list of themes: selecting a theme shows its name and colours, and
 * selecting a colour shows its description and its Enabled and Scales flags. Edits in the text box
 * and check boxes are written straight back to the selected Theme or ThemeColor, and a rename
 * redraws the theme's list entry through its NameChanged event. New, Open, Save and Apply create,
 * load, write and apply themes, and Apply refreshes the current-theme label.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace HammerThemes
{
	public partial class MainForm : Form
	{
		public MainForm() {
			InitializeComponent();
			ShowCurrentTheme();
			ShowTheme();
		}

		/// <summary>
		/// Null when nothing is selected; ShowTheme and ShowColor use that to disable the controls
		/// that need a selection.
		/// </summary>
		private Theme SelectedTheme => themesListBox.SelectedItem as Theme;

		private ThemeColor SelectedColor => colorsListView.SelectedObject as ThemeColor;

		private void ShowCurrentTheme() {
			currentThemeLabel.Text = "Current theme: " + Theme.CurrentTheme;
		}

		private void AddTheme(Theme theme) {
			theme.NameChanged += theme_NameChanged;
			themesListBox.Items.Add(theme);
			// Selecting the new item raises SelectedIndexChanged, which shows the theme.
			themesListBox.SelectedItem = theme;
		}

		private void ShowTheme() {
			var theme = SelectedTheme;
			// Setting Text raises TextChanged, and nameTextBox_TextChanged then assigns the theme
			// its own name again.
			nameTextBox.Text = theme?.Name ?? string.Empty;
			nameTextBox.Enabled = saveButton.Enabled = applyButton.Enabled = theme != null;
			colorsListView.SetObjects(theme?.Colors);
			ShowColor();
		}

		private void ShowColor() {
			var color = SelectedColor;
			descriptionLabel.Text = color?.Description ?? string.Empty;
			// Setting Checked raises CheckedChanged, which writes the shown value back to the
			// selected colour; with no colour the handlers do nothing.
			enabledCheckBox.Checked = color?.Enabled ?? false;
			scalesCheckBox.Checked = color?.Scales ?? false;
			enabledCheckBox.Enabled = colorButton.Enabled = color != null;
			scalesCheckBox.Enabled = color != null && color.CanScale;
		}

		private void newButton_Click(object sender, EventArgs e) {
			// NewThemeName gives one above the highest number after 'Theme', so the first two
			// clicks give Theme1 and Theme2.
			var theme = new Theme { Name = Theme.NewThemeName(themesListBox.Items.Cast<Theme>().Select(t => t.Name)) };
			theme.InitializeColors();
			AddTheme(theme);
		}

		private void openButton_Click(object sender, EventArgs e) {
			if (openFileDialog.ShowDialog(this) == DialogResult.OK) {
				AddTheme(Theme.LoadTheme(openFileDialog.FileName));
			}
		}

		private void saveButton_Click(object sender, EventArgs e) {
			// Save and Apply are enabled only while a theme is selected, so SelectedTheme is not
			// null here.
			saveFileDialog.FileName = SelectedTheme.Name;
			if (saveFileDialog.ShowDialog(this) == DialogResult.OK) {
				SelectedTheme.SaveTheme(saveFileDialog.FileName);
			}
		}

		private void applyButton_Click(object sender, EventArgs e) {
			SelectedTheme.Apply();
			ShowCurrentTheme();
		}

		private void themesListBox_SelectedIndexChanged(object sender, EventArgs e) {
			ShowTheme();
		}

		private void nameTextBox_TextChanged(object sender, EventArgs e) {
			if (SelectedTheme != null) {
				SelectedTheme.Name = nameTextBox.Text;
			}
		}

		private void theme_NameChanged(object sender, EventArgs e) {
			// Setting the item again redraws its text.
			var index = themesListBox.Items.IndexOf(sender);
			if (index >= 0) {
				themesListBox.Items[index] = sender;
			}
		}

		private void filterPanel_SelectedChanged(object sender, EventArgs e) {
			// Option 1, 'Used colors only', sets ThemeColorUnusedFilter, which hides colours
			// marked Unused; option 0 removes the filter.
			colorsListView.ModelFilter = filterPanel.Selected == 1 ? new ThemeColorUnusedFilter() : null;
		}

		private void colorsListView_SelectedIndexChanged(object sender, EventArgs e) {
			ShowColor();
		}

		private void enabledCheckBox_CheckedChanged(object sender, EventArgs e) {
			if (SelectedColor != null) {
				SelectedColor.Enabled = enabledCheckBox.Checked;
			}
		}

		private void scalesCheckBox_CheckedChanged(object sender, EventArgs e) {
			if (SelectedColor != null) {
				SelectedColor.Scales = scalesCheckBox.Checked;
			}
		}

		private void colorButton_Click(object sender, EventArgs e) {
			var color = SelectedColor;
			// colorButton is enabled only while a colour is selected, so color is not null here.
			colorDialog.Color = color.Color;
			if (colorDialog.ShowDialog(this) == DialogResult.OK) {
				color.Color = colorDialog.Color;
				// Redraws the edited row so the list shows the new colour.
				colorsListView.RefreshObject(color);
			}
		}
	}
}
