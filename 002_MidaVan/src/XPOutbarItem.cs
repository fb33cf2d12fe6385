/*
 * Lays out and paints one outbar item as an optional image on the left and a single-line caption
 * to its right, both vertically centred in a line. CalcSize must run first: it measures the image
 * and caption, builds the item, image and caption rectangles, and stores them with SetRect. Paint
 * then draws from those stored rectangles. The caption is drawn in a hot style when the owning
 * outbar's hit test points at this exact item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using MidaVan.Design;

namespace MidaVan
{
	[TypeConverter(typeof(XPItemConverter))]
	public class XPOutbarItem : CustomOutbarItem
	{
		void PaintCaption(Graphics Graphics)
		{
			XPOutbar Outbar = this.Outbar as XPOutbar;
			// Hot only when this exact item is under the hit test, the item is enabled and the
			// outbar has hot tracking on.
			bool HotItem = Outbar.HitTest.ExactItem == this && Enabled && Outbar.HotTrack;
			Color CaptionColor;
			Font CaptionFont = Font;
			if (HotItem)
			{
				CaptionColor = XPThemes.GetGroupItemCaptionColor(true);
				// This underlined font is created only in the hot case, so it is disposed below
				// only then; the item's own Font is left alone.
				CaptionFont = new Font(CaptionFont.Name, CaptionFont.Size, CaptionFont.Style | FontStyle.Underline);
			}
			else
				if (Enabled)
				CaptionColor = XPThemes.GetGroupItemCaptionColor(false);
			else
				CaptionColor = DisabledForeColor;

			using (SolidBrush CaptionBrush = new SolidBrush(CaptionColor))
			using (StringFormat CaptionFormat = new StringFormat(StringFormatFlags.NoWrap))
				Graphics.DrawString(Caption, CaptionFont, CaptionBrush, CaptionRect, CaptionFormat);
			if (HotItem)
				CaptionFont.Dispose();
		}

		void PaintImage(Graphics Graphics)
		{
			ImageList Imgs = Group.GetImageList();
			// These are the same checks GetImageSize uses, so a missing list or an out-of-range
			// index draws nothing and takes no space.
			if (Imgs == null || ImageIndex < 0 || ImageIndex >= Imgs.Images.Count)
				return;

			Image Img = Imgs.Images[ImageIndex];
			Graphics.DrawImage(Img, ImageRect.Location);
		

		}


		protected internal override void CalcSize(int Left, int Top, int Width)
		{

			Rectangle NewItemRect = ItemRect;
			Rectangle NewImageRect = ImageRect;
			Rectangle NewCaptionRect = CaptionRect;

			CustomOutbar Outbar = this.Outbar as CustomOutbar;
			
			Size ImageSize = GetImageSize();
			Size TextSize = OutbarUtils.GetTextSize(this.Outbar as Control, Caption, Font, Width);
			TextSize.Height = Math.Max(TextSize.Height, Font.Height);

			// For example, a 16-pixel image, 13-pixel text and BorderSize 2 give 16 + 4 = 20.
			int LineHeight = Math.Max(ImageSize.Height, TextSize.Height) + Outbar.BorderSize * 2;

			NewItemRect = new Rectangle(Left, Top, Width, LineHeight);
			NewImageRect = new Rectangle(Left, Top, ImageSize.Width, ImageSize.Height);
			OutbarUtils.VCenterRect(ref NewImageRect, LineHeight);

			
			// The caption starts one BorderSize after the image; with no image it starts at Left
			// and gets the full width.
			if (ImageSize.Width > 0)
				NewCaptionRect = new Rectangle(Left + ImageSize.Width + Outbar.BorderSize, Top,
					Width - ImageSize.Width - Outbar.BorderSize, TextSize.Height);
			else
				NewCaptionRect = new Rectangle(Left, Top, Width, TextSize.Height);

			OutbarUtils.VCenterRect(ref NewCaptionRect, LineHeight);

			// After centring, the width is cut to the measured text, so the caption rectangle
			// covers only the text itself.
			NewCaptionRect.Width = TextSize.Width;
			OutbarUtils.FixRectByRect(ref NewCaptionRect, NewItemRect);

			SetRect(NewItemRect, NewImageRect, NewCaptionRect);
		}

		protected internal override Rectangle GetBetweenArea()
		{
			Rectangle Bounds = new Rectangle(ImageRect.Right, ImageRect.Top,
				CaptionRect.Left - ImageRect.Right, ImageRect.Height);

			// When the image starts higher than the caption, the gap takes the caption's vertical
			// span instead, e.g. image top 2 and caption top 5 give Y 5.
			if (Bounds.Top < CaptionRect.Top)
			{
				Bounds.Y = CaptionRect.Y;
				Bounds.Height = CaptionRect.Height;
			}
			return Bounds;
		}

		protected internal override Size GetImageSize()
		{
			ImageList Imgs = Group.GetImageList();
			if (Imgs == null || ImageIndex < 0 || ImageIndex >= Imgs.Images.Count)
				return new Size(0, 0);
			else
				return new Size(Imgs.ImageSize.Width, Imgs.ImageSize.Height);
		}


		protected internal override Rectangle GetInvalidateRect()
		{
			// Only the caption area is returned for repainting.
			return CaptionRect;
		}

		protected internal int CalcHeight()
		{
			Size ImageDims = GetImageSize();
			// Unlike CalcSize, this uses the font height alone, not the measured caption.
			int TextHeight = this.Font.Height;

			return Math.Max(ImageDims.Height, TextHeight) + ((CustomOutbar)this.Outbar).BorderSize * 2;
		}

		public override void Paint(Graphics Graphics)
		{
			PaintImage(Graphics);
			PaintCaption(Graphics);
		}

		[Browsable(false)]
		public new Color ForeColor
		{
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}

		[Browsable(false)]
		public new bool ParentForeColor
		{
			get { return base.ParentForeColor; }
			set { base.ParentForeColor = value; }
		}

	}
}
