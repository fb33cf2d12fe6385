using System;

namespace MidaVan
{
	/// <summary>
	/// The edge drawn around a group header (and around scroll buttons in the header).
	/// </summary>
	public enum GroupStyle
	{
		Normal, Button, Flat, SuperFlat
	}

	/// <summary>
	/// How the bar fills the area behind its groups.
	/// </summary>
	public enum BackgroundMode
	{
		None, BackgroundImage, VerticalGradient, HorizontalGradient, ThemedBackground
	}

	/// <summary>
	/// The bar's inner and outer frames; each frame other than None is one pixel wide.
	/// </summary>
	public enum BorderStyle
	{
		None, Flat, Raised, Sunken
	}

	/// <summary>
	/// What a point hits. The first four mark the border band; the rest say which part of a group
	/// or item lies under the point, and combine.
	/// </summary>
	[Flags]
	public enum HitTests
	{
		None = 0,
		Left = 1,
		Above = 2,
		Right = 4,
		Bellow = 8,
		Group = 16,
		Item = 32,
		Image = 64,
		Caption = 128,
		Button = 256,
		ButtonUp = 512,
		ButtonDown = 1024
	}

	/// <summary>
	/// The result of a hit test. Group is the group whose area holds the point and ExactGroup the
	/// group whose header does; Item is the item under the point and ExactItem the item whose image,
	/// caption or the gap between them does.
	/// </summary>
	public struct HitTest
	{
		public IOutbarGroup Group;
		public IOutbarGroup ExactGroup;
		public IOutbarItem Item;
		public IOutbarItem ExactItem;
		public HitTests HitTests;
	}

	public delegate void GroupEventHandler(object sender, GroupEventArgs e);

	public delegate void GroupOperationEventHandler(object sender, GroupOperationEventArgs e);

	public delegate void GroupItemEventHandler(object sender, GroupItemEventArgs e);

	public delegate void GroupCaptionOperationEventHandler(object sender, GroupCaptionOperationEventArgs e);
}
