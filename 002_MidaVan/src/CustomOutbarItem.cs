/*
 * Implements a base outbar item component that keeps its own caption, image index, font, colors
 * and three layout rectangles for the item, its image and its caption. Owning code sets those
 * rectangles with SetRect and shifts them with CalcLocation. The item reaches its group only
 * through the Items collection it belongs to. Once a collection assigns Items, the item takes the
 * group's font, colors and drag permission for each Parent flag that is still true. Caption and
 * font changes make the group rebuild its items, while color, image and pressed changes only
 * repaint one rectangle. ProcessClick raises the item's click, then the group's, then the
 * outbar's.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using MidaVan.Design;

namespace MidaVan
{		
	[DesignTimeVisible(false)]
	[ToolboxItem(false)]
	[Standard()]
	public class CustomOutbarItem: Component, IOutbarItem, IItemEvents, IItemDrag
	{
		
		#region Fields

		/// <summary>
		/// Runtime pressed state, kept out of serialization and changed only through Pressed.
		/// </summary>
		[NonSerialized]
		private bool pressed = false;

		private string caption = Consts.DefaultItemCaption;
		private bool enabled = true;
		private int imageIndex = -1;
		private Font font = Control.DefaultFont;
		private Color foreColor = Consts.DefaultItemsForeColor;
		private Color disabledForeColor = Consts.DefaultDisabledCaptionColor;
		/// <summary>
		/// While a Parent flag is true, ItemsChanged copies the group's value into the matching
		/// field. Setting the matching property to a new value clears the flag.
		/// </summary>
		private bool parentFont = true;
		private bool parentForeColor = true;
		private bool parentDisabledForeColor = true;
		private object tag = null;

		/// <summary>
		/// Back-reference to the owning collection. CustomOutbarItems sets it on insert and clears
		/// it on remove, and Group and Index are derived from it.
		/// </summary>
		[NonSerialized]
		private IOutbarItems items = null;

		[NonSerialized]
		private Rectangle captionRect = new Rectangle();

		[NonSerialized]
		private Rectangle imageRect = new Rectangle();

		[NonSerialized]
		private Rectangle itemRect = new Rectangle();
		
		private bool parentAllowDragItem = true;
		private bool allowDragItem = true;

		#endregion

		#region Private Methods

		/// <summary>
		/// Asks the group to recompute all of its items, because a change here can alter the
		/// layout. It does nothing while the item is detached.
		/// </summary>
		private void UpdateItem()
		{
			IOutbarGroup group = Group;
			if (group != null)
				group.UpdateItems();
		}

		#endregion

		#region Protected Internal Methods

		/// <summary>
		/// Leaves parentFont unchanged, so the group can push its font without ending inheritance.
		/// The Font setter clears the flag before calling this.
		/// </summary>
		protected internal void UpdateFont(Font value)
		{
			font = value;
			UpdateItem();
		}

		/// <summary>
		/// A color change does not move anything, so only the caption area is repainted.
		/// </summary>
		protected internal void UpdateForeColor(Color value)
		{
			foreColor = value;
			InvalidateRect(captionRect);
		}

		protected internal void UpdateDisabledForeColor(Color value)
		{
			disabledForeColor = value;
			InvalidateRect(captionRect);
		}

		/// <summary>
		/// Shifts the current rectangles relative to where they are, so a second call moves them
		/// again. For example, an item rectangle at (0,0) becomes (10,40) after CalcLocation(10,
		/// 40).
		/// </summary>
		protected internal virtual void CalcLocation(int Left, int Top)
		{
			captionRect.Offset(Left, Top);
			imageRect.Offset(Left, Top);
			itemRect.Offset(Left, Top);
		}

		/// <summary>
		/// With extended selection this is the hot rectangle. Otherwise the item rectangle grows by
		/// 2 px on each side, so (10,20,100,30) becomes (8,18,104,34).
		/// </summary>
		protected internal virtual Rectangle GetInvalidateRect()
		{
			IOutbarGroup group = Group;
			if ((group is IGroupSelection) && (((IGroupSelection)group).ExtendedSelection)) 
				return GetHotRect();
			else
				return new Rectangle(itemRect.Left - 2, itemRect.Top - 2, itemRect.Width + 4, itemRect.Height + 4);     
		}				

		/// <summary>
		/// With extended selection this is the full item width plus 1 px above and below. Otherwise
		/// the image rectangle grows by 2 px on each side, so (10,20,32,32) becomes (8,18,36,36).
		/// </summary>
		protected internal Rectangle GetHotRect()
		{
			IOutbarGroup group = Group;
			if ((group is IGroupSelection) && (((IGroupSelection)group).ExtendedSelection))
				return new Rectangle(itemRect.Left, itemRect.Top - 1, itemRect.Width, itemRect.Height + 2);
			else
				return new Rectangle(imageRect.Left - 2, imageRect.Top - 2, imageRect.Width + 4, imageRect.Height + 4);     
		}

		/// <summary>
		/// Returns the gap between the image and the caption, so GetHitTest can count a point there
		/// as the item. For large icons the image (20,0,32,32) and the caption (10,36,52,14) give
		/// (20,32,32,4): the narrower width, from the image bottom down to the caption top. The
		/// group is dereferenced, so the item must be attached.
		/// </summary>
		protected internal virtual Rectangle GetBetweenArea()
		{
			IOutbarGroup group = Group;
			switch (group.ItemStyle)
			{
				case ItemStyle.LargeIconsText:
					return new Rectangle(Math.Max(captionRect.Left, imageRect.Left), imageRect.Bottom, Math.Min(captionRect.Width, imageRect.Width), captionRect.Top - imageRect.Bottom);

				case ItemStyle.SmallIconsText:
					return new Rectangle(imageRect.Right, Math.Min(captionRect.Top, imageRect.Top), captionRect.Left - imageRect.Right, Math.Min(captionRect.Height, imageRect.Height));

				default: //ItemStyle.SmallIcons
					return Rectangle.Empty;
			}
		}

		/// <summary>
		/// Returns a zero size when the group has no image list.
		/// </summary>
		protected internal virtual Size GetImageSize()
		{
			IOutbarGroup group = Group;
			ImageList list = group.GetImageList();
			if (list == null)
				return new Size(0, 0);
			else
				return new Size(list.ImageSize.Width, list.ImageSize.Height);
		}

		/// <summary>
		/// Repaints through the outbar rather than through the group, so the item must be attached.
		/// </summary>
		protected internal void ReHot()
		{
			Outbar.InvalidateRect(GetInvalidateRect());
		}

		/// <summary>
		/// Tests the whole item rectangle, unlike GetHitTest, which checks the image, the caption
		/// and the gap separately.
		/// </summary>
		protected internal virtual bool MouseOn(Point pt)
		{
			return itemRect.Contains(pt);
		}

		protected internal virtual void CalcSize(int Left, int Width, int Top)
		{
		}

		/// <summary>
		/// Replaces all three rectangles with absolute values. CalcLocation offsets whatever is
		/// stored here.
		/// </summary>
		protected internal void SetRect(Rectangle ItemRect, Rectangle ImageRect, Rectangle CaptionRect)
		{
			itemRect = ItemRect;
			imageRect = ImageRect;
			captionRect = CaptionRect;
		}

		/// <summary>
		/// Runs whenever Items changes. It refreshes only the values still inherited from the group
		/// and triggers no repaint or relayout itself.
		/// </summary>
		protected internal virtual void ItemsChanged()
		{
			IOutbarGroup group = Group;
			if (group == null) 
				return;
			
			if (parentAllowDragItem) 
				allowDragItem = group.AllowDragItems;

			if (parentFont) 
				font = group.Font;
			if (parentForeColor)
				foreColor = group.ItemsForeColor;
			if (parentDisabledForeColor)
				disabledForeColor = group.ItemsDisabledForeColor;
		}

		#endregion

		#region Public Methods

		public virtual void Paint(Graphics Graphics)
		{
		}

		/// <summary>
		/// MemberwiseClone is a shallow copy, so the copy shares the font, tag, Items reference and
		/// Click handlers with the original.
		/// </summary>
		public IOutbarItem Clone()
		{
			return MemberwiseClone() as IOutbarItem;
		}

		/// <summary>
		/// Goes through the ForeColor setter. If the color actually changes, inheritance from the
		/// group is turned off too.
		/// </summary>
		public virtual void ResetForeColor()
		{
			ForeColor = Consts.DefaultItemsForeColor;
		}

		public virtual void ResetDisabledForeColor()
		{
			DisabledForeColor = Consts.DefaultDisabledCaptionColor;
		}

		public virtual void ResetFont()
		{
			Font = Control.DefaultFont;
		}

		public void InvalidateRect(Rectangle Rectangle)
		{
			IOutbarGroup group = Group;
			if (group != null)
				group.InvalidateRect(Rectangle);
		}

		/// <summary>
		/// Always adds the Item flag. ExactItem is then set by precedence: image, caption, then the
		/// whole item rectangle under extended selection or otherwise the gap area.
		/// </summary>
		public void GetHitTest(Point Pt, ref HitTest HitTest)
		{
			IOutbarGroup group = Group;

			HitTest.HitTests = HitTest.HitTests | HitTests.Item;

			if (imageRect.Contains(Pt))
			{
				HitTest.ExactItem = this;
				HitTest.HitTests = HitTest.HitTests | HitTests.Image;
			}
			else
				if (captionRect.Contains(Pt))
				{
					HitTest.ExactItem = this;
					HitTest.HitTests = HitTest.HitTests | HitTests.Caption;
				}
				else 
					if ((group is IGroupSelection)  && (((IGroupSelection)group).ExtendedSelection))
					{
						if (itemRect.Contains(Pt))
							HitTest.ExactItem = this;
					}
					else
						if (GetBetweenArea().Contains(Pt)) HitTest.ExactItem = this;

		}
	
		/// <summary>
		/// Font serialization depends on inheritance being off, while the color and caption checks
		/// compare against the defaults.
		/// </summary>
		public virtual bool ShouldSerializeFont()
		{
			return !parentFont;			
		}
		
		public virtual bool ShouldSerializeForeColor()
		{
			return (foreColor != Consts.DefaultItemsForeColor);
		}
		
		public virtual bool ShouldSerializeCaption()
		{
			return (caption != Consts.DefaultItemCaption);
		}
		
		public virtual bool ShouldSerializeDisabledForeColor()
		{
			return (disabledForeColor != Consts.DefaultDisabledCaptionColor);
		}

		#endregion

		#region Protected Properties

		/// <summary>
		/// Reads through Group, so it needs an attached item.
		/// </summary>
		protected IOutbar Outbar
		{
			get { return Group.Outbar; }
		}

		#endregion

		#region Protected Internal Properties

		/// <summary>
		/// Stays zero until SetRect supplies the item rectangle.
		/// </summary>
		protected internal int Height
		{
			get { return itemRect.Height; }
		}

		/// <summary>
		/// Only a real change calls ItemsChanged, which picks up the new group's inherited values.
		/// </summary>
		protected internal IOutbarItems Items
		{
			get { return items; }
			set 
			{ 
				if (items != value)
				{
					items = value;
					ItemsChanged();
				}
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Reads -1 when the item is detached, and writes are ignored then. With CustomOutbarItems
		/// the setter uses OutbarCollection.Move, which swaps: in A,B,C, setting C.Index to 0 gives
		/// C,B,A.
		/// </summary>
		[Browsable(false)]
        public int Index
		{
			get
			{
				if (items != null)
					return items.IndexOf(this);
				else
					return -1;
			}
			set
			{
				if (items != null)
					items.Move(Index, value);
			}
	    }

		[Browsable(false)]
		public IOutbarGroup Group
		{
			get
			{
				if (items != null)
					return items.Group;
				else
					return null;
			}
		}

		/// <summary>
		/// A caption change can alter text size, so the whole group is rebuilt instead of only
		/// repainted.
		/// </summary>
		[Category("Item")]
		public string Caption
		{
			get { return caption; }
			set 
			{ 
				if (caption != value)
				{
					caption = value;					
					UpdateItem();
				}
			}
		}
		
		/// <summary>
		/// Changing this repaints nothing by itself. It gates Pressed and ProcessClick.
		/// </summary>
		[Category("Item"),
		DefaultValue(true)]
		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		/// <summary>
		/// Any different font turns off inheritance from the group.
		/// </summary>
		[Category("Item")]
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
		
		[Category("Item")]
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
		
		[Category("Item")]
		public Color DisabledForeColor
		{
			get { return disabledForeColor; }
			set 
			{
				if (disabledForeColor != value)
				{
					parentDisabledForeColor = false;
					UpdateDisabledForeColor(value);					
				}
			}
		}
		
		/// <summary>
		/// Only the image rectangle is repainted.
		/// </summary>
		[Category("Item"),
		DefaultValue(-1)]
		public int ImageIndex
		{
			get { return imageIndex; }
			set 
			{ 
				if (imageIndex != value)
				{
					imageIndex = value;
					InvalidateRect(imageRect);
				}
			}
		}

		[Browsable(false)]
		public Rectangle ImageRect
		{
			get { return imageRect; }
		}
		
		[Browsable(false)]
		public Rectangle CaptionRect
		{
			get { return captionRect; }
		}
		
		[Browsable(false)]
		public Rectangle ItemRect
		{
			get { return itemRect; }
		}

		/// <summary>
		/// Turning this on reloads the group's font at once when attached. Turning it off keeps the
		/// current font.
		/// </summary>
		[Category("Item"),
		DefaultValue(true)]
		public bool ParentFont
		{
			get { return parentFont; }
			set 
			{
				if (parentFont != value)
				{
					parentFont = value;
					if (value)
					{
						IOutbarGroup group = Group;
						if (group != null)
							UpdateFont(group.Font);
					}
				}
			}
		}
		
		[Category("Item"),
		DefaultValue(true)]
		public bool ParentForeColor
		{
			get { return parentForeColor; }
			set 
			{
				if (parentForeColor != value)
				{
					parentForeColor = value;
					if (value)
					{
						IOutbarGroup group = Group;
						if (group != null)
							UpdateForeColor(group.ItemsForeColor);
					}
				}
			}
		}
		
		[Category("Item"),
		DefaultValue(true)]
		public bool ParentDisabledForeColor
		{
			get { return parentDisabledForeColor; }
			set 
			{
				if (parentDisabledForeColor != value)
				{
					parentDisabledForeColor = value;
					if (value)
					{
						IOutbarGroup group = Group;
						if (group != null)
							UpdateDisabledForeColor(group.ItemsDisabledForeColor);
					}
				}
			}
		}
		
		[Category("Item"),
		DefaultValue(null)]
		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		/// <summary>
		/// Changes are ignored while the item is disabled, including a reset to false.
		/// </summary>
		[Category("Item"),
		DefaultValue(false)]
		public bool Pressed
		{						
			get 
			{
				return pressed;
			}
			set 
			{
				if ((pressed != value) && (enabled))
				{
					pressed = value;
					InvalidateRect(GetHotRect());
				}
			}
		}

		#endregion

		#region Protected Internal Methods
		
		/// <summary>
		/// Does nothing when the item is disabled. Otherwise it uses Group without a null check, so
		/// the item must be attached.
		/// </summary>
		protected internal void ProcessClick()
		{
			if (enabled)
			{
				IOutbarGroup group = Group;
				GroupItemEventArgs param = new GroupItemEventArgs(group, this);
				OnClick(param);
				group.OnItemClick(param);
				group.Outbar.OnItemClick(param);
			}
		}

		#endregion

		#region DragDrop implementation
		
		/// <summary>
		/// Lets the group push its drag setting without turning off parentAllowDragItem.
		/// </summary>
		protected internal void UpdateAllowDragItem(bool value)
		{
			allowDragItem = value;
		}

		/// <summary>
		/// Goes through the setter, so a change from false to true also turns off inheritance.
		/// </summary>
		public virtual void ResetAllowDragItem()
		{
			AllowDragItem = true;
		}

		/// <summary>
		/// Only a real change clears parentAllowDragItem.
		/// </summary>
		[DefaultValue(true),
		Category("DragDrop")]
		public bool AllowDragItem
		{
			get { return allowDragItem; }
			set 
			{
				if (allowDragItem != value)
				{
					parentAllowDragItem = false;
					allowDragItem = value;
				}
			}
		}

		/// <summary>
		/// Turning this on reloads the group's AllowDragItems at once when attached.
		/// </summary>
		[Category("DragDrop"),
		DefaultValue(true)]
		public bool ParentAllowDragItem 
		{
			get { return parentAllowDragItem; }
			set 
			{ 
				if (parentAllowDragItem != value)
				{
					parentAllowDragItem = value;
					if (parentAllowDragItem)
					{
						IOutbarGroup group = Group;
						if (group != null)
							allowDragItem = group.AllowDragItems;
					}
				}
			}
		}
		#endregion


		#region Events
		/// <summary>
		/// Raises Click with the caller's arguments. ProcessClick calls this before the group and
		/// outbar handlers.
		/// </summary>
		public virtual void OnClick(GroupItemEventArgs Args) 
		{ 
			if (Click != null)
				Click(this, Args);
		}

		[Category("Item")]
		public event GroupItemEventHandler Click;
		#endregion

	}
}
