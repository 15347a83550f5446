/*
 * Starts the WinForms application after filling Theme's default colours, which new themes copy.
 */
using System;
using System.Windows.Forms;

namespace HammerThemes
{
	static class Program
	{
		[STAThread]
		static void Main() {
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Theme.PopulateDefaultColors();
			Application.Run(new MainForm());
		}
	}
}
