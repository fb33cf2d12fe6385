using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using MidaVan.Design;

namespace MidaVan
{
	/// <summary>
	/// The XP-style bar: every group shows its header, and below it, while expanded, its items,
	/// one XPOutbarItem a row. Groups taller than the bar scroll with its scroll bar. With
	/// UseFading on, a group's items fade in and out as it expands and collapses.
	/// </summary>
	[Designer(typeof(OutbarDesigner))]
	[ToolboxItem(true)]
	public class XPOutbar : CustomOutbar, IXPOutbar
	{
		#region Data
		private bool useFading;
		private int scrollOffset;
		private int groupsHeight;
		private XPOutbarGroup fadingGroup;
		#endregion


		#region Construction
		public XPOutbar()
		{
			ItemSpace = Consts.DefaultXPItemSpace;
			HeaderForeColor = Consts.DefaultXPHeaderForeColor;
			ItemsForeColor = Consts.DefaultXPItemsForeColor;
			ScrollType = ScrollType.ScrollBar;
		}

		protected override IOutbarGroups CreateGroups()
		{
			return new CustomOutbarGroups(this);
		}

		protected override Type GetTypeOfItem()
		{
			return typeof(XPOutbarItem);
		}
		#endregion


		#region Layout
		/// <summary>
		/// The padding of an item row and of the items area.
		/// </summary>
		protected internal override int BorderSize
		{
			get { return Consts.DefaultXPBorderSize; }
		}

		/// <summary>
		/// Stacks the groups DefaultGroupSpaceY apart and DefaultGroupSpaceX in from the sides,
		/// shifted up by the scrolled distance, which is kept within what the groups need.
		/// </summary>
		protected internal override void CalcRect()
		{
			Rectangle r = ClientRect;
			int width = r.Width - Consts.DefaultGroupSpaceX * 2 - (NeedScroll ? SystemInformation.VerticalScrollBarWidth : 0);
			int y = r.Top + Consts.DefaultGroupSpaceY - scrollOffset;
			foreach (XPOutbarGroup group in Groups)
			{
				group.CalcSize(width);
				group.CalcLocation(r.Left + Consts.DefaultGroupSpaceX, y);
				y += group.HeaderHeight + group.ItemsHeight + Consts.DefaultGroupSpaceY;
			}
			groupsHeight = y + scrollOffset - r.Top;

			int maxOffset = Math.Max(0, groupsHeight - r.Height);
			if (scrollOffset > maxOffset)
			{
				scrollOffset = maxOffset;
				CalcRect();
				return;
			}
			ResetHotItems(false);
		}

		public override void ResetScrollType()
		{
			ScrollType = ScrollType.ScrollBar;
		}
		#endregion


		#region Scrolling
		protected internal override bool NeedScrollBar()
		{
			return groupsHeight > ClientRect.Height;
		}

		protected internal override void UpdateScrollbarPosition()
		{
			Rectangle r = ClientRect;
			ScrollBar.Location = new Point(r.Right - SystemInformation.VerticalScrollBarWidth, r.Top);
			ScrollBar.Size = new Size(SystemInformation.VerticalScrollBarWidth, r.Height);
		}

		protected internal override void UpdateScrollbarSize()
		{
			ScrollBar.Maximum = Math.Max(groupsHeight - 1, 0);
			ScrollBar.LargeChange = Math.Max(ClientRect.Height, 1);
			ScrollBar.SmallChange = Consts.DefaultScrollBarChange;
			ScrollBar.Value = Math.Min(scrollOffset, ScrollBar.Maximum);
		}

		protected internal override void OnScroll(object sender, ScrollEventArgs args)
		{
			scrollOffset = args.NewValue;
			CalcRect();
			Invalidate();
		}
		#endregion


		#region Fading
		[Category("Outbar"),
		DefaultValue(false)]
		public bool UseFading
		{
			get { return useFading; }
			set { useFading = value; }
		}

		/// <summary>
		/// The group whose items are fading in, which its Paint leaves out meanwhile.
		/// </summary>
		protected internal XPOutbarGroup FadingGroup
		{
			get { return fadingGroup; }
		}

		/// <summary>
		/// Fades the group's items area in or out over ScrollCount frames of at least ScrollTime
		/// milliseconds each, drawn straight to the screen. A fade in first paints the rest of the
		/// bar in its new layout; the frames then raise the items' opacity from the background.
		/// </summary>
		protected internal void Fade(XPOutbarGroup Group, bool FadeIn)
		{
			Rectangle rect = Rectangle.Intersect(Group.ItemsRect, ClientRect);
			if (!useFading || DesignMode || !IsHandleCreated || !Visible || rect.Width <= 0 || rect.Height <= 0)
				return;

			if (FadeIn)
			{
				fadingGroup = Group;
				Invalidate();
				Update();
			}
			try
			{
				using (Bitmap back = new Bitmap(rect.Width, rect.Height))
				using (Bitmap front = new Bitmap(rect.Width, rect.Height))
				using (Graphics graphics = CreateGraphics())
				{
					using (Graphics backGraphics = Graphics.FromImage(back))
					using (Graphics frontGraphics = Graphics.FromImage(front))
					{
						backGraphics.TranslateTransform(-rect.X, -rect.Y);
						PaintBackground(backGraphics, rect);
						frontGraphics.TranslateTransform(-rect.X, -rect.Y);
						PaintBackground(frontGraphics, rect);
						Group.PaintItemsArea(frontGraphics);
					}

					ImageAttributes attributes = new ImageAttributes();
					ColorMatrix matrix = new ColorMatrix();
					for (int i = 1; i <= ScrollCount; i++)
					{
						long begin = DateTime.Now.Ticks;

						matrix.Matrix33 = FadeIn ? (float)i / ScrollCount : 1 - (float)i / ScrollCount;
						attributes.SetColorMatrix(matrix);
						graphics.DrawImageUnscaled(back, rect.Location);
						graphics.DrawImage(front, rect, 0, 0, rect.Width, rect.Height, GraphicsUnit.Pixel, attributes);
						FinishFrame(graphics, begin);
					}
				}
			}
			finally
			{
				fadingGroup = null;
				InvalidateRect(rect);
			}
		}
		#endregion


		#region DragDrop
		/// <summary>
		/// Every expanded group shows its items, so the drop goes to the group under the pointer:
		/// it becomes the drag target without the events of a group change.
		/// </summary>
		protected internal override bool DoUpdateDragPlace(int X, int Y)
		{
			if (HitTest.Group != null && HitTest.Group != SelectedGroup)
			{
				DragPlace = -1;
				SelectedGroupIndex = Groups.IndexOf(HitTest.Group);
			}
			return false;
		}

		/// <summary>
		/// A header hovered during a drag expands its group, which then takes the drop.
		/// </summary>
		protected internal override void ChangeScrollGroup(IOutbarGroup Group)
		{
			SelectedGroupIndex = Groups.IndexOf(Group);
			((XPOutbarGroup)Group).Expanded = true;
		}
		#endregion
	}
}
