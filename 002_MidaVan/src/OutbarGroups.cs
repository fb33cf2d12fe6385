/*
 * Gives the base group collection an indexer that casts each stored entry to OutbarGroup.
 */
using System.Collections.Generic;

namespace MidaVan
{
	public class OutbarGroups : CustomOutbarGroups
	{
		public OutbarGroups(CustomOutbar Outbar) : base(Outbar) { }

		public new OutbarGroup this[int index]
		{
			get { return (OutbarGroup)List[index]; }
			set { List[index] = value; }
		}
	}
}
