/*
 * Exercises an XPOutbar's layout, collapsing and expanding, fade timing, hot tracking, click event
 * order, drag and drop, scrolling and designer metadata. Each test gets a new bar from the
 * constructor. It has three groups of three items, with the last group collapsed, and it is shown
 * on a form with the pointer parked outside it. Tests drive input through Driver, then check
 * rectangles, properties and the shared events list that handlers append to. Dispose closes the
 * form after each test.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MidaVan;
using MidaVan.Design;
using Xunit;

namespace Tests {
  /// <summary>
  /// An XPOutbar of three groups (the last collapsed) on a shown form.
  /// </summary>
  public class XPOutbarTests : IDisposable {
    /// <summary>
    /// The 200 by 400 bounds fit all three groups without a scroll bar until a test shrinks the
    /// height.
    /// </summary>
    readonly XPOutbar bar = new XPOutbar { Bounds = new Rectangle(0, 0, 200, 400), SmallImages = Driver<XPOutbar>.Images(16), ItemStyle = ItemStyle.SmallIconsText };
    readonly Driver<XPOutbar> drive;
    readonly Form form;
    readonly XPOutbarGroup tasks, places, details;
    /// <summary>
    /// Handlers append here in the order they fire, so tests can assert both which events fired and
    /// their sequence.
    /// </summary>
    readonly List<string> events = new List<string>();

    public XPOutbarTests() {
      tasks = AddGroup("Tasks");
      places = AddGroup("Places");
      details = AddGroup("Details");
      // Collapsed before the bar is shown, so Details starts with an items height of zero.
      details.Collapse();
      drive = new Driver<XPOutbar>(bar);
      form = Driver<XPOutbar>.Show(bar);
      // Moves the pointer 5 pixels past the bar's right edge, so nothing starts under it.
      drive.Screen(new Point(bar.Width + 5, 5));
    }

    public void Dispose() {
      form.Dispose();
    }

    /// <summary>
    /// Items get the caption plus 0 to 2 and the matching image index, e.g. "Places2" at index 2,
    /// the string later tests expect in events.
    /// </summary>
    XPOutbarGroup AddGroup(string caption) {
      XPOutbarGroup group = new XPOutbarGroup { Caption = caption };
      bar.Groups.Add(group);
      for (int i = 0; i < 3; i++) {
        group.Items.Add(new XPOutbarItem { Caption = caption + i, ImageIndex = i });
      }
      return group;
    }

    static Point Middle(Rectangle r) {
      return Driver<XPOutbar>.Middle(r);
    }

    static XPOutbarItem Item(XPOutbarGroup group, int index) {
      return (XPOutbarItem)group.Items[index];
    }

    [Fact]
    public void GroupsStackWithTheExpandedOnesItemsInRows() {
      // The header is inset by the group spacing on the left and top, and its width loses that
      // inset on both sides: 200 - 2 × DefaultGroupSpaceX.
      Assert.Equal(new Rectangle(Consts.DefaultGroupSpaceX, Consts.DefaultGroupSpaceY, bar.Width - Consts.DefaultGroupSpaceX * 2, tasks.HeaderHeight), tasks.HeaderRect);
      Assert.Equal(tasks.HeaderRect.Bottom, tasks.ItemsRect.Top);
      Assert.Equal(tasks.ItemsRect.Bottom + Consts.DefaultGroupSpaceY, places.HeaderRect.Top);
      Assert.Equal(0, details.ItemsHeight);

      Rectangle first = Item(tasks, 0).ItemRect;
      Rectangle second = Item(tasks, 1).ItemRect;
      // Items sit one border size inside the items rect and are separated by the item space. The
      // last item's bottom plus the border equals the rect's bottom.
      Assert.Equal(tasks.ItemsRect.Left + Consts.DefaultXPBorderSize, first.Left);
      Assert.Equal(tasks.ItemsRect.Top + Consts.DefaultXPBorderSize, first.Top);
      Assert.Equal(first.Bottom + Consts.DefaultXPItemSpace, second.Top);
      Assert.Equal(tasks.ItemsRect.Bottom, Item(tasks, 2).ItemRect.Bottom + Consts.DefaultXPBorderSize);
      Assert.Equal(Item(tasks, 0).CalcHeight(), first.Height);
    }

    [Fact]
    public void CollapseExpandAndAHeaderClickEachRelayTheBarOut() {
      int placesTop = places.HeaderRect.Top;
      tasks.Collapse();
      Assert.False(tasks.Expanded);
      Assert.Equal(tasks.HeaderRect.Bottom + Consts.DefaultGroupSpaceY, places.HeaderRect.Top);
      tasks.Expand();
      Assert.Equal(placesTop, places.HeaderRect.Top);

      tasks.GroupClick += (s, e) => events.Add("click " + e.Group.Caption);
      // Expands Details, but only Tasks has a GroupClick handler, so just the second click is
      // recorded.
      drive.Click(Middle(details.HeaderRect));
      drive.Click(Middle(tasks.HeaderRect));
      Assert.True(details.Expanded);
      Assert.False(tasks.Expanded);
      Assert.Equal(new[] { "click Tasks" }, events);
      Assert.True(details.ItemsHeight > 0);
      // Setting Expanded has the same layout effect as Expand, restoring the original Places
      // position.
      tasks.Expanded = true;
      Assert.Equal(placesTop, places.HeaderRect.Top);
    }

    [Fact]
    public void FadingTakesScrollCountFramesOfScrollTime() {
      // A fade here lasts 4 × 60 = 240 ms, so the 200 ms threshold below sits under it, while an
      // unfaded expand must stay under 100 ms.
      bar.ScrollCount = 4;
      bar.ScrollTime = 60;
      tasks.Collapse();
      Stopwatch watch = Stopwatch.StartNew();
      tasks.Expand();
      Assert.True(watch.ElapsedMilliseconds < 100);
      tasks.Collapse();

      bar.UseFading = true;
      watch.Restart();
      tasks.Expand();
      Assert.True(watch.ElapsedMilliseconds >= 200);
      // Expand returns only after the fade, by which point FadingGroup is cleared.
      Assert.Null(bar.FadingGroup);
      watch.Restart();
      places.Collapse();
      Assert.True(watch.ElapsedMilliseconds >= 200);
      Assert.Equal(0, places.ItemsHeight);
    }

    [Fact]
    public void HotTrackingMarksTheItemUnderThePointer() {
      XPOutbarItem item = Item(places, 1);
      Rectangle caption = item.CaptionRect;
      // Rendered before HotTrack is on. Shows scans every pixel of the caption rect for the hot
      // caption colour, which must appear only in the hot render.
      Bitmap cold = Driver<XPOutbar>.Render(bar);
      bar.HotTrack = true;
      drive.Screen(Middle(caption));
      Assert.Same(item, bar.HitTest.ExactItem);
      Bitmap hot = Driver<XPOutbar>.Render(bar);
      // Compared as ARGB because Color equality also compares colour names.
      int hotColour = XPThemes.GetGroupItemCaptionColor(true).ToArgb();
      bool Shows(Bitmap image) {
        for (int x = caption.Left; x < caption.Right; x++) {
          for (int y = caption.Top; y < caption.Bottom; y++) {
            if (image.GetPixel(x, y).ToArgb() == hotColour) {
              return true;
            }
          }
        }
        return false;
      }
      Assert.False(Shows(cold));
      Assert.True(Shows(hot));
    }

    [Fact]
    public void ClickingAnItemRaisesItsClickThenTheGroupsThenTheBars() {
      XPOutbarItem item = Item(places, 2);
      item.Click += (s, e) => events.Add("item");
      places.ItemClick += (s, e) => events.Add("group " + e.Group.Caption);
      bar.ItemClick += (s, e) => events.Add("bar " + ((XPOutbarItem)e.Item).Caption);
      drive.Click(Middle(item.CaptionRect));
      // The item's own Click fires first, then the group's ItemClick, then the bar's.
      Assert.Equal(new[] { "item", "group Places", "bar Places2" }, events);
    }

    [Fact]
    public void DraggingAnItemDropsItIntoTheGroupUnderThePointer() {
      XPOutbarItem dragged = Item(tasks, 0);
      // This point is 4 pixels inside the items rect's right edge, on the bottom of item 1. That
      // is the gap before index 2, hence DragPlace 2.
      Point gap = new Point(places.ItemsRect.Right - 4, Item(places, 1).ItemRect.Bottom);
      Assert.Equal(DragDropEffects.Move, drive.DragOver(dragged, gap));
      Assert.Same(places, bar.SelectedGroup);
      Assert.Equal(2, bar.DragPlace);
      drive.Drop(dragged, gap, DragDropEffects.Move);
      // Places grows from 3 to 4 items, and the dropped item takes index 2.
      Assert.Equal(4, places.Items.Count);
      Assert.Equal("Tasks0", Item(places, 2).Caption);
      Assert.IsType<XPOutbarItem>(places.Items[2]);

      // Hovering a collapsed header does not expand it at once. It expands only after messages are
      // pumped past the expand delay, with 300 ms to spare.
      drive.DragOver(dragged, Middle(details.HeaderRect));
      Assert.False(details.Expanded);
      Driver<XPOutbar>.Pump(Consts.DefaultExpandGroupDelay + 300);
      Assert.True(details.Expanded);
      Assert.Same(details, bar.SelectedGroup);
    }

    [Fact]
    public void TheScrollBarScrollsGroupsTallerThanTheBar() {
      Assert.False(bar.ScrollBar.Visible);
      // At 150 pixels the groups overflow, so the scroll bar appears and headers narrow by its
      // width.
      bar.Height = 150;
      Assert.True(bar.ScrollBar.Visible);
      Assert.Equal(bar.Width - Consts.DefaultGroupSpaceX * 2 - SystemInformation.VerticalScrollBarWidth, tasks.HeaderRect.Width);
      // Thumb position 40 moves the content up 40 pixels.
      bar.OnScroll(bar.ScrollBar, new ScrollEventArgs(ScrollEventType.ThumbPosition, 40));
      Assert.Equal(Consts.DefaultGroupSpaceY - 40, tasks.HeaderRect.Top);
      // 10000 is far past the range, so scrolling stops where the last header's bottom plus
      // spacing meets the bar's bottom.
      bar.OnScroll(bar.ScrollBar, new ScrollEventArgs(ScrollEventType.ThumbPosition, 10000));
      Assert.Equal(bar.Height, details.HeaderRect.Bottom + Consts.DefaultGroupSpaceY);
    }

    [Fact]
    public void TheDesignerAndConvertersServeTheXPClasses() {
      Assert.Equal(typeof(OutbarDesigner).AssemblyQualifiedName,
          ((System.ComponentModel.DesignerAttribute)typeof(XPOutbar).GetCustomAttributes(typeof(System.ComponentModel.DesignerAttribute), false).Single()).DesignerTypeName);

      // Both converters describe their objects by the parameterless constructor.
      InstanceDescriptor group = (InstanceDescriptor)new XPGroupConverter().ConvertTo(tasks, typeof(InstanceDescriptor));
      Assert.Equal(typeof(XPOutbarGroup).GetConstructor(Type.EmptyTypes), group.MemberInfo);
      InstanceDescriptor item = (InstanceDescriptor)new XPItemConverter().ConvertTo(tasks.Items[0], typeof(InstanceDescriptor));
      Assert.Equal(typeof(XPOutbarItem).GetConstructor(Type.EmptyTypes), item.MemberInfo);
    }
  }
}
