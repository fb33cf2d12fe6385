using System;
using System.Drawing;
using System.Windows.Forms;

namespace MidaVan
{
	/// <summary>
	/// Drawing and geometry helpers. Each PaintEdge method draws an edge inside the rectangle and
	/// then shrinks the rectangle by the edge's width, so the caller fills what is left.
	/// </summary>
	public class OutbarUtils
	{
		/// <summary>
		/// Draws the style's outer frame on the rectangle's edge and its inner frame one pixel in,
		/// leaving the inside as it was: light on the top and left and dark on the bottom and right
		/// when raised, the other way round when sunken.
		/// </summary>
		public static void DrawBorder3D(Graphics Graphics, Rectangle Rect, Border3DStyle Style, Border3DSide Sides)
		{
			if ((Style & Border3DStyle.RaisedOuter) != 0)
				DrawFrame(Graphics, Rect, SystemColors.ControlLightLight, SystemColors.ControlDarkDark, Sides);
			else if ((Style & Border3DStyle.SunkenOuter) != 0)
				DrawFrame(Graphics, Rect, SystemColors.ControlDark, SystemColors.ControlLightLight, Sides);
			if ((Style & (Border3DStyle.RaisedOuter | Border3DStyle.SunkenOuter)) != 0)
				Rect.Inflate(-1, -1);

			if ((Style & Border3DStyle.RaisedInner) != 0)
				DrawFrame(Graphics, Rect, SystemColors.ControlLight, SystemColors.ControlDark, Sides);
			else if ((Style & Border3DStyle.SunkenInner) != 0)
				DrawFrame(Graphics, Rect, SystemColors.ControlDarkDark, SystemColors.ControlLight, Sides);
		}

		private static void DrawFrame(Graphics Graphics, Rectangle Rect, Color TopLeft, Color BottomRight, Border3DSide Sides)
		{
			using (Pen light = new Pen(TopLeft))
			using (Pen dark = new Pen(BottomRight))
			{
				if ((Sides & Border3DSide.Top) != 0)
					Graphics.DrawLine(light, Rect.Left, Rect.Top, Rect.Right - 1, Rect.Top);
				if ((Sides & Border3DSide.Left) != 0)
					Graphics.DrawLine(light, Rect.Left, Rect.Top, Rect.Left, Rect.Bottom - 1);
				if ((Sides & Border3DSide.Bottom) != 0)
					Graphics.DrawLine(dark, Rect.Left, Rect.Bottom - 1, Rect.Right - 1, Rect.Bottom - 1);
				if ((Sides & Border3DSide.Right) != 0)
					Graphics.DrawLine(dark, Rect.Right - 1, Rect.Top, Rect.Right - 1, Rect.Bottom - 1);
			}
		}

		/// <summary>
		/// A one-pixel raised edge, sunken while pressed.
		/// </summary>
		public static void PaintEdgeNormal(Graphics Graphics, ref Rectangle Rect, bool Pressed)
		{
			DrawBorder3D(Graphics, Rect, Pressed ? Border3DStyle.SunkenOuter : Border3DStyle.RaisedInner, Border3DSide.All);
			Rect.Inflate(-1, -1);
		}

		/// <summary>
		/// A two-pixel button edge, sunken while pressed.
		/// </summary>
		public static void PaintEdgeButton(Graphics Graphics, ref Rectangle Rect, bool Pressed)
		{
			DrawBorder3D(Graphics, Rect, Pressed ? Border3DStyle.Sunken : Border3DStyle.Raised, Border3DSide.All);
			Rect.Inflate(-Consts.DefaultEdgeMaxSize, -Consts.DefaultEdgeMaxSize);
		}

		/// <summary>
		/// A one-pixel dark frame, darker while pressed.
		/// </summary>
		public static void PaintEdgeFlat(Graphics Graphics, ref Rectangle Rect, bool Pressed)
		{
			PaintEdgeLine(Graphics, ref Rect, Pressed ? SystemColors.ControlDarkDark : SystemColors.ControlDark);
		}

		/// <summary>
		/// No edge at all until pressed, then a one-pixel sunken one.
		/// </summary>
		public static void PaintEdgeSuperFlat(Graphics Graphics, ref Rectangle Rect, bool Pressed)
		{
			if (Pressed)
				DrawBorder3D(Graphics, Rect, Border3DStyle.SunkenOuter, Border3DSide.All);
			Rect.Inflate(-1, -1);
		}

		public static void PaintEdgeLine(Graphics Graphics, ref Rectangle Rect, Color Color)
		{
			using (Pen pen = new Pen(Color))
				Graphics.DrawRectangle(pen, Rect.X, Rect.Y, Rect.Width - 1, Rect.Height - 1);
			Rect.Inflate(-1, -1);
		}

		public static void CenterRectInRect(ref Rectangle Rect, Rectangle Bounds)
		{
			Rect.X = Bounds.X + (Bounds.Width - Rect.Width) / 2;
			Rect.Y = Bounds.Y + (Bounds.Height - Rect.Height) / 2;
		}

		/// <summary>
		/// Moves the rectangle right by half the room it leaves in Width, e.g. a 32-wide rectangle
		/// at X 0 in a width of 100 moves to X 34.
		/// </summary>
		public static void HCenterRect(ref Rectangle Rect, int Width)
		{
			Rect.X += (Width - Rect.Width) / 2;
		}

		public static void VCenterRect(ref Rectangle Rect, int Height)
		{
			Rect.Y += (Height - Rect.Height) / 2;
		}

		/// <summary>
		/// Cuts the rectangle to the part inside Bounds; empty when they don't overlap.
		/// </summary>
		public static void FixRectByRect(ref Rectangle Rect, Rectangle Bounds)
		{
			Rect = Rectangle.Intersect(Rect, Bounds);
		}

		/// <summary>
		/// The size of the text drawn in the font, wrapped at Width (0 or less: not wrapped).
		/// </summary>
		public static Size GetTextSize(Control Control, string Text, Font Font, int Width)
		{
			using (Bitmap image = new Bitmap(1, 1))
			using (Graphics graphics = Control != null && Control.IsHandleCreated ? Control.CreateGraphics() : Graphics.FromImage(image))
			{
				SizeF size = graphics.MeasureString(Text, Font, Math.Max(Width, 0));
				return new Size((int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));
			}
		}
	}
}
