using System.Drawing;
using System.Drawing.Drawing2D;

namespace MidaVan
{
	/// <summary>
	/// The XP colour schemes of the task pane.
	/// </summary>
	public enum XPScheme
	{
		Blue, HomeStead, Metallic
	}

	/// <summary>
	/// The XP look, drawn with managed code: there is no uxtheme to ask, so the scheme is Blue
	/// unless set, and the colours are the XP values in Consts.
	/// </summary>
	public class XPThemes
	{
		private static bool opened;
		private static XPScheme scheme = XPScheme.Blue;

		/// <summary>
		/// Opens the theme. Until then, and after DoneTheme, the classic system colours are used.
		/// </summary>
		public static void InitTheme()
		{
			opened = true;
		}

		public static void DoneTheme()
		{
			opened = false;
		}

		public static XPScheme Scheme
		{
			get { return scheme; }
			set { scheme = value; }
		}

		/// <summary>
		/// The themed background: a vertical gradient of the two colours, anchored at the top of
		/// the rectangle.
		/// </summary>
		public static void DrawBackground(Graphics Graphics, Rectangle Rect, Color BeginColor, Color EndColor)
		{
			if (Rect.Width <= 0 || Rect.Height <= 0)
				return;
			using (Brush brush = new LinearGradientBrush(Rect, BeginColor, EndColor, LinearGradientMode.Vertical))
				Graphics.FillRectangle(brush, Rect);
		}

		/// <summary>
		/// The colour behind a group's items in the current scheme.
		/// </summary>
		public static Color GetItemsAreaColor()
		{
			if (!opened)
				return SystemColors.Window;
			switch (scheme)
			{
				case XPScheme.HomeStead: return Consts.HomeSteadItemsAreaColor;
				case XPScheme.Metallic: return Consts.MetallicItemsAreaColor;
				default: return Consts.BlueItemsAreaColor;
			}
		}

		/// <summary>
		/// The caption colour of an item in a group: the XP link colours, lighter when hot.
		/// </summary>
		public static Color GetGroupItemCaptionColor(bool Hot)
		{
			if (!opened)
				return Hot ? SystemColors.HotTrack : SystemColors.ControlText;
			return Hot ? Consts.DefaultXPItemsForeColor : Consts.DefaultXPHeaderForeColor;
		}
	}
}
