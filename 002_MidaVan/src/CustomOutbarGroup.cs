using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MidaVan.Design;

namespace MidaVan
{
	/// <summary>
	/// One group of a bar: its header (caption and image), its items and the settings it shares
	/// with the bar. While a Parent flag is set, GroupsChanged and the bar's UpdateX calls keep the
	/// matching value equal to the bar's; setting the value directly clears the flag.
	/// CalcSize lays the header out from the group's top-left corner; derived groups lay out their
	/// items and move everything into place.
	/// </summary>
	[DesignTimeVisible(false)]
	[ToolboxItem(false)]
	[Standard()]
	public class CustomOutbarGroup : Component, IOutbarGroup, IGroupHeader, IGroupDrag, IGroupImages, IGroupEvents
	{
		#region Fields

		private string caption = Consts.DefaultGroupCaption;
		private int imageIndex = -1;

		private Font font = Control.DefaultFont;
		private Color foreColor = Consts.DefaultForeColor;
		private Color backColor = Consts.DefaultBackColor;
		private Color itemsForeColor = Consts.DefaultItemsForeColor;
		private Color itemsDisabledForeColor = Consts.DefaultDisabledCaptionColor;
		private Color headerBackColor = Consts.DefaultHeaderBackColor;
		private Color headerForeColor = Consts.DefaultHeaderForeColor;
		private StringAlignment captionAlignment = StringAlignment.Center;
		private int itemSpace = Consts.DefaultItemSpace;
		private ItemStyle itemStyle = Consts.DefaultItemStyle;
		private Cursor groupCursor = Consts.DefaultGroupCursor;
		private ImageList largeImages = null;
		private ImageList smallImages = null;
		private bool allowDragGroups = true;
		private bool allowDragItems = true;
		private Color dragCaptionColor = Consts.DefaultDragCaptionColor;
		private Color dragCaptionFontColor = Consts.DefaultDragCaptionFontColor;
		private Color dragPlaceColor = Consts.DefaultDragPlaceColor;

		private bool parentFont = true;
		private bool parentForeColor = true;
		private bool parentBackColor = true;
		private bool parentItemsForeColor = true;
		private bool parentItemsDisabledForeColor = true;
		private bool parentHeaderBackColor = true;
		private bool parentHeaderForeColor = true;
		private bool parentCaptionAlignment = true;
		private bool parentItemSpace = true;
		private bool parentItemStyle = true;
		private bool parentGroupCursor = true;
		private bool parentLargeImages = true;
		private bool parentSmallImages = true;
		private bool parentAllowDragGroups = true;
		private bool parentDragCaptionColor = true;
		private bool parentDragCaptionFontColor = true;
		private bool parentDragPlaceColor = true;

		[NonSerialized]
		private IOutbarGroups groups = null;

		private IOutbarItems items;

		[NonSerialized]
		private IOutbarItem selectedItem = null;

		[NonSerialized]
		private IOutbarItem topItem = null;

		[NonSerialized]
		private Rectangle headerRect = new Rectangle();

		[NonSerialized]
		private Rectangle captionRect = new Rectangle();

		[NonSerialized]
		private Rectangle imageRect = new Rectangle();

		[NonSerialized]
		private Rectangle itemsRect = new Rectangle();

		#endregion

		#region Construction

		public CustomOutbarGroup()
		{
			items = CreateItems();
		}

		#endregion

		#region Items

		protected virtual IOutbarItems CreateItems()
		{
			return new CustomOutbarItems(this);
		}

		protected internal void SetItems(IOutbarItems Items)
		{
			items = Items;
		}

		/// <summary>
		/// Lays the whole bar out again, since a change in one group moves the groups below it.
		/// A selected item that left the list is dropped, and with no top item the first item is
		/// the top.
		/// </summary>
		public void UpdateItems()
		{
			if (selectedItem != null && items.IndexOf(selectedItem) < 0)
				selectedItem = null;
			if (topItem == null && items.Count > 0)
				topItem = (IOutbarItem)items[0];

			CustomOutbar outbar = Outbar;
			if (outbar != null)
				outbar.UpdateOutbar();
		}

		protected internal virtual void ItemInserted(IOutbarItem Item)
		{
		}

		/// <summary>
		/// Runs while the item is still in the list: a removed top item hands the top to its next
		/// neighbour, or to the previous one when it was last.
		/// </summary>
		protected internal virtual void ItemRemoved(IOutbarItem Item)
		{
			if (topItem == Item)
			{
				int index = items.IndexOf(Item);
				if (index < items.Count - 1)
					topItem = (IOutbarItem)items[index + 1];
				else
					topItem = index > 0 ? (IOutbarItem)items[index - 1] : null;
			}
		}

		/// <summary>
		/// A set may be half of a Move, where the old item stays in the list at the other index,
		/// so the top goes back to the first item once the list has changed.
		/// </summary>
		protected internal virtual void ItemSet(IOutbarItem OldItem, IOutbarItem NewItem)
		{
			topItem = null;
		}

		protected internal virtual void ItemsCleared()
		{
			selectedItem = null;
			topItem = null;
		}

		#endregion

		#region Parent

		/// <summary>
		/// Runs when the group joins or leaves a bar. Joining takes every value whose Parent flag is
		/// set from the bar, and AllowDragItems always; the items then take theirs from the group.
		/// </summary>
		protected internal virtual void GroupsChanged()
		{
			CustomOutbar outbar = Outbar;
			if (outbar == null)
				return;

			if (parentFont)
				font = outbar.Font;
			if (parentForeColor)
				foreColor = outbar.ForeColor;
			if (parentBackColor)
				backColor = outbar.BackColor;
			if (parentItemsForeColor)
				itemsForeColor = outbar.ItemsForeColor;
			if (parentItemsDisabledForeColor)
				itemsDisabledForeColor = outbar.ItemsDisabledForeColor;
			if (parentHeaderBackColor)
				headerBackColor = outbar.HeaderBackColor;
			if (parentHeaderForeColor)
				headerForeColor = outbar.HeaderForeColor;
			if (parentCaptionAlignment)
				captionAlignment = outbar.CaptionAlignment;
			if (parentItemSpace)
				itemSpace = outbar.ItemSpace;
			if (parentItemStyle)
				itemStyle = outbar.ItemStyle;
			if (parentGroupCursor)
				groupCursor = outbar.GroupCursor;
			if (parentLargeImages)
				largeImages = outbar.LargeImages;
			if (parentSmallImages)
				smallImages = outbar.SmallImages;
			if (parentAllowDragGroups)
				allowDragGroups = outbar.AllowDragGroups;
			allowDragItems = outbar.AllowDragItems;
			if (parentDragCaptionColor)
				dragCaptionColor = outbar.DragCaptionColor;
			if (parentDragCaptionFontColor)
				dragCaptionFontColor = outbar.DragCaptionFontColor;
			if (parentDragPlaceColor)
				dragPlaceColor = outbar.DragPlaceColor;

			foreach (CustomOutbarItem item in items)
				item.ItemsChanged();
		}

		[Browsable(false)]
		public IOutbarGroups Groups
		{
			get { return groups; }
			set
			{
				if (groups != value)
				{
					groups = value;
					GroupsChanged();
				}
			}
		}

		[Browsable(false)]
		public CustomOutbar Outbar
		{
			get { return groups == null ? null : groups.Outbar as CustomOutbar; }
		}

		IOutbar IOutbarGroup.Outbar
		{
			get { return Outbar; }
		}

		/// <summary>
		/// True for the bar's last group, and for a group in no bar.
		/// </summary>
		protected internal bool IsLastItem()
		{
			return groups == null || ((OutbarCollection)groups).IsLastItem(this);
		}

		#endregion

		#region Layout

		/// <summary>
		/// Lays the header out at the group's origin, as wide as the bar: the group image at the
		/// left, the caption in the rest, both centred vertically. The items area starts below the
		/// header, with no height until the bar gives it one.
		/// </summary>
		protected internal virtual void CalcSize(int Width)
		{
			int edge = Consts.DefaultEdgeMaxSize + Consts.DefaultBorderImageSpace;
			Size imageSize = GetGroupImageSize();
			Size textSize = OutbarUtils.GetTextSize(Outbar, Caption, Font, 0);
			int height = Math.Max(Math.Max(textSize.Height, Font.Height), imageSize.Height) + edge * 2;

			Rectangle header = new Rectangle(0, 0, Width, height);
			Rectangle image = new Rectangle(edge, 0, imageSize.Width, imageSize.Height);
			OutbarUtils.VCenterRect(ref image, height);

			int left = imageSize.Width > 0 ? image.Right + Consts.DefaultImageCaptionSpace : edge;
			Rectangle text = new Rectangle(left, 0, Math.Max(Width - left - edge, 0), textSize.Height);
			OutbarUtils.VCenterRect(ref text, height);

			SetRect(new Rectangle(0, height, Width, 0), image, text, header);
		}

		private Size GetGroupImageSize()
		{
			CustomOutbar outbar = Outbar;
			ImageList images = outbar == null ? null : outbar.GroupImages;
			if (images == null || imageIndex < 0 || imageIndex >= images.Images.Count)
				return new Size(0, 0);
			return images.ImageSize;
		}

		protected internal void SetRect(Rectangle ItemsRect, Rectangle ImageRect, Rectangle CaptionRect, Rectangle HeaderRect)
		{
			itemsRect = ItemsRect;
			imageRect = ImageRect;
			captionRect = CaptionRect;
			headerRect = HeaderRect;
		}

		[Browsable(false)]
		public Rectangle HeaderRect
		{
			get { return headerRect; }
		}

		[Browsable(false)]
		public Rectangle CaptionRect
		{
			get { return captionRect; }
		}

		[Browsable(false)]
		public Rectangle ImageRect
		{
			get { return imageRect; }
		}

		[Browsable(false)]
		public Rectangle ItemsRect
		{
			get { return itemsRect; }
		}

		protected internal int HeaderHeight
		{
			get { return headerRect.Height; }
		}

		protected internal int ItemsHeight
		{
			get { return itemsRect.Height; }
		}

		/// <summary>
		/// Room for the first item and the space around it.
		/// </summary>
		protected internal virtual int MinItemsHeight
		{
			get
			{
				int height = items.Count > 0 ? ((CustomOutbarItem)items[0]).Height : 0;
				return height + itemSpace * 2;
			}
		}

		/// <summary>
		/// Large images serve the large styles, small images the small ones.
		/// </summary>
		public ImageList GetImageList()
		{
			if (itemStyle == ItemStyle.LargeIconsText || itemStyle == ItemStyle.LargeIcons)
				return largeImages;
			return smallImages;
		}

		[Browsable(false)]
		protected internal IOutbarItem TopItem
		{
			get { return topItem; }
		}

		protected internal virtual void SetTopItemInternal(IOutbarItem Item)
		{
			topItem = Item;
		}

		/// <summary>
		/// Scrolls so the item shows; a group that shows all its items has nothing to do.
		/// </summary>
		public virtual void MakeVisible(IOutbarItem Item, bool PartialOK)
		{
		}

		#endregion

		#region Hit testing

		protected internal virtual bool MouseOn(Point Pt)
		{
			return headerRect.Contains(Pt) || itemsRect.Contains(Pt);
		}

		protected internal virtual bool ButtonInHitTest(Point Pt, ref HitTest HitTest)
		{
			return false;
		}

		/// <summary>
		/// The selected group's scroll buttons come first, as they may lie over a header. Then the
		/// header (ExactGroup, with its image or caption), then the item under the point inside the
		/// items area.
		/// </summary>
		protected internal void GetHitTest(Point Pt, ref HitTest HitTest)
		{
			CustomOutbar outbar = Outbar;
			if (outbar != null && outbar.SelectedGroup == this && ButtonInHitTest(Pt, ref HitTest))
				return;

			if (headerRect.Contains(Pt))
			{
				HitTest.ExactGroup = this;
				HitTest.HitTests |= HitTests.Group;
				if (imageRect.Contains(Pt))
					HitTest.HitTests |= HitTests.Image;
				else if (captionRect.Contains(Pt))
					HitTest.HitTests |= HitTests.Caption;
				return;
			}

			if (!itemsRect.Contains(Pt))
				return;

			foreach (CustomOutbarItem item in items)
				if (item.MouseOn(Pt))
				{
					HitTest.Item = item;
					item.GetHitTest(Pt, ref HitTest);
					return;
				}
		}

		/// <summary>
		/// The header's look depends on whether it is hot, so a change of hot group repaints it.
		/// </summary>
		protected internal void ReHot()
		{
			InvalidateHeader();
		}

		public void InvalidateRect(Rectangle Rectangle)
		{
			CustomOutbar outbar = Outbar;
			if (outbar != null)
				outbar.InvalidateRect(Rectangle);
		}

		public void InvalidateHeader()
		{
			InvalidateRect(headerRect);
		}

		/// <summary>
		/// A header's pressed look; groups without one ignore it.
		/// </summary>
		protected internal virtual bool Pressed
		{
			get { return false; }
			set { }
		}

		#endregion

		#region Drop slots

		/// <summary>
		/// The slot a drop at the point would insert at: the number of items before the point, or
		/// -1 outside the items area. In the icon styles items flow in rows, so the items of the rows
		/// above count, and those of the point's row that lie left of it; in the list styles the
		/// items whose middle lies above the point count.
		/// </summary>
		protected internal virtual int GetDragPlace(int X, int Y)
		{
			if (!itemsRect.Contains(X, Y))
				return -1;

			bool icons = itemStyle == ItemStyle.LargeIcons || itemStyle == ItemStyle.SmallIcons;
			int place = 0;
			foreach (IOutbarItem item in items)
			{
				Rectangle r = item.ItemRect;
				bool before = icons ?
					r.Bottom + itemSpace <= Y || (r.Top - itemSpace <= Y && r.Left + r.Width / 2 < X) :
					r.Top + r.Height / 2 < Y;
				if (!before)
					break;
				place++;
			}
			return place;
		}

		protected internal bool IsItemFirst(int Place)
		{
			return Place == 0;
		}

		protected internal bool IsItemLast(int Place)
		{
			return Place == items.Count;
		}

		/// <summary>
		/// True when the slot starts a row: the item at it begins the row.
		/// </summary>
		protected internal bool IsItemFirstInTheRow(int Place)
		{
			return Place == 0 || (Place < items.Count && IsRowBreak(Place));
		}

		/// <summary>
		/// True when the slot ends a row: no item follows it on the same row.
		/// </summary>
		protected internal bool IsItemLastInTheRow(int Place)
		{
			return Place >= items.Count || (Place > 0 && IsRowBreak(Place));
		}

		private bool IsRowBreak(int Place)
		{
			return ((IOutbarItem)items[Place - 1]).ItemRect.Top != ((IOutbarItem)items[Place]).ItemRect.Top;
		}

		#endregion

		#region Painting

		public virtual void Paint(Graphics Graphics)
		{
		}

		/// <summary>
		/// Paints the items that reach into the items area, clipped to it.
		/// </summary>
		protected internal void PaintItemsInternal(Graphics Graphics)
		{
			Region clip = Graphics.Clip;
			try
			{
				Graphics.SetClip(itemsRect, CombineMode.Intersect);
				foreach (CustomOutbarItem item in items)
					if (item.ItemRect.IntersectsWith(itemsRect))
						item.Paint(Graphics);
			}
			finally
			{
				Graphics.Clip = clip;
			}
		}

		#endregion

		#region Clicks

		/// <summary>
		/// A click on the header: the group's GroupClick, then the bar's, then the group is
		/// selected (which the bar's GroupChanging may refuse).
		/// </summary>
		protected internal virtual void ProcessClick()
		{
			GroupEventArgs args = new GroupEventArgs(this);
			OnGroupClick(args);
			CustomOutbar outbar = Outbar;
			if (outbar != null)
			{
				outbar.OnGroupClick(args);
				outbar.SelectedGroup = this;
			}
		}

		public virtual void OnGroupClick(GroupEventArgs Args)
		{
			if (GroupClick != null)
				GroupClick(this, Args);
		}

		public virtual void OnItemClick(GroupItemEventArgs Args)
		{
			if (ItemClick != null)
				ItemClick(this, Args);
		}

		[Category("Group")]
		public event GroupEventHandler GroupClick;

		[Category("Group")]
		public event GroupItemEventHandler ItemClick;

		#endregion

		#region Group properties

		[Browsable(false)]
		public IOutbarItems Items
		{
			get { return items; }
		}

		/// <summary>
		/// Repaints the old and the new item. With the bar's OneSelected on, selecting an item
		/// clears the other groups' selection.
		/// </summary>
		[Browsable(false)]
		public IOutbarItem SelectedItem
		{
			get { return selectedItem; }
			set
			{
				if (selectedItem == value)
					return;

				if (value != null && Outbar is IOutbarSelection && ((IOutbarSelection)Outbar).OneSelected)
					foreach (CustomOutbarGroup group in groups)
						if (group != this)
							group.SelectedItem = null;

				if (selectedItem != null)
					((CustomOutbarItem)selectedItem).ReHot();
				selectedItem = value;
				if (selectedItem != null)
					((CustomOutbarItem)selectedItem).ReHot();
			}
		}

		[Category("Group")]
		public string Caption
		{
			get { return caption; }
			set
			{
				if (caption != value)
				{
					caption = value;
					UpdateItems();
				}
			}
		}

		[Category("Group"),
		DefaultValue(-1)]
		public int ImageIndex
		{
			get { return imageIndex; }
			set
			{
				if (imageIndex != value)
				{
					imageIndex = value;
					UpdateItems();
				}
			}
		}

		#endregion

		#region Inherited settings

		/// <summary>
		/// Each UpdateX stores the value without touching its Parent flag, then repaints or relays
		/// out what it changes and passes it on to the items that still inherit it.
		/// </summary>
		protected internal void UpdateFont(Font value)
		{
			font = value;
			foreach (CustomOutbarItem item in items)
				if (item.ParentFont)
					item.UpdateFont(value);
			UpdateItems();
		}

		protected internal void UpdateForeColor(Color value)
		{
			foreColor = value;
			InvalidateHeader();
		}

		protected internal void UpdateBackColor(Color value)
		{
			backColor = value;
			InvalidateRect(itemsRect);
		}

		protected internal void UpdateItemsForeColor(Color value)
		{
			itemsForeColor = value;
			foreach (CustomOutbarItem item in items)
				if (item.ParentForeColor)
					item.UpdateForeColor(value);
		}

		protected internal void UpdateItemsDisabledForeColor(Color value)
		{
			itemsDisabledForeColor = value;
			foreach (CustomOutbarItem item in items)
				if (item.ParentDisabledForeColor)
					item.UpdateDisabledForeColor(value);
		}

		protected internal void UpdateHeaderBackColor(Color value)
		{
			headerBackColor = value;
			InvalidateHeader();
		}

		protected internal void UpdateHeaderForeColor(Color value)
		{
			headerForeColor = value;
			InvalidateHeader();
		}

		protected internal void UpdateCaptionAlignment(StringAlignment value)
		{
			captionAlignment = value;
			InvalidateHeader();
		}

		protected internal void UpdateItemSpace(int value)
		{
			itemSpace = value;
			UpdateItems();
		}

		protected internal void UpdateItemStyle(ItemStyle value)
		{
			itemStyle = value;
			UpdateItems();
		}

		protected internal void UpdateGroupCursor(Cursor value)
		{
			groupCursor = value;
		}

		protected internal void UpdateLargeImages(ImageList value)
		{
			largeImages = value;
			UpdateItems();
		}

		protected internal void UpdateSmallImages(ImageList value)
		{
			smallImages = value;
			UpdateItems();
		}

		protected internal void UpdateAllowDragGroups(bool value)
		{
			allowDragGroups = value;
		}

		protected internal void UpdateAllowDragItems(bool value)
		{
			allowDragItems = value;
			foreach (CustomOutbarItem item in items)
				if (item.ParentAllowDragItem)
					item.UpdateAllowDragItem(value);
		}

		protected internal void UpdateDragCaptionColor(Color value)
		{
			dragCaptionColor = value;
			InvalidateHeader();
		}

		protected internal void UpdateDragCaptionFontColor(Color value)
		{
			dragCaptionFontColor = value;
			InvalidateHeader();
		}

		protected internal void UpdateDragPlaceColor(Color value)
		{
			dragPlaceColor = value;
		}

		[Category("Appearance")]
		public Font Font
		{
			get { return font; }
			set
			{
				if (font != value)
				{
					parentFont = false;
					UpdateFont(value);
				}
			}
		}

		[Category("Appearance")]
		public Color ForeColor
		{
			get { return foreColor; }
			set
			{
				if (foreColor != value)
				{
					parentForeColor = false;
					UpdateForeColor(value);
				}
			}
		}

		[Category("Appearance")]
		public Color BackColor
		{
			get { return backColor; }
			set
			{
				if (backColor != value)
				{
					parentBackColor = false;
					UpdateBackColor(value);
				}
			}
		}

		[Category("Appearance")]
		public Color ItemsForeColor
		{
			get { return itemsForeColor; }
			set
			{
				if (itemsForeColor != value)
				{
					parentItemsForeColor = false;
					UpdateItemsForeColor(value);
				}
			}
		}

		[Category("Appearance")]
		public Color ItemsDisabledForeColor
		{
			get { return itemsDisabledForeColor; }
			set
			{
				if (itemsDisabledForeColor != value)
				{
					parentItemsDisabledForeColor = false;
					UpdateItemsDisabledForeColor(value);
				}
			}
		}

		[Category("Header")]
		public Color HeaderBackColor
		{
			get { return headerBackColor; }
			set
			{
				if (headerBackColor != value)
				{
					parentHeaderBackColor = false;
					UpdateHeaderBackColor(value);
				}
			}
		}

		[Category("Header")]
		public Color HeaderForeColor
		{
			get { return headerForeColor; }
			set
			{
				if (headerForeColor != value)
				{
					parentHeaderForeColor = false;
					UpdateHeaderForeColor(value);
				}
			}
		}

		[Category("Header"),
		DefaultValue(StringAlignment.Center)]
		public StringAlignment CaptionAlignment
		{
			get { return captionAlignment; }
			set
			{
				if (captionAlignment != value)
				{
					parentCaptionAlignment = false;
					UpdateCaptionAlignment(value);
				}
			}
		}

		[Category("Group")]
		public int ItemSpace
		{
			get { return itemSpace; }
			set
			{
				if (itemSpace != value)
				{
					parentItemSpace = false;
					UpdateItemSpace(value);
				}
			}
		}

		[Category("Group"),
		DefaultValue(ItemStyle.LargeIconsText)]
		public ItemStyle ItemStyle
		{
			get { return itemStyle; }
			set
			{
				if (itemStyle != value)
				{
					parentItemStyle = false;
					UpdateItemStyle(value);
				}
			}
		}

		[Category("Group")]
		public Cursor GroupCursor
		{
			get { return groupCursor; }
			set
			{
				if (groupCursor != value)
				{
					parentGroupCursor = false;
					UpdateGroupCursor(value);
				}
			}
		}

		[Category("Images")]
		public ImageList LargeImages
		{
			get { return largeImages; }
			set
			{
				if (largeImages != value)
				{
					parentLargeImages = false;
					UpdateLargeImages(value);
				}
			}
		}

		[Category("Images")]
		public ImageList SmallImages
		{
			get { return smallImages; }
			set
			{
				if (smallImages != value)
				{
					parentSmallImages = false;
					UpdateSmallImages(value);
				}
			}
		}

		[Category("DragDrop"),
		DefaultValue(true)]
		public bool AllowDragGroups
		{
			get { return allowDragGroups; }
			set
			{
				if (allowDragGroups != value)
				{
					parentAllowDragGroups = false;
					UpdateAllowDragGroups(value);
				}
			}
		}

		/// <summary>
		/// Has no Parent flag: the bar sets it on every group, and a group joining a bar takes the
		/// bar's value.
		/// </summary>
		[Category("DragDrop"),
		DefaultValue(true)]
		public bool AllowDragItems
		{
			get { return allowDragItems; }
			set
			{
				if (allowDragItems != value)
					UpdateAllowDragItems(value);
			}
		}

		[Category("DragDrop")]
		public Color DragCaptionColor
		{
			get { return dragCaptionColor; }
			set
			{
				if (dragCaptionColor != value)
				{
					parentDragCaptionColor = false;
					UpdateDragCaptionColor(value);
				}
			}
		}

		[Category("DragDrop")]
		public Color DragCaptionFontColor
		{
			get { return dragCaptionFontColor; }
			set
			{
				if (dragCaptionFontColor != value)
				{
					parentDragCaptionFontColor = false;
					UpdateDragCaptionFontColor(value);
				}
			}
		}

		[Category("DragDrop")]
		public Color DragPlaceColor
		{
			get { return dragPlaceColor; }
			set
			{
				if (dragPlaceColor != value)
				{
					parentDragPlaceColor = false;
					UpdateDragPlaceColor(value);
				}
			}
		}

		#endregion

		#region Parent flags

		/// <summary>
		/// Turning a flag off keeps the current value; turning it on takes the bar's again, when
		/// the group is in a bar.
		/// </summary>
		[Category("Appearance"),
		DefaultValue(true)]
		public bool ParentFont
		{
			get { return parentFont; }
			set
			{
				if (parentFont != value)
				{
					parentFont = value;
					if (value && Outbar != null)
						UpdateFont(Outbar.Font);
				}
			}
		}

		[Category("Appearance"),
		DefaultValue(true)]
		public bool ParentForeColor
		{
			get { return parentForeColor; }
			set
			{
				if (parentForeColor != value)
				{
					parentForeColor = value;
					if (value && Outbar != null)
						UpdateForeColor(Outbar.ForeColor);
				}
			}
		}

		[Category("Appearance"),
		DefaultValue(true)]
		public bool ParentBackColor
		{
			get { return parentBackColor; }
			set
			{
				if (parentBackColor != value)
				{
					parentBackColor = value;
					if (value && Outbar != null)
						UpdateBackColor(Outbar.BackColor);
				}
			}
		}

		[Category("Appearance"),
		DefaultValue(true)]
		public bool ParentItemsForeColor
		{
			get { return parentItemsForeColor; }
			set
			{
				if (parentItemsForeColor != value)
				{
					parentItemsForeColor = value;
					if (value && Outbar != null)
						UpdateItemsForeColor(Outbar.ItemsForeColor);
				}
			}
		}

		[Category("Appearance"),
		DefaultValue(true)]
		public bool ParentItemsDisabledForeColor
		{
			get { return parentItemsDisabledForeColor; }
			set
			{
				if (parentItemsDisabledForeColor != value)
				{
					parentItemsDisabledForeColor = value;
					if (value && Outbar != null)
						UpdateItemsDisabledForeColor(Outbar.ItemsDisabledForeColor);
				}
			}
		}

		[Category("Header"),
		DefaultValue(true)]
		public bool ParentHeaderBackColor
		{
			get { return parentHeaderBackColor; }
			set
			{
				if (parentHeaderBackColor != value)
				{
					parentHeaderBackColor = value;
					if (value && Outbar != null)
						UpdateHeaderBackColor(Outbar.HeaderBackColor);
				}
			}
		}

		[Category("Header"),
		DefaultValue(true)]
		public bool ParentHeaderForeColor
		{
			get { return parentHeaderForeColor; }
			set
			{
				if (parentHeaderForeColor != value)
				{
					parentHeaderForeColor = value;
					if (value && Outbar != null)
						UpdateHeaderForeColor(Outbar.HeaderForeColor);
				}
			}
		}

		[Category("Header"),
		DefaultValue(true)]
		public bool ParentCaptionAlignment
		{
			get { return parentCaptionAlignment; }
			set
			{
				if (parentCaptionAlignment != value)
				{
					parentCaptionAlignment = value;
					if (value && Outbar != null)
						UpdateCaptionAlignment(Outbar.CaptionAlignment);
				}
			}
		}

		[Category("Group"),
		DefaultValue(true)]
		public bool ParentItemSpace
		{
			get { return parentItemSpace; }
			set
			{
				if (parentItemSpace != value)
				{
					parentItemSpace = value;
					if (value && Outbar != null)
						UpdateItemSpace(Outbar.ItemSpace);
				}
			}
		}

		[Category("Group"),
		DefaultValue(true)]
		public bool ParentItemStyle
		{
			get { return parentItemStyle; }
			set
			{
				if (parentItemStyle != value)
				{
					parentItemStyle = value;
					if (value && Outbar != null)
						UpdateItemStyle(Outbar.ItemStyle);
				}
			}
		}

		[Category("Group"),
		DefaultValue(true)]
		public bool ParentGroupCursor
		{
			get { return parentGroupCursor; }
			set
			{
				if (parentGroupCursor != value)
				{
					parentGroupCursor = value;
					if (value && Outbar != null)
						UpdateGroupCursor(Outbar.GroupCursor);
				}
			}
		}

		[Category("Images"),
		DefaultValue(true)]
		public bool ParentLargeImages
		{
			get { return parentLargeImages; }
			set
			{
				if (parentLargeImages != value)
				{
					parentLargeImages = value;
					if (value && Outbar != null)
						UpdateLargeImages(Outbar.LargeImages);
				}
			}
		}

		[Category("Images"),
		DefaultValue(true)]
		public bool ParentSmallImages
		{
			get { return parentSmallImages; }
			set
			{
				if (parentSmallImages != value)
				{
					parentSmallImages = value;
					if (value && Outbar != null)
						UpdateSmallImages(Outbar.SmallImages);
				}
			}
		}

		[Category("DragDrop"),
		DefaultValue(true)]
		public bool ParentAllowDragGroups
		{
			get { return parentAllowDragGroups; }
			set
			{
				if (parentAllowDragGroups != value)
				{
					parentAllowDragGroups = value;
					if (value && Outbar != null)
						UpdateAllowDragGroups(Outbar.AllowDragGroups);
				}
			}
		}

		[Category("DragDrop"),
		DefaultValue(true)]
		public bool ParentDragCaptionColor
		{
			get { return parentDragCaptionColor; }
			set
			{
				if (parentDragCaptionColor != value)
				{
					parentDragCaptionColor = value;
					if (value && Outbar != null)
						UpdateDragCaptionColor(Outbar.DragCaptionColor);
				}
			}
		}

		[Category("DragDrop"),
		DefaultValue(true)]
		public bool ParentDragCaptionFontColor
		{
			get { return parentDragCaptionFontColor; }
			set
			{
				if (parentDragCaptionFontColor != value)
				{
					parentDragCaptionFontColor = value;
					if (value && Outbar != null)
						UpdateDragCaptionFontColor(Outbar.DragCaptionFontColor);
				}
			}
		}

		[Category("DragDrop"),
		DefaultValue(true)]
		public bool ParentDragPlaceColor
		{
			get { return parentDragPlaceColor; }
			set
			{
				if (parentDragPlaceColor != value)
				{
					parentDragPlaceColor = value;
					if (value && Outbar != null)
						UpdateDragPlaceColor(Outbar.DragPlaceColor);
				}
			}
		}

		#endregion
	}
}
