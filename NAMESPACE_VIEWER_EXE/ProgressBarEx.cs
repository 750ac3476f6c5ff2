/*
 * Progress bar that paints itself. It draws the themed empty bar when visual styles allow, then
 * fills the done part with a cached brush in ForeColor, which is remade only when the color
 * changes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NAMESPACE_VIEWER_EXE
{
	public class ProgressBarEx : ProgressBar
	{
		private SolidBrush brush;

		public ProgressBarEx()
		{
			// Without UserPaint the control draws natively and OnPaint below would not run.
			SetStyle(ControlStyles.UserPaint, value: true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (brush == null || brush.Color != ForeColor)
			{
				brush?.Dispose();
				brush = new SolidBrush(ForeColor);
			}
			Rectangle rectangle = new Rectangle(0, 0, Width, Height);
			if (ProgressBarRenderer.IsSupported)
			{
				ProgressBarRenderer.DrawHorizontalBar(e.Graphics, rectangle);
			}
			// Example: Width 200, Value 50, Maximum 100 gives a fill 96 wide; drawing it at (2, 2)
			// with the height cut by 4 leaves a 2-pixel border.
			rectangle.Width = (int)(rectangle.Width * ((double)Value / Maximum)) - 4;
			rectangle.Height -= 4;
			e.Graphics.FillRectangle(brush, 2, 2, rectangle.Width, rectangle.Height);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				brush?.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
