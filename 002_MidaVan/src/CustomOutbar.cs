/*
 * Provides the shared base of a bar control that holds a collection of groups of items, paints
 * them over a configurable background and border, and turns mouse and drag-and-drop input into
 * group and item actions. A left press is hit-tested and stored. Later moves keep the pressed
 * look, and past a small threshold they start either reordering a group header inside the
 * collection or an OLE drag of an item. The release raises a click only if it lands on what was
 * pressed. Appearance settings are held here and pushed to every group that still inherits them.
 * Layout, scrolling and several reactions are left to empty virtual methods, which UpdateOutbar
 * drives except between BeginInit and EndInit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace MidaVan{
    /// <summary>
    /// Hidden from the designer toolbox. Its fields hold the settings that groups inherit, the last
    /// hit-test under the pointer, the state of the current press, and the state of a group drag
    /// and an item drag.
    /// </summary>
    [ToolboxItem(false)]
    public class CustomOutbar : Control, IOutbar, IOutbarHeader, IGroupHeader,
                                     IOutbarDrag, IGroupDrag, IOutbarImages, IGroupImages,
                                     IOutbarScroll, IOutbarBackgroundMode,
                                     IOutbarEvents, IGroupEvents, ISupportInitialize {

        /// <summary>
        /// Windows sends this message when the window loses mouse capture; WndProc turns it into
        /// OnLostCapture.
        /// </summary>
        const int WM_CAPTURECHANGED = 0x0215;
        /// <summary>
        /// Sent when the system visual theme changes; WndProc then restarts the theme helper and
        /// lays the bar out again.
        /// </summary>
        const int WM_THEMECHANGED = 0x031A;

        /// <summary>
        /// The group that drag places, item drops and the SelectedGroup events refer to. The first
        /// group inserted sets it, and GroupRemoved, GroupsCleared and GroupSet keep it in step
        /// with the collection.
        /// </summary>
        IOutbarGroup selectedGroup;
        /// <summary>
        /// Result of the last ResetHotItems call, meaning what the pointer was over. The next call
        /// compares against it to decide which group and item get ReHot, and UpdateDragPlace reads
        /// it during an item drag.
        /// </summary>
        HitTest hitTest;

        /// <summary>
        /// True between BeginInit and EndInit. While it is set, UpdateOutbar returns at once, so a
        /// batch of designer property sets costs one layout in EndInit.
        /// </summary>
        bool initializing;

        /// <summary>
        /// The cursor in effect when a group drag began; CancelGroupDragging puts it back.
        /// </summary>
        Cursor savedCursor;

        /// <summary>
        /// What the left press hit. Release and capture loss clear it, and starting a group drag
        /// clears its group part so no group click follows the drag.
        /// </summary>
        HitTest mouseDownHitTest;
        bool mouseDown;
        /// <summary>
        /// Client point of the left press; the drag start thresholds in OnMouseMove are measured
        /// from it.
        /// </summary>
        Point mouseDownPos;
        Color itemsForeColor;
        Color itemsDisabledForeColor;
        int itemSpace;
        ItemStyle itemStyle;
        int groupSpace;
        bool hotTrack;
        Color hotTrackColor;
        BorderStyle innerBorderStyle;
        BorderStyle outerBorderStyle;
        Cursor groupCursor;
        /// <summary>
        /// Every loop in this class enumerates the collection as CustomOutbarGroup, so any element
        /// of another type makes that foreach throw InvalidCastException.
        /// </summary>
        IOutbarGroups groups;
        /// <summary>
        /// Reads the live pointer position rather than an event's, for code that has no mouse event
        /// arguments, such as ProcessClick, the Cursor getter and ResetHotItems.
        /// </summary>
        protected Point ClientMousePosition{
            get{
                return PointToClient(Control.MousePosition);
            }
        }

        /// <summary>
        /// Every setting starts at the value its Reset method or DefaultValue names. The groups
        /// come first, because the colour and font change handlers walk them.
        /// </summary>
        public CustomOutbar(){
            groups = CreateGroups();

            itemsForeColor = Consts.DefaultItemsForeColor;
            itemsDisabledForeColor = Consts.DefaultDisabledCaptionColor;
            itemSpace = Consts.DefaultItemSpace;
            itemStyle = Consts.DefaultItemStyle;
            groupSpace = Consts.DefaultGroupSpace;
            groupCursor = Consts.DefaultGroupCursor;
            hotTrack = false;
            hotTrackColor = Consts.DefaultHotTrackColor;
            innerBorderStyle = BorderStyle.None;
            outerBorderStyle = BorderStyle.Sunken;

            scrollArrowSize = new Size(Consts.DefaultScrollArrowSizeWidth, Consts.DefaultScrollArrowSizeHeight);
            scrollButtonsDistance = new Point(Consts.DefaultScrollButtonsDistanceX, Consts.DefaultScrollButtonsDistanceY);
            scrollType = ScrollType.ScrollButtons;
            hideScrollBar = true;
            scrollCount = Consts.DefaultScrollCount;
            scrollTime = Consts.DefaultScrollTime;

            headerBackColor = Consts.DefaultHeaderBackColor;
            headerForeColor = Consts.DefaultHeaderForeColor;
            captionAlignment = StringAlignment.Center;

            gradientBeginColor = Consts.DefaultGradientBeginColor;
            gradientEndColor = Consts.DefaultGradientEndColor;
            backgroundMode = BackgroundMode.None;

            allowDragGroups = true;
            allowDragItems = true;
            dragCaptionColor = Consts.DefaultDragCaptionColor;
            dragCaptionFontColor = Consts.DefaultDragCaptionFontColor;
            dragPlaceColor = Consts.DefaultDragPlaceColor;
            // -1 means there is no drop slot, and nothing is drawn for it.
            dragPlace = -1;

            // The vertical scroll bar is a child control created hidden. UpdateScroll shows it
            // only in ScrollBar mode, and its Scroll event goes to the OnScroll method.
            scrollBar = new System.Windows.Forms.VScrollBar();
            scrollBar.Visible = false;
            scrollBar.Scroll += new ScrollEventHandler(OnScroll);
            Controls.Add(scrollBar);

            // All painting happens in OnPaint and OnPaintBackground into a double buffer, and any
            // resize repaints the whole control.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            // Lets items dragged out by DoDragDrop, from this bar or another, be dropped here.
            AllowDrop = true;

            // Paired with the DoneTheme and InitTheme calls made in WndProc when the theme
            // changes.
            XPThemes.InitTheme();
        }

        /// <summary>
        /// Only on an explicit dispose: each group is disposed and the collection is emptied before
        /// the base control releases its handle.
        /// </summary>
        protected override void Dispose(bool disposing){
            if (disposing){
                foreach (CustomOutbarGroup group in Groups){
                    group.Dispose();
                }
                Groups.Clear();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// If capture goes away mid-gesture, the pressed look, any group drag and the stored press
        /// are dropped, so a later release can't fire a click for a press that was abandoned.
        /// OnMouseUp ends a press with the same steps.
        /// </summary>
        protected virtual void OnLostCapture(EventArgs args){
            UpdatePressedItems(false);
            CancelGroupDragging();

            InitHitTest(ref mouseDownHitTest);
            mouseDown = false;
        }

        /// <summary>
        /// Only groups whose ParentFont flag is set follow the control's font; groups with their
        /// own font keep it. The two colour handlers below work the same way.
        /// </summary>
        protected override void OnFontChanged(EventArgs args) {
            base.OnFontChanged(args);
            foreach (CustomOutbarGroup group in Groups){
                if (group.ParentFont)
                    group.UpdateFont(Font);
            }
        }

        protected override void OnForeColorChanged(EventArgs args) {
            base.OnForeColorChanged(args);
            foreach (CustomOutbarGroup group in Groups){
                if (group.ParentForeColor)
                    group.UpdateForeColor(ForeColor);
            }
        }

        protected override void OnBackColorChanged(EventArgs args) {
            base.OnBackColorChanged(args);
            foreach (CustomOutbarGroup group in Groups){
                if (group.ParentBackColor)
                    group.UpdateBackColor(BackColor);
            }
        }

        /// <summary>
        /// Groups paint in collection order, and the drop marker goes last so no group covers it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs args){
            foreach (CustomOutbarGroup group in Groups){
                group.Paint(args.Graphics);
            }
            PaintDragSelection(args.Graphics);
        }

        /// <summary>
        /// Marker for the text item styles, where items are stacked in rows. It is a horizontal
        /// line at y = pos across the slot rectangle, plus triangles at both ends. The upper pair
        /// runs from the rectangle top down to the line and the lower pair from the line down to
        /// the rectangle bottom. The upper pair is left out at the first slot or when the rectangle
        /// pokes above ItemsRect, and the lower pair at the last slot or when it pokes below. With
        /// an arrow size of 3 and pos 124, the rectangle runs from y 121 to 127.
        /// </summary>
        void PaintDragSelectionHorz(Graphics Graphics) {
            using (Brush brush = new SolidBrush(selectedGroup.DragPlaceColor)){
                bool hasTopArrow = !IsDragPlaceAtFirstItem();
                bool hasBottomArrow = !IsDragPlaceAtLastItem();

                Rectangle rect = GetDragPlaceRect();

                int top = rect.Top;
                int bottom = rect.Bottom;
                int left = rect.Left;
                int right = rect.Right;

                if (top < selectedGroup.ItemsRect.Top)
                    hasTopArrow = false;

                if (bottom > selectedGroup.ItemsRect.Bottom)
                    hasBottomArrow = false;

                int pos = GetDragPlacePos();

                using (Pen pen = new Pen(selectedGroup.DragPlaceColor))
                    Graphics.DrawLine(pen, left, pos, right - 1, pos);

                if (hasTopArrow){

                    Graphics.FillPolygon(brush,
                                           new Point[] {
                                               new Point(left - 1, top - 1),
                                               new Point(left + Consts.DefaultDragArrowSize * 2, pos),
                                               new Point(left, pos)});

                    Graphics.FillPolygon(brush,
                                           new Point[] {
                                               new Point(right, top - 1),
                                               new Point(right - Consts.DefaultDragArrowSize * 2 -1, pos),
                                               new Point(right, pos)});
                }

                if (hasBottomArrow){

                    Graphics.FillPolygon(brush,
                                           new Point[] {
                                               new Point(left - 1, bottom),
                                               new Point(left + Consts.DefaultDragArrowSize * 2, pos),
                                             new Point(left, pos)});

                    Graphics.FillPolygon(brush,
                                           new Point[] {
                                               new Point(right, bottom),
                                               new Point(right - Consts.DefaultDragArrowSize * 2 - 1, pos),
                                               new Point(right, pos)});
                }
            }
        }

        /// <summary>
        /// Marker for the icon-only styles, where items sit side by side. It is a vertical line at
        /// x = pos with triangles reaching in from the left and right edges of the slot rectangle.
        /// The left pair, driven by hasTopArrow, is dropped at the first slot or when the rectangle
        /// passes the left edge of ItemsRect. The right pair, driven by hasBottomArrow, is dropped
        /// at the last item in a row or when it passes the right edge.
        /// </summary>
        void PaintDragSelectionVert(Graphics Graphics){
            using (Brush brush = new SolidBrush(selectedGroup.DragPlaceColor)){

                bool hasTopArrow = !IsDragPlaceAtFirstItem();
                bool hasBottomArrow = !IsDragPlaceAtLastItemInTheRow();

                Rectangle rect = GetDragPlaceRect();

                int top = rect.Top;
                int bottom = rect.Bottom;
                int left = rect.Left;
                int right = rect.Right;

                if (left < selectedGroup.ItemsRect.Left)
                    hasTopArrow = false;

                if (right > selectedGroup.ItemsRect.Right)
                    hasBottomArrow = false;

                int pos = GetDragPlacePos();

                using (Pen pen = new Pen(selectedGroup.DragPlaceColor))
                    Graphics.DrawLine(pen, pos, top , pos , bottom - 1);

                if (hasTopArrow){

                    Graphics.FillPolygon(brush,
                                           new Point[] {
                                               new Point(left - 1, top - 1),
                                               new Point(pos, top + Consts.DefaultDragArrowSize * 2),
                                               new Point(pos,top)});

                    Graphics.FillPolygon(brush,
                                           new Point [] {
                                               new Point(left - 1,bottom),
                                               new Point(pos,bottom - Consts.DefaultDragArrowSize * 2 - 1),
                                               new Point(pos,bottom)});
                }

                if (hasBottomArrow){
                    Graphics.FillPolygon(brush,
                                           new Point[] {
                                               new Point(right, top),
                                               new Point(pos , top + Consts.DefaultDragArrowSize * 2),
                                               new Point(pos, top)});

                    Graphics.FillPolygon(brush,
                                           new Point[] {
                                               new Point(right,bottom),
                                               new Point(pos,bottom - Consts.DefaultDragArrowSize * 2 - 1),
                                               new Point(pos,bottom)});
                }
            }
        }

        /// <summary>
        /// Draws only while an OLE drag is over this control with a real slot and a selected group.
        /// The clip region is restored in finally, so an OnPaintDragSelection override that changes
        /// the clip can't affect later painting. Item styles other than the four listed draw no
        /// marker.
        /// </summary>
        void PaintDragSelection(Graphics Graphics){
            if (!dragging || dragPlace < 0 || this.selectedGroup == null)
                return;

            Region clip = Graphics.Clip;

            try{

                bool allowPaint = true;

                this.OnPaintDragSelection(Graphics, selectedGroup, ref allowPaint);

                if (allowPaint){
                    switch (selectedGroup.ItemStyle){

                        case MidaVan.ItemStyle.LargeIcons :
                        case MidaVan.ItemStyle.SmallIcons :
                            PaintDragSelectionVert(Graphics);
                            break;

                        case MidaVan.ItemStyle.LargeIconsText :
                        case MidaVan.ItemStyle.SmallIconsText :
                            PaintDragSelectionHorz(Graphics);
                            break;
                    }
                }
            }finally{
                Graphics.Clip = clip;
            }
        }

        /// <summary>
        /// The outer border is drawn on the full rectangle, which then shrinks by one pixel so the
        /// inner border sits just inside it. This matches BorderSize, which counts one pixel for
        /// each border that is not None. The Flat style draws its line in BackColor.
        /// </summary>
        void PaintOutbarBackground(Graphics Graphics, Rectangle Rect){
            switch (outerBorderStyle){
                case BorderStyle.None : break;
                case BorderStyle.Flat :
                    using (Pen pen = new Pen(BackColor))
                        Graphics.DrawRectangle(pen, Rect);
                    break;
                case BorderStyle.Raised :
                    OutbarUtils.DrawBorder3D(Graphics, Rect, Border3DStyle.RaisedOuter, 
                                               Border3DSide.All);
                    break;
                case BorderStyle.Sunken :
                    OutbarUtils.DrawBorder3D(Graphics, Rect, Border3DStyle.SunkenOuter, 
                                               Border3DSide.All);
                    break;
            }

            if (outerBorderStyle != BorderStyle.None)
                Rect.Inflate(-1, -1);

            switch (innerBorderStyle){
                case BorderStyle.None : break;
                case BorderStyle.Flat :
                    using (Pen pen = new Pen(BackColor))
                        Graphics.DrawRectangle(pen, Rect);
                    break;
                case BorderStyle.Raised :
                    OutbarUtils.DrawBorder3D(Graphics, Rect, Border3DStyle.RaisedInner, 
                                               Border3DSide.All);
                    break;
                case BorderStyle.Sunken :
                    OutbarUtils.DrawBorder3D(Graphics, Rect, Border3DStyle.SunkenInner, 
                                               Border3DSide.All);
                    break;
            }
        }

        /// <summary>
        /// Replaces the default background: the mode fill comes first and the borders are drawn
        /// over it. The base background painting runs only in BackgroundImage mode, through
        /// PaintBackground.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs args) {
            Rectangle rect = new Rectangle(0, 0, Width, Height);
            PaintBackground(args.Graphics, rect);
            PaintOutbarBackground(args.Graphics, rect);
        }

        /// <summary>
        /// With the pointer outside, GetHitTest puts an edge flag on it, so no group or item is
        /// found and the last hot group and item both get ReHot.
        /// </summary>
        protected override void OnMouseLeave(EventArgs args){
            base.OnMouseLeave(args);
            ResetHotItems(true);
        }

        /// <summary>
        /// Acts only while the left button is held. After the hit-test and the DoMouseMove call,
        /// the pressed group or item keeps its pressed look only while the pointer is still over
        /// that same group or item. For example, a press on item A followed by a move onto item B
        /// clears A's look, and moving back sets it again.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs args){
            base.OnMouseMove(args);
            if (args.Button == MouseButtons.Left){
                HitTest hitTest = new HitTest();
                GetHitTest(new Point(args.X, args.Y), ref hitTest);
                DoMouseMove(hitTest);
                if (mouseDownHitTest.ExactGroup != null){
                    ((CustomOutbarGroup)mouseDownHitTest.ExactGroup).Pressed =
                        ((mouseDownHitTest.HitTests & HitTests.Group) != 0) &&
                        (mouseDownHitTest.ExactGroup == hitTest.ExactGroup);
                }

                if (mouseDownHitTest.ExactItem != null)
                    mouseDownHitTest.ExactItem.Pressed =
                        ((mouseDownHitTest.HitTests & HitTests.Item) != 0) &&
                        (mouseDownHitTest.ExactItem == hitTest.ExactItem);

                // A group header drag begins once the pointer moves past the X or Y threshold from
                // the press point. The press's group part is cleared so the release produces no
                // group click, and from then on moves go to UpdateDragGroupPos.
                if (mouseDown && mouseDownHitTest.ExactGroup != null &&
                     mouseDownHitTest.ExactGroup.AllowDragGroups){
                         if (Math.Abs(args.X - mouseDownPos.X) > Consts.DefaultDragXSpaceStart ||
                              Math.Abs(args.Y - mouseDownPos.Y) > Consts.DefaultDragYSpaceStart){
                                  dragGroup = mouseDownHitTest.ExactGroup;
                                  savedCursor = Cursor;
                                  InvalidateRect(dragGroup.HeaderRect);
                                  mouseDownHitTest.ExactGroup = null;
                                  mouseDownHitTest.HitTests &= (~HitTests.Group);
                                  ((CustomOutbarGroup)dragGroup).Pressed = false;
                         }
                }

                // An item drag begins past the same thresholds. The item's own group becomes
                // selectedGroup through the field directly, so no GroupChanging veto or events
                // apply. DoDragDrop returns only when the drop or cancel ends; the drop target
                // inserts a clone, and on Move the original is removed here unless its group is
                // read-only.
                if (mouseDown && mouseDownHitTest.ExactItem != null &&
                      SelectedGroup.AllowDragItems &&
                      mouseDownHitTest.ExactItem.AllowDragItem){
                          if (Math.Abs(args.X - mouseDownPos.X) > Consts.DefaultDragXSpaceStart ||
                               Math.Abs(args.Y - mouseDownPos.Y) > Consts.DefaultDragYSpaceStart){
                                   IOutbarItem exactItem = mouseDownHitTest.ExactItem;
                                   if (exactItem != null)
                                       this.selectedGroup = exactItem.Group;

                                   DragDropEffects effect = DoDragDrop(exactItem,
                                                                          DragDropEffects.Copy|DragDropEffects.Move);
                                   
                                   if (effect == DragDropEffects.Move){
                                       if (!(exactItem.Group is IOutbarGroupEx) ||
                                            !((IOutbarGroupEx)exactItem.Group).ReadOnly){
                                           exactItem.Group.Items.Remove(exactItem);
                                       }
                                   }
                          }
                }
            }
            // Without a group drag, hot tracking follows the pointer. During a group drag the
            // cursor shows No and the dragged group moves to the header under the pointer.
            if (dragGroup == null)
                ResetHotItems(true);
            else
            {
                Cursor = Cursors.No;
                UpdateDragGroupPos(args.X, args.Y);
            }
        }

        /// <summary>
        /// A left press records what it hit and where, for the drag thresholds and the click on
        /// release, and shows the pressed look.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs args){
            base.OnMouseDown(args);
            if (args.Button == MouseButtons.Left){
                GetHitTest(new Point(args.X, args.Y), ref mouseDownHitTest);
                mouseDownPos = new Point(args.X, args.Y);
                mouseDown = true;
                DoMouseDown();
            }
        }

        /// <summary>
        /// DoMouseUp clears the pressed look first. A click is processed only for a press that
        /// began in this control, and then any group drag ends and the press is forgotten.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs args){
            base.OnMouseUp(args);
            if (args.Button == MouseButtons.Left){

                DoMouseUp();
                if (mouseDown)
                    ProcessClick();
                CancelGroupDragging();

                InitHitTest(ref mouseDownHitTest);
                mouseDown = false;
            }
        }

        /// <summary>
        /// Both messages are handled before the base window procedure, which still runs for them.
        /// </summary>
        protected override void WndProc(ref Message message){
            switch (message.Msg){
                case WM_CAPTURECHANGED :
                    OnLostCapture(new EventArgs());
                    break;
                case WM_THEMECHANGED :
                    XPThemes.DoneTheme();
                    XPThemes.InitTheme();
                    UpdateOutbar();
                    break;
            }
            base.WndProc(ref message);
        }

        /// <summary>
        /// Returns the first group in collection order whose MouseOn accepts the point, or null
        /// when none does.
        /// </summary>
        IOutbarGroup FindHitGroup(Point Pt){
            foreach (CustomOutbarGroup group in Groups){
                if (group.MouseOn(Pt))
                    return group;
            }
            return null;
        }

        /// <summary>
        /// Clears every field of a hit-test, so that the hit-tests compared in ResetHotItems and
        /// ProcessClick start out alike.
        /// </summary>
        protected void InitHitTest(ref HitTest HitTest){
            HitTest.Group = null;
            HitTest.ExactGroup = null;
            HitTest.Item = null;
            HitTest.ExactItem = null;
            HitTest.HitTests = HitTests.None;
        }

        /// <summary>
        /// A point within BorderSize pixels of any edge only gets edge flags and never resolves to
        /// a group. With both borders set, BorderSize is 2, so on a control 100 wide X = 1 is Left,
        /// X = 98 is Right, and only X from 2 to 97 can reach a group. The group found then fills
        /// in the exact group and item.
        /// </summary>
        protected virtual void GetHitTest(Point Pt, ref HitTest HitTest){

            int delta = this.BorderSize;
            Rectangle rect = ClientRect;

            InitHitTest(ref HitTest);

            if (Pt.X < delta)
                HitTest.HitTests |= HitTests.Left;

            if (Pt.Y < delta)
                HitTest.HitTests |= HitTests.Above;

            if (Pt.X >= rect.Right - delta)
                HitTest.HitTests |= HitTests.Right;

            if (Pt.Y >= rect.Bottom - delta)
                HitTest.HitTests |= HitTests.Bellow;

            if (HitTest.HitTests == HitTests.None){
                HitTest.Group = FindHitGroup(Pt);
                if (HitTest.Group != null)
                    ((CustomOutbarGroup)HitTest.Group).GetHitTest(Pt, ref HitTest);
            }
        }

        /// <summary>
        /// Override this to draw a custom drop marker and set AllowPaint to false to skip the
        /// built-in one; the base method always allows it.
        /// </summary>
        protected internal virtual void OnPaintDragSelection(Graphics Graphics, IOutbarGroup Group,
                                                      ref bool AllowPaint){
            AllowPaint = true;
        }

        /// <summary>
        /// Only when DeHot is set does it call ReHot on both the previously hot item and the newly
        /// hit one, so that the one being left and the one being entered each refresh.
        /// </summary>
        protected internal void ResetHotItem(bool DeHot, HitTest NewHitTest){
            if (DeHot){
                if (hitTest.ExactItem != null)
                    ((CustomOutbarItem)hitTest.ExactItem).ReHot();

                if (NewHitTest.ExactItem != null)
                    ((CustomOutbarItem)NewHitTest.ExactItem).ReHot();
            }
        }

        /// <summary>
        /// The group counterpart of ResetHotItem, acting on the old and new exact groups.
        /// </summary>
        protected internal void ResetHotGroup(bool DeHot, HitTest NewHitTest){
            if (DeHot){
                if (hitTest.ExactGroup != null)
                    ((CustomOutbarGroup)hitTest.ExactGroup).ReHot();

                if (NewHitTest.ExactGroup != null)
                    ((CustomOutbarGroup)NewHitTest.ExactGroup).ReHot();
            }
        }

        /// <summary>
        /// Hit-tests the live pointer and compares the result with the stored one. With the same
        /// group and the same item, nothing changes. With the same group but a different item, only
        /// the items get ReHot. With a different group, both the groups and the items do. The new
        /// result is stored in every case, even when DeHot is false.
        /// </summary>
        protected internal virtual void ResetHotItems(bool DeHot){

            HitTest newHitTest = new HitTest();

            GetHitTest(this.ClientMousePosition, ref newHitTest);

            if (newHitTest.ExactGroup == hitTest.ExactGroup){
                if (newHitTest.ExactItem != hitTest.ExactItem)
                    ResetHotItem(DeHot, newHitTest);
            }else{
                ResetHotGroup(DeHot, newHitTest);
                ResetHotItem(DeHot, newHitTest);
            }
            hitTest = newHitTest;
        }

        /// <summary>
        /// Only the first group inserted into an empty selection becomes selected; later inserts
        /// leave the selection alone.
        /// </summary>
        protected internal void GroupInserted(IOutbarGroup Group){
            if (selectedGroup == null)
                selectedGroup = Group;
        }

        /// <summary>
        /// The removed group must still be in the collection, because its index picks the
        /// neighbour. That is the next group, or the previous one if it was last, or none if it was
        /// alone. In a bar of A, B and C, removing C selects B at index 1, and removing A also
        /// selects B at index 1.
        /// </summary>
        protected internal void GroupRemoved(IOutbarGroup Group){
            if (selectedGroup == Group){

                int index = Groups.IndexOf(Group);

                if (index == Groups.Count - 1)
                    index--;
                else
                    index ++;

                if (index < 0)
                    selectedGroup = null;
                else
                    selectedGroup = ((CustomOutbarGroups)groups)[index];
            }
        }

        /// <summary>
        /// With the collection emptied, nothing can stay selected.
        /// </summary>
        protected internal void GroupsCleared(){
            selectedGroup = null;
        }

        /// <summary>
        /// When a slot in the collection is replaced, the selection moves to the replacement if the
        /// old group was selected.
        /// </summary>
        protected internal void GroupSet(IOutbarGroup OldGroup, IOutbarGroup NewGroup){
            if (selectedGroup == OldGroup)
                selectedGroup = NewGroup;
        }

        /// <summary>
        /// Layout method, empty here. UpdateOutbar calls it before scrolling is updated, and
        /// UpdateScroll calls it again when the need for a scroll bar changes.
        /// </summary>
        protected internal virtual void CalcRect(){
        }

        /// <summary>
        /// Called on a left press after the press is recorded; the base version only shows the
        /// pressed look.
        /// </summary>
        protected internal virtual void DoMouseDown(){
            UpdatePressedItems(true);
        }

        protected internal virtual void DoMouseUp(){
            UpdatePressedItems(false);
        }

        /// <summary>
        /// Called on every left-button move with a fresh hit-test, before the pressed look and the
        /// drag start checks; it does nothing here.
        /// </summary>
        protected internal virtual void DoMouseMove(HitTest HitTest){
        }

        /// <summary>
        /// Compares the hit-test at the current pointer with the stored press. A release over the
        /// same group raises that group's click. Otherwise a release over the same item raises the
        /// item's click. After a header drag has started, the press holds no group, so no group
        /// click follows.
        /// </summary>
        protected internal void ProcessClick(){
            HitTest hitTest = new HitTest();
            GetHitTest(ClientMousePosition, ref hitTest);

            if (hitTest.ExactGroup == mouseDownHitTest.ExactGroup &&
                 hitTest.ExactGroup != null){
                     ((CustomOutbarGroup)mouseDownHitTest.ExactGroup).ProcessClick();
            }else{
                if (hitTest.ExactItem == mouseDownHitTest.ExactItem &&
                     hitTest.ExactItem != null)
                    ((CustomOutbarItem)hitTest.ExactItem).ProcessClick();
            }
        }

        /// <summary>
        /// Fills the rectangle according to BackgroundMode. The gradients are anchored at the
        /// control's origin, not at Rect.Location: a vertical gradient runs from y 0 to
        /// Rect.Bottom, and a horizontal one from x 0 to Rect.Width. A mode not listed paints
        /// nothing.
        /// </summary>
        protected internal void PaintBackground(Graphics Graphics, Rectangle Rect){
            switch (backgroundMode){
                case BackgroundMode.None:
                    Brush brush = new SolidBrush(BackColor);
                    try{
                        Graphics.FillRectangle(brush, Rect);
                    }finally{
                        if (brush != null)
                            brush.Dispose();
                    }
                    break;
                case BackgroundMode.BackgroundImage:
                    base.OnPaintBackground(new PaintEventArgs(Graphics, Rect));
                    break;
                case BackgroundMode.VerticalGradient:
                    Brush verticalBrush = new LinearGradientBrush(new Point(0, 0), new Point(0, Rect.Bottom),
                                                            gradientBeginColor, gradientEndColor);
                    try{
                        Graphics.FillRectangle(verticalBrush, Rect);
                    }finally{
                        if (verticalBrush != null)
                            verticalBrush.Dispose();
                    }
                    break;
                case BackgroundMode.HorizontalGradient:
                    Brush horizontalBrush = new LinearGradientBrush(new Point(0, 0), new Point(Rect.Width, 0),
                                                            gradientBeginColor, gradientEndColor);
                    try{
                        Graphics.FillRectangle(horizontalBrush, Rect);
                    }finally{
                        if (horizontalBrush != null)
                            horizontalBrush.Dispose();
                    }
                    break;
                case BackgroundMode.ThemedBackground:
                    XPThemes.DrawBackground(Graphics, Rect, gradientBeginColor, gradientEndColor);
                    break;
            }
        }

        /// <summary>
        /// Ends an animation frame drawn straight to the screen, begun at the Begin ticks: shows it
        /// and sleeps for what is left of ScrollTime. DateTime ticks are 100 ns, so ScrollTime *
        /// 10000 converts milliseconds to ticks. Under Mono the frame reaches the X server only at
        /// its next round trip, and reading the pointer position is one.
        /// </summary>
        protected internal void FinishFrame(Graphics Graphics, long Begin){
            Graphics.Flush();
            Point pointer = MousePosition;

            // Remaining wait in ticks. For example, with a ScrollTime of 20 and a frame that took
            // 5 ms since Begin, the wait is 200000 - 50000 = 150000 ticks, a 15 ms sleep. A frame
            // that took longer than ScrollTime causes no sleep.
            long delta = ScrollTime * 10000L - DateTime.Now.Ticks + Begin;
            if (delta > 0)
                System.Threading.Thread.Sleep(new TimeSpan(delta));
        }

        /// <summary>
        /// Swaps the collection with no UpdateOutbar and without the checks in the Groups setter.
        /// </summary>
        protected internal void SetGroups(IOutbarGroups Groups){
            groups = Groups;
        }

        /// <summary>
        /// Called by the SelectedGroup setter after GroupChanging allowed the change but before the
        /// field is updated, so an override can still read the old selection.
        /// </summary>
        protected virtual void GroupChanged(IOutbarGroup Group){
        }

        /// <summary>
        /// The constructor calls this first. The base returns null, so a derived class must supply
        /// the collection, here or through SetGroups, before anything enumerates Groups.
        /// </summary>
        protected virtual IOutbarGroups CreateGroups() {
            return null;
        }

        /// <summary>
        /// Each Reset method goes through its property setter, so groups that still inherit the
        /// setting receive the default too.
        /// </summary>
        public virtual void ResetItemsForeColor() {
            ItemsForeColor = Consts.DefaultItemsForeColor;
        }

        public virtual void ResetItemsDisabledForeColor() {
            ItemsDisabledForeColor = Consts.DefaultDisabledCaptionColor;
        }

        public virtual void ResetItemSpace() {
            ItemSpace = Consts.DefaultItemSpace;
        }

        public virtual void ResetItemStyle() {
            ItemStyle = ItemStyle.LargeIconsText;
        }

        public virtual void ResetGroupSpace() {
            GroupSpace = Consts.DefaultGroupSpace;
        }

        public virtual void ResetGroupCursor() {
            GroupCursor = Consts.DefaultGroupCursor;
        }

        public virtual void ResetHotTrack() {
            HotTrack = false;
        }

        public virtual void ResetHotTrackColor() {
            HotTrackColor = Consts.DefaultHotTrackColor;
        }

        public virtual void ResetInnerBorderStyle() {
            InnerBorderStyle = BorderStyle.None;
        }

        public virtual void ResetOuterBorderStyle() {
            OuterBorderStyle = BorderStyle.Sunken;
        }

        /// <summary>
        /// Brackets a batch of property sets, typically from the designer. EndInit does the single
        /// layout and repaint that UpdateOutbar skipped in between.
        /// </summary>
        public void BeginInit() {
            initializing = true;
        }

        public void EndInit() {
            initializing = false;
            UpdateOutbar();
            Invalidate();
        }

        /// <summary>
        /// Runs the rectangle through FixRectByRect against ClientRect before invalidating it.
        /// </summary>
        public void InvalidateRect(Rectangle Rectangle){
            OutbarUtils.FixRectByRect(ref Rectangle, ClientRect);
            Invalidate(Rectangle);
        }

        /// <summary>
        /// The common refresh after a setting changes: layout, then the scroll state when the
        /// scroll type needs it, then a full repaint.
        /// </summary>
        public void UpdateOutbar() {
            if (initializing)
                return;

            CalcRect();
            if (NeedUpdateScroll())
                UpdateScroll();
            Invalidate();
        }

        /// <summary>
        /// The ShouldSerialize methods let the designer write a property only when it differs from
        /// its default; HotTrack is written only when it is on.
        /// </summary>
        public virtual bool ShouldSerializeItemsForeColor(){
            return itemsForeColor != Consts.DefaultItemsForeColor;
        }

        public virtual bool ShouldSerializeItemsDisabledForeColor(){
            return itemsDisabledForeColor != Consts.DefaultDisabledCaptionColor;
        }

        public virtual bool ShouldSerializeHotTrackColor(){
            return hotTrackColor != Consts.DefaultHotTrackColor;
        }

        public virtual bool ShouldSerializeGroupCursor(){
            return groupCursor != Consts.DefaultGroupCursor;
        }

        public virtual bool ShouldSerializeItemSpace(){
            return itemSpace != Consts.DefaultItemSpace;
        }

        public virtual bool ShouldSerializeHotTrack() {
            return hotTrack == true;
        }

        /// <summary>
        /// The area that GetHitTest and InvalidateRect measure against; it is virtual so a derived
        /// class can change it.
        /// </summary>
        protected internal virtual Rectangle ClientRect{
            get {return new Rectangle(0, 0, Width, Height);}
        }

        protected internal HitTest HitTest {
            get {return hitTest;}
        }

        protected internal IOutbarGroup DragGroup {
            get {return dragGroup;}
        }

        protected internal HitTest MouseDownHitTest{
            get {return mouseDownHitTest;}
        }

        /// <summary>
        /// One pixel for each of the outer and inner borders that is not None, so the result is 0,
        /// 1 or 2. PaintOutbarBackground shrinks its rectangle by the same amount.
        /// </summary>
        protected internal virtual int BorderSize {
            get {
                int result = 0;
                if (outerBorderStyle != BorderStyle.None)
                    result ++;
                if (innerBorderStyle != BorderStyle.None)
                    result ++;
                return result;
            }
        }

        /// <summary>
        /// The setter replaces the collection only when one already exists, and it casts the value
        /// to CustomOutbarGroups, so any other IOutbarGroups implementation throws
        /// InvalidCastException.
        /// </summary>
        [Browsable(false)]
        public IOutbarGroups Groups{
            get{ return groups;} 
            set {
                if (groups != null){
                    groups = (CustomOutbarGroups)value;
                    UpdateOutbar();
                }
            }
        }

        /// <summary>
        /// Pushes the new colour only to groups that still inherit it (ParentItemsForeColor);
        /// groups with their own colour keep it. The other inherited properties below follow the
        /// same pattern.
        /// </summary>
        [Category("Outbar")]
        public Color ItemsForeColor {
            get {return itemsForeColor;}
            set {
                if (itemsForeColor != value){
                    itemsForeColor = value;
                    foreach (CustomOutbarGroup group in Groups){
                        if (group.ParentItemsForeColor)
                            group.UpdateItemsForeColor(value);
                    }
                }
            }
        }

        [Category("Outbar")]
        public Color ItemsDisabledForeColor {
            get {return itemsDisabledForeColor;}
            set {
                if (itemsDisabledForeColor != value){
                    itemsDisabledForeColor = value;
                    foreach (CustomOutbarGroup group in Groups){
                        if (group.ParentItemsDisabledForeColor)
                            group.UpdateItemsDisabledForeColor(value);
                    }
                }
            }
        }

        [Category("Outbar")]
        public int ItemSpace {
            get {return itemSpace;}
            set {
                if (itemSpace != value){
                    itemSpace = value;
                    foreach (CustomOutbarGroup group in Groups){
                        if (group.ParentItemSpace)
                          group.UpdateItemSpace(value);
                    }
                }
            }
        }

        protected internal virtual void ValidateItemStyle(ItemStyle Style) {
        }

        /// <summary>
        /// ValidateItemStyle runs before the equality check, so an override can reject a style by
        /// throwing even when the value is unchanged.
        /// </summary>
        [DefaultValue(ItemStyle.LargeIconsText)]
        [Category("Outbar")]
        public ItemStyle ItemStyle {
            get {return itemStyle;}
            set{
                ValidateItemStyle(value);
                if (itemStyle != value){
                    itemStyle = value;
                    foreach (CustomOutbarGroup group in Groups){
                        if (group.ParentItemStyle)
                            group.UpdateItemStyle(value);
                    }
                }
            }
        }

        /// <summary>
        /// Not inherited by groups; a change lays out the whole bar again.
        /// </summary>
        [Category("Outbar")]
        [DefaultValue(Consts.DefaultGroupSpace)]
        public int GroupSpace{
            get {return groupSpace;}
            set {
                if (groupSpace != value){
                    groupSpace = value;
                    UpdateOutbar();
                }
            }
        }

        /// <summary>
        /// Null or the current group is ignored. Otherwise the order is: GroupChanging, which a
        /// handler can veto through AllowOperation, then the GroupChanged method, the assignment,
        /// GroupChangeComplete and finally UpdateOutbar.
        /// </summary>
        [Category("Selection")]
        public IOutbarGroup SelectedGroup{
            get{ return selectedGroup;}
            set{
                if (value == null || selectedGroup == value)
                    return;

                GroupOperationEventArgs args = new GroupOperationEventArgs(value);

                OnGroupChanging(args);
                if (!args.AllowOperation)
                    return;

                GroupChanged(value);

                selectedGroup = value;

                OnGroupChangeComplete(new EventArgs());

                UpdateOutbar();
            }
        }

        /// <summary>
        /// Excluded from designer serialization. The setter writes the field directly, so it raises
        /// no GroupChanging or GroupChangeComplete and does not call UpdateOutbar.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Selection")]
        public int SelectedGroupIndex{
            get {return groups.IndexOf(selectedGroup);}
            set {selectedGroup = ((CustomOutbarGroups)groups)[value];}
        }

        /// <summary>
        /// Computed on every read from the live pointer: outside design mode, whenever the pointer
        /// resolves to an exact group, that group's GroupCursor is reported. The setter only
        /// changes the base cursor.
        /// </summary>
        public override Cursor Cursor{
            get {
                if (!DesignMode){
                    HitTest hitTest = new HitTest();
                    GetHitTest(this.ClientMousePosition, ref hitTest);
                    if (hitTest.ExactGroup != null)
                        return hitTest.ExactGroup.GroupCursor;
                }
                return base.Cursor;
            }

            set {base.Cursor = value;}
        }

        [Category("Outbar")]
        public Cursor GroupCursor {
            get {return groupCursor;}
            set {
                if (groupCursor != value){
                    groupCursor = value;
                    foreach (CustomOutbarGroup group in Groups){
                        if (group.ParentGroupCursor)
                            group.UpdateGroupCursor(value);
                    }
                }
            }
        }

        /// <summary>
        /// HotTrack and HotTrackColor repaint only the header of the group in the last hit-test.
        /// </summary>
        [Category("Outbar")]
        public bool HotTrack {
            get {return hotTrack;}
            set {
                if (hotTrack != value){
                    hotTrack = value;
                    if (hitTest.ExactGroup != null)
                        hitTest.ExactGroup.InvalidateHeader();
                }
            }
        }

        [Category("Outbar")]
        public Color HotTrackColor {
            get {return hotTrackColor;}
            set {
                if (hotTrackColor != value){
                    hotTrackColor = value;
                    if (hitTest.ExactGroup != null)
                        hitTest.ExactGroup.InvalidateHeader();
                }
            }
        }

        /// <summary>
        /// Both border styles change BorderSize, and with it the edge margins in GetHitTest, so
        /// UpdateOutbar lays the bar out again and repaints it.
        /// </summary>
        [DefaultValue(BorderStyle.None)]
        [Category("Outbar")]
        public BorderStyle InnerBorderStyle {
            get {return innerBorderStyle;}
            set {
                if (innerBorderStyle != value){
                    innerBorderStyle = value;
                    UpdateOutbar();
                }
            }
        }

        [DefaultValue(BorderStyle.Sunken)]
        [Category("Outbar")]
        public BorderStyle OuterBorderStyle {
            get {return outerBorderStyle;}
            set {
                if (outerBorderStyle != value){
                    outerBorderStyle = value;
                    UpdateOutbar();
                }
            }
        }

        /// <summary>
        /// The group whose header is being dragged to a new position. It is set once the drag
        /// threshold is crossed and cleared by CancelGroupDragging.
        /// </summary>
        IOutbarGroup dragGroup;

        bool allowDragGroups;
        bool allowDragItems;

        Color dragCaptionColor;
        Color dragCaptionFontColor;
        Color dragPlaceColor;

        /// <summary>
        /// These ask the selected group about slot dragPlace, where slot k sits before item k.
        /// </summary>
        bool IsDragPlaceAtFirstItem() {
            return ((CustomOutbarGroup)selectedGroup).IsItemFirst(dragPlace);
        }

        bool IsDragPlaceAtLastItem() {
            return ((CustomOutbarGroup)selectedGroup).IsItemLast(dragPlace);
        }

        bool IsDragPlaceAtFirstItemInTheRow() {
            return ((CustomOutbarGroup)selectedGroup).IsItemFirstInTheRow(dragPlace);
        }

        bool IsDragPlaceAtLastItemInTheRow() {
            return ((CustomOutbarGroup)selectedGroup).IsItemLastInTheRow(dragPlace);
        }

        /// <summary>
        /// True from OnDragEnter until OnDragLeave; PaintDragSelection draws nothing while it is
        /// false.
        /// </summary>
        bool dragging;
        /// <summary>
        /// Sets the drop effect: None when there is no valid slot or the target group is ReadOnly.
        /// Copy when Ctrl (KeyState bit 8, or the modifier keys where KeyState lacks it) is held and
        /// the source allows copying. Move otherwise.
        /// </summary>
        protected virtual void UpdateDrag(DragEventArgs Drgevent) {

            // DragEventArgs carries screen coordinates, so the point is converted to client
            // coordinates for hit-testing and slot lookup.
            Point pos = PointToClient(new Point(Drgevent.X, Drgevent.Y));

            UpdateDragPlace(Drgevent.Data, pos.X, pos.Y);

            if (dragPlace < 0 || (selectedGroup is IOutbarGroupEx) &&
                  ((IOutbarGroupEx)selectedGroup).ReadOnly) {
                      Drgevent.Effect = DragDropEffects.None;
            }else{
                if (((Drgevent.KeyState & Consts.CTLKey) != 0 || (Control.ModifierKeys & Keys.Control) != 0) &&
                     (Drgevent.AllowedEffect & DragDropEffects.Copy) != 0) {
                         Drgevent.Effect = DragDropEffects.Copy;
                }else{
                    Drgevent.Effect = DragDropEffects.Move;
                }
            }
        }

        /// <summary>
        /// The data type that counts as a droppable item. Drops of anything else get no slot, and a
        /// derived class can override it to accept its own item type.
        /// </summary>
        protected virtual Type GetTypeOfItem() {
            return typeof(CustomOutbarItem);
        }

        /// <summary>
        /// Returning true tells UpdateDragPlace that the derived class handled this pointer
        /// position, which skips the group-expand timer logic. The base returns false.
        /// </summary>
        protected internal virtual bool DoUpdateDragPlace(int X, int Y) {
            return false;
        }

        /// <summary>
        /// Goes through the SelectedGroup setter, so GroupChanging can still veto the switch.
        /// </summary>
        protected internal virtual void ChangeScrollGroup(IOutbarGroup Group) {
            SelectedGroup = Group;
        }

        /// <summary>
        /// The group header the pointer rests on during an item drag; the ExpandGroup timer selects
        /// it when it fires.
        /// </summary>
        IOutbarGroup scrollGroup;
        /// <summary>
        /// What the single timer is running for. Only one timer exists at a time.
        /// </summary>
        ScrollMode scrollMode;
        System.Windows.Forms.Timer timer;
        /// <summary>
        /// The base handles only ExpandGroup, as a one-shot: the timer is destroyed first, the old
        /// marker is cleared, the hovered group is selected, and the slot is recomputed in that
        /// group at the current pointer. Button ticks do nothing here. CreateScrollTimer calls this
        /// with a null sender and null arguments, so overrides must accept both.
        /// </summary>
        protected internal virtual void OnScrollTimer(Object sender, EventArgs args) {
            if (scrollMode == ScrollMode.ExpandGroup){
                DestroyScrollTimer();

                DragPlace = -1;
                this.ChangeScrollGroup(scrollGroup);
                Point clientPos = ClientMousePosition;
                DragPlace = ((CustomOutbarGroup)SelectedGroup).GetDragPlace(clientPos.X, clientPos.Y);
            }
        }

        /// <summary>
        /// Builds a square scroll button: the arrow plus DefaultButtonArrowSpace + 2 on each side,
        /// using the larger side for both. If that space is 4, a 9x5 arrow gives 17x13, which
        /// becomes 17x17.
        /// </summary>
        protected internal virtual Size GetButtonSize() {
            int space = Consts.DefaultButtonArrowSpace + 2;
            Size result = new Size(scrollArrowSize.Width + space * 2, scrollArrowSize.Height + space * 2);
            if (result.Width < result.Height)
                result.Width = result.Height;
            else
                result.Height = result.Width;
            return result;
        }

        /// <summary>
        /// Switching modes discards any running timer. A timer of the same mode is kept, so its
        /// delay is not restarted. The first tick runs at once instead of after the delay, except
        /// in ExpandGroup mode, where the group opens only once the pointer has stayed that long.
        /// </summary>
        protected internal void CreateScrollTimer(ScrollMode mode, int delay) {
            if (scrollMode != mode)
                DestroyScrollTimer();
            scrollMode = mode;
            if (timer == null){
                timer = new System.Windows.Forms.Timer();
                timer.Tick += new EventHandler(OnScrollTimer);
                // In Button mode the delay is also the repeat period, since the first tick already
                // ran.
                timer.Interval = delay;
                timer.Enabled = true;
                if (mode != ScrollMode.ExpandGroup)
                    OnScrollTimer(null, null);
            }
        }

        /// <summary>
        /// Disposing the timer stops it, and the null lets the next CreateScrollTimer build a fresh
        /// one.
        /// </summary>
        protected internal void DestroyScrollTimer() {
            if (timer != null){
                timer.Dispose();
                timer = null;
            }
        }

        protected internal ScrollMode ScrollMode {
            get {return scrollMode;}
        }

        /// <summary>
        /// Relies on the hitTest field that OnDragOver refreshes just before it. Over a group
        /// header, the ExpandGroup timer starts only when the header changes, so resting keeps one
        /// countdown running. Away from any header, the timer stops. Over an exact item there is no
        /// slot. Otherwise the selected group maps the point to a slot index.
        /// </summary>
        protected virtual void UpdateDragPlace(IDataObject DataObject, int X, int Y) {
            if (!DataObject.GetDataPresent(GetTypeOfItem())) {
                DragPlace = -1;
            }else{
                if (hitTest.ExactGroup == null)
                    scrollGroup = null;
                if (!DoUpdateDragPlace(X, Y)){
                    if (HitTest.ExactGroup != null){
                        if (scrollGroup != HitTest.ExactGroup) {
                            DestroyScrollTimer();
                            scrollGroup = HitTest.ExactGroup;
                            CreateScrollTimer(ScrollMode.ExpandGroup, Consts.DefaultExpandGroupDelay);
                        }
                    }else{
                        DestroyScrollTimer();
                    }
                }
                if (hitTest.ExactItem != null) {
                    DragPlace = -1;
                }else{
                    DragPlace = ((CustomOutbarGroup)selectedGroup).GetDragPlace(X, Y);
                }
            }
        }

        /// <summary>
        /// When the pointer is over another group's header, the dragged group is removed and
        /// reinserted at that group's index; both branches do the same thing. With A, B and C,
        /// dragging A over C gives B, C, A, and dragging C over A gives C, A, B. A selected dragged
        /// group is selected again afterwards, because removing the selected group can hand the
        /// selection to a neighbour through GroupRemoved.
        /// </summary>
        void UpdateDragGroupPos(int X, int Y){
            HitTest hitTest = new HitTest();
            InitHitTest(ref hitTest);
            GetHitTest(new Point(X, Y), ref hitTest);

            if (hitTest.ExactGroup != null && hitTest.ExactGroup != dragGroup){

                int toPos = groups.IndexOf(hitTest.ExactGroup);
                int curPos = groups.IndexOf(dragGroup);
                bool isSelect = selectedGroup == dragGroup;

                if (toPos < curPos){
                    groups.Remove(dragGroup);
                    groups.Insert(toPos, dragGroup);
                }else{
                    groups.Remove(dragGroup);
                    groups.Insert(toPos, dragGroup);
                }
                if (isSelect)
                    SelectedGroup = dragGroup;
                UpdateOutbar();
            }
        }

        /// <summary>
        /// Ends a header drag: repaints the header, forgets the group and restores the saved
        /// cursor. It does nothing when no group is being dragged.
        /// </summary>
        protected internal void CancelGroupDragging(){
            if (dragGroup != null){
                InvalidateRect(dragGroup.HeaderRect);
                dragGroup = null;
                Cursor = savedCursor;
            }
        }

        /// <summary>
        /// Stops the expand timer and forgets the hovered header, so re-entering starts a fresh
        /// delay. Then it hides the marker, whose old area is repainted by the DragPlace setter.
        /// </summary>
        protected override void OnDragLeave(EventArgs args){
            DestroyScrollTimer();
            scrollGroup = null;
            base.OnDragLeave(args);
            dragging = false;
            DragPlace = -1;
        }

        /// <summary>
        /// Escape cancels. Releasing the left button (KeyState bit 1 cleared) drops. Otherwise the
        /// drag continues. Where KeyState carries no mouse buttons (Mono), the button state itself
        /// is read.
        /// </summary>
        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent) {
            if (qcdevent.EscapePressed) {
                qcdevent.Action = DragAction.Cancel;
            }else{
                if ((qcdevent.KeyState & Consts.LeftButton) == 0 && (Control.MouseButtons & MouseButtons.Left) == 0) {
                    qcdevent.Action = DragAction.Drop;
                }else
                    qcdevent.Action = DragAction.Continue;
            }
            base.OnQueryContinueDrag(qcdevent);
        }
        /// <summary>
        /// Slot 0 sits at the start of the items area. Slot k sits just past item k-1 plus
        /// ItemSpace, along x for the icon-only styles and along y for the text styles. For
        /// example, with ItemSpace 4 and item 2's bottom at y 120, slot 3 lies at y 124. Any other
        /// style throws.
        /// </summary>
        protected internal virtual int GetDragPlacePos() {
            CustomOutbarGroup group = (CustomOutbarGroup)selectedGroup;
            switch (group.ItemStyle){
                case MidaVan.ItemStyle.LargeIcons    :
                case MidaVan.ItemStyle.SmallIcons    :
                    if (dragPlace == 0) {
                        return group.ItemsRect.Left;
                    }else{
                          IOutbarItem item = (IOutbarItem)group.Items[dragPlace - 1];
                          return item.ItemRect.Right + group.ItemSpace;
                    }
                case MidaVan.ItemStyle.LargeIconsText:
                case MidaVan.ItemStyle.SmallIconsText:
                if (dragPlace == 0){
                    return group.ItemsRect.Top;
                }else{
                      IOutbarItem item = (IOutbarItem)group.Items[dragPlace - 1];
                      return item.ItemRect.Bottom + group.ItemSpace;
                }
                default:
                    throw new InvalidOperationException();
            }
        }
        /// <summary>
        /// For the icon styles, the rectangle is 2 arrow sizes wide around pos and starts ItemSpace
        /// above the previous item, or one arrow size below the items top for slot 0. Its height
        /// covers one image plus ItemSpace. For the text styles, it is a band 2 arrow sizes + 1
        /// tall around pos, inset 2 arrow sizes from each side of ItemsRect.
        /// </summary>
        protected internal virtual Rectangle GetDragPlaceRect() {
            int pos = GetDragPlacePos();
            CustomOutbarGroup group = (CustomOutbarGroup)selectedGroup;

            switch (group.ItemStyle){

                case MidaVan.ItemStyle.LargeIcons:
                case MidaVan.ItemStyle.SmallIcons:

                    int left = pos - Consts.DefaultDragArrowSize;
                    int right = pos + Consts.DefaultDragArrowSize;

                    ImageList imageList = group.GetImageList();

                    int top;
                    if (dragPlace == 0){
                        top = group.ItemsRect.Top + Consts.DefaultDragArrowSize;
                    }else{
                        top = ((IOutbarItem)group.Items[dragPlace - 1]).ItemRect.Top - group.ItemSpace;
                    }

                    int bottom = top + (imageList != null ? imageList.ImageSize.Height : 0) + group.ItemSpace;

                    return new Rectangle(left, top, right - left, bottom - top + 1);

                case MidaVan.ItemStyle.LargeIconsText:
                case MidaVan.ItemStyle.SmallIconsText:

                    int listTop = pos - Consts.DefaultDragArrowSize;
                    int listBottom = pos + Consts.DefaultDragArrowSize;

                    int listLeft = group.ItemsRect.Left + Consts.DefaultDragArrowSize * 2;
                    int listRight = group.ItemsRect.Right - Consts.DefaultDragArrowSize * 2;

                    return new Rectangle(listLeft, listTop, listRight - listLeft, listBottom - listTop + 1);

                default:
                    throw new InvalidOperationException();
            }
        }
        protected override void OnDragDrop(DragEventArgs drgevent){
            base.OnDragDrop(drgevent);
            try{
                // Mono raises DragDrop even where the last DragOver refused the drop.
                IOutbarItem obj = drgevent.Data.GetData(GetTypeOfItem()) as IOutbarItem;
                if (obj == null || drgevent.Effect == DragDropEffects.None)
                    return;

                // A clone is inserted, so the dragged object stays with its source, which removes
                // it itself on Move.
                IOutbarItem item = obj.Clone();
                selectedGroup.Items.Insert(dragPlace, item);
            }finally{
                // The slot is cleared even if the insert throws, so the marker never outlives the
                // drop.
                this.DragPlace = -1;
            }
        }
        protected override void OnDragEnter(DragEventArgs drgevent) {
            base.OnDragEnter(drgevent);
            // From here PaintDragSelection may draw; the slot and the effect come from OnDragOver.
            dragging = true;
        }
        protected override void OnDragOver(DragEventArgs drgevent){
            // Refreshes the hitTest field first, because UpdateDragPlace, reached through
            // UpdateDrag, reads it.
            ResetHotItems(true);
            UpdateDrag(drgevent);
            base.OnDragOver(drgevent);
        }

        /// <summary>
        /// Needs a selected group and a real slot, since GetDragPlaceRect indexes that group's
        /// items. The arrows reach one pixel past that rectangle, so one pixel more is repainted.
        /// </summary>
        protected internal void InvalidateDragPlace() {
            if (dragPlace >= 0 && selectedGroup != null)
                InvalidateRect(Rectangle.Inflate(GetDragPlaceRect(), 1, 1));
        }

        int dragPlace;

        public virtual void ResetAllowDragGroup() {
            AllowDragGroups = true;
        }

        public virtual void ResetAllowDragItems() {
            AllowDragItems = true;
        }

        public virtual void ResetDragCaptionColor() {
            DragCaptionColor = Consts.DefaultDragCaptionColor;
        }

        public virtual void ResetDragCaptionFontColor() {
            DragCaptionFontColor = Consts.DefaultDragCaptionFontColor;
        }

        public virtual void ResetDragPlaceColor() {
            DragPlaceColor = Consts.DefaultDragPlaceColor;
        }

        public virtual bool ShouldSerializeDragCaptionColor() {
            return dragCaptionColor != Consts.DefaultDragCaptionColor;
        }

        public virtual bool ShouldSerializeDragCaptionFontColor() {
            return dragCaptionFontColor != Consts.DefaultDragCaptionFontColor;
        }

        public virtual bool ShouldSerializeDragPlaceColor() {
            return dragPlaceColor != Consts.DefaultDragPlaceColor;
        }

        /// <summary>
        /// Invalidates the old marker area, stores the slot, then invalidates the new area, so both
        /// the vanished marker and the new one are redrawn; -1 clears the marker.
        /// </summary>
        protected internal int DragPlace {
            get {return dragPlace;}
            set {
                if (dragPlace != value){
                    InvalidateDragPlace();
                    dragPlace = value;
                    InvalidateDragPlace();
                }
            }
        }

        [Category("DragDrop")]
        public bool AllowDragGroups {
            get {return allowDragGroups;}
            set {
                if (allowDragGroups != value) {
                    allowDragGroups = value;
                    foreach (CustomOutbarGroup group in Groups){
                        if (group.ParentAllowDragGroups)
                            group.UpdateAllowDragGroups(value);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other inherited settings, this is pushed to every group regardless of any
        /// Parent flag.
        /// </summary>
        [DefaultValue(true)]
        [Category("DragDrop")]
        public bool AllowDragItems {
            get {return allowDragItems;}
            set {
                if (allowDragItems != value) {
                    allowDragItems = value;
                    foreach (CustomOutbarGroup group in Groups){
                        group.UpdateAllowDragItems(value);
                    }
                }
            }
        }

        [Category("DragDrop")]
        public Color DragCaptionColor {
            get {return dragCaptionColor;}
            set {
                if (dragCaptionColor != value){
                    dragCaptionColor = value;
                    foreach (CustomOutbarGroup group in Groups){
                        if (group.ParentDragCaptionColor)
                            group.UpdateDragCaptionColor(value);
                    }
                }             
            }
        }

        [Category("DragDrop")]
        public Color DragCaptionFontColor {
            get {return dragCaptionFontColor;}
            set {
                if (dragCaptionFontColor != value){
                    dragCaptionFontColor = value;
                    foreach (CustomOutbarGroup group in Groups){
                        if (group.ParentDragCaptionFontColor)
                            group.UpdateDragCaptionFontColor(value);
                    }
                }
            }
        }

        [Category("DragDrop")]
        public Color DragPlaceColor {
            get {return dragPlaceColor;}
            set {
                if (dragPlaceColor != value){
                    dragPlaceColor = value;
                    foreach (CustomOutbarGroup group in Groups){
                        if (group.ParentDragPlaceColor)
                            group.UpdateDragPlaceColor(value);
                    }           
                }
            }
        }

        /// <summary>
        /// A pressed arrow is shifted one pixel right and down. The up arrow has its base on the
        /// rectangle bottom and its tip at the top centre. For a rectangle at (10, 10) of size 8x4,
        /// its points are (9, 14), (14, 9) and (18, 14). The down arrow has its base on the top and
        /// its tip at the bottom centre.
        /// </summary>
        void PaintArrowInternal(Graphics Graphics, Rectangle Rect, Color Color,
                                  bool Pressed, bool ArrowUp){
            if (Pressed)
                Rect.Offset(1, 1);

            Point[] points;

            if (ArrowUp){
                points = new Point[]{
                           new Point(Rect.Left - 1, Rect.Bottom),
                           new Point(Rect.Left + Rect.Width / 2, Rect.Top - 1),
                           new Point(Rect.Right, Rect.Bottom)};
            }else{
                points = new Point[]{
                           new Point(Rect.Left,Rect.Top),
                           new Point(Rect.Left + Rect.Width / 2,Rect.Bottom),
                           new Point(Rect.Right,Rect.Top - 1)};
            }
            using (Brush brush = new SolidBrush(Color))
                Graphics.FillPolygon(brush,	points);
        }

        protected internal void PaintEdge(Graphics Graphics, GroupStyle GroupStyle,
                                            ref Rectangle Rect, bool Pressed) {
            switch (GroupStyle){
                case MidaVan.GroupStyle.Normal    : OutbarUtils.PaintEdgeNormal(Graphics, ref Rect, Pressed);break;
                case MidaVan.GroupStyle.Button    : OutbarUtils.PaintEdgeButton(Graphics, ref Rect, Pressed);break;
                case MidaVan.GroupStyle.Flat      : OutbarUtils.PaintEdgeFlat(Graphics, ref Rect, Pressed);break;
                case MidaVan.GroupStyle.SuperFlat : OutbarUtils.PaintEdgeSuperFlat(Graphics, ref Rect, Pressed);break;
            }
        }

        /// <summary>
        /// An enabled arrow is black. A disabled one is filled white and then dark gray over the
        /// same triangle.
        /// </summary>
        protected internal void PaintArrow(Graphics Graphics, Rectangle Rect,
                                             bool Enabled, bool Pressed, bool ArrowUp){
            if (Enabled)
                PaintArrowInternal(Graphics, Rect, Color.Black, Pressed, ArrowUp);
            else{
                PaintArrowInternal(Graphics, Rect, Color.White, Pressed, ArrowUp);
                PaintArrowInternal(Graphics, Rect, Color.DarkGray, Pressed, ArrowUp);
            }
        }

        /// <summary>
        /// Draws nothing when the two button rectangles overlap or AllowDraw is false. With
        /// HideScrollBar off, a button that can't scroll is still drawn, with a disabled arrow.
        /// Header buttons take the group's edge style, and others take the button edge. The edge
        /// call shrinks rect, so the Control-colour fill stays inside the edge, and the arrow is
        /// then centred in the full button. The down arrow is nudged one pixel lower.
        /// </summary>
        protected internal void PaintScrollButtons(Graphics Graphics, Rectangle UpRect,
                                                     Rectangle DownRect, bool UpVisible,
                                                     bool DownVisible, bool UpPressed,
                                                     bool DownPressed, bool AllowDraw,
                                                     bool InHeader, GroupStyle Style){
            if (UpRect.IntersectsWith(DownRect) || !AllowDraw)
                return;

            bool showUp = UpVisible || !hideScrollBar;
            bool showDown = DownVisible || !hideScrollBar;

            if (showUp){

                Rectangle rect = new Rectangle(UpRect.Location, UpRect.Size);
                if (InHeader)
                    PaintEdge(Graphics, Style, ref rect, UpPressed);
                else
                    OutbarUtils.PaintEdgeButton(Graphics, ref rect, UpPressed);

                using (Brush brush = new SolidBrush(SystemColors.Control))
                    Graphics.FillRectangle(brush, rect);

                rect = new Rectangle(UpRect.Location, scrollArrowSize);
                OutbarUtils.CenterRectInRect(ref rect, UpRect);

                PaintArrow(Graphics, rect, UpVisible, UpPressed, true);
            }

            if (showDown){

                Rectangle rect = new Rectangle(DownRect.Location, DownRect.Size);
                if (InHeader)
                    PaintEdge(Graphics, Style, ref rect, DownPressed);
                else
                    OutbarUtils.PaintEdgeButton(Graphics, ref rect, DownPressed);

                using (Brush brush = new SolidBrush(SystemColors.Control))
                    Graphics.FillRectangle(brush, rect);

                rect = new Rectangle(DownRect.Location, scrollArrowSize);
                OutbarUtils.CenterRectInRect(ref rect, DownRect);

                rect.Y += 1;

                PaintArrow(Graphics, rect, DownVisible, DownPressed, false);
            }
        }
        protected internal virtual void UpdatePressedItems(bool Value) {
        }

        /// <summary>
        /// Pressing starts the Button timer, whose first tick runs at once and then repeats every
        /// DefaultButtonScrollDelay; releasing stops it.
        /// </summary>
        protected internal void UpdateScrollButtonTimer(bool value){
            if (value)
                CreateScrollTimer(ScrollMode.Button, Consts.DefaultButtonScrollDelay);
            else
                DestroyScrollTimer();
        }

        /// <summary>
        /// Receives the child scroll bar's Scroll events; it does nothing here.
        /// </summary>
        protected internal virtual void OnScroll(Object sender, ScrollEventArgs args) {
        }

        /// <summary>
        /// Reports whether the content needs scrolling; the base always says no.
        /// </summary>
        protected internal virtual bool NeedScrollBar() {
            return false;
        }

        protected internal virtual void UpdateScrollbarPosition() {
        }

        protected internal virtual void UpdateScrollbarSize() {
        }

        /// <summary>
        /// Recomputes the scroll need and refreshes hot tracking. It shows the scroll bar only in
        /// ScrollBar mode, and only when scrolling is needed or HideScrollBar is off. Layout is
        /// redone only when the need actually changed, and the bar's size is updated last.
        /// </summary>
        protected internal virtual void UpdateScroll() {
            bool save = needScroll;
            needScroll = NeedScrollBar();
            ResetHotItems(true);
            if (this.ScrollType == ScrollType.ScrollBar && (needScroll || !HideScrollBar)){
                UpdateScrollbarPosition();
                scrollBar.Visible = true;
            }else{
                scrollBar.Visible = false;
            }
            if (save != needScroll)
                CalcRect();

            UpdateScrollbarSize();
        }

        /// <summary>
        /// Only ScrollBar mode needs UpdateScroll from UpdateOutbar and OnSizeChanged.
        /// </summary>
        protected internal virtual bool NeedUpdateScroll() {
            return this.ScrollType == ScrollType.ScrollBar;
        }

        /// <summary>
        /// After the resize layout, the scroll state is refreshed again while a scroll bar is
        /// needed or always shown.
        /// </summary>
        protected override void OnSizeChanged(EventArgs args) {
            base.OnSizeChanged(args);
            this.UpdateOutbar();
            if (this.needScroll || !HideScrollBar)
                if (this.NeedUpdateScroll())
                    this.UpdateScroll();
        }

        public virtual void ResetScrollArrowSize() {
            ScrollArrowSize = new Size(Consts.DefaultScrollArrowSizeWidth, Consts.DefaultScrollArrowSizeHeight);
        }

        public virtual void ResetScrollButtonsDistance() {
            ScrollButtonsDistance = new Point(Consts.DefaultScrollButtonsDistanceX, Consts.DefaultScrollButtonsDistanceY);
        }

        public virtual void ResetScrollType() {
            ScrollType = ScrollType.ScrollButtons;
        }

        public virtual void ResetHideScrollBar() {
            HideScrollBar = true;
        }

        public virtual void ResetScrollCount() {
            ScrollCount = Consts.DefaultScrollCount;
        }

        public virtual void ResetScrollTime() {
            ScrollTime = Consts.DefaultScrollTime;
        }

        public virtual bool ShouldSerializeScrollArrowSize() {
            return scrollArrowSize.Width != Consts.DefaultScrollArrowSizeWidth ||
                   scrollArrowSize.Height != Consts.DefaultScrollArrowSizeHeight;
        }

        public virtual bool ShouldSerializeScrollButtonsDistance() {
            return scrollButtonsDistance.X != Consts.DefaultScrollButtonsDistanceX ||
                   scrollButtonsDistance.Y != Consts.DefaultScrollButtonsDistanceY;
        }

        System.Windows.Forms.VScrollBar scrollBar;
        bool needScroll;

        Size scrollArrowSize;
        Point scrollButtonsDistance;
        ScrollType scrollType;

        int scrollTime;
        int scrollCount;

        bool hideScrollBar;

        protected internal System.Windows.Forms.VScrollBar ScrollBar {
            get {return scrollBar;}
        }

        protected internal bool NeedScroll {
            get {return needScroll;}
        }

        /// <summary>
        /// ScrollCount and ScrollTime are only stored here, with no repaint. FinishFrame reads
        /// ScrollTime in milliseconds.
        /// </summary>
        [DefaultValue(Consts.DefaultScrollCount)]
        [Category("Scrolling")]
        public int ScrollCount {
            get {return scrollCount;}
            set {scrollCount = value;}
        }

        [DefaultValue(Consts.DefaultScrollTime)]
        [Category("Scrolling")]
        public int ScrollTime {
            get {return scrollTime;}
            set {scrollTime = value;}
        }

        [Category("Scrolling")]
        public Size ScrollArrowSize {
            get {return scrollArrowSize;}
            set {
                if (scrollArrowSize != value){
                    scrollArrowSize = value;
                    UpdateOutbar();
                }
            }
        }

        [Category("Scrolling")]
        public Point ScrollButtonsDistance {
            get {return scrollButtonsDistance;}
            set {
                if (scrollButtonsDistance != value){
                    scrollButtonsDistance = value;
                    UpdateOutbar();
                }
            }
        }

        /// <summary>
        /// UpdateScroll runs before UpdateOutbar, so the scroll bar is shown or hidden before the
        /// final layout and repaint. HideScrollBar follows the same order.
        /// </summary>
        [DefaultValue(ScrollType.ScrollButtons)]
        [Category("Scrolling")]
        public ScrollType ScrollType{
            get {return scrollType;}
            set {
                if (scrollType != value) {
                    scrollType = value;
                    UpdateScroll();
                    UpdateOutbar();
                }
            }
        }

        [DefaultValue(true)]
        [Category("Scrolling")]
        public bool HideScrollBar {
            get {return hideScrollBar;}
            set {
                if (hideScrollBar != value) {
                    hideScrollBar = value;
                    UpdateScroll();
                    UpdateOutbar();
                }
            }
        }

        Color headerBackColor;
        Color headerForeColor;
        StringAlignment captionAlignment;

        System.Windows.Forms.ImageList smallImages;
        System.Windows.Forms.ImageList largeImages;
        System.Windows.Forms.ImageList groupImages;

        public virtual void ResetHeaderBackColor() {
            HeaderBackColor = Consts.DefaultHeaderBackColor;
        }

        public virtual void ResetHeaderForeColor() {
            this.HeaderForeColor = Consts.DefaultHeaderForeColor;
        }

        public virtual bool ShouldSerializeHeaderForeColor() {
            return headerForeColor != Consts.DefaultHeaderForeColor;
        }

        public virtual bool ShouldSerializeHeaderBackColor() {
            return headerBackColor != Consts.DefaultHeaderBackColor;
        }

        [Category("Header")]
        public Color HeaderBackColor {
            get {return headerBackColor;}
            set {
                if (headerBackColor != value){
                    headerBackColor = value;
                    foreach (CustomOutbarGroup group in Groups){
                        if (group.ParentHeaderBackColor)
                            group.UpdateHeaderBackColor(value);
                    }
                }
            }
        }

        [Category("Header")]
        public Color HeaderForeColor {
            get {return headerForeColor;}
            set {
                if (headerForeColor != value){
                    headerForeColor = value;
                    foreach (CustomOutbarGroup group in Groups){
                        if (group.ParentHeaderForeColor)
                            group.UpdateHeaderForeColor(value);
                    }
                }
            }
        }

        [Category("Header")]
        [DefaultValue(StringAlignment.Center)]
        public StringAlignment CaptionAlignment {
            get {return captionAlignment;}
            set {
                if (captionAlignment != value){
                    captionAlignment = value;
                    foreach (CustomOutbarGroup group in Groups){
                        if (group.ParentCaptionAlignment)
                            group.UpdateCaptionAlignment(value);
                    }
                }
            }
        }

        /// <summary>
        /// LargeImages and SmallImages are pushed to inheriting groups and then laid out again.
        /// GroupImages is not pushed to groups, only laid out again.
        /// </summary>
        [Category("Images")]
        public System.Windows.Forms.ImageList LargeImages {
            get {return largeImages;}
            set {
                if (largeImages != value){
                    largeImages = value;
                    foreach (CustomOutbarGroup group in Groups){
                        if (group.ParentLargeImages)
                            group.UpdateLargeImages(value);
                    }
                    UpdateOutbar();
                }
            }
        }

        [Category("Images")]
        public System.Windows.Forms.ImageList SmallImages {
            get {return smallImages;}
            set {
                if (smallImages != value){
                    smallImages = value;
                    foreach (CustomOutbarGroup group in Groups){
                        if (group.ParentSmallImages)
                            group.UpdateSmallImages(value);
                    }
                    UpdateOutbar();
                }
            }
        }

        [Category("Images")]
        public System.Windows.Forms.ImageList GroupImages{
            get {return groupImages;}
            set {
                if (groupImages != value){
                    groupImages = value;
                    UpdateOutbar();
                }
            }
        }

        Color gradientBeginColor;
        Color gradientEndColor;
        BackgroundMode backgroundMode;

        public virtual void ResetGradientBeginColor() {
            GradientBeginColor = Consts.DefaultGradientBeginColor;
        }

        public virtual void ResetGradientEndColor() {
            GradientEndColor = Consts.DefaultGradientEndColor;
        }

        public virtual void ResetBackgroundMode() {
            BackgroundMode = BackgroundMode.None;
        }

        public virtual bool ShouldSerializeGradientBeginColor() {
            return gradientBeginColor != Consts.DefaultGradientBeginColor;
        }

        public virtual bool ShouldSerializeGradientEndColor() {
            return gradientEndColor != Consts.DefaultGradientEndColor;
        }

        public virtual bool ShouldSerializeBackgroundMode() {
            return backgroundMode != BackgroundMode.None;
        }

        /// <summary>
        /// Only a repaint is needed, since the mode changes painting alone.
        /// </summary>
        [Category("Background")]
        public BackgroundMode BackgroundMode {
            get {return backgroundMode;}
            set {
                if (backgroundMode != value){
                    backgroundMode = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Both gradient colours repaint only while a gradient mode is active.
        /// </summary>
        [Category("Background")]
        public Color GradientBeginColor {
            get {return gradientBeginColor;}
            set {
                if (gradientBeginColor != value){
                    gradientBeginColor = value;
                    if (backgroundMode == BackgroundMode.HorizontalGradient ||
                         backgroundMode == BackgroundMode.VerticalGradient)
                        Invalidate();
                }
            }
        }

        [Category("Background")]
        public Color GradientEndColor {
            get {return gradientEndColor;}
            set {
                if (gradientEndColor != value){
                    gradientEndColor = value;
                    if (backgroundMode == BackgroundMode.HorizontalGradient ||
                         backgroundMode == BackgroundMode.VerticalGradient)
                        Invalidate();
                }
            }
        }

        /// <summary>
        /// Each event is backed by a private delegate field with explicit add and remove, and the
        /// matching public virtual On method raises it only when a handler is attached.
        /// </summary>
        GroupOperationEventHandler groupChanging;
        [Category("Outbar")]
        public event GroupOperationEventHandler GroupChanging {
            add { groupChanging += value; }
            remove { groupChanging -= value; }
        }

        EventHandler groupChangeComplete;
        [Category("Outbar")]
        public event EventHandler GroupChangeComplete {
            add { groupChangeComplete += value; }
            remove { groupChangeComplete -= value; }
        }

        GroupEventHandler groupClick;
        [Category("Outbar")]
        public event GroupEventHandler GroupClick {
            add { groupClick += value; }
            remove { groupClick -= value; }
        }

        GroupItemEventHandler itemClick;
        [Category("Outbar")]
        public event GroupItemEventHandler ItemClick {
            add { itemClick += value; }
            remove { itemClick -= value; }
        }

        public virtual void OnItemClick(GroupItemEventArgs Args) {
            if (itemClick != null) itemClick(this, Args);
        }

        public virtual void OnGroupClick(GroupEventArgs Args) {
            if (groupClick != null) groupClick(this, Args);
        }

        /// <summary>
        /// Handlers can veto a selection change by clearing AllowOperation on the arguments; the
        /// SelectedGroup setter checks it right after this call.
        /// </summary>
        public virtual void OnGroupChanging(GroupOperationEventArgs Args) {
            if (groupChanging != null) groupChanging(this, Args);
        }

        public virtual void OnGroupChangeComplete(EventArgs Args) {
            if (groupChangeComplete != null) groupChangeComplete(this, Args);
        }
    }
}
