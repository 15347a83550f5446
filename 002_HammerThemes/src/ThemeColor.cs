/*
 * Holds one named editor colour with its RGB value and its scale flag. Its display text and
 * description are not serialized and are refilled from the defaults after loading. Clone gives
 * each theme its own copies.
 */
using System;
using System.Drawing;

namespace HammerThemes
{
	[Serializable]
	public class ThemeColor : ICloneable
	{
		[NonSerialized]
		private string _text;

		[NonSerialized]
		private string _description;

		[NonSerialized]
		private bool _unused;

		[NonSerialized]
		private bool _canscale;

		public bool Enabled { get; set; }

		public string Text {
			// Falls back to Name when no text is set.
			get { return _text == null ? Name : _text; }
			set { _text = value; }
		}

		public string Name { get; set; }

		public string Description {
			get { return (Unused || _description == null) ? "Unused by the latest version of Hammer Editor!" : _description; }
			set { _description = value; }
		}

		public Color Color { get; set; }

		public string ColorString {
			// Space-separated RGB, for example Color 255,128,0 gives "255 128 0". The setter
			// parses the same form back into an opaque colour.
			get { return String.Format("{0} {1} {2}", Color.R, Color.G, Color.B); }
			set {
				string[] sarray = value.Split(' ');
				this.Color = Color.FromArgb(Byte.Parse(sarray[0]), Byte.Parse(sarray[1]), Byte.Parse(sarray[2]));
			}
		}

		public bool Unused {
			get { return _unused; }
			set { _unused = value; }
		}

		public bool Scales { get; set; }

		public bool CanScale {
			get { return _canscale; }
			set { _canscale = value; }
		}

		public override string ToString() {
			return String.Format("{0} = {1}", Text, ColorString);
		}

		public object Clone() {
			// Text and Description are copied through their getters, so a clone stores any
			// fallback name or notice as its own value.
			return new ThemeColor { Name = Name, Text = Text, Description = Description, Color = Color, Enabled = Enabled, CanScale = CanScale, Scales = Scales, Unused = Unused };
		}
	}
}
