/*
 * Reports every group of the designed outbar, and every item in each group, as associated
 * components, so designer operations such as copy include them.
 */
using System.Collections;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace MidaVan.Design
{
	internal class OutbarDesigner : System.Windows.Forms.Design.ControlDesigner
	{
		public override ICollection AssociatedComponents
		{
			get
			{
				ArrayList list = new ArrayList();
				foreach(IOutbarGroup group in (Control as IOutbar).Groups)
				{
					list.Add(group);
					foreach(IOutbarItem item in group.Items)
						list.Add(item);
				}
				return list;
			}
		}
	}
}
