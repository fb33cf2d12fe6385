/*
 * Drives a control derived from CustomOutbar in tests by calling its protected Control handlers
 * through reflection, and offers static helpers that pump messages, build image lists, show a
 * control on a form and render it to a bitmap. Every pointer action first goes through Screen,
 * which places the real cursor over the client point before the handler runs. Mouse handlers get
 * client coordinates, while drag handlers get the screen point that Screen returns. Click is Down
 * followed by Up at one point.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using MidaVan;

namespace Tests {
  /// <summary>
  /// Reaches a bar's protected mouse and drag handlers. Each call first moves the real pointer to
  /// the point, since the bar reads the pointer's position for hot tracking and clicks.
  /// </summary>
  public class Driver<T> where T : CustomOutbar {
    public readonly T Bar;

    public Driver(T bar) {
      Bar = bar;
    }

    /// <summary>
    /// Converts the client point to screen coordinates for the cursor and again for the return
    /// value, which drag arguments need because DragEventArgs carry screen coordinates.
    /// </summary>
    public Point Screen(Point p) {
      Cursor.Position = Bar.PointToScreen(p);
      Bar.ResetHotItems(true);
      return Bar.PointToScreen(p);
    }

    /// <summary>
    /// Public and non-public instance flags are both needed, because the On* handlers are
    /// protected.
    /// </summary>
    const System.Reflection.BindingFlags Flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public;

    /// <summary>
    /// Looks up the Control method whose single parameter has exactly the argument's runtime type,
    /// so a MouseEventArgs picks the MouseEventArgs overload; invoking a virtual Control method
    /// through reflection runs the bar's override.
    /// </summary>
    void Call(string name, object args) {
      typeof(Control).GetMethod(name, Flags, null, new[] { args.GetType() }, null).Invoke(Bar, new[] { args });
    }

    public void Down(Point p) {
      Screen(p);
      // The click count is 1 for down and up and 0 for move, as for a single real press.
      Call("OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
    }

    public void Move(Point p) {
      Screen(p);
      Call("OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, p.X, p.Y, 0));
    }

    public void Up(Point p) {
      Screen(p);
      Call("OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
    }

    public void Click(Point p) {
      Down(p);
      Up(p);
    }

    /// <summary>
    /// Enters and drags the item over the point, with the given key state; returns the effect.
    /// </summary>
    public DragDropEffects DragOver(IOutbarItem item, Point p, int keyState = 1) {
      Point s = Screen(p);
      // Key state 1 is the left button held down; the Windows key-state bit 8 adds Ctrl. Copy and
      // Move are allowed, and the effect starts as None.
      DragEventArgs args = new DragEventArgs(new DataObject(item), keyState, s.X, s.Y, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
      // Enter and Over share one args object, so the effect either handler sets is the one
      // returned.
      Call("OnDragEnter", args);
      Call("OnDragOver", args);
      return args.Effect;
    }

    public void Drop(IOutbarItem item, Point p, DragDropEffects effect) {
      Point s = Screen(p);
      // Drop passes key state 0, since the button is released, and the effect the caller chose.
      Call("OnDragDrop", new DragEventArgs(new DataObject(item), 0, s.X, s.Y, DragDropEffects.Copy | DragDropEffects.Move, effect));
    }

    public HitTest Hit(Point p) {
      HitTest hit = new HitTest();
      object[] args = { p, hit };
      // Reflection writes ref and out parameters back into the argument array, which is why the
      // filled HitTest is read from args[1] and not from the local.
      typeof(CustomOutbar).GetMethod("GetHitTest", Flags).Invoke(Bar, args);
      return (HitTest)args[1];
    }

    public static Point Middle(Rectangle r) {
      // Integer halves: Rectangle(10, 20, 7, 5) gives (13, 22).
      return new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
    }

    public static void Pump(int milliseconds = 0) {
      Stopwatch watch = Stopwatch.StartNew();
      // Runs at least one pass even for 0, and each pass sleeps 5 ms, so Pump(50) makes about ten
      // passes.
      do {
        Application.DoEvents();
        Thread.Sleep(5);
      } while (watch.ElapsedMilliseconds < milliseconds);
    }

    /// <summary>
    /// Coloured discs, so every image shows on a screenshot and in a pixel test.
    /// </summary>
    public static ImageList Images(int size) {
      ImageList images = new ImageList { ImageSize = new Size(size, size), ColorDepth = ColorDepth.Depth32Bit };
      foreach (Color color in new[] { Color.SteelBlue, Color.IndianRed, Color.SeaGreen }) {
        Bitmap bitmap = new Bitmap(size, size);
        using (Graphics graphics = Graphics.FromImage(bitmap)) {
          // The ellipse spans 0 to size minus 1 so that its outline stays inside the bitmap; the
          // three discs become image indexes 0, 1 and 2.
          graphics.FillEllipse(new SolidBrush(color), 0, 0, size - 1, size - 1);
        }
        images.Images.Add(bitmap);
      }
      return images;
    }

    public static Form Show(Control bar) {
      // The form sits at the screen origin with a client area 20 px larger than the control in
      // each direction, and the 50 ms pump lets it lay out and paint before the tests read it.
      Form form = new Form { StartPosition = FormStartPosition.Manual, Location = Point.Empty, ClientSize = new Size(bar.Width + 20, bar.Height + 20) };
      form.Controls.Add(bar);
      form.Show();
      Pump(50);
      return form;
    }

    public static Bitmap Render(Control bar) {
      Bitmap bitmap = new Bitmap(bar.Width, bar.Height);
      bar.DrawToBitmap(bitmap, new Rectangle(0, 0, bar.Width, bar.Height));
      return bitmap;
    }
  }
}
