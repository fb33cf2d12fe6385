using System;
using System.ComponentModel;

namespace MidaVan
{
	/// <summary>
	/// The XP-style bar: every group shows its header, and its items below it while expanded.
	/// </summary>
	[ToolboxItem(true)]
	public class XPOutbar : CustomOutbar, IXPOutbar
	{
		private bool useFading;

		[Category("Outbar"),
		DefaultValue(false)]
		public bool UseFading
		{
			get { return useFading; }
			set { useFading = value; }
		}
	}
}
