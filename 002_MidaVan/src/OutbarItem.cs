/*
 * Lays out, hit-tests and paints one item inside an outbar group. CalcSize builds the item, image
 * and caption rectangles according to the group's ItemStyle and stores them through SetRect.
 * MouseOn and Paint then work from those stored rectangles. Painting casts Group to OutbarGroup
 * and Outbar to CustomOutbar, and uses the outbar's HitTest.ExactItem to decide whether the item
 * is hot.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MidaVan.Design;

namespace MidaVan
{
	[TypeConverter(typeof(ItemConverter))]
	public class OutbarItem : CustomOutbarItem
	{
		/// <summary>
		/// The selection block is drawn when the item is hot or is the group's selected item. A
		/// selected item is always filled with the pressed colour, even when it is not pressed.
		/// </summary>
		private void PaintImage(Graphics Graphics)
		{
			OutbarGroup o_group = Group as OutbarGroup;
			bool should_paint = (((CustomOutbar)Outbar).HitTest.ExactItem == this) ||
								(o_group.SelectedItem == this);
			bool is_pressed = Pressed || (o_group.SelectedItem == this);

			if (should_paint)
			{
				// Paint the item's block
				Rectangle b_rect = GetHotRect();

				// b_rect is passed by ref, so whatever each edge painter does to it sets the area
				// the fill below covers.
				switch(o_group.SelectionStyle)
				{
					case SelectionStyle.None: break;
					case SelectionStyle.Line: OutbarUtils.PaintEdgeLine(Graphics, ref b_rect, 
																				o_group.SelectionLineColor);
												break;
					case SelectionStyle.Normal: OutbarUtils.PaintEdgeNormal(Graphics, ref b_rect, false);
												break;
					case SelectionStyle.Button: OutbarUtils.PaintEdgeButton(Graphics, ref b_rect, false);
												break;
					case SelectionStyle.Flat: OutbarUtils.PaintEdgeFlat(Graphics, ref b_rect, false);
												break;
					case SelectionStyle.SuperFlat: OutbarUtils.PaintEdgeSuperFlat(Graphics, ref b_rect, false);
												break;
				}

				Color color = is_pressed ? o_group.SelectionPressedColor : o_group.SelectionColor;
				using (SolidBrush brush = new SolidBrush(color))
					Graphics.FillRectangle(brush, b_rect);
			}

			// Paint the image

			ImageList image_list = o_group.GetImageList();

			// A missing image list or an out-of-range index skips only the image; the selection
			// block is already painted.
			if ((image_list == null) ||
				(ImageIndex < 0) || (ImageIndex >= image_list.Images.Count))
				return;

			Image image = image_list.Images[ImageIndex];
			// The image is drawn at its own size, anchored at the top-left of ImageRect.
			Graphics.DrawImage(image, ImageRect.Location);
		}

		private void PaintCaption(Graphics graphics)
		{
			OutbarGroup o_group = Group as OutbarGroup;
			Color fore_color;
			// Disabled takes precedence over hot: a disabled item under the mouse still uses
			// DisabledForeColor.
			if (! Enabled)
				fore_color = this.DisabledForeColor;
			else
				if (((CustomOutbar)Outbar).HitTest.ExactItem == this)
					fore_color = o_group.SelectionFontColor;
				else
					fore_color = this.ForeColor;

			// The caption stays on one line, and text wider than CaptionRect is cut with an
			// ellipsis.
			StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
			sf.Trimming = StringTrimming.EllipsisCharacter;			
			 
			using (SolidBrush brush = new SolidBrush(fore_color))
				graphics.DrawString(Caption, Font, brush, CaptionRect, sf);
			sf.Dispose();
		}

		protected internal override bool MouseOn(Point Pt)
		{
			IOutbarGroup group = Group;
			// With extended selection the whole row is clickable. Otherwise only the caption, the
			// image or the area between them counts as a hit.
			if ((group is IGroupSelection) && ((IGroupSelection)group).ExtendedSelection)
				return ItemRect.Contains(Pt);

			bool ex_match = CaptionRect.Contains(Pt) || ImageRect.Contains(Pt);
			if (! ex_match)
			{
				Rectangle between_rect = GetBetweenArea();
				ex_match = between_rect.Contains(Pt);
			}
			return ex_match;
		}

		protected internal override void CalcSize(int Left, int Width, int Top)
		{
			// These start from the current rectangles, so an ItemStyle not handled below keeps the
			// previous layout.
			Rectangle item_rect = this.ItemRect, 
					  image_rect = this.ImageRect, 
					  caption_rect = this.CaptionRect;
			
			Size image_size = this.GetImageSize();
			Size caption_size = OutbarUtils.GetTextSize(Outbar as Control, Caption, Font, Width);

			IOutbarGroup group = Group;
			switch (group.ItemStyle)
			{
				case ItemStyle.LargeIcons:
				case ItemStyle.SmallIcons:
					image_rect = new Rectangle(Left, Top, image_size.Width, image_size.Height);
					caption_rect = Rectangle.Empty;
					item_rect = image_rect;
					break;
				case ItemStyle.LargeIconsText:
					// The image sits at Top and the caption goes below it after a fixed gap, both
					// centred in Width. For example, with Top=10 and a 32-pixel image, the caption
					// starts at 42 + DefaultImageTextSize.
					image_rect = new Rectangle(0, Top, image_size.Width, image_size.Height);
					Top += image_size.Height + Consts.DefaultImageTextSize;
					caption_rect = new Rectangle(0, Top, caption_size.Width, caption_size.Height);
					OutbarUtils.HCenterRect(ref image_rect, Width);
					OutbarUtils.HCenterRect(ref caption_rect, Width);
					item_rect = new Rectangle(0, Math.Min(image_rect.Top, caption_rect.Top), 
											  Width, image_rect.Height + 
													 Consts.DefaultImageTextSize + 
													 caption_rect.Height);
					break;
				case ItemStyle.SmallIconsText:
					// The row is as tall as the larger of image and caption. The image starts
					// after the edge plus two drag-arrow widths, and both are centred vertically
					// in the row.
					int item_height = Math.Max(image_size.Height, caption_size.Height);
					item_rect = new Rectangle(0, Top, Width, item_height);
					int left_pos = Consts.DefaultEdgeMaxSize + 
								   Consts.DefaultDragArrowSize * 2;
					image_rect = new Rectangle(left_pos, Top, image_size.Width, image_size.Height);
					left_pos += image_size.Width + Consts.DefaultImageTextSize;
					caption_rect = new Rectangle(left_pos, Top, caption_size.Width, caption_size.Height);
					OutbarUtils.VCenterRect(ref image_rect, item_height);
					OutbarUtils.VCenterRect(ref caption_rect, item_height);
					break;
			}

			// Clips an overlong caption to the available width. For example, Right=130 with
			// Width=120 reduces the width by 10.
			if (caption_rect.Right > Width)
				caption_rect.Width -= caption_rect.Right - Width;

			SetRect(item_rect, image_rect, caption_rect);
		}

		public override void Paint(Graphics Graphics)
		{
			// The image and block go first so the caption is drawn on top of the selection fill.
			PaintImage(Graphics);
			PaintCaption(Graphics);
		}
	}
}
