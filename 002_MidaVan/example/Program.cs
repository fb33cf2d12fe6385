/*
 * Builds a demo window with two bars, the Outbar docked left and the XPOutbar docked right. It
 * fills their groups with numbered items and writes their events to the console. Both bars take
 * their icons from image lists that CreateImages paints in code, so the example needs no image
 * files. The Outbar's groups come from AddGroup, called between BeginUpdate and EndUpdate, while
 * the XPOutbar's groups are built inline.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MidaVan.Example
{
	/// <summary>
	/// A form with an Outbar of three groups, the first with more items than fit, and an XPOutbar
	/// of three groups, the last collapsed. Clicks and group changes are written to the console,
	/// and F2 edits the Outbar's selected group's caption.
	/// </summary>
	public class ExampleForm : Form
	{
		private Outbar outbar = new Outbar();
		private XPOutbar xpOutbar = new XPOutbar();

		public ExampleForm()
		{
			Text = "MidaVan Example";
			ClientSize = new Size(420, 420);
			// KeyPreview lets the form's KeyDown handler see F2 even while a child control, such
			// as a bar, has the focus.
			KeyPreview = true;

			outbar.Dock = DockStyle.Left;
			outbar.Width = 160;
			outbar.LargeImages = CreateImages(32);
			outbar.SmallImages = CreateImages(16);
			outbar.HotTrack = true;
			outbar.BackColor = SystemColors.ControlDark;

			outbar.Groups.BeginUpdate();
			AddGroup("Mail", 12);
			AddGroup("Calendar", 3);
			AddGroup("Contacts", 2);
			outbar.Groups.EndUpdate();

			outbar.ItemClick += delegate(object sender, GroupItemEventArgs e)
			{
				Console.WriteLine("ItemClick: " + e.Group.Caption + " / " + ((OutbarItem)e.Item).Caption);
			};
			outbar.GroupChangeComplete += delegate
			{
				// SelectedGroup is read when the event fires, so the caption logged is the group
				// the change ended on.
				Console.WriteLine("GroupChangeComplete: " + outbar.SelectedGroup.Caption);
			};
			KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.F2)
					outbar.EditGroupCaption(outbar.SelectedGroup);
			};
			Controls.Add(outbar);

			xpOutbar.Dock = DockStyle.Right;
			xpOutbar.Width = 200;
			xpOutbar.SmallImages = CreateImages(16);
			xpOutbar.ItemStyle = ItemStyle.SmallIconsText;
			xpOutbar.HotTrack = true;
			xpOutbar.UseFading = true;
			xpOutbar.BackgroundMode = BackgroundMode.ThemedBackground;
			xpOutbar.GradientBeginColor = Color.FromArgb(123, 162, 231);
			xpOutbar.GradientEndColor = Color.FromArgb(99, 117, 214);
			foreach (string caption in new string[] { "Tasks", "Places", "Details" })
			{
				XPOutbarGroup group = new XPOutbarGroup();
				group.Caption = caption;
				xpOutbar.Groups.Add(group);
				for (int i = 0; i < 4; i++)
				{
					XPOutbarItem item = new XPOutbarItem();
					item.Caption = caption + " link " + (i + 1);
					item.ImageIndex = i % 4;
					group.Items.Add(item);
				}
			}
			((XPOutbarGroup)xpOutbar.Groups[2]).Collapse();
			xpOutbar.ItemClick += delegate(object sender, GroupItemEventArgs e)
			{
				Console.WriteLine("XP ItemClick: " + e.Group.Caption + " / " + ((XPOutbarItem)e.Item).Caption);
			};
			Controls.Add(xpOutbar);
		}

		private void AddGroup(string caption, int count)
		{
			OutbarGroup group = new OutbarGroup();
			group.Caption = caption;
			outbar.Groups.Add(group);
			for (int i = 0; i < count; i++)
			{
				OutbarItem item = new OutbarItem();
				item.Caption = caption + " " + (i + 1);
				// i % 4 cycles through the four icons CreateImages makes: for Mail's 12 items,
				// item 5 (i = 4) wraps back to image 0.
				item.ImageIndex = i % 4;
				group.Items.Add(item);
			}
		}

		/// <summary>
		/// Four icons drawn in code: coloured discs with a dark rim.
		/// </summary>
		private static ImageList CreateImages(int size)
		{
			ImageList images = new ImageList();
			images.ImageSize = new Size(size, size);
			images.ColorDepth = ColorDepth.Depth32Bit;
			foreach (Color color in new Color[] { Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.Goldenrod })
			{
				Bitmap bitmap = new Bitmap(size, size);
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					// The disc starts one pixel in and is size - 3 across, so the one-pixel rim
					// stays inside the bitmap: at size 16 it spans pixels 1 to 14.
					graphics.FillEllipse(new SolidBrush(color), 1, 1, size - 3, size - 3);
					graphics.DrawEllipse(Pens.DimGray, 1, 1, size - 3, size - 3);
				}
				images.Images.Add(bitmap);
			}
			return images;
		}

		/// <summary>
		/// Windows Forms needs the UI thread in a single-threaded apartment.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new ExampleForm());
		}
	}
}
