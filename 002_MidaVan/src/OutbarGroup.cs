/*
 * Lays out, scrolls and paints one group of the bar: a header with an image and a caption, a block
 * of items arranged in rows, and up and down scroll buttons. CalcSize measures the header, the
 * items and the buttons from the group's own origin, and CalcLocation then offsets them to their
 * place in the control, so CalcSize has to run first. OnScroll, Scroll and MakeVisible each pick a
 * new top item and pass it to SetTopItem, which shifts every item and updates button visibility
 * and the visible row count. Style and selection settings follow the bar's values through
 * per-setting parent flags that GroupsChanged reads.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MidaVan.Design;

namespace MidaVan
{

	[TypeConverter(typeof(GroupConverter))]
	public class OutbarGroup : CustomOutbarGroup, IGroupSelectionEx, IOutbarGroupEx, IGroupEventsEx
	{
		private GroupStyle groupStyle = GroupStyle.SuperFlat;
		private GroupStyle groupHotStyle = GroupStyle.Normal;
		private bool readOnly = false;

		/// <summary>
		/// While a parent flag is true, GroupsChanged copies the bar's matching value into the
		/// field beside it; a public setter that changes the value sets the flag false.
		/// </summary>
		private bool parentGroupStyle = true;
		private bool parentGroupHotStyle = true;
		private bool parentReadOnly = true;

		/// <summary>
		/// Button rectangles are built relative to the group in CalcSize and moved into control
		/// coordinates by CalcLocation.
		/// </summary>
		private Rectangle buttonDownRect;
		private bool buttonDownPressed;
		private bool buttonDownVisible;

		private Rectangle buttonUpRect;
		private bool buttonUpPressed;
		private bool buttonUpVisible;

		private bool pressed;

		/// <summary>
		/// CalcItemsSize counts the rows and sets visibleRows equal to totalRows. SetTopItem lowers
		/// visibleRows when the items run past the bottom, and NeedScrollBar detects that
		/// difference.
		/// </summary>
		private int totalRows;

		private int visibleRows;

		private SelectionStyle selectionStyle = SelectionStyle.Line;
		private Color selectionColor = Consts.DefaultSelectionColor;
		private Color selectionFontColor = Consts.DefaultSelectionFontColor;
		private Color selectionLineColor = Consts.DefaultSelectionLineColor;
		private Color selectionPressedColor = Consts.DefaultSelectionPressedColor;

		private bool extendedSelection = false;
		private bool sunkSelected = false;

		private bool parentSelectionStyle = true;
		private bool parentSelectionColor = true;
		private bool parentSelectionFontColor = true;
		private bool parentSelectionLineColor = true;
		private bool parentSelectionPressedColor = true;

		private bool parentExtendedSelection = true;
		private bool parentSunkSelected = true;

		[Category("Group")]
		public event GroupCaptionOperationEventHandler GroupCaptionChanging;
		[Category("Group")]
		public event GroupEventHandler GroupCaptionChangeComplete;

		public OutbarGroup()
		{
		}

		/// <summary>
		/// True when no item from Index back to the first has a smaller Top, meaning the item sits
		/// on the first row; with several icons per row, every first-row item passes.
		/// </summary>
		private bool IsTopIndex(int Index)
		{
			int top = Items[Index].ItemRect.Top;

			for (int i=Index;i >= 0;i--) 
				if (Items[i].ItemRect.Top < top)
					return false;
			return true;
		}

		/// <summary>
		/// Every item gets the same Left/Top pair: SetTopItemInternal passes a vertical delta here,
		/// while CalcLocation passes an absolute origin.
		/// </summary>
		private void CalcItemsLocation(int Left, int Top)
		{
			foreach (OutbarItem Item in Items) 
				Item.CalcLocation(Left, Top);
		}

		/// <summary>
		/// Makes Item the top item, then checks whether the list overflows the items area from
		/// there. If a later item's bottom crosses the limit, Item stays on top, the down button
		/// shows and visibleRows becomes the number of rows that fit. Otherwise everything below
		/// fits, the down button hides, and earlier items are pulled back in while they fit,
		/// filling the space below the last item. A null Item leaves everything unchanged.
		/// </summary>
		private void SetTopItem(IOutbarItem Item)
		{
			if (Item == null) return;

			SetTopItemInternal(Item);

			int index = Items.IndexOf(Item);
			int h = 0;
			// An item whose bottom goes past this line, which is ItemSpace above the bottom of the
			// items area, does not fully fit.
			int y = ItemsRect.Bottom - ItemSpace;
			// Дошли до верха
			ButtonUpVisible = !IsTopIndex(index);

			int rows = 0;
			int lastTop = 0;

			// Пытаемся спустится вниз, сколько можно по полной
			for (int i=index;i < Items.Count;i++) 
			{
				IOutbarItem NextItem = Items[i];
				if (NextItem.ItemRect.Bottom > y) 
				{
					// Дошли до низа
					SetTopItemInternal(Item);
					ButtonDownVisible = true;
					// Rows above the top item, and the row that crosses the line, are not counted,
					// so visibleRows drops below totalRows and NeedScrollBar turns true.
					visibleRows = rows;
					return;
				}
				else
				{
					h = NextItem.ItemRect.Bottom;
					if (NextItem.ItemRect.Top > lastTop) 
						rows ++;
					lastTop = NextItem.ItemRect.Top;
				}
			} 

			ButtonDownVisible = false;

			// Поднимаемся сколько можно, до превышения
			int sz = ItemsRect.Height - ItemSpace * 2;
			// With an ItemsRect height of 200 and an ItemSpace of 4, the limit is 192. If the last
			// bottom h is 300, an item with Top 140 (160 apart) is taken, and one with Top 100
			// (200 apart) ends the walk.
			for (int i=index;i >= 0;i--) 
			{
				IOutbarItem PrevItem = Items[i];
				if ((h - PrevItem.ItemRect.Top) < sz) 
				{
					Item = PrevItem;
				}
				else 
					break;
			} 

			// The list is shifted so the chosen earlier item takes the old top's position; on this
			// path visibleRows keeps the value it had before the call.
			SetTopItemInternal(Item);
		}

		/// <summary>
		/// Every scroll path goes through here: the items are repositioned, then the whole items
		/// area repaints, since any item may have moved.
		/// </summary>
		private void UpdateTopItem(IOutbarItem value)
		{
			SetTopItem(value);
			InvalidateRect(ItemsRect);
		}

		private void PaintCaption(Graphics Graphics)
		{
			Outbar outbar = this.Outbar as Outbar;

			StringFormat stringFormat = new StringFormat(StringFormatFlags.NoClip);
			stringFormat.Alignment = CaptionAlignment;

			Color color;
			// A dragged group gets the drag caption colour. Otherwise it gets the hot-track colour
			// while hot tracking is on and the bar's current hit test names this group as
			// ExactGroup.
			if (outbar.DragGroup != this) 
				if (outbar.HotTrack && (outbar.HitTest.ExactGroup == this))
					color = outbar.HotTrackColor;
				else
					color = HeaderForeColor;
			else
				color = DragCaptionFontColor;

			stringFormat.Trimming = StringTrimming.EllipsisCharacter;
			using (SolidBrush brush = new SolidBrush(color))
				Graphics.DrawString(Caption, Font, brush, CaptionRect, stringFormat);
			stringFormat.Dispose();
		}

		private void PaintHeader(Graphics Graphics)
		{
			Outbar outbar = this.Outbar as Outbar;

			// PaintEdge takes the rectangle by reference, so it works on this copy, and the fill
			// below uses Rect as PaintEdge leaves it.
			Rectangle Rect = new Rectangle(HeaderRect.Location, HeaderRect.Size);
			GroupStyle style;
			// The hot style shows while this header is under the mouse, unless a press recorded on
			// another group is under way. A press on this header keeps it hot even after the mouse
			// leaves.
			if ((outbar.HitTest.ExactGroup == this && outbar.MouseDownHitTest.ExactGroup == null) ||
				(outbar.MouseDownHitTest.ExactGroup == this))
				style = groupHotStyle;
			else
				style = groupStyle;

			outbar.PaintEdge(Graphics, style, ref Rect, pressed);

			Color HeaderColor = this.Outbar.DragGroup == this ? DragCaptionColor : HeaderBackColor;

			using (SolidBrush brush = new SolidBrush(HeaderColor))
				Graphics.FillRectangle(brush, Rect);
		}

		private void PaintImage(Graphics Graphics)
		{
			ImageList images = (this.Outbar as Outbar).GroupImages;
			// A missing image list, or an ImageIndex outside it, draws nothing rather than
			// throwing.
			if (images == null || ImageIndex < 0 || ImageIndex >= images.Images.Count) return;

			Image image = images.Images[ImageIndex];

			Graphics.DrawImage(image, ImageRect.Location);
		}

		/// <summary>
		/// True for the selected group and for the group directly after it, since with the buttons
		/// in the headers the selected group's down button lies over that next header. Example:
		/// with the selected group at index 2, groups 2 and 3 return true.
		/// </summary>
		private bool DrawButtonInHeader()
		{
			IOutbar outbar = this.Outbar;
			if (outbar.SelectedGroup == this) 
				return true;

			int indexOfCurrentGroup = outbar.Groups.IndexOf(this);
			int indexOfActiveGroup = outbar.Groups.IndexOf(outbar.SelectedGroup);

			return (indexOfCurrentGroup == (indexOfActiveGroup + 1));
		}

		/// <summary>
		/// Passes each item its left, the width and its y, working from just below the header, and
		/// counts the rows. Icon styles put several items per row, reserve DefaultDragArrowSize at
		/// the top and left, and fail with InvalidOperationException when there is no image list.
		/// Other styles put one item per row.
		/// </summary>
		private void CalcItemsSize(int Width)
		{
			int y = HeaderRect.Height + ItemSpace;
			int top = ItemSpace;
			int ItemsPerRow;

			ImageList ImageList = GetImageList();

			// Сколько элементов на одном ряду?
			if (ItemStyle == ItemStyle.LargeIcons || 
				ItemStyle == ItemStyle.SmallIcons) 
			{
				y += Consts.DefaultDragArrowSize;
				top += Consts.DefaultDragArrowSize;
				if (ImageList == null) 
					throw(new InvalidOperationException());
				// Width 200, arrow 10, ItemSpace 4 and 32-pixel images give (200 - 20 - 8) / 40 =
				// 4 items per row. A result of 0 still places one item per row, since inRow
				// reaches 1 before the check.
				ItemsPerRow = (Width - Consts.DefaultDragArrowSize*2 - ItemSpace*2) / (ImageList.ImageSize.Width + ItemSpace*2);
			}
			else
				ItemsPerRow = 1;

			// Размещаем по строкам
			int inRow = 0;
			// Each row starts at the same inset as the top margin, which for icon styles is the
			// arrow size plus ItemSpace.
			int left = top;
			totalRows = 0;
			foreach (CustomOutbarItem Item in Items) 
			{
				Item.CalcSize(left, Width, y);

				inRow ++;

				// With one item per row, inRow reaches 1 at once, so this branch and its ImageList
				// access never run for list styles, where ImageList may be null.
				if (inRow < ItemsPerRow) 
					left += ImageList.ImageSize.Width + ItemSpace * 2;
				else 
				{
					// The row height comes from the item that closes the row: with 48-pixel items
					// and an ItemSpace of 4, the next row starts 56 pixels lower.
					y += Item.Height + ItemSpace * 2;
					left = top;
					inRow = 0;
					totalRows ++;
				}
			}
			// A last row that is only partly filled is a row too.
			if (inRow > 0)
				totalRows ++;

			// Before any scrolling, every row counts as visible.
			visibleRows = totalRows;
		}

		/// <summary>
		/// Lays out the header, the items and the two scroll buttons from the group's origin. The
		/// buttons take the bar's button size at the right, ScrollButtonsDistance in from the
		/// edge: the up button below the header, or in the header itself when the bar puts them
		/// there. CalcLocation sets the down button's Y.
		/// </summary>
		protected internal override void CalcSize(int Width)
		{
			base.CalcSize(Width);
			CalcItemsSize(Width);

			Outbar ParentOutbar = this.Outbar as Outbar;
			Size ButtonSize = ParentOutbar.GetButtonSize();
			Point ScrollButtonsDistance = ParentOutbar.ScrollButtonsDistance;
			int left = Width - ScrollButtonsDistance.X - ButtonSize.Width;
			// With a 24-pixel header and a ScrollButtonsDistance.Y of 2, the up button's top is
			// 26; in header mode it sits at the header's own top.
			int top = ParentOutbar.ScrollButtonsInHeader ? 0 : HeaderRect.Height + ScrollButtonsDistance.Y;

			buttonUpRect = new Rectangle(left, top, ButtonSize.Width, ButtonSize.Height);
			buttonDownRect = new Rectangle(left, 0, ButtonSize.Width, ButtonSize.Height);
		}

		protected override IOutbarItems CreateItems()
		{
			return new OutbarItems(this);
		}

		protected internal bool NeedScrollBar()
		{
			return totalRows > visibleRows;
		}

		/// <summary>
		/// NewValue is treated as a row number: each change of Top between consecutive items counts
		/// one row, and the first item of the row reached becomes the top. With 3 icons per row, a
		/// NewValue of 2 selects the item at index 6. A value beyond the last row falls through to
		/// the last item, and SetTopItem then pulls earlier items in until the area is filled.
		/// </summary>
		protected internal void OnScroll(Object sender, ScrollEventArgs args)
		{
			// An empty group has nothing to scroll, and Items[0] below needs at least one item.
			if (Items.Count == 0) return;

			int value = args.NewValue;

			if (value <= 0)
				UpdateTopItem(Items[0]);
			else
			{
				//Scroll down
				int lastTop = Items[0].ItemRect.Top;
				foreach (IOutbarItem Item in Items) 
				{
					if (Item.ItemRect.Top != lastTop) 
					{
						value --;
						if (value == 0) 
						{
							UpdateTopItem(Item);
							return;
						}
					}

					lastTop = Item.ItemRect.Top;
				}

				UpdateTopItem(Items[Items.Count-1]);
			}
		}

		/// <summary>
		/// Records where the current top item sits (0 if there is none), lets the base switch the
		/// top item, then moves every item by the difference so the new top lands on that spot.
		/// Example: with the old top at 30 and the new top at 130, every item moves up by 100.
		/// </summary>
		protected internal override void SetTopItemInternal(IOutbarItem Item)
		{
			int TopBound = TopItem == null ? 0 : TopItem.ItemRect.Top;

			base.SetTopItemInternal(Item);

			CalcItemsLocation(0, TopBound - TopItem.ItemRect.Top);
		}


		protected internal virtual void Scroll(int Delta)
		{
			// A Delta of 0 would never leave the top item's index, so the method returns early.
			if (Delta == 0) return;

			int top = TopItem.ItemRect.Top;

			int index = Items.IndexOf(TopItem);
			// Steps from the top item by Delta until it finds an item with a different Top, which
			// is the nearest item of the adjacent row in that direction. Example: with 4 icons per
			// row, top index 0 and Delta 1, items 1 to 3 share its Top, so item 4 becomes the top.
			// At either end no such item exists and nothing changes.
			for (int i=index;i>= 0 && i < Items.Count;i += Delta) 
			{
				IOutbarItem Item = Items[i];
				if (Item.ItemRect.Top != top) 
				{
					UpdateTopItem(Item);
					break;
				}
			}
		}

		protected internal override bool ButtonInHitTest(Point Pt, ref HitTest HitTest)
		{
			// The up button is tested first; a hit sets both its own flag and the general Button
			// flag.
			if (ButtonUpRect.Contains(Pt)) 
			{
				HitTest.HitTests |= HitTests.ButtonUp;
				HitTest.HitTests |= HitTests.Button;
				return true;
			}
			else if (ButtonDownRect.Contains(Pt)) 
			{
				HitTest.HitTests |= HitTests.ButtonDown;
				HitTest.HitTests |= HitTests.Button;
				return true;
			}
			return false;
		}

		protected internal void PaintButtons(Graphics Graphics)
		{
			Outbar outbar = (this.Outbar as Outbar);
			// Buttons are drawn only in ScrollButtons mode, and they use the normal group style
			// even while the header is hot.
			if (outbar.ScrollType == ScrollType.ScrollButtons)
				outbar.PaintScrollButtons(Graphics, 
					ButtonUpRect, ButtonDownRect, 
					ButtonUpVisible,
					ButtonDownVisible,
					ButtonUpPressed,
					ButtonDownPressed,
					AllowDrawButtons(),
					outbar.ScrollButtonsInHeader,
					groupStyle);
		}

		protected internal void PaintItems(Graphics graphics)
		{
			// Only the selected group shows its items.
			if (this.Outbar.SelectedGroup != this) 
				return;

			PaintItemsInternal(graphics);
		}

		/// <summary>
		/// Moves the rectangles that CalcSize produced by (Left, Top) and gives the items area the
		/// height the caller allots. It then places the down button, repositions the items while
		/// keeping the current scroll, and re-runs SetTopItem, because a new height can change what
		/// fits.
		/// </summary>
		protected internal void CalcLocation(int Left, int Top, int ItemsHeight)
		{
			buttonUpRect.Offset(Left, Top);
			// Only the horizontal offset applies, since the button's Y is set outright below.
			buttonDownRect.Offset(Left, 0);

			// The properties yield Rectangle values, so the offsets are applied to these copies
			// and stored back with SetRect.
			Rectangle CaptionRect = this.CaptionRect;
			Rectangle HeaderRect = this.HeaderRect;
			Rectangle ImageRect = this.ImageRect;
			Rectangle ItemsRect = this.ItemsRect;

			CaptionRect.Offset(Left, Top);
			HeaderRect.Offset(Left, Top);
			ImageRect.Offset(Left, Top);
			ItemsRect.Offset(Left, Top);
			ItemsRect.Height = ItemsHeight;

			SetRect(ItemsRect, ImageRect, CaptionRect, HeaderRect);

			Outbar ParentOutbar = this.Outbar as Outbar;
			Point ScrollButtonsDistance = ParentOutbar.ScrollButtonsDistance;
			// In header mode, the last group's down button sits inside its own items area, one
			// header height above the bottom; for any other group it sits GroupSpace below the
			// items area, in the next group's header. Without header mode, the button is placed
			// ScrollButtonsDistance.Y above the items area's bottom.
			if (ParentOutbar.ScrollButtonsInHeader) 
				if (IsLastItem()) 
					buttonDownRect.Y = ItemsRect.Bottom - HeaderRect.Height;
				else
					buttonDownRect.Y = ItemsRect.Bottom + ParentOutbar.GroupSpace;
			else
				buttonDownRect.Y = ItemsRect.Bottom - ScrollButtonsDistance.Y - buttonDownRect.Height;

			// Top is reduced by the top item's distance from the first item (with tops at 240 and
			// 40, by 200), so a scrolled list stays scrolled after the move.
			if (TopItem != null) 
				Top -= TopItem.ItemRect.Top - Items[0].ItemRect.Top;
			CalcItemsLocation(Left, Top);
			SetTopItem(TopItem);
		}

		protected internal bool AllowDrawButtons()
		{
			Outbar ParentOutbar = this.Outbar as Outbar;
			// In header mode only the selected group draws buttons; otherwise a group draws them
			// whenever its items area has some height.
			if (ParentOutbar.ScrollButtonsInHeader)
				return (ParentOutbar.SelectedGroup == this);

			// Есть ли высота для отрисовки элементов
			return (ItemsRect.Height > 0);
		}

		// Показывать ли сейчас кнопку ButtonDown или она скрыта из-за того, что элементы
		// все уже видны?
		protected internal bool IsButtonDownShowing()
		{
			Outbar ParentOutbar = this.Outbar as Outbar;
			if (!AllowDrawButtons()) return false;
			// With HideScrollBar off, the button stays shown even when there is nothing to scroll.
			return buttonDownVisible || !ParentOutbar.HideScrollBar;
		}

		// Показывать ли сейчас кнопку ButtonUp или она скрыта из-за того, что элементы
		// все уже видны?
		protected internal bool IsButtonUpShowing()
		{
			Outbar ParentOutbar = this.Outbar as Outbar;
			if (!AllowDrawButtons()) return false;
			return buttonUpVisible || !ParentOutbar.HideScrollBar;
		}

		/// <summary>
		/// Adds the visible buttons to the group's hit area, which matters because the down button
		/// can lie below ItemsRect.
		/// </summary>
		protected internal override bool MouseOn(Point Pt)
		{
			return base.MouseOn(Pt) ||
				(IsButtonUpShowing() && buttonUpRect.Contains(Pt)) ||
				(IsButtonDownShowing() && buttonDownRect.Contains(Pt));
		}

		protected internal void UpdateGroupHotStyle(GroupStyle value)
		{
			groupHotStyle = value;

			// Repaints only while the hit test is on this group; otherwise the new hot style shows
			// at the next repaint.
			Outbar outbar = this.Outbar as Outbar;
			if (outbar != null)
				if (outbar.HitTest.ExactGroup == this)
					InvalidateRect(HeaderRect);
		}

		protected internal void UpdateGroupStyle(GroupStyle value)
		{
			groupStyle = value;
			if (Outbar != null) 
				InvalidateRect(HeaderRect);
		}

		protected internal void UpdateReadOnly(bool value)
		{
			// Nothing in this class's painting reads the flag, so no repaint follows.
			readOnly = value; 
		}

		protected internal void PaintGroup(Graphics Graphics)
		{
			PaintHeader(Graphics);
			PaintImage(Graphics);
			PaintCaption(Graphics);
		}

		/// <summary>
		/// Writes each field directly while its parent flag is true, skipping the Update methods
		/// and their repaints.
		/// </summary>
		protected internal override void GroupsChanged()
		{
			base.GroupsChanged();

			Outbar ParentOutbar = this.Outbar as Outbar;
			// A group that is not attached to an Outbar keeps its own values.
			if (ParentOutbar == null) return;

			if (parentGroupStyle)
				groupStyle = ParentOutbar.GroupStyle;
			if (parentGroupHotStyle)
				groupHotStyle = ParentOutbar.GroupHotStyle;
			if (parentReadOnly)
				readOnly = ParentOutbar.GroupsReadOnly;

			if (parentSelectionStyle)
				selectionStyle = ParentOutbar.SelectionStyle;
			if (parentSelectionColor)
				selectionColor = ParentOutbar.SelectionColor;
			if (parentSelectionFontColor)
				selectionFontColor = ParentOutbar.SelectionFontColor;
			if (parentSelectionLineColor)
				selectionLineColor = ParentOutbar.SelectionLineColor;
			if (parentSelectionPressedColor)
				selectionPressedColor = ParentOutbar.SelectionPressedColor;

			if (parentExtendedSelection)
				extendedSelection = ParentOutbar.ExtendedSelection;
			if (parentSunkSelected)
				sunkSelected = ParentOutbar.SunkSelected;

		}

		public override void Paint(Graphics graphics)
		{
			PaintGroup(graphics);
			PaintItems(graphics);	
			PaintButtons(graphics);
			// With the buttons in the headers, the selected group's down button lies in the next
			// header, which has just been painted over it.
			Outbar outbar = this.Outbar as Outbar;
			// SelectedGroup is cast to OutbarGroup to reach its PaintButtons.
			if (outbar.ScrollButtonsInHeader && outbar.SelectedGroup != this && DrawButtonInHeader())
				((OutbarGroup)outbar.SelectedGroup).PaintButtons(graphics);
		}

		/// <summary>
		/// The reset goes through the public setter, which sets the parent flag false only when the
		/// value actually changes; resetting a value that already matches leaves the flag alone.
		/// </summary>
		public virtual void ResetGroupHotStyle()
		{
			GroupHotStyle = GroupStyle.Normal;
		}

		public virtual void ResetGroupStyle()
		{
			GroupStyle = GroupStyle.SuperFlat;
		}

		public virtual void ResetReadOnly()
		{
			ReadOnly = false;
		}

		// Сделать так чтобы Item был полностью или частично виден
		public override void MakeVisible(IOutbarItem Item, bool PartialOK)
		{
			int index = Items.IndexOf(Item);
			int topIndex = Items.IndexOf(TopItem);
			if (index < topIndex) 
			{
				UpdateTopItem(Item);
				return;
			}
		
			int sz = ItemsRect.Height - ItemSpace;
			int y;
			if (PartialOK) 
				y = Item.ItemRect.Top;
			else
				y = Item.ItemRect.Bottom + ItemSpace;
			for (int i=index - 1;i >= 0;i--) 
			{
				IOutbarItem PrevItem = Items[i];
				if ((y - PrevItem.ItemRect.Top) < sz) 
					Item = PrevItem;
				else 
					break;
			} 

			UpdateTopItem(Item);

		}

		protected internal int TotalRows { get { return totalRows; } }

		protected internal int VisibleRows { get { return visibleRows; } }

		protected internal override bool Pressed 
		{ 
			get 
			{ 
				return pressed;  
			}
			set 
			{
				// The header repaints only on a real change.
				if (pressed != value) 
				{
					pressed = value;
					InvalidateRect(HeaderRect);
				}
			}
		}

		protected internal bool ButtonDownVisible  
		{ 
			get 
			{
				return buttonDownVisible;  
			}
			set 
			{
				if (buttonDownVisible != value) 
				{
					buttonDownVisible = value;
					// A hidden button cannot stay pressed.
					if (!value) ButtonDownPressed = false;
					InvalidateRect(buttonDownRect);
				}
			}
		}

		protected internal bool ButtonUpVisible  
		{ 
			get 
			{
				return buttonUpVisible;  
			}
			set 
			{
				if (buttonUpVisible != value) 
				{
					buttonUpVisible = value;
					if (!value) ButtonUpPressed = false;
					InvalidateRect(buttonUpRect);
				}
			}
		}

		protected internal bool ButtonDownPressed 
		{ 
			get 
			{
				return buttonDownPressed;  
			}
			set 
			{
				if (buttonDownPressed == value) return;
				// A hidden button cannot be pressed, and each real change is reported to the bar
				// through UpdateScrollButtonTimer with the new state.
				if (value && !buttonDownVisible) return;

				buttonDownPressed = value;
				InvalidateRect(buttonDownRect);

				if (Outbar != null)
					Outbar.UpdateScrollButtonTimer(value);

			}
		}

		protected internal bool ButtonUpPressed 
		{ 
			get 
			{
				return buttonUpPressed;  
			}
			set 
			{
				if (buttonUpPressed == value) return;
				if (value && !buttonUpVisible) return;

				buttonUpPressed = value;
				InvalidateRect(buttonUpRect);

				if (Outbar != null)
					Outbar.UpdateScrollButtonTimer(value);
			}
		}

		protected internal Rectangle ButtonDownRect  
		{ 
			get 
			{
				return buttonDownRect;  
			}
		}

		protected internal Rectangle ButtonUpRect   
		{ 
			get 
			{
				return buttonUpRect;  
			}
		}

		[Category("Group")]
		[EditorAttribute(typeof(CollectionEditorEx), typeof(System.Drawing.Design.UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new OutbarItems Items 
		{
			get
			{ 
				// CreateItems returns an OutbarItems, so this cast holds for the collection the
				// base creates. Setting a different collection replaces it through SetItems and
				// then calls UpdateItems.
				return (OutbarItems) base.Items;
			}

			set
			{
				if (base.Items != value) 
				{
					SetItems(value);
					UpdateItems();
				}
			}
		}

		[Category("Group")]
		[DefaultValue(GroupStyle.Normal)]
		public GroupStyle GroupHotStyle
		{
			get
			{
				return groupHotStyle;
			}

			set
			{
				if (groupHotStyle != value) 
				{
					// Changing the value detaches the group from the bar's hot style until
					// ParentGroupHotStyle is set true again.
					parentGroupHotStyle = false;
					UpdateGroupHotStyle(value);
				}
			}
		}

		[Category("Group")]
		[DefaultValue(GroupStyle.SuperFlat)]
		public GroupStyle GroupStyle
		{
			get
			{
				return groupStyle;
			}

			set
			{
				if (groupStyle != value) 
				{
					parentGroupStyle = false;
					UpdateGroupStyle(value);
				}
			}
		}

		[Category("Group")]
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get
			{
				return readOnly;
			}

			set
			{
				if (readOnly != value) 
				{
					parentReadOnly = false;
					UpdateReadOnly(value);
				}
			}
		}

		[Category("Group")]
		[DefaultValue(true)]
		public bool ParentGroupHotStyle 
		{
			get 
			{
				return parentGroupHotStyle;
			}

			set 
			{
				// Either way the group takes the bar's current hot style; turning the flag off
				// keeps that value as the group's own, and GroupsChanged stops updating it.
				if (parentGroupHotStyle != value) 
				{
					parentGroupHotStyle = value;
					Outbar outbar = this.Outbar as Outbar;
					if (outbar != null) 
						UpdateGroupHotStyle(outbar.GroupHotStyle);
				}
			}

		}

		[Category("Group")]
		[DefaultValue(true)]
		public bool ParentGroupStyle
		{
			get 
			{
				return parentGroupStyle;
			}

			set 
			{
				// As with ParentGroupHotStyle, the bar's value is applied whether the flag turns
				// on or off.
				if (parentGroupStyle != value) 
				{
					parentGroupStyle = value;
					Outbar outbar = this.Outbar as Outbar;
					if (outbar != null) 
						UpdateGroupStyle(outbar.GroupStyle);
				}
			}
		}

		[Category("Group")]
		[DefaultValue(true)]
		public bool ParentReadOnly 
		{
			get 
			{
				return parentReadOnly;
			}

			set 
			{
				// The bar's value is applied whether the flag turns on or off.
				if (parentReadOnly != value) 
				{
					parentReadOnly = value;
					Outbar outbar = this.Outbar as Outbar;
					if (outbar != null) 
						UpdateReadOnly(outbar.GroupsReadOnly);
				}
			}
		}

		protected internal void UpdateSelectionStyle(SelectionStyle value)
		{
			selectionStyle = value;
			// Selection is drawn inside the items area, so the whole area repaints.
			InvalidateRect(ItemsRect);
		}

		protected internal void UpdateSunkSelected(bool value)
		{
			sunkSelected = value;
			// Turning sinking off also clears the selected item.
			if (!value) SelectedItem = null;
			// No repaint required
		}

		protected internal void UpdateExtendedSelection(bool value)
		{
			// The selected item's hot rectangle is invalidated under both the old and the new
			// setting, so both extents repaint if they differ.
			if (SelectedItem != null)
				InvalidateRect(((CustomOutbarItem) SelectedItem).GetHotRect());
			extendedSelection = value;
			if (SelectedItem != null)
				InvalidateRect(((CustomOutbarItem) SelectedItem).GetHotRect());
		}

		protected internal void UpdateSelectionColor(Color value)
		{
			selectionColor = value;
			InvalidateRect(ItemsRect);
		}

		protected internal void UpdateSelectionFontColor(Color value)
		{
			selectionFontColor = value;
			InvalidateRect(ItemsRect);
		}

		protected internal void UpdateSelectionLineColor(Color value)
		{
			selectionLineColor = value;
			InvalidateRect(ItemsRect);
		}

		protected internal void UpdateSelectionPressedColor(Color value)
		{
			selectionPressedColor = value;
			InvalidateRect(ItemsRect);
		}


		public virtual void ResetSelectionStyle() 
		{
			SelectionStyle = SelectionStyle.Line;
		}

		public virtual void ResetExtendedSelection() 
		{
			ExtendedSelection = false;
		}

		public virtual void ResetSunkSelected() 
		{
			SunkSelected = false;
		}

		public virtual void ResetSelectionColor()
		{
			SelectionColor = Consts.DefaultSelectionColor;
		}

		public virtual void ResetSelectionFontColor()
		{
			SelectionFontColor = Consts.DefaultSelectionFontColor;
		}

		public virtual void ResetSelectionLineColor()
		{
			SelectionLineColor = Consts.DefaultSelectionLineColor;
		}

		public virtual void ResetSelectionPressedColor()
		{
			SelectionPressedColor = Consts.DefaultSelectionPressedColor;
		}

		/// <summary>
		/// These methods and the matching Reset methods follow the WinForms designer naming
		/// convention. The colours carry no DefaultValue attribute, so only non-default colours get
		/// serialized.
		/// </summary>
		public virtual bool ShouldSerializeSelectionColor()
		{
			return selectionColor != Consts.DefaultSelectionColor;
		}

		public virtual bool ShouldSerializeSelectionFontColor()
		{
			return selectionFontColor != Consts.DefaultSelectionFontColor;
		}

		public virtual bool ShouldSerializeSelectionLineColor()
		{
			return selectionLineColor != Consts.DefaultSelectionLineColor;
		}

		public virtual bool ShouldSerializeSelectionPressedColor()
		{
			return selectionPressedColor != Consts.DefaultSelectionPressedColor;
		}

		[Category("Selection")]
		[DefaultValue(false)]
		public bool ExtendedSelection
		{
			get
			{
				return extendedSelection;
			}
			set
			{
				if (extendedSelection != value) 
				{
					parentExtendedSelection = false;
					UpdateExtendedSelection(value);
				}
			}
		}

		[Category("Selection")]
		[DefaultValue(false)]
		public bool SunkSelected
		{
			get
			{
				return sunkSelected;
			}
			set
			{
				if (sunkSelected != value) 
				{
					parentSunkSelected = false;
					UpdateSunkSelected(value);
				}
			}
		}

		[Category("Selection")]
		[DefaultValue(SelectionStyle.Line)]
		public SelectionStyle SelectionStyle
		{
			get
			{
				return selectionStyle;
			}
			set
			{
				if (selectionStyle != value) 
				{
					parentSelectionStyle = false;
					UpdateSelectionStyle(value);
				}
			}
		}

		[Category("Selection")]
		public Color SelectionColor
		{
			get
			{
				return selectionColor;
			}
			set
			{
				if (selectionColor != value) 
				{
					parentSelectionColor = false;
					UpdateSelectionColor(value);
				}
			}
		}

		[Category("Selection")]
		public Color SelectionFontColor
		{
			get
			{
				return selectionFontColor;
			}
			set
			{
				if (selectionFontColor != value) 
				{
					parentSelectionFontColor = false;
					UpdateSelectionFontColor(value);
				}
			}
		}

		[Category("Selection")]
		public Color SelectionLineColor
		{
			get
			{
				return selectionLineColor;
			}
			set
			{
				if (selectionLineColor != value) 
				{
					parentSelectionLineColor = false;
					UpdateSelectionLineColor(value);
				}
			}
		}

		[Category("Selection")]
		public Color SelectionPressedColor
		{
			get
			{
				return selectionPressedColor;
			}
			set
			{
				if (selectionPressedColor != value) 
				{
					parentSelectionPressedColor = false;
					UpdateSelectionPressedColor(value);
				}
			}
		}

		[Category("Selection")]
		[DefaultValue(true)]
		public bool ParentExtendedSelection 
		{
			get 
			{
				return parentExtendedSelection;
			}

			set 
			{
				if (parentExtendedSelection != value) 
				{
					parentExtendedSelection = value;
					// Unlike the group style flags, only turning the flag on pulls in the bar's
					// value; turning it off keeps the current value.
					if (value) 
					{
						Outbar outbar = this.Outbar as Outbar;
						if (outbar != null) 
							UpdateExtendedSelection(outbar.ExtendedSelection);
					}
				}
			}

		}

		[Category("Selection")]
		[DefaultValue(true)]
		public bool ParentSunkSelected 
		{
			get 
			{
				return parentSunkSelected;
			}

			set 
			{
				if (parentSunkSelected != value) 
				{
					parentSunkSelected = value;
					if (value) 
					{
						Outbar outbar = this.Outbar as Outbar;
						if (outbar != null) 
							UpdateSunkSelected(outbar.SunkSelected);
					}
				}
			}

		}

		[Category("Selection")]
		[DefaultValue(true)]
		public bool ParentSelectionStyle
		{
			get 
			{
				return parentSelectionStyle;
			}

			set 
			{
				if (parentSelectionStyle != value) 
				{
					parentSelectionStyle = value;
					if (value) 
					{ 
						Outbar outbar = this.Outbar as Outbar;
						if (outbar != null) 
							UpdateSelectionStyle(outbar.SelectionStyle);
					}
				}
			}
		}

		[Category("Selection")]
		[DefaultValue(true)]
		public bool ParentSelectionColor 
		{
			get 
			{
				return parentSelectionColor;
			}

			set 
			{
				if (parentSelectionColor != value) 
				{
					parentSelectionColor = value;
					if (value) 
					{
						Outbar outbar = this.Outbar as Outbar;
						if (outbar != null) 
							UpdateSelectionColor(outbar.SelectionColor);
					}
				}
			}

		}

		[Category("Selection")]
		[DefaultValue(true)]
		public bool ParentSelectionFontColor 
		{
			get 
			{
				return parentSelectionFontColor;
			}

			set 
			{
				if (parentSelectionFontColor != value) 
				{
					parentSelectionFontColor = value;
					if (value) 
					{
						Outbar outbar = this.Outbar as Outbar;
						if (outbar != null) 
							UpdateSelectionFontColor(outbar.SelectionFontColor);
					}
				}
			}

		}

		[Category("Selection")]
		[DefaultValue(true)]
		public bool ParentSelectionLineColor 
		{
			get 
			{
				return parentSelectionLineColor;
			}

			set 
			{
				if (parentSelectionLineColor != value) 
				{
					parentSelectionLineColor = value;
					if (value) 
					{
						Outbar outbar = this.Outbar as Outbar;
						if (outbar != null) 
							UpdateSelectionLineColor(outbar.SelectionLineColor);
					}
				}
			}

		}

		[Category("Selection")]
		[DefaultValue(true)]
		public bool ParentSelectionPressedColor 
		{
			get 
			{
				return parentSelectionPressedColor;
			}

			set 
			{
				if (parentSelectionPressedColor != value) 
				{
					parentSelectionPressedColor = value;
					if (value) 
					{
						Outbar outbar = this.Outbar as Outbar;
						if (outbar != null) 
							UpdateSelectionPressedColor(outbar.SelectionPressedColor);
					}
				}
			}

		}

		public virtual void OnGroupCaptionChanging(GroupCaptionOperationEventArgs Args)
		{
			// The null-conditional invoke makes raising the event a no-op when no handlers are
			// attached.
			GroupCaptionChanging?.Invoke(this, Args);
		}

		public virtual void OnGroupCaptionChangeComplete(GroupEventArgs Args)
		{
			GroupCaptionChangeComplete?.Invoke(this, Args);
		}
	}
}
