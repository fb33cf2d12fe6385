/*
 * Checks the Outbar control on a gray 160 by 300 bar shown on a form, with large and small disc
 * images and groups A, B and C of 12, 3 and 2 items. xUnit builds a new instance for each test, so
 * each test starts from this layout with A selected. The tests cover batch updates, which
 * properties follow the bar, layout per item style, painting read back as pixels, event order,
 * scrolling, drag and drop, caption editing, the designer and hit tests. Record writes events as
 * labelled strings into one list, which keeps their order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MidaVan;
using MidaVan.Design;
using Xunit;

namespace Tests {
  /// <summary>
  /// An Outbar of three groups (A with more items than fit, B, C) on a shown form.
  /// </summary>
  public class OutbarTests : IDisposable {
    readonly Outbar bar = new Outbar { Bounds = new Rectangle(0, 0, 160, 300), BackColor = Color.Gray };
    readonly Driver<Outbar> drive;
    readonly Form form;
    readonly OutbarGroup a, b, c;
    readonly List<string> events = new List<string>();

    public OutbarTests() {
      bar.LargeImages = Driver<Outbar>.Images(32);
      bar.SmallImages = Driver<Outbar>.Images(16);
      a = AddGroup("A", 12);
      b = AddGroup("B", 3);
      c = AddGroup("C", 2);
      drive = new Driver<Outbar>(bar);
      form = Driver<Outbar>.Show(bar);
      // Parks the pointer 5 px to the right of the bar, so no item starts out hot.
      drive.Screen(new Point(bar.Width + 5, 5));
    }

    public void Dispose() {
      form.Dispose();
    }

    OutbarGroup AddGroup(string caption, int count) {
      OutbarGroup group = new OutbarGroup { Caption = caption };
      bar.Groups.Add(group);
      for (int i = 0; i < count; i++) {
        // Captions run A0, A1 and so on, and the image index cycles through the three discs: 0, 1,
        // 2, 0, …
        group.Items.Add(new OutbarItem { Caption = caption + i, ImageIndex = i % 3 });
      }
      return group;
    }

    static Point Middle(Rectangle r) {
      return Driver<Outbar>.Middle(r);
    }

    /// <summary>
    /// The point in the gap below the item, where a drop inserts after it.
    /// </summary>
    static Point Below(IOutbarItem item) {
      // Two pixels right of the item's left edge and two pixels below its bottom.
      return new Point(item.ItemRect.Left + 2, item.ItemRect.Bottom + 2);
    }

    void Record(OutbarGroup group, OutbarItem item) {
      // Each handler appends one labelled line, so the list holds the events in the order they
      // were raised, bar, group and item events together.
      bar.GroupClick += (s, e) => events.Add("bar click " + e.Group.Caption);
      bar.GroupChanging += (s, e) => events.Add("changing " + e.Group.Caption);
      bar.GroupChangeComplete += (s, e) => events.Add("complete " + bar.SelectedGroup.Caption);
      bar.ItemClick += (s, e) => events.Add("bar item " + ((OutbarItem)e.Item).Caption);
      group.GroupClick += (s, e) => events.Add("group click " + e.Group.Caption);
      group.ItemClick += (s, e) => events.Add("group item " + ((OutbarItem)e.Item).Caption);
      item.Click += (s, e) => events.Add("item " + ((OutbarItem)e.Item).Caption);
    }

    [Fact]
    public void GroupsAndItemsAreBuiltInBatchesAndTheSelectionFollowsRemovals() {
      Assert.Same(a, bar.SelectedGroup);

      Assert.False(a.Items.UpdatesLocked);
      a.Items.BeginUpdate();
      OutbarItem first = new OutbarItem { Caption = "first" };
      a.Items.Insert(0, first);
      // While updates are locked the inserted item is not laid out, so its rectangle stays empty
      // until EndUpdate.
      Assert.Equal(Rectangle.Empty, first.ItemRect);
      Assert.True(a.Items.UpdatesLocked);
      a.Items.EndUpdate();
      Assert.NotEqual(Rectangle.Empty, first.ItemRect);
      Assert.Same(a, first.Group);

      a.SelectedItem = first;
      // Starting from first, A0, A1, the order expected afterwards is A1, A0, first, and the
      // selection stays with the moved item.
      a.Items.Move(0, 2);
      Assert.Equal(new[] { "A1", "A0", "first" }, a.Items.Cast<OutbarItem>().Take(3).Select(i => i.Caption));
      Assert.Same(first, a.SelectedItem);
      // Removing the selected item clears its group link and the group's selection, and the count
      // goes back to 12.
      a.Items.Remove(first);
      Assert.Null(first.Group);
      Assert.Null(a.SelectedItem);
      Assert.Equal(12, a.Items.Count);

      // Removing the selected group A selects B; after C is selected and removed, the selection
      // returns to B.
      bar.Groups.Remove(a);
      Assert.Same(b, bar.SelectedGroup);
      bar.SelectedGroup = c;
      bar.Groups.Remove(c);
      Assert.Same(b, bar.SelectedGroup);
      bar.Groups.Insert(0, a);
      // With the list at a, b, c… after the insert (C was removed), the move yields b then a, and
      // the headers are laid out again in that order.
      bar.Groups.Move(0, 1);
      Assert.Equal(new[] { b, a }, bar.Groups.Cast<OutbarGroup>());
      Assert.True(b.HeaderRect.Bottom <= a.HeaderRect.Top);
    }

    [Fact]
    public void GroupsAndItemsFollowTheBarWhileTheirParentFlagsAreSet() {
      Font font = new Font(FontFamily.GenericSansSerif, 12);
      // B gets its own font before the bar's font changes, so B keeps it and its items follow B,
      // while A and its items take the bar's font.
      b.Font = new Font(FontFamily.GenericSerif, 9);
      bar.Font = font;
      Assert.Same(font, a.Font);
      Assert.Same(font, a.Items[0].Font);
      Assert.False(b.ParentFont);
      Assert.NotSame(font, b.Font);
      Assert.Same(b.Font, b.Items[0].Font);
      b.ParentFont = true;
      Assert.Same(font, b.Font);

      // The items' colour follows ParentItemsForeColor, not the header's ParentForeColor.
      a.ForeColor = Color.Red;
      bar.ItemsForeColor = Color.Yellow;
      Assert.Equal(Color.Yellow, a.ItemsForeColor);
      Assert.Equal(Color.Yellow, a.Items[1].ForeColor);
      a.Items[0].ForeColor = Color.Blue;
      // Setting B's own items colour keeps it green when the bar changes again, and A0's own blue
      // stays too; A1 still follows the bar.
      b.ItemsForeColor = Color.Green;
      bar.ItemsForeColor = Color.White;
      Assert.Equal(Color.Blue, a.Items[0].ForeColor);
      Assert.Equal(Color.White, a.Items[1].ForeColor);
      Assert.Equal(Color.Green, b.Items[0].ForeColor);

      // The drag caption colour follows ParentDragCaptionColor, not ParentDragCaptionFontColor.
      a.DragCaptionFontColor = Color.Red;
      b.DragCaptionColor = Color.Green;
      bar.DragCaptionColor = Color.Blue;
      Assert.Equal(Color.Blue, a.DragCaptionColor);
      Assert.Equal(Color.Green, b.DragCaptionColor);

      // C's own Button style survives the bar's Flat, while SelectionStyle, never set on C,
      // follows the bar.
      c.GroupStyle = GroupStyle.Button;
      bar.GroupStyle = GroupStyle.Flat;
      bar.SelectionStyle = SelectionStyle.Normal;
      Assert.Equal(GroupStyle.Flat, a.GroupStyle);
      Assert.Equal(GroupStyle.Button, c.GroupStyle);
      Assert.Equal(SelectionStyle.Normal, c.SelectionStyle);

      // A's own false does not hold: once the bar is set back to true, A reports true.
      a.AllowDragItems = false;
      bar.AllowDragItems = false;
      Assert.False(b.Items[0].AllowDragItem);
      bar.AllowDragItems = true;
      Assert.True(a.AllowDragItems);

      // A group takes its own selection style before it joins a bar, as designer code sets it.
      OutbarGroup joined = new OutbarGroup { SelectionStyle = SelectionStyle.Flat };
      bar.Groups.Add(joined);
      Assert.Equal(SelectionStyle.Flat, joined.SelectionStyle);
      Assert.Same(font, joined.Font);
      // The image list follows the bar's item style: large images for the default style, small
      // ones after SmallIcons.
      Assert.Same(bar.LargeImages, joined.GetImageList());
      bar.ItemStyle = ItemStyle.SmallIcons;
      Assert.Same(bar.SmallImages, joined.GetImageList());
    }

    [Theory]
    [InlineData(ItemStyle.LargeIconsText)]
    [InlineData(ItemStyle.LargeIcons)]
    [InlineData(ItemStyle.SmallIconsText)]
    [InlineData(ItemStyle.SmallIcons)]
    public void HeadersStackWithTheSelectedGroupsItemsBetween(ItemStyle style) {
      bar.ItemStyle = style;
      bar.SelectedGroup = b;
      Assert.Equal(0, a.ItemsRect.Height);
      // Headers stack GroupSpace apart, and the collapsed A has no item area.
      Assert.Equal(a.HeaderRect.Bottom + bar.GroupSpace, b.HeaderRect.Top);
      Assert.Equal(b.ItemsRect.Bottom + bar.GroupSpace, c.HeaderRect.Top);
      // The last header ends GroupSpace above the inner edge of the bottom border.
      Assert.Equal(bar.Height - bar.BorderSize, c.HeaderRect.Bottom + bar.GroupSpace);
      IOutbarItem[] items = b.Items.Cast<IOutbarItem>().ToArray();
      Assert.All(items, item => Assert.True(b.ItemsRect.Contains(item.ItemRect)));
      bool rows = style == ItemStyle.LargeIcons || style == ItemStyle.SmallIcons;
      // Icon-only styles put items 0 and 1 on one row; the styles with text stack them.
      Assert.Equal(rows, items[0].ItemRect.Top == items[1].ItemRect.Top);
      OutbarItem item0 = b.Items[0];
      if (style == ItemStyle.LargeIconsText) {
        // Large icons with text place the image above the caption, small icons with text place it
        // to the left.
        Assert.True(item0.ImageRect.Bottom <= item0.CaptionRect.Top);
      }
      if (style == ItemStyle.SmallIconsText) {
        Assert.True(item0.ImageRect.Right <= item0.CaptionRect.Left);
      }
    }

    [Fact]
    public void BackgroundBordersHeadersAndSelectionArePainted() {
      // At x 80 and 3 px above the bottom of A's item area, no item is drawn, so the plain back
      // colour shows.
      Point empty = new Point(80, a.ItemsRect.Bottom - 3);
      Assert.Equal(Color.Gray.ToArgb(), Driver<Outbar>.Render(bar).GetPixel(empty.X, empty.Y).ToArgb());

      bar.BackgroundMode = BackgroundMode.VerticalGradient;
      bar.GradientBeginColor = Color.Red;
      bar.GradientEndColor = Color.Blue;
      using (Bitmap image = Driver<Outbar>.Render(bar)) {
        // A vertical gradient is red near the top and blue near the bottom; the horizontal one
        // below runs from red at the left to blue at the right.
        Assert.True(image.GetPixel(empty.X, 2).R > 200);
        Assert.True(image.GetPixel(empty.X, bar.Height - 2).B > 200);
      }
      bar.BackgroundMode = BackgroundMode.HorizontalGradient;
      using (Bitmap image = Driver<Outbar>.Render(bar)) {
        Assert.True(image.GetPixel(2, empty.Y).R > 200);
        Assert.True(image.GetPixel(bar.Width - 3, empty.Y).B > 200);
      }

      bar.OuterBorderStyle = MidaVan.BorderStyle.Raised;
      bar.InnerBorderStyle = MidaVan.BorderStyle.Sunken;
      bar.GroupStyle = GroupStyle.Button;
      bar.SelectionStyle = SelectionStyle.Line;
      bar.SelectionLineColor = Color.Lime;
      a.SelectedItem = a.Items[0];
      using (Bitmap image = Driver<Outbar>.Render(bar)) {
        // Column 0 shows the raised outer border's light edge and column 1 the sunken inner
        // border's dark edge.
        Assert.Equal(SystemColors.ControlLightLight.ToArgb(), image.GetPixel(0, empty.Y).ToArgb());
        Assert.Equal(SystemColors.ControlDarkDark.ToArgb(), image.GetPixel(1, empty.Y).ToArgb());
        Assert.Equal(SystemColors.ControlLightLight.ToArgb(), image.GetPixel(b.HeaderRect.Left, b.HeaderRect.Top + 5).ToArgb());
        Rectangle hot = a.Items[0].GetHotRect();
        // The Line selection style draws the lime line at the hot rectangle's left edge and the
        // pressed colour just inside it.
        Assert.Equal(Color.Lime.ToArgb(), image.GetPixel(hot.Left, hot.Top + 1).ToArgb());
        Assert.Equal(bar.SelectionPressedColor.ToArgb(), image.GetPixel(hot.Left + 1, hot.Top + 1).ToArgb());
      }

      // Hot tracking: the item under the pointer gets the selection look.
      bar.HotTrack = true;
      // With HotTrack on, moving the pointer over A1's image makes it the hit item and gives it
      // the selection colour.
      drive.Screen(Middle(a.Items[1].ImageRect));
      Assert.Same(a.Items[1], bar.HitTest.ExactItem);
      Rectangle hot1 = a.Items[1].GetHotRect();
      Assert.Equal(bar.SelectionColor.ToArgb(), Driver<Outbar>.Render(bar).GetPixel(hot1.Left + 1, hot1.Top + 1).ToArgb());
    }

    [Fact]
    public void ClickingAHeaderSelectsItsGroupUnlessGroupChangingVetoes() {
      Record(b, b.Items[0]);
      drive.Click(Middle(b.HeaderRect));
      Assert.Same(b, bar.SelectedGroup);
      // Expected order: the group's click, the bar's click, then changing and complete.
      Assert.Equal(new[] { "group click B", "bar click B", "changing B", "complete B" }, events);

      events.Clear();
      // The vetoing handler is added after Record's, and C has no group handlers, so only the bar
      // click and the changing event are recorded and B stays selected.
      bar.GroupChanging += (s, e) => e.AllowOperation = false;
      drive.Click(Middle(c.HeaderRect));
      Assert.Same(b, bar.SelectedGroup);
      Assert.Equal(new[] { "bar click C", "changing C" }, events);
    }

    [Fact]
    public void ClickingAnItemRaisesItsClickThenTheGroupsThenTheBars() {
      OutbarItem item = a.Items[1];
      Record(a, item);
      drive.Down(Middle(item.ImageRect));
      // A press marks the item pressed without selecting it; the click events come only on
      // release.
      Assert.True(item.Pressed);
      Assert.Null(a.SelectedItem);
      drive.Up(Middle(item.ImageRect));
      Assert.False(item.Pressed);
      Assert.Equal(new[] { "item A1", "group item A1", "bar item A1" }, events);

      events.Clear();
      // Pressing one item and releasing over another raises no click events.
      drive.Down(Middle(item.ImageRect));
      drive.Up(Middle(a.Items[2].ImageRect));
      Assert.Empty(events);

      // With SunkSelected on, the press itself selects the item.
      bar.SunkSelected = true;
      drive.Down(Middle(item.ImageRect));
      Assert.Same(item, a.SelectedItem);
      drive.Up(Middle(item.ImageRect));
    }

    [Fact]
    public void ScrollButtonsScrollAndRepeatWhileHeld() {
      // A's 12 items don't fit, so only the down button shows while the first item is at the top.
      Assert.True(a.ButtonDownVisible);
      Assert.False(a.ButtonUpVisible);
      drive.Down(Middle(a.ButtonDownRect));
      // The press scrolls one item at once, holding it for 400 ms repeats the scroll, and after
      // release the top item stays put.
      Assert.Same(a.Items[1], a.TopItem);
      Driver<Outbar>.Pump(400);
      drive.Up(Middle(a.ButtonDownRect));
      int top = a.Items.IndexOf(a.TopItem);
      Assert.True(top > 1);
      Assert.True(a.ButtonUpVisible);
      Driver<Outbar>.Pump(300);
      Assert.Equal(top, a.Items.IndexOf(a.TopItem));

      drive.Click(Middle(a.ButtonUpRect));
      // One click on the up button scrolls back by exactly one item.
      Assert.Equal(top - 1, a.Items.IndexOf(a.TopItem));
    }

    [Fact]
    public void ScrollButtonsInTheHeaderScroll() {
      bar.ScrollButtonsInHeader = true;
      // With the buttons in headers, up sits in A's header and down in the header below, B's.
      Assert.True(a.HeaderRect.Contains(a.ButtonUpRect));
      Assert.True(b.HeaderRect.Contains(a.ButtonDownRect));
      Point arrow = Middle(a.ButtonDownRect);
      // The arrow's middle pixel is black, and the click scrolls A without selecting B, whose
      // header holds the button.
      Assert.Equal(Color.Black.ToArgb(), Driver<Outbar>.Render(bar).GetPixel(arrow.X, arrow.Y).ToArgb());
      drive.Click(arrow);
      Assert.Same(a.Items[1], a.TopItem);
      Assert.Same(a, bar.SelectedGroup);
    }

    [Fact]
    public void TheScrollBarScrollsTheSelectedGroup() {
      bar.ScrollType = ScrollType.ScrollBar;
      Assert.True(bar.ScrollBar.Visible);
      // The scroll bar's maximum equals the selected group's row count, and a thumb position of 3
      // makes item 3 the top item, shown inside the item area.
      Assert.Equal(a.TotalRows, bar.ScrollBar.Maximum);
      bar.OnScroll(bar.ScrollBar, new ScrollEventArgs(ScrollEventType.ThumbPosition, 3));
      Assert.Same(a.Items[3], a.TopItem);
      Assert.True(a.Items[3].ItemRect.Top >= a.ItemsRect.Top);

      // Sixteen large icons fill five rows of three that fit, and a sixth row of one that is
      // hidden: that partial row still needs the bar.
      bar.OnScroll(bar.ScrollBar, new ScrollEventArgs(ScrollEventType.ThumbPosition, 0));
      bar.ItemStyle = ItemStyle.LargeIcons;
      // With three large icons to a row, 11 items make rows of 3, 3, 3 and 2; all four fit, so the
      // bar hides.
      a.Items.Remove(a.Items[0]);
      Assert.False(bar.ScrollBar.Visible);
      a.Items.BeginUpdate();
      for (int i = 0; i < 5; i++) {
        a.Items.Add(new OutbarItem { ImageIndex = 0 });
      }
      a.Items.EndUpdate();
      Assert.True(a.Items[15].ItemRect.Bottom > a.ItemsRect.Bottom);
      Assert.True(bar.ScrollBar.Visible);
      Assert.Equal(6, a.TotalRows);
    }

    [Fact]
    public void DraggingAnItemMarksTheSlotAndDropsACopyThere() {
      OutbarItem dragged = a.Items[0];
      // Below item 1 is slot 2, after items 0 and 1; a plain drag moves, Ctrl (key state 1 | 8)
      // copies, and over an item's image nothing is allowed.
      Assert.Equal(DragDropEffects.Move, drive.DragOver(dragged, Below(a.Items[1])));
      Assert.Equal(2, bar.DragPlace);
      Assert.Equal(DragDropEffects.Copy, drive.DragOver(dragged, Below(a.Items[1]), 1 | 8));
      Assert.Equal(DragDropEffects.None, drive.DragOver(dragged, Middle(a.Items[1].ImageRect)));

      drive.DragOver(dragged, Below(a.Items[1]));
      // The drop inserts a new item with the same caption at slot 2, so the count goes from 12 to
      // 13 and the dragged instance stays where it was; the slot then resets to -1.
      drive.Drop(dragged, Below(a.Items[1]), DragDropEffects.Move);
      Assert.Equal(13, a.Items.Count);
      Assert.NotSame(dragged, a.Items[2]);
      Assert.Equal("A0", a.Items[2].Caption);
      Assert.Equal(-1, bar.DragPlace);

      // A read-only group refuses the drag and ignores the drop.
      a.ReadOnly = true;
      Assert.Equal(DragDropEffects.None, drive.DragOver(dragged, Below(a.Items[1])));
      drive.Drop(dragged, Below(a.Items[1]), DragDropEffects.None);
      Assert.Equal(13, a.Items.Count);
    }

    [Fact]
    public void HoveringAHeaderWhileDraggingOpensItsGroup() {
      drive.DragOver(a.Items[0], Middle(c.HeaderRect));
      // Hovering C's header does not switch groups at once; only after the expand delay has passed
      // while messages are pumped does C open and take a drop slot.
      Assert.Same(a, bar.SelectedGroup);
      Driver<Outbar>.Pump(Consts.DefaultExpandGroupDelay + 300);
      Assert.Same(c, bar.SelectedGroup);
      Assert.Equal(DragDropEffects.Move, drive.DragOver(a.Items[0], Below(c.Items[1])));
      Assert.Equal(2, bar.DragPlace);
    }

    [Fact]
    public void DraggingAHeaderReordersTheGroups() {
      Record(c, c.Items[0]);
      // A press on C's header and a move onto A's start a group drag; the release puts C before A
      // and ends the drag without any click events.
      drive.Down(Middle(c.HeaderRect));
      drive.Move(Middle(a.HeaderRect));
      Assert.Same(c, bar.DragGroup);
      drive.Up(Middle(a.HeaderRect));
      Assert.Equal(new[] { c, a, b }, bar.Groups.Cast<OutbarGroup>());
      Assert.Null(bar.DragGroup);
      Assert.Empty(events);
    }

    TextBox Editor() {
      // The inline caption editor is a TextBox child of the bar; null means no editor is open.
      return bar.Controls.OfType<TextBox>().SingleOrDefault();
    }

    [Fact]
    public void EditGroupCaptionCommitsThroughTheVetoChainAndCancels() {
      bool groupVeto = true;
      // The bar's handler upper-cases the text and A's handler vetoes while groupVeto is true.
      bar.GroupCaptionChanging += (s, e) => e.Text = e.Text.ToUpper();
      a.GroupCaptionChanging += (s, e) => e.AllowOperation = !groupVeto;
      bar.GroupCaptionChangeComplete += (s, e) => events.Add("bar " + e.Group.Caption);
      a.GroupCaptionChangeComplete += (s, e) => events.Add("group " + e.Group.Caption);

      bar.EditGroupCaption(a);
      Editor().Text = "inbox";
      // The vetoed Enter keeps the old caption and leaves the editor open; the next Enter commits
      // "INBOX", raises A's complete event before the bar's and closes the editor.
      bar.OnEditorKeyDown(Editor(), new KeyEventArgs(Keys.Enter));
      Assert.Equal("A", a.Caption);
      Assert.NotNull(Editor());
      groupVeto = false;
      bar.OnEditorKeyDown(Editor(), new KeyEventArgs(Keys.Enter));
      Assert.Equal("INBOX", a.Caption);
      Assert.Equal(new[] { "group INBOX", "bar INBOX" }, events);
      Assert.Null(Editor());

      bar.EditGroupCaption(a);
      // Escape closes the editor, and so does clicking an item.
      bar.OnEditorKeyDown(Editor(), new KeyEventArgs(Keys.Escape));
      Assert.Null(Editor());
      bar.EditGroupCaption(a);
      drive.Click(Middle(a.Items[0].ImageRect));
      Assert.Null(Editor());

      // A read-only group opens no editor.
      b.ReadOnly = true;
      bar.EditGroupCaption(b);
      Assert.Null(Editor());
    }

    [Fact]
    public void TheDesignerListsGroupsThenTheirItemsAndConvertersUseParameterlessConstructors() {
      // Adding the bar to a Container gives it a site before the designer is initialised.
      new System.ComponentModel.Container().Add(bar, "bar");
      OutbarDesigner designer = new OutbarDesigner();
      designer.Initialize(bar);
      object[] components = designer.AssociatedComponents.Cast<object>().ToArray();
      // 3 groups, A's 12 items, B's 3 and C's 2 make 20; A comes first with its items at 1 to 12,
      // so B sits at 13 and its first item at 14.
      Assert.Equal(3 + 12 + 3 + 2, components.Length);
      Assert.Same(b, components[13]);
      Assert.Same(b.Items[0], components[14]);

      // Both converters describe items and groups through their parameterless constructors.
      InstanceDescriptor item = (InstanceDescriptor)new ItemConverter().ConvertTo(a.Items[0], typeof(InstanceDescriptor));
      Assert.Equal(typeof(OutbarItem).GetConstructor(Type.EmptyTypes), item.MemberInfo);
      InstanceDescriptor group = (InstanceDescriptor)new GroupConverter().ConvertTo(a, typeof(InstanceDescriptor));
      Assert.Equal(typeof(OutbarGroup).GetConstructor(Type.EmptyTypes), group.MemberInfo);
    }

    [Fact]
    public void HitTestsTellTheBorderBandHeaderItemPartsAndButtons() {
      bar.InnerBorderStyle = MidaVan.BorderStyle.Flat;
      // With a flat inner border, column 1 hits the left band, the top-right corner both the top
      // and right bands, and the bottom row the band named Bellow.
      Assert.Equal(HitTests.Left, drive.Hit(new Point(1, 100)).HitTests);
      Assert.Equal(HitTests.Above | HitTests.Right, drive.Hit(new Point(bar.Width - 2, 1)).HitTests);
      Assert.Equal(HitTests.Bellow, drive.Hit(new Point(50, bar.Height - 1)).HitTests);

      HitTest header = drive.Hit(new Point(2, b.HeaderRect.Top + 2));
      Assert.Equal(HitTests.Group, header.HitTests);
      Assert.Same(b, header.ExactGroup);

      HitTest image = drive.Hit(Middle(a.Items[0].ImageRect));
      Assert.Equal(HitTests.Item | HitTests.Image, image.HitTests);
      Assert.Same(a.Items[0], image.ExactItem);
      Assert.Equal(HitTests.Item | HitTests.Caption, drive.Hit(Middle(a.Items[0].CaptionRect)).HitTests);

      // A scroll button reports its group but no item.
      HitTest button = drive.Hit(Middle(a.ButtonDownRect));
      Assert.Equal(HitTests.Button | HitTests.ButtonDown, button.HitTests);
      Assert.Same(a, button.Group);
      Assert.Null(button.ExactItem);
    }

    [Fact]
    public void DropSlotsCountTheItemsBeforeThePoint() {
      // The drop slot counts the items before the point: 0 at the top, 3 below item 2, and -1
      // outside the group's item area.
      Assert.Equal(0, a.GetDragPlace(5, a.ItemsRect.Top + 1));
      Assert.Equal(3, a.GetDragPlace(5, Below(a.Items[2]).Y));
      Assert.Equal(-1, a.GetDragPlace(5, b.HeaderRect.Top + 1));
      // Slot 12, after the last of A's 12 items, counts as last; slot 11 does not.
      Assert.True(a.IsItemFirst(0) && a.IsItemLast(12) && !a.IsItemLast(11));

      bar.ItemStyle = ItemStyle.SmallIcons;
      IOutbarItem[] items = a.Items.Cast<IOutbarItem>().ToArray();
      // Counts the items that share the first item's top, which is the number per row.
      int perRow = items.Count(item => item.ItemRect.Top == items[0].ItemRect.Top);
      Assert.True(perRow > 1);
      Rectangle second = items[1].ItemRect;
      // The left half of item 1 gives slot 1 and its right half slot 2; the first item of the
      // second row gives slot perRow, which counts both as last in its row and first in the next.
      Assert.Equal(1, a.GetDragPlace(second.Left + 1, second.Top + 1));
      Assert.Equal(2, a.GetDragPlace(second.Right - 1, second.Top + 1));
      Assert.Equal(perRow, a.GetDragPlace(5, items[perRow].ItemRect.Top + 1));
      Assert.True(a.IsItemLastInTheRow(perRow) && a.IsItemFirstInTheRow(perRow));
      Assert.False(a.IsItemLastInTheRow(1));
    }
  }
}
