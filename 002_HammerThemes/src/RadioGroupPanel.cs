/*
 * Tracks which radio button in the panel is checked, as an integer parsed from that button's Tag.
 * Adding a control hooks its radio buttons to one shared handler that stores the value and raises
 * SelectedChanged. Setting Selected checks the matching button, and the value then arrives through
 * that same handler.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace HammerThemes
{
	[DefaultEvent("SelectedChanged")]
	public class RadioGroupPanel : FlowLayoutPanel
	{
		protected virtual void OnSelectedChanged(EventArgs e) {
			SelectedChanged?.Invoke(this, e);
		}
		
		[Description("Occurs when the selected RadioButton changed.")]
		public event EventHandler SelectedChanged;

		private int _selected;

		[Browsable(false)]
		public virtual int Selected {
			get { return _selected; }
			// If no button's Tag parses to value, nothing changes. Checking a button that was
			// unchecked also runs the handler below, which raises SelectedChanged.
			set {
				var selected = 0;
				var rb = Controls.OfType<RadioButton>()
								 .FirstOrDefault(radio => radio.Tag != null &&
														  int.TryParse(radio.Tag.ToString(), out selected) &&
														  selected == value);
				if (rb != null) {
					rb.Checked = true;
					_selected = selected;
				}
			}
		}

		protected override void OnControlAdded(ControlEventArgs e) {
			base.OnControlAdded(e);
			if (e.Control is RadioButton control) {
				control.CheckedChanged += radioButton_CheckedChanged;
			}
			else {
				// Only the added control's direct children are searched, so radio buttons nested
				// deeper are not hooked.
				foreach (var radioControl in e.Control.Controls.OfType<RadioButton>()) {
					radioControl.CheckedChanged += radioButton_CheckedChanged;
				}
			}
		}

		void radioButton_CheckedChanged(object sender, EventArgs e) {
			var rb = (RadioButton)sender;
			// Unchecking the previous button also runs this handler, so only a checked button
			// whose Tag parses as an int updates the value.
			if (rb.Checked && rb.Tag != null) {
				var tagValue = 0;
				if (int.TryParse(rb.Tag.ToString(), out tagValue)) {
					_selected = tagValue;
					OnSelectedChanged(EventArgs.Empty);
				}
			}
		}
	}
}
