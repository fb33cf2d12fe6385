using System;
using System.ComponentModel;
using MidaVan.Design;

namespace MidaVan
{
	/// <summary>
	/// A group of the XP-style bar, which collapses and expands on its own.
	/// </summary>
	[TypeConverter(typeof(XPGroupConverter))]
	public class XPOutbarGroup : CustomOutbarGroup, IXPOutbarGroup
	{
		private bool expanded = true;

		public void Collapse()
		{
			Expanded = false;
		}

		public void Expand()
		{
			Expanded = true;
		}

		[Category("Group"),
		DefaultValue(true)]
		public bool Expanded
		{
			get { return expanded; }
			set { expanded = value; }
		}
	}
}
