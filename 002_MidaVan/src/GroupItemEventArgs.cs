/*
 * Event data that pairs a group with an item. Both are fixed when it is constructed and read-only
 * afterwards.
 */
using System;

namespace MidaVan
{

	public class GroupItemEventArgs : System.EventArgs
	{
		public GroupItemEventArgs(IOutbarGroup Group, IOutbarItem Item)
		{
			this.group = Group;
			this.item = Item;
		}

		IOutbarGroup group;
		IOutbarItem item;

		public IOutbarGroup Group { get { return group; } }
		public IOutbarItem Item { get { return item; } }
	}
}
