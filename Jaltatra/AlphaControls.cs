using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Jaltatra
{
	/// <summary>
	/// Shows its Image, stretched to its bounds, with the image's transparency over the parent's
	/// colour. (A transparent BackColor would have Mono paint the whole parent below it, and the
	/// Today item's OnPaint refreshes these boxes.)
	/// </summary>
	public class AlphaPictureBox : Control
	{
		private Image image;

		/// <summary>
		/// Raised on a double tap, after the Click of the first tap.
		/// </summary>
		public event EventHandler DoubleClickEx;

		public Image Image
		{
			get { return image; }
			set
			{
				image = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Paints the image onto a parent's Graphics at this control's bounds.
		/// </summary>
		public void Draw(Graphics g)
		{
			if (image != null)
				g.DrawImage(image, Bounds);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (image != null)
				e.Graphics.DrawImage(image, ClientRectangle);
			base.OnPaint(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if (DoubleClickEx != null)
				DoubleClickEx(this, e);
		}
	}

	/// <summary>
	/// A label drawn over its parent's background, unless BackColor is set.
	/// </summary>
	public class AlphaLabel : Label
	{
		public AlphaLabel()
		{
			BackColor = System.Drawing.Color.Transparent;
		}
	}

	public class AlphaLabelEx : AlphaLabel
	{
		/// <summary>
		/// Paints the text onto a parent's Graphics at this label's bounds.
		/// </summary>
		public void Draw(Graphics g)
		{
			// ContentAlignment keeps the columns in the bits 0x111, 0x222, 0x444 and the rows in
			// the nibbles 0x00F, 0x0F0, 0xF00.
			int align = (int)TextAlign;
			StringFormat format = new StringFormat();
			format.Alignment = (align & 0x111) != 0 ? StringAlignment.Near : (align & 0x222) != 0 ? StringAlignment.Center : StringAlignment.Far;
			format.LineAlignment = align < 0x10 ? StringAlignment.Near : align < 0x100 ? StringAlignment.Center : StringAlignment.Far;
			using (SolidBrush brush = new SolidBrush(ForeColor))
			{
				g.DrawString(Text, Font, brush, Bounds, format);
			}
		}
	}

	/// <summary>
	/// The forecast panels: a double-buffered panel, so the labels and images do not flicker.
	/// </summary>
	public class XPanel : Panel
	{
		public XPanel()
		{
			DoubleBuffered = true;
		}
	}

	public enum CopyPixelOperations : uint
	{
		SourceCopy = 0x00CC0020
	}

	public class DrawingAPI
	{
		[DllImport("coredll.dll")]
		public static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, uint dwRop);
	}
}
