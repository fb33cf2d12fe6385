/*
 * Event data that carries one group. The derived variant adds a writable AllowOperation flag that
 * starts true, so a handler can set it false.
 */
using System;

namespace MidaVan
{

	public class GroupEventArgs : System.EventArgs
	{
		public GroupEventArgs(IOutbarGroup Group)
		{
			this.group = Group;
		}

		IOutbarGroup group;

		public IOutbarGroup Group { get { return group; } }
	}

	public class GroupOperationEventArgs : GroupEventArgs
	{
		bool allowOperation = true;

		public bool AllowOperation { 
			get { return allowOperation; }
			set { allowOperation = value; }
		}

		public GroupOperationEventArgs(IOutbarGroup Group) : base(Group)
		{
		}
	}

}
