/*
 * Keeps the group list of one CustomOutbar in step with that bar. Each insert, remove, replace or
 * clear is first reported to the bar through GroupInserted, GroupRemoved, GroupSet or
 * GroupsCleared. Once the list has changed, each affected group's Groups back-reference is set or
 * cleared inside a BeginUpdate/EndUpdate pair. Update asks the bar to refresh through
 * UpdateOutbar, and Add skips null groups.
 */
using System;

namespace MidaVan
{
	[Serializable]
	public class CustomOutbarGroups : OutbarCollection, IOutbarGroups
	{
		/// <summary>
		/// Owning bar, set by the constructor and called by every notification hook and by Update.
		/// </summary>
		private CustomOutbar outbar;

		public CustomOutbarGroups(CustomOutbar Outbar) 
		{
			outbar = Outbar;
		}


		#region Properties
		public IOutbarGroup this[int index]
		{
			get { return (IOutbarGroup)List[index]; } 
			set { List[index] = value; }
		}

		public IOutbar Outbar
		{
			get { return outbar; }
		}
		#endregion


		#region Virtual
		protected override void Update()
		{
			outbar.UpdateOutbar();
		}

		/// <summary>
		/// Clear bypasses OnRemoveComplete, so the groups leave the bar here.
		/// </summary>
		protected override void OnClear()
		{
			foreach (CustomOutbarGroup group in List)
				group.Groups = null;
			base.OnClear();
		}

		protected override void OnClearComplete()
		{
			outbar.GroupsCleared();
			Update();
			base.OnClearComplete();
		}

		protected override void OnInsert(int Index, object value)
		{
			outbar.GroupInserted(value as IOutbarGroup);
			base.OnInsert(Index, value);	
		}

		protected override void OnInsertComplete(int Index, object value)
		{
			// Only the back-reference assignment sits inside the BeginUpdate/EndUpdate pair; a
			// null value leaves the list entry unattached.
			BeginUpdate();
			try
			{
				if(value != null)
					((CustomOutbarGroup)value).Groups = this;
			}
			finally
			{
				EndUpdate();
			}
			base.OnInsertComplete(Index, value);
		}

		protected override void OnRemove(int Index, object value)
		{
			outbar.GroupRemoved(value as IOutbarGroup);
			base.OnRemove(Index, value);
		}

		protected override void OnRemoveComplete(int Index, object value)
		{
			BeginUpdate();
			try
			{
				// In a Move the replaced group is still in the list at the other index.
				if(value != null && !List.Contains(value))
					((CustomOutbarGroup)value).Groups = null;
			}
			finally
			{
				EndUpdate();
			}
			base.OnRemoveComplete(Index, value);
		}

		protected override void OnSet(int Index, object OldValue, object NewValue)
		{
			outbar.GroupSet(OldValue as IOutbarGroup, NewValue as IOutbarGroup);
			base.OnSet(Index, OldValue, NewValue);
		}

		protected override void OnSetComplete(int Index, object OldValue, object NewValue)
		{
			BeginUpdate();
			try
			{
				// A replacement is handled as a removal of the old group followed by an insertion
				// of the new one, under one outer BeginUpdate pair, so the Contains check in
				// OnRemoveComplete also covers a replaced group that still sits elsewhere in the
				// list.
				OnRemoveComplete(Index, OldValue);
				OnInsertComplete(Index, NewValue);
			}
			finally
			{
				EndUpdate();
			}
		}
		#endregion


		#region Add, Insert, Remove
		public int Add(IOutbarGroup Group)
		{
			// A null group is not added; -1 tells the caller nothing was stored, while List.Add
			// returns the new index.
			if(Group == null)
				return -1;
			return List.Add(Group);
		}

		public int IndexOf(IOutbarGroup Group)
		{
			return List.IndexOf(Group);
		}

		public void Insert(int Index, IOutbarGroup Group)
		{
			List.Insert(Index, Group);
		}

		public void Remove(IOutbarGroup Group)
		{
			List.Remove(Group);
		}
		#endregion
	}
}
