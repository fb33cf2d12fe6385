/*
 * Holds the items of one CustomOutbarGroup and reports each insert, remove, replace and clear to
 * the group before the list changes. After a change it sets or clears the item's Items
 * back-reference. Those follow-up steps run between BeginUpdate and EndUpdate, so the group's
 * UpdateItems runs when the outermost update ends.
 */
using System;
using System.Collections.Generic;

namespace MidaVan
{
	[Serializable]
	public class CustomOutbarItems : OutbarCollection, IOutbarItems
	{
		#region Fields
		private CustomOutbarGroup group;
		#endregion

		#region Construction
		public CustomOutbarItems(CustomOutbarGroup Group)
		{
			group = Group;
		}

		#endregion

		#region Protected Methods
		protected override void Update()
		{
			group.UpdateItems();
		}
		#endregion

		#region Overriden methods
		/// <summary>
		/// The group is rebuilt while the items are still present, and ItemsCleared follows once
		/// the list is empty.
		/// </summary>
		protected override void OnClear()
		{
			Update();
			base.OnClear();
		}

		protected override void OnClearComplete()
		{
			group.ItemsCleared();
			base.OnClearComplete();
		}

		protected override void OnInsert(int Index, Object value)
		{
			group.ItemInserted(value as IOutbarItem);
			base.OnInsert(Index, value);
		}

		/// <summary>
		/// Items must be CustomOutbarItem instances, because the cast throws otherwise. Setting
		/// Items makes the item take the group's inherited values.
		/// </summary>
		protected override void OnInsertComplete(int Index, Object value)
		{
			BeginUpdate();
			try
			{
				if (value != null)
					((CustomOutbarItem)value).Items = this;
			}
			finally
			{
				EndUpdate();
			}
			base.OnInsertComplete(Index, value);
		}

		protected override void OnRemove(int Index, Object value)
		{
			group.ItemRemoved(value as IOutbarItem);
			base.OnRemove(Index, value);
		}

		protected override void OnRemoveComplete(int Index, Object value)
		{
			BeginUpdate();
			try
			{
				// In a Move the replaced item is still in the list at the other index.
				if (value != null && !List.Contains(value))
					((CustomOutbarItem)value).Items = null;
			}
			finally
			{
				EndUpdate();
			}
			base.OnRemoveComplete(Index, value);
		}

		protected override void OnSet(int Index, Object OldValue, Object NewValue)
		{
			group.ItemSet(OldValue as IOutbarItem, NewValue as IOutbarItem);
			base.OnSet(Index, OldValue, NewValue);
		}

		/// <summary>
		/// A replacement is handled as detaching the old item and attaching the new one, wrapped in
		/// one update so the group rebuilds once.
		/// </summary>
		protected override void OnSetComplete(int Index, Object OldValue, Object NewValue)
		{
			BeginUpdate();
			try
			{
				OnRemoveComplete(Index, OldValue);
				OnInsertComplete(Index, NewValue);
			}
			finally
			{
				EndUpdate();
			}
		}
		#endregion

		#region Interface implementation
		/// <summary>
		/// Returns -1 for null instead of adding it.
		/// </summary>
		public int Add(IOutbarItem Item)
		{
			if (Item == null)
				return -1;
			else
				return List.Add(Item);
		}
		
		public int IndexOf(IOutbarItem Item)
		{
			return List.IndexOf(Item);
		}
		
		public void Insert(int Index, IOutbarItem Item)
		{
			List.Insert(Index, Item);
		}

		public void Remove(IOutbarItem Item)
		{
			List.Remove(Item);
		}

		/// <summary>
		/// Assigning through the indexer runs OnSet and then OnSetComplete.
		/// </summary>
		public IOutbarItem this[int index]
		{
			get
			{
				return (IOutbarItem)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		public IOutbarGroup Group
		{
			get
			{
				return group;
			}
		}
		#endregion

	}
}
