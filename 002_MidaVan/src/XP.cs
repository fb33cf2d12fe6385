/*
 * Defines the contracts for an XP-style outlook bar and its groups by combining many smaller
 * capability interfaces, plus enums choosing item layout, scrolling and selection drawing.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
namespace MidaVan
{
	public interface IXPOutbar: IOutbar, IOutbarHeader, IGroupHeader, IOutbarDrag, IGroupDrag, IOutbarImages, IGroupImages, IOutbarScroll, IOutbarBackgroundMode, IOutbarEvents, IGroupEvents, ICollapsableEvents
	{
		/// <summary>
		/// UseFading is the only member the bar interface adds to those it inherits.
		/// </summary>
		bool UseFading {get; set;}
	}

	public interface IXPOutbarGroup: IOutbarGroup, IItemSelection, IGroupEvents, IGroupHeaderEx, IGroupHeader, IGroupImages, IGroupDragEx, IGroupDrag, ICollapsableEvents
	{
		void Collapse();
		void Expand();
		bool Expanded {get; set;}
	}

	public enum ItemStyle
	{
		LargeIconsText, LargeIcons, SmallIconsText, SmallIcons
	}

	public enum ScrollType
	{
		ScrollButtons, ScrollBar
	}

	public enum ScrollMode
	{
		Button, Drag, ExpandGroup
	}

	public enum SelectionStyle
	{
		None, Line, Normal, Button, Flat, SuperFlat
	}
}
