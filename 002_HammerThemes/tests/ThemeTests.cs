/*
 * Tests Theme, ThemeColor and MainForm against the static default colour list, real temp files and
 * the current user's registry. Each test sets the working directory to the output folder and
 * refills the default colours first. They cover naming new themes, copying defaults, a save and
 * load round trip, applying a theme to two registry keys, and the form's path from new theme
 * through rename, edit and filter to apply.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;
using Xunit;

// Theme.DefaultColors, the working directory and the registry are shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HammerThemes.Tests
{
	public class ThemeTests
	{
		private const string HammerKey = @"HKEY_CURRENT_USER\Software\Valve\Hammer\Custom2DColors";
		private const string EditorKey = @"HKEY_CURRENT_USER\Software\Valve\Valve Hammer Editor\Custom2DColors";

		public ThemeTests() {
			Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
			Theme.PopulateDefaultColors();
		}

		private static Theme NewTheme(string name) {
			var theme = new Theme { Name = name };
			theme.InitializeColors();
			return theme;
		}

		[Fact]
		public void MainForm_NewRenameEditFilterAndApply() {
			using (var form = new MainForm()) {
				// Showing the form creates its controls before the clicks and selections below.
				form.Show();
				form.newButton.PerformClick();
				form.newButton.PerformClick();
				Assert.Equal(new[] { "Theme1", "Theme2" }, form.themesListBox.Items.Cast<Theme>().Select(t => t.Name));

				var theme = (Theme)form.themesListBox.SelectedItem;
				form.nameTextBox.Text = "Dark";
				Assert.Equal("Dark", theme.Name);
				Assert.Equal(theme.Colors.Count, form.colorsListView.Items.Count);

				form.colorsListView.Items[0].Selected = true;
				form.enabledCheckBox.Checked = false;
				Assert.False(theme.Colors[0].Enabled);
				Assert.Equal(theme.Colors[0].Description, form.descriptionLabel.Text);

				// Checking this radio switches the list to used colours, so it shows only colours
				// not marked Unused.
				form.usedRadioButton.Checked = true;
				Assert.Equal(theme.Colors.Count(c => !c.Unused), form.colorsListView.Items.Count);

				form.applyButton.PerformClick();
				Assert.Equal("Current theme: Dark", form.currentThemeLabel.Text);
			}
		}

		[Fact]
		public void NewThemeName_FollowsHighestNumber() {
			// A bare 'Theme', other names and null carry no number, giving Theme1; otherwise the
			// highest number after 'Theme', matched regardless of case, plus one: theme7 gives
			// Theme8.
			Assert.Equal("Theme1", Theme.NewThemeName(new[] { "Theme", "Dark", null }));
			Assert.Equal("Theme8", Theme.NewThemeName(new[] { "Theme2", "theme7", "Dark" }));
		}

		[Fact]
		public void InitializeColors_CopiesDefaults() {
			var theme = NewTheme("Copy");
			// Editing the copy must leave Theme.DefaultColors unchanged, so each theme needs its
			// own ThemeColor objects.
			theme.Colors[0].ColorString = "1 2 3";

			Assert.NotEqual("1 2 3", Theme.DefaultColors[0].ColorString);
		}

		[Fact]
		public void SaveAndLoad_KeepEditsAndRefillDefaults() {
			var theme = NewTheme("Saved");
			var scaled = theme.Colors.First(c => c.CanScale);
			scaled.ColorString = "10 20 30";
			scaled.Scales = true;
			scaled.Enabled = false;
			var file = Path.GetTempFileName();

			theme.SaveTheme(file);
			var loaded = Theme.LoadTheme(file);

			Assert.Equal("Saved", loaded.Name);
			// The colour, Scales and Enabled edits come back from the file, while Text,
			// Description, CanScale and Unused match the defaults after loading.
			var color = loaded.GetColor(scaled.Name);
			Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), color.Color.ToArgb());
			Assert.True(color.Scales);
			Assert.False(color.Enabled);
			Assert.True(color.CanScale);
			var defaultColor = Theme.DefaultColors.First(c => c.Name == scaled.Name);
			Assert.Equal(defaultColor.Text, color.Text);
			Assert.Equal(defaultColor.Description, color.Description);
			Assert.True(loaded.Colors.First(c => c.Name == Theme.DefaultColors.First(d => d.Unused).Name).Unused);

			// A file that holds anything but a theme is refused before its objects are made.
			using (var stream = File.Create(file)) {
				// The same temp file is overwritten with a serialised Version instead of a theme,
				// then deleted after the check.
				new BinaryFormatter().Serialize(stream, new Version(1, 2));
			}
			Assert.Throws<SerializationException>(() => Theme.LoadTheme(file));
			File.Delete(file);
		}

		[Fact]
		public void Apply_WritesBothRegistryKeys() {
			var theme = NewTheme("Applied");
			var enabled = theme.Colors.First(c => c.CanScale);
			enabled.ColorString = "1 2 3";
			enabled.Scales = true;
			var disabled = theme.Colors.First(c => c != enabled);
			disabled.ColorString = "4 5 6";
			disabled.Enabled = false;
			// A disabled colour that the defaults no longer hold, as in a theme from an older list.
			theme.Colors.Add(new ThemeColor { Name = "Dropped" });

			theme.Apply();

			// Both keys get UseCustom 1, the enabled colour's string and a 'Scale'-prefixed 1 for
			// its Scales flag; the disabled colour gets its default string and 'Dropped' gets no
			// value.
			foreach (var key in new[] { HammerKey, EditorKey }) {
				Assert.Equal(1, Registry.GetValue(key, "UseCustom", null));
				Assert.Equal("1 2 3", Registry.GetValue(key, enabled.Name, null));
				Assert.Equal(1, Registry.GetValue(key, "Scale" + enabled.Name, null));
				Assert.Equal(Theme.DefaultColors.First(c => c.Name == disabled.Name).ColorString, Registry.GetValue(key, disabled.Name, null));
				Assert.Null(Registry.GetValue(key, "Dropped", null));
			}
			// Apply also records the theme's name as Theme.CurrentTheme, which MainForm's label
			// shows.
			Assert.Equal("Applied", Theme.CurrentTheme);
		}

		[Fact]
		public void ThemeColor_ParsesColorStringAndMarksUnused() {
			var color = new ThemeColor { ColorString = "255 128 0", Description = "Grid lines", Unused = true };

			// ColorString holds red, green and blue as space-separated decimals and reads back
			// unchanged.
			Assert.Equal(Color.FromArgb(255, 128, 0).ToArgb(), color.Color.ToArgb());
			Assert.Equal("255 128 0", color.ColorString);
			// While Unused is set, Description returns a fixed warning; clearing Unused brings
			// back the text that was set.
			Assert.Equal("Unused by the latest version of Hammer Editor!", color.Description);
			// ThemeColorUnusedFilter passes a colour only while its Unused flag is false.
			Assert.False(new ThemeColorUnusedFilter().Filter(color));
			color.Unused = false;
			Assert.Equal("Grid lines", color.Description);
			Assert.True(new ThemeColorUnusedFilter().Filter(color));
		}
	}
}
