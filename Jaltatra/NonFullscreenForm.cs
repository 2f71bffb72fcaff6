using System;
using System.Windows.Forms;

namespace Jaltatra
{
	/// <summary>
	/// A popup smaller than the screen, with or without a title bar.
	/// </summary>
	public class NonFullscreenForm : Form
	{
		private bool caption = true;

		public bool Caption
		{
			get { return caption; }
			set
			{
				caption = value;
				FormBorderStyle = value ? FormBorderStyle.FixedDialog : FormBorderStyle.None;
			}
		}

		public bool CenterFormOnScreen
		{
			get { return StartPosition == FormStartPosition.CenterScreen; }
			set { StartPosition = value ? FormStartPosition.CenterScreen : FormStartPosition.Manual; }
		}
	}
}
