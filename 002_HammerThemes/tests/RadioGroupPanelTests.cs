/*
 * Checks that RadioGroupPanel numbers its radio buttons by Tag, whether a string or an int,
 * including buttons inside a child panel, and raises SelectedChanged both when Selected is set and
 * when a button is checked.
 */
using System.Windows.Forms;
using Xunit;

namespace HammerThemes.Tests
{
	public class RadioGroupPanelTests
	{
		[Fact]
		public void Selected_ChecksRadioAndRaisesSelectedChanged() {
			var panel = new RadioGroupPanel();
			var first = new RadioButton { Tag = "0" };
			var second = new RadioButton { Tag = 1 };
			var inner = new Panel();
			var nested = new RadioButton { Tag = "2" };
			inner.Controls.Add(nested);
			panel.Controls.Add(first);
			panel.Controls.Add(second);
			panel.Controls.Add(inner);
			var raised = 0;
			panel.SelectedChanged += (s, e) => raised++;

			panel.Selected = 1;
			Assert.True(second.Checked);
			Assert.Equal(1, raised);

			nested.Checked = true;
			Assert.Equal(2, panel.Selected);
			Assert.Equal(2, raised);

			first.Checked = true;
			Assert.Equal(0, panel.Selected);
		}
	}
}
