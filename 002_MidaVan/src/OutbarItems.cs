/*
 * Gives the base item collection an indexer that casts each stored entry to OutbarItem.
 */
using System.Collections.Generic;

namespace MidaVan
{
	public class OutbarItems : CustomOutbarItems
	{
		public OutbarItems(CustomOutbarGroup Group) : base(Group) { }

		public new OutbarItem this[int index]
		{
			get { return (OutbarItem)List[index]; }
			set { List[index] = value; }
		}
	}
}
