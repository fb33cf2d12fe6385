/*
 * A Windows Forms outbar control that stacks its groups vertically, and only the selected group
 * gets room for its items. Outbar-wide settings such as group style, read-only and the selection
 * options and colors are pushed to each group whose matching Parent flag is set. It adds in-place
 * caption editing with a temporary TextBox, scroll buttons and drag scrolling driven by the scroll
 * timer, and an animated slide when the selected group changes. CalcRect does the layout, and
 * GroupChanged runs the animation and then refreshes the scrollbar for the new selection.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Design;
using MidaVan.Design;


namespace MidaVan
{
	[Designer(typeof(OutbarDesigner))]
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(Outbar), "Images.Outbar.bmp")]
	public class Outbar : CustomOutbar,
						  IOutbarEx, IOutbar, IOutbarHeader, IGroupHeader, IOutbarDrag, IGroupDrag, IOutbarImages, IGroupImages, IOutbarBackgroundMode, 
						  IOutbarScrollEx, IOutbarScroll, IOutbarSelection, IGroupSelection, IOutbarEventsEx, IOutbarEvents, IGroupEventsEx, IGroupEvents
	{
		#region Data
		/// <summary>
		/// These initial values match the DefaultValue attributes and the Reset methods below, so
		/// the designer does not write them out.
		/// </summary>
		private GroupStyle  groupStyle = GroupStyle.SuperFlat;
		private GroupStyle  groupHotStyle = GroupStyle.Normal;
		private bool		groupsReadOnly;
		private bool		smoothScroll	= true;

		private SelectionStyle		selectionStyle			= SelectionStyle.Line;
		private Color				selectionColor			= Consts.DefaultSelectionColor;
		private Color				selectionFontColor		= Consts.DefaultSelectionFontColor;
		private Color				selectionLineColor		= Consts.DefaultSelectionLineColor;
		private Color				selectionPressedColor	= Consts.DefaultSelectionPressedColor;

		private bool				extendedSelection		= false;
		private bool				sunkSelected			= false;
		private bool				oneSelected				= false;

		/// <summary>
		/// The editor and editGroup fields are set together by EditGroupCaption and cleared
		/// together by CancelGroupEditing, so both are non-null only while a caption edit is open.
		/// </summary>
		private TextBox				editor;
		private OutbarGroup			editGroup;

		/// <summary>
		/// Set to -1 or 1 by DoUpdateDragPlace; OnScrollTimer reads it in Drag mode to pick the
		/// scroll direction.
		/// </summary>
		private int					scrollDirection;
		private bool				scrollButtonsInHeader;
		#endregion


		#region Methods
		/// <summary>
		/// The field is nulled before the TextBox is removed and disposed, so if removal raises
		/// LostFocus, the re-entered call finds editor null and does nothing.
		/// </summary>
		protected internal void CancelGroupEditing()
		{
			if(editor != null)
			{
				TextBox temp = editor;
				editor = null;
				Controls.Remove(temp);
				temp.Dispose();
				editGroup = null;
			}
		}

		/// <summary>
		/// Escape discards the edit. Enter runs a two-stage veto: the bar's GroupCaptionChanging
		/// handlers run first, then the group's own. Either stage can clear AllowOperation to keep
		/// the editor open, and handlers may rewrite args.Text, which is the value given to the
		/// caption. Completion events then fire on the group first and the bar second.
		/// </summary>
		protected internal void OnEditorKeyDown(object Sender, KeyEventArgs Args)
		{
			if(Args.KeyCode == Keys.Escape)
				CancelGroupEditing();
			
			if(Args.KeyCode == Keys.Enter)
			{
				GroupCaptionOperationEventArgs args = new GroupCaptionOperationEventArgs(editGroup, editor.Text);
				OnGroupCaptionChanging(args);

				if(args.AllowOperation)
				{
					editGroup.OnGroupCaptionChanging(args);
					if(args.AllowOperation)
					{
						editGroup.Caption = args.Text;
						editGroup.OnGroupCaptionChangeComplete(new GroupEventArgs(editGroup));
						OnGroupCaptionChangeComplete(new GroupEventArgs(editGroup));
						CancelGroupEditing();
					}
				}
			}
		}

		/// <summary>
		/// Losing focus closes the editor without applying the typed text.
		/// </summary>
		protected internal void OnEditorLostFocus(object Sender, EventArgs Args)
		{
			CancelGroupEditing();
		}

		/// <summary>
		/// Sets or clears the pressed look on whatever the mouse-down hit test recorded: the
		/// group's down or up scroll button, a group header, or an item. HitTests is a flag set, so
		/// several branches can run. Pressing an item in a group with SunkSelected also makes it
		/// that group's selected item.
		/// </summary>
		protected internal override void UpdatePressedItems(bool value)
		{
			if((MouseDownHitTest.HitTests & HitTests.ButtonDown) != 0)
				((OutbarGroup)MouseDownHitTest.Group).ButtonDownPressed = value;

			if((MouseDownHitTest.HitTests & HitTests.ButtonUp) != 0)
				((OutbarGroup)MouseDownHitTest.Group).ButtonUpPressed = value;

			if((MouseDownHitTest.HitTests & HitTests.Group) != 0)
				if(MouseDownHitTest.ExactGroup != null)
					((CustomOutbarGroup)MouseDownHitTest.ExactGroup).Pressed = value;

			if((MouseDownHitTest.HitTests & HitTests.Item) != 0)
				if(MouseDownHitTest.ExactItem != null)
				{
					MouseDownHitTest.ExactItem.Pressed = value;
					if(value)
						if(MouseDownHitTest.Group is IGroupSelection)
							if(((IGroupSelection)MouseDownHitTest.Group).SunkSelected)
								MouseDownHitTest.Group.SelectedItem = MouseDownHitTest.ExactItem;
				}
		}

		/// <summary>
		/// Any mouse-down in the bar closes an open caption editor and discards its text.
		/// </summary>
		protected internal override void DoMouseDown()
		{
			base.DoMouseDown();
			CancelGroupEditing();
		}
	
		/// <summary>
		/// A scroll button stays drawn as pressed only while the mouse-down hit that button and the
		/// pointer is still over the same group. Moving onto another group releases it.
		/// </summary>
		protected internal override void DoMouseMove(HitTest HitTest)
		{
			if(MouseDownHitTest.Group != null)
			{
				((OutbarGroup)MouseDownHitTest.Group).ButtonDownPressed = ((MouseDownHitTest.HitTests & HitTests.ButtonDown) != 0) && (MouseDownHitTest.Group == HitTest.Group);	
				((OutbarGroup)MouseDownHitTest.Group).ButtonUpPressed = ((MouseDownHitTest.HitTests & HitTests.ButtonUp) != 0) && (MouseDownHitTest.Group == HitTest.Group);		
			}
		}

		/// <summary>
		/// The Groups property casts the base collection to OutbarGroups, so this factory must keep
		/// returning that type.
		/// </summary>
		protected override IOutbarGroups CreateGroups()
		{
			return new OutbarGroups(this);
		}

		/// <summary>
		/// Each group takes its header height plus GroupSpace; only the selected group also gets
		/// item space. Example: a 300-pixel inner height with three 20-pixel headers and GroupSpace
		/// 2 gives 66. If the selected MinItemsHeight is 100, 166 &lt; 300, so it gets 234.
		/// Otherwise it gets MinItemsHeight and the stack runs past the client area. ResetHotItems
		/// runs even when there are no groups.
		/// </summary>
		protected internal override void CalcRect()
		{
			if(Groups.Count > 0)
			{
				Rectangle r = ClientRect;
				r.Inflate(-BorderSize, -BorderSize);

				int width = r.Width;
				int height = 0;

				foreach(OutbarGroup group in Groups)
				{
					group.CalcSize(width);
					height += group.HeaderHeight + GroupSpace;
				}

				int selectedHeight;
				if(height + ((CustomOutbarGroup)SelectedGroup).MinItemsHeight < r.Height)
					selectedHeight = r.Height - height;
				else
					selectedHeight = ((CustomOutbarGroup)SelectedGroup).MinItemsHeight;

				int y = r.Top;
				int x = r.Left;
				// Groups are placed top to bottom from the inner top-left, each advancing y by
				// header, items and spacing.
				foreach(OutbarGroup group in Groups)
				{
					int itemsHeight = group == SelectedGroup ? selectedHeight : 0;
					group.CalcLocation(x, y, itemsHeight);
					y += group.HeaderHeight + itemsHeight + GroupSpace;
				}
			}

			ResetHotItems(false);
		}

		/// <summary>
		/// Does nothing for a group not in this bar or a read-only group. The TextBox covers
		/// CaptionRect shifted one pixel left, copies the caption alignment, font and header
		/// colors, and is hooked to key and focus events before it takes focus.
		/// </summary>
		public void EditGroupCaption(IOutbarGroup Group)
		{
			if(Groups.IndexOf(Group) < 0)
				return;

			if(((OutbarGroup)Group).ReadOnly)
				return;

			CancelGroupEditing();
			editor = new TextBox();
			editGroup = (OutbarGroup)Group;
			Rectangle r = editGroup.CaptionRect;
			switch (editGroup.CaptionAlignment)
			{
				case StringAlignment.Near:	editor.TextAlign = HorizontalAlignment.Left;	break;
				case StringAlignment.Center:editor.TextAlign = HorizontalAlignment.Center;	break;
				case StringAlignment.Far:	editor.TextAlign = HorizontalAlignment.Right;	break;
			}
			editor.BorderStyle = System.Windows.Forms.BorderStyle.None;
			editor.Text = Group.Caption;
			editor.Location = new Point(r.X - 1, r.Y);
			editor.Size = r.Size;
			editor.KeyDown += new KeyEventHandler(OnEditorKeyDown);
			editor.LostFocus += new EventHandler(OnEditorLostFocus);
			editor.Font = Font;
			editor.ForeColor = Group.ForeColor;
			editor.BackColor = Group.HeaderBackColor;
			editor.Visible = true;
			Controls.Add(editor);
			editor.Focus();
		}

		public virtual void ResetGroupHotStyle()  
		{
			GroupHotStyle = GroupStyle.Normal;
		}

		public virtual void ResetGroupStyle() 
		{
			GroupStyle = GroupStyle.SuperFlat;
		}

		public virtual void ResetGroupsReadOnly() 
		{
			GroupsReadOnly = false;
		}

		/// <summary>
		/// Only groups whose ParentGroupHotStyle flag is set follow a change; the others keep their
		/// own style. Assigning the current value does nothing.
		/// </summary>
		[Category("Outbar"),
		DefaultValue(typeof(GroupStyle), "Normal")]
		public GroupStyle GroupHotStyle
		{
			get { return groupHotStyle; }
			set 
			{ 
				if(groupHotStyle != value)
				{
					groupHotStyle = value; 
					foreach(OutbarGroup group in Groups)
						if(group.ParentGroupHotStyle)
							group.UpdateGroupHotStyle(value); 
				}
			}
		}

		/// <summary>
		/// Same pattern as GroupHotStyle: only groups following the parent read-only flag are
		/// updated, and only on a real change.
		/// </summary>
		[Category("Outbar"),
		DefaultValue(false)]
		public bool GroupsReadOnly
		{
			get { return groupsReadOnly; }
			set 
			{
				if(groupsReadOnly != value)
				{
					groupsReadOnly = value;
					foreach(OutbarGroup group in Groups)
						if(group.ParentReadOnly)
							group.UpdateReadOnly(value);
				}
			}
		}

		[Category("Outbar"),
		DefaultValue(typeof(GroupStyle), "SuperFlat")]
		public GroupStyle GroupStyle
		{
			get { return groupStyle; }
			set 
			{ 
				if(groupStyle != value)
				{
					groupStyle = value; 
					foreach(OutbarGroup group in Groups)
					if(group.ParentGroupStyle)
						group.UpdateGroupStyle(value); 
				}
			}
		}
		#endregion


		#region Overrides
		protected override Type GetTypeOfItem()
		{
			return typeof(OutbarItem);
		}

		[Editor(typeof(CollectionEditorEx), typeof(UITypeEditor)), 
		Category("Outbar"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new OutbarGroups Groups
		{
			get { return (OutbarGroups)base.Groups; }
			set
			{ 
				// A null assignment is ignored; otherwise the new collection is installed and the
				// bar relaid out.
				if(value != null)
				{
					SetGroups(value);	
					UpdateOutbar();
				}
			}
		}
		#endregion


		#region IOutbarDrag Members
		/// <summary>
		/// The drag-scroll zones are bands ItemSpace pixels tall inside the top and bottom edges of
		/// the selected group's items area, active only while the matching scroll button is
		/// visible. Entering one records the direction and starts the drag scroll timer; the top
		/// zone is checked first.
		/// </summary>
		protected internal override bool DoUpdateDragPlace(int X, int Y)
		{
			if(IsAllowScrollUp(X, Y))
			{
				scrollDirection = -1;
				CreateScrollTimer(ScrollMode.Drag, Consts.DefaultDragScrollDelay);
				return true;
			}
			else
				if(IsAllowScrollDown(X, Y))
				{
					scrollDirection = 1;
					CreateScrollTimer(ScrollMode.Drag, Consts.DefaultDragScrollDelay);
					return true;
				} 
				else
					return false;
		}
		#endregion


		#region IOutbarPaint Members
		/// <summary>
		/// Keeps drag-selection painting off the selected group's scroll buttons by cutting their
		/// rectangles out of the clip.
		/// </summary>
		protected internal override void OnPaintDragSelection(Graphics Graphics, IOutbarGroup Group, ref bool AllowPaint)
		{
			AllowPaint = true;
			OutbarGroup group = SelectedGroup as OutbarGroup;

			if(group != null)
			{
				if(group.IsButtonUpShowing())
					Graphics.ExcludeClip(group.ButtonUpRect);
				if(group.IsButtonDownShowing())
					Graphics.ExcludeClip(group.ButtonDownRect);
			}
		}
		#endregion


		#region SmoothScroll
		/// <summary>
		/// The animation is skipped while a group is being dragged and in the designer.
		/// </summary>
		private bool AllowSmoothScroll()
		{
			return  smoothScroll && DragGroup == null && !DesignMode;
		}

		/// <summary>
		/// Orders the pair so the upper group comes first: moving down passes the old group with 1,
		/// moving up passes the new group with -1. Nothing is animated when no group was selected.
		/// </summary>
		private void SmoothScroll(IOutbarGroup NewGroup)
		{
			if(SelectedGroup == null)
				return;

			int oldIndex = Groups.IndexOf(SelectedGroup);
			int newIndex = Groups.IndexOf(NewGroup);

			if(oldIndex < newIndex)
				SmoothScrollInternal(SelectedGroup, NewGroup, 1);
			else
				SmoothScrollInternal(NewGroup, SelectedGroup, -1);
		}

		private void SmoothScrollGroupPaintBackground(Graphics Graphics)
		{
			PaintEventArgs args = new PaintEventArgs(Graphics, ClientRect);
			OnPaintBackground(args);
		}

		private void SmoothScrollGroupPaint(Graphics Graphics, IOutbarGroup Group)
		{
			((OutbarGroup)Group).PaintItemsInternal(Graphics);
			((OutbarGroup)SelectedGroup).PaintButtons(Graphics);
		}

		/// <summary>
		/// Animates the strip from the top group's header bottom to the bottom group's items
		/// bottom. viewImage holds the background, and tempImage, taller by the selected group's
		/// ItemsHeight, holds the groups as they slide. bufferImage composes each frame before one
		/// copy to the screen.
		/// </summary>
		private void SmoothScrollInternal(IOutbarGroup TopGroup, IOutbarGroup BottomGroup, int Sign)
		{
			Rectangle r							= ClientRect;
			Rectangle rect						= TopGroup.ItemsRect;
			int borders							= BorderSize;
			int topIndex						= Groups.IndexOf(TopGroup);
			int bottomIndex						= Groups.IndexOf(BottomGroup);

			int ydelta;
			using (Graphics graphics				= CreateGraphics())
			{
				//View
				using(Bitmap viewImage				= new Bitmap(r.Width - borders * 2,	BottomGroup.ItemsRect.Bottom - TopGroup.HeaderRect.Bottom, graphics))
				{
					//Temp
					using (Bitmap tempImage			= new Bitmap(r.Width - borders * 2,	BottomGroup.ItemsRect.Bottom - TopGroup.HeaderRect.Bottom + ((CustomOutbarGroup)SelectedGroup).ItemsHeight, PixelFormat.Format32bppPArgb))
					{
						//Buffer
						using (Bitmap bufferImage		= new Bitmap(r.Width - borders * 2,	BottomGroup.ItemsRect.Bottom - TopGroup.HeaderRect.Bottom, graphics))
						{
							using (Graphics bufferGraphics	= Graphics.FromImage(bufferImage))
							{
								using (Graphics viewGraphics	= Graphics.FromImage(viewImage))
								{
									using (Graphics tempGraphics	= Graphics.FromImage(tempImage))
									{
										//prepare
										Matrix matrix = new Matrix();
				
										// Shifts control coordinates so the left border is dropped
										// and the top group's items top lands at y 0 in the
										// off-screen images.
										matrix.Translate(-BorderSize, -rect.Top, MatrixOrder.Append);
										viewGraphics.Transform = matrix;
										SmoothScrollGroupPaintBackground(viewGraphics);
			
										// Moving down: the slide distance is the upper group's
										// items height, and the group being opened is laid out at
										// the origin with that same items height before painting.
										if(Sign > 0)
										{
											ydelta = rect.Height;
											matrix = new Matrix();
											matrix.Translate(-BorderSize, -rect.Top);
											tempGraphics.Transform = matrix;
											tempGraphics.FillRectangle(new SolidBrush(Color.Transparent), new Rectangle(0, 0, Width, Height));
											((OutbarGroup)BottomGroup).CalcLocation(0, 0, ((CustomOutbarGroup)TopGroup).ItemsHeight);
										}
										else
										{
											// Moving up: the distance starts negative, and the
											// upper group is laid out with the lower group's items
											// height.
											ydelta = -BottomGroup.ItemsRect.Height;
											matrix = new Matrix();
											matrix.Translate(-BorderSize, -rect.Top);
											tempGraphics.Transform = matrix;
											((OutbarGroup)TopGroup).CalcLocation(0, 0, ((CustomOutbarGroup)BottomGroup).ItemsHeight);
										}
			
										SmoothScrollGroupPaint(tempGraphics, TopGroup);
			
										// When moving up, the transform shifts down by the top
										// group's ItemsHeight, so the following groups are drawn
										// below its items.
										if(Sign < 0)
										{
											matrix = new Matrix();
											matrix.Translate(-BorderSize, -rect.Top + ((CustomOutbarGroup)TopGroup).ItemsHeight);
											tempGraphics.Transform = matrix;
										}
					
										// Every group after the top one, up to and including the
										// bottom one, is painted with PaintGroup.
										for(int i = topIndex + 1; i <= bottomIndex; i++)
										{
											Groups[i].PaintGroup(tempGraphics);
										}
			
										SmoothScrollGroupPaint(tempGraphics, BottomGroup);
									}
								}
								
								int count = ScrollCount;
			
								double stepDelta = (double)ydelta / count;
								double exactDelta = ydelta;
			
								// Raises the thread priority for the frame loop and restores the
								// previous priority in finally, even if drawing throws.
								ThreadPriority priority = Thread.CurrentThread.Priority;
								Thread.CurrentThread.Priority = ThreadPriority.Highest;
								try
								{
									for(int i = 0; i < count; i++)
									{
										long begin = DateTime.Now.Ticks;
			
										// After each step ydelta equals the truncated exactDelta,
										// so rounding does not build up. With ydelta 100 and
										// ScrollCount 4 it goes 75, 50, 25, 0, and the source row
										// rect.Height - ydelta moves 25 pixels per frame.
										exactDelta = exactDelta - stepDelta;
										int step = (int)(ydelta - exactDelta);
										ydelta = ydelta - step;
									
										//draw current position
										bufferGraphics.DrawImageUnscaled(viewImage, 0, 0, viewImage.Width, viewImage.Height);
										//and exclude next position
										bufferGraphics.DrawImage(tempImage,
											new Rectangle(0, 0, viewImage.Width, viewImage.Height),
											new Rectangle(0, rect.Height - ydelta, viewImage.Width, viewImage.Height), GraphicsUnit.Pixel);
									
										//put to the screen
										graphics.DrawImageUnscaled(bufferImage, borders, rect.Top, viewImage.Width, viewImage.Height);
										FinishFrame(graphics, begin);
									}
								}
								finally
								{
									Thread.CurrentThread.Priority = priority;
								}

								//critical!
								//don't touch it
								//this fix doesn't allow smooth redrawing to be distorted
								Thread.Sleep(new TimeSpan(0));
							}
						}
					}
				}
			}
		}
		#endregion


		#region IScrollable Members
		/// <summary>
		/// The scrollbar is hidden before the animation and shown again only if the newly selected
		/// group needs one.
		/// </summary>
		protected override void GroupChanged(IOutbarGroup Group)
		{
			ScrollBar.Hide();

			if(AllowSmoothScroll())
				SmoothScroll(Group);

			if(NeedScrollBar())
				UpdateScroll();
		}

		/// <summary>
		/// In Button mode, each tick scrolls the group under the mouse-down by one row, down if the
		/// down button was hit and up otherwise. In Drag mode it scrolls the selected group, holds
		/// DragPlace at -1 during the scroll, then recomputes DragPlace from the current mouse
		/// position.
		/// </summary>
		protected internal override void OnScrollTimer(object sender, EventArgs args)
		{
			switch (ScrollMode)
			{
				case ScrollMode.Button:
				{
					if((MouseDownHitTest.HitTests & HitTests.ButtonDown) != 0)
						((OutbarGroup)MouseDownHitTest.Group).Scroll(1);
					else
						((OutbarGroup)MouseDownHitTest.Group).Scroll(-1);
					break;
				}
				case ScrollMode.Drag:
				{
					DragPlace = -1;
					if(scrollDirection > 0)
						((OutbarGroup)SelectedGroup).Scroll(1);
					else
						((OutbarGroup)SelectedGroup).Scroll(-1);

					Point point = ClientMousePosition;
					DragPlace = ((OutbarGroup)SelectedGroup).GetDragPlace(point.X, point.Y);
					break;
				}
			}
			base.OnScrollTimer (sender, args);	
		}

		protected internal override void OnScroll(object sender, ScrollEventArgs args)
		{
			if(SelectedGroup != null)
				((OutbarGroup)SelectedGroup).OnScroll(sender, args);
		}

		protected internal override bool NeedScrollBar()
		{
			if(SelectedGroup != null)
				return ((OutbarGroup)SelectedGroup).NeedScrollBar();

			return false;
		}

		/// <summary>
		/// Docks the scrollbar inside the right edge of the selected group's items area, at system
		/// width and full items height.
		/// </summary>
		protected internal override void UpdateScrollbarPosition()
		{
			if(SelectedGroup != null)
			{
				ScrollBar.Location = new Point(SelectedGroup.ItemsRect.Right - SystemInformation.VerticalScrollBarWidth, SelectedGroup.ItemsRect.Top);
				ScrollBar.Size = new Size(SystemInformation.VerticalScrollBarWidth, SelectedGroup.ItemsRect.Height);
			}
			else
				ScrollBar.Hide();
		}

		/// <summary>
		/// A WinForms ScrollBar can reach at most Maximum - LargeChange + 1, so LargeChange =
		/// VisibleRows + 1 stops at TotalRows - VisibleRows; for example, 20 rows with 5 visible
		/// stop at 15.
		/// </summary>
		protected internal override void UpdateScrollbarSize()
		{
			if(SelectedGroup != null)
			{
				ScrollBar.Maximum = ((OutbarGroup)SelectedGroup).TotalRows;
				ScrollBar.LargeChange = ((OutbarGroup)SelectedGroup).VisibleRows + 1;
				ScrollBar.SmallChange = 1;
			}
			else
				ScrollBar.Hide();
		}

		/// <summary>
		/// True for Y strictly between the items bottom and ItemSpace above it; with Bottom 200 and
		/// ItemSpace 16 that is 185 to 199.
		/// </summary>
		private bool IsAllowScrollDown(int X, int Y)
		{
			OutbarGroup group = SelectedGroup as OutbarGroup;
			Rectangle r = group.ItemsRect;
			return (r.Bottom > Y) && (Y > r.Bottom - group.ItemSpace) && group.ButtonDownVisible; 
		}

		/// <summary>
		/// Mirror of the down test; with Top 50 and ItemSpace 16 the zone is 51 to 65.
		/// </summary>
		private bool IsAllowScrollUp(int X, int Y)
		{
			OutbarGroup group = SelectedGroup as OutbarGroup;
			Rectangle r = group.ItemsRect;
			return (r.Top < Y) && (Y < r.Top + group.ItemSpace) && group.ButtonUpVisible; 
		}
		#endregion


		#region ScrollButtonsInHeader
		[Category("Scrolling")]
		public bool ScrollButtonsInHeader
		{
			get { return scrollButtonsInHeader; }
			set
			{
				// Scroll state and layout are refreshed only when the value actually changes.
				if(scrollButtonsInHeader != value)
				{
					scrollButtonsInHeader = value;

					UpdateScroll();
					UpdateOutbar();
				}
			}
		}

		public virtual void ResetScrollButtonsInHeader()
		{
			ScrollButtonsInHeader = false;
		}
		#endregion


		#region IOutbarSelection Members
		[Category("Selection"),
		DefaultValue(false)]
		public bool ExtendedSelection
		{
			get { return extendedSelection; }
			set
			{
				// Pushed only on a real change, and only to groups that follow the parent's
				// extended selection flag.
				if(extendedSelection != value)
				{
					extendedSelection = value;
					foreach(OutbarGroup group in Groups)
						if(group.ParentExtendedSelection)
							group.UpdateExtendedSelection(value);
				}
			}
		}

		/// <summary>
		/// Unlike the guarded setters, this setter and the selection style and color setters push
		/// to the groups on every assignment, even of the same value.
		/// </summary>
		[Category("Selection"),
		DefaultValue(false)]
		public bool SunkSelected
		{
			get { return sunkSelected; }
			set
			{ 
				sunkSelected = value;
				foreach(OutbarGroup group in Groups)
					if(group.ParentSunkSelected)
						group.UpdateSunkSelected(value);
			}
		}

		[Category("Selection"),
		DefaultValue(typeof(SelectionStyle), "Line")]
		public SelectionStyle SelectionStyle
		{
			get { return selectionStyle; }
			set 
			{ 
				selectionStyle = value; 
				foreach(OutbarGroup group in Groups) 
					if(group.ParentSelectionStyle)
						group.UpdateSelectionStyle(value); 
			}
		}

		[Category("Selection")]
		public Color SelectionColor
		{
			get { return selectionColor; }
			set 
			{ 
				selectionColor = value;
				foreach(OutbarGroup group in Groups) 
					if(group.ParentSelectionColor)
						group.UpdateSelectionColor(value); 
			}
		}

		[Category("Selection")]
		public Color SelectionFontColor
		{
			get { return selectionFontColor; }
			set 
			{ 
				selectionFontColor = value;
				foreach(OutbarGroup group in Groups) 
					if(group.ParentSelectionFontColor)
						group.UpdateSelectionFontColor(value); 
			}
		}

		[Category("Selection")]
		public Color SelectionLineColor
		{
			get { return selectionLineColor; }
			set 
			{ 
				selectionLineColor = value; 
				foreach(OutbarGroup group in Groups) 
					if(group.ParentSelectionLineColor)
						group.UpdateSelectionLineColor(value);
			}
		}

		[Category("Selection")]
		public Color SelectionPressedColor
		{
			get { return selectionPressedColor; }
			set 
			{ 
				selectionPressedColor = value; 
				foreach(OutbarGroup group in Groups) 
					if(group.ParentSelectionPressedColor)
						group.UpdateSelectionPressedColor(value);
			}
		}

		[Category("Selection"),
		DefaultValue(false)]
		public bool OneSelected
		{
			get {return oneSelected; }
			// Turning this on clears SelectedItem in every group; turning it off leaves current
			// selections alone.
			set { oneSelected = value; if(value) ResetSelectedItems();}
		}

		public virtual void ResetSelectedItems()
		{
			foreach(OutbarGroup group in Groups)
				group.SelectedItem = null;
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
		
		public virtual void ResetOneSelected()
		{
			OneSelected = false;
		}

		/// <summary>
		/// The ShouldSerialize and Reset pairs follow the designer convention: a color is written
		/// out and marked bold only when it differs from its default.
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
		#endregion


		#region CustomOutbarGroup members
		/// <summary>
		/// Raised after the caption is applied, following the group's own completion event.
		/// </summary>
		public virtual void OnGroupCaptionChangeComplete(GroupEventArgs Args)
		{
			if(GroupCaptionChangeComplete != null)
				GroupCaptionChangeComplete(this, Args);
		}

		/// <summary>
		/// Raised before the group's own handler, so bar-level subscribers see the edit first and
		/// can veto it or change its text.
		/// </summary>
		public virtual void OnGroupCaptionChanging(GroupCaptionOperationEventArgs Args)
		{
			if(GroupCaptionChanging != null)
				GroupCaptionChanging(this, Args);
		}

		[Category("Outbar")]
		public event GroupCaptionOperationEventHandler GroupCaptionChanging;
		[Category("Outbar")]
		public event GroupEventHandler GroupCaptionChangeComplete;
		#endregion

	}
}
