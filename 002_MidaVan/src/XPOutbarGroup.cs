using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using MidaVan.Design;

namespace MidaVan
{
	/// <summary>
	/// A group of the XP-style bar. It collapses and expands on its own, and each change lays the
	/// bar out again; a click on the header toggles it.
	/// </summary>
	[TypeConverter(typeof(XPGroupConverter))]
	public class XPOutbarGroup : CustomOutbarGroup, IXPOutbarGroup
	{
		private bool expanded = true;

		public void Collapse()
		{
			Expanded = false;
		}

		public void Expand()
		{
			Expanded = true;
		}

		/// <summary>
		/// With the bar's UseFading on, collapsing fades the items out before the bar closes the
		/// gap, and expanding fades them in once the bar has made room.
		/// </summary>
		[Category("Group"),
		DefaultValue(true)]
		public bool Expanded
		{
			get { return expanded; }
			set
			{
				if (expanded == value)
					return;

				XPOutbar outbar = Outbar as XPOutbar;
				if (outbar != null && !value)
					outbar.Fade(this, false);
				expanded = value;
				UpdateItems();
				if (outbar != null && value)
					outbar.Fade(this, true);
			}
		}

		protected internal override void ProcessClick()
		{
			base.ProcessClick();
			Expanded = !Expanded;
		}

		/// <summary>
		/// The header as the base lays it out; below it, one item a row, DefaultXPBorderSize in
		/// from the items area's edges and ItemSpace apart. A collapsed group's items area has no
		/// height.
		/// </summary>
		protected internal override void CalcSize(int Width)
		{
			base.CalcSize(Width);

			int border = Consts.DefaultXPBorderSize;
			int top = HeaderHeight + border;
			int bottom = top;
			foreach (XPOutbarItem item in Items)
			{
				item.CalcSize(border, top, Width - border * 2);
				bottom = item.ItemRect.Bottom;
				top = bottom + ItemSpace;
			}
			int height = expanded ? bottom + border - HeaderHeight : 0;
			SetRect(new Rectangle(0, HeaderHeight, Width, height), ImageRect, CaptionRect, HeaderRect);
		}

		/// <summary>
		/// Moves the group and its items from the origin CalcSize laid them out at.
		/// </summary>
		protected internal void CalcLocation(int Left, int Top)
		{
			Rectangle header = HeaderRect;
			Rectangle image = ImageRect;
			Rectangle caption = CaptionRect;
			Rectangle items = ItemsRect;
			header.Offset(Left, Top);
			image.Offset(Left, Top);
			caption.Offset(Left, Top);
			items.Offset(Left, Top);
			SetRect(items, image, caption, header);

			foreach (CustomOutbarItem item in Items)
				item.CalcLocation(Left, Top);
		}

		/// <summary>
		/// The header runs from white into the scheme's items colour, with the group image, the
		/// caption in bold (hot while the pointer is on it) and an arrow that shows which way a
		/// click folds the group.
		/// </summary>
		public override void Paint(Graphics Graphics)
		{
			XPOutbar outbar = Outbar as XPOutbar;

			using (Brush brush = new LinearGradientBrush(HeaderRect, Color.White, XPThemes.GetItemsAreaColor(), LinearGradientMode.Horizontal))
				Graphics.FillRectangle(brush, HeaderRect);

			if (outbar.GroupImages != null && ImageIndex >= 0 && ImageIndex < outbar.GroupImages.Images.Count)
				Graphics.DrawImage(outbar.GroupImages.Images[ImageIndex], ImageRect.Location);

			bool hot = outbar.HotTrack && outbar.HitTest.ExactGroup == this;
			Color color = hot ? XPThemes.GetGroupItemCaptionColor(true) : HeaderForeColor;
			StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
			format.Alignment = CaptionAlignment;
			format.Trimming = StringTrimming.EllipsisCharacter;
			using (Font bold = new Font(Font, FontStyle.Bold))
			using (Brush brush = new SolidBrush(color))
				Graphics.DrawString(Caption, bold, brush, CaptionRect, format);

			Rectangle button = new Rectangle(HeaderRect.Right - HeaderRect.Height, HeaderRect.Top, HeaderRect.Height, HeaderRect.Height);
			Rectangle arrow = new Rectangle(button.Location, outbar.ScrollArrowSize);
			OutbarUtils.CenterRectInRect(ref arrow, button);
			outbar.PaintArrow(Graphics, arrow, true, false, expanded);

			if (ItemsRect.Height > 0 && outbar.FadingGroup != this)
				PaintItemsArea(Graphics);
		}

		/// <summary>
		/// The items on the scheme's items colour, framed in white.
		/// </summary>
		protected internal void PaintItemsArea(Graphics Graphics)
		{
			using (Brush brush = new SolidBrush(XPThemes.GetItemsAreaColor()))
				Graphics.FillRectangle(brush, ItemsRect);
			Graphics.DrawRectangle(Pens.White, ItemsRect.X, ItemsRect.Y, ItemsRect.Width - 1, ItemsRect.Height - 1);
			PaintItemsInternal(Graphics);
		}
	}
}
