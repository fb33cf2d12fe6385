using System;
using System.Drawing;
using System.Windows.Forms;

namespace MidaVan.Example
{
	/// <summary>
	/// A form with an Outbar of three groups; the first has more items than fit. Clicks and group
	/// changes are written to the console, and F2 edits the selected group's caption.
	/// </summary>
	public class ExampleForm : Form
	{
		private Outbar outbar = new Outbar();

		public ExampleForm()
		{
			Text = "MidaVan Example";
			ClientSize = new Size(420, 420);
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
				Console.WriteLine("GroupChangeComplete: " + outbar.SelectedGroup.Caption);
			};
			KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.F2)
					outbar.EditGroupCaption(outbar.SelectedGroup);
			};
			Controls.Add(outbar);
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
					graphics.FillEllipse(new SolidBrush(color), 1, 1, size - 3, size - 3);
					graphics.DrawEllipse(Pens.DimGray, 1, 1, size - 3, size - 3);
				}
				images.Images.Add(bitmap);
			}
			return images;
		}

		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new ExampleForm());
		}
	}
}
