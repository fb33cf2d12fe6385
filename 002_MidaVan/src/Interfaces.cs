using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace MidaVan
{
	/// <summary>
	/// A bar: its groups, the selected one, repainting and the item click it relays.
	/// </summary>
	public interface IOutbar
	{
		IOutbarGroups Groups { get; }
		IOutbarGroup SelectedGroup { get; }
		void InvalidateRect(Rectangle Rectangle);
		void OnItemClick(GroupItemEventArgs Args);
	}

	/// <summary>
	/// A bar's groups, in order. Each list change is reported to the bar.
	/// </summary>
	public interface IOutbarGroups : IList
	{
		IOutbar Outbar { get; }
		int IndexOf(IOutbarGroup Group);
		void Insert(int Index, IOutbarGroup Group);
		void Remove(IOutbarGroup Group);
	}

	/// <summary>
	/// A group: a header, and below it the items it shows. The settings it shares with its bar
	/// follow the bar while their Parent flags are set.
	/// </summary>
	public interface IOutbarGroup
	{
		IOutbar Outbar { get; }
		IOutbarItems Items { get; }
		IOutbarItem SelectedItem { get; set; }
		string Caption { get; }
		Font Font { get; }
		Color ForeColor { get; }
		Color HeaderBackColor { get; }
		Color ItemsForeColor { get; }
		Color ItemsDisabledForeColor { get; }
		Color DragPlaceColor { get; }
		ItemStyle ItemStyle { get; }
		Cursor GroupCursor { get; }
		bool AllowDragItems { get; }
		bool AllowDragGroups { get; }
		Rectangle HeaderRect { get; }
		Rectangle ItemsRect { get; }
		ImageList GetImageList();
		void UpdateItems();
		void InvalidateRect(Rectangle Rectangle);
		void InvalidateHeader();
		void OnItemClick(GroupItemEventArgs Args);
	}

	/// <summary>
	/// A group's items, in order. Each list change is reported to the group.
	/// </summary>
	public interface IOutbarItems : IList
	{
		IOutbarGroup Group { get; }
		int IndexOf(IOutbarItem Item);
		void Move(int curIndex, int newIndex);
	}

	/// <summary>
	/// An item: its place, its pressed look and whether it may be dragged.
	/// </summary>
	public interface IOutbarItem
	{
		IOutbarGroup Group { get; }
		Rectangle ItemRect { get; }
		bool Pressed { get; set; }
		bool AllowDragItem { get; }
		IOutbarItem Clone();
	}

	/// <summary>
	/// A group whose caption can be locked against edits and whose items against drops.
	/// </summary>
	public interface IOutbarGroupEx : IOutbarGroup
	{
		bool ReadOnly { get; }
	}

	/// <summary>
	/// How a group shows its selected item.
	/// </summary>
	public interface IGroupSelection
	{
		bool ExtendedSelection { get; }
		bool SunkSelected { get; }
	}

	public interface IGroupSelectionEx : IGroupSelection
	{
	}

	/// <summary>
	/// A bar where at most one item, in all its groups, is selected.
	/// </summary>
	public interface IOutbarSelection
	{
		bool OneSelected { get; }
	}

	// The contracts below mark families of settings and events that a bar or group offers. Code
	// reaches those members through the classes, so the contracts declare none of them.

	public interface IOutbarEx : IOutbar
	{
	}

	public interface IOutbarHeader
	{
	}

	public interface IGroupHeader
	{
	}

	public interface IGroupHeaderEx : IGroupHeader
	{
	}

	public interface IOutbarDrag
	{
	}

	public interface IGroupDrag
	{
	}

	public interface IGroupDragEx : IGroupDrag
	{
	}

	public interface IOutbarImages
	{
	}

	public interface IGroupImages
	{
	}

	public interface IOutbarScroll
	{
	}

	public interface IOutbarScrollEx : IOutbarScroll
	{
	}

	public interface IOutbarBackgroundMode
	{
	}

	public interface IOutbarEvents
	{
	}

	public interface IOutbarEventsEx : IOutbarEvents
	{
	}

	public interface IGroupEvents
	{
	}

	public interface IGroupEventsEx : IGroupEvents
	{
	}

	public interface ICollapsableEvents
	{
	}

	public interface IItemSelection
	{
	}

	public interface IItemEvents
	{
	}

	public interface IItemDrag
	{
	}
}
