/*
 * Adds a nestable update counter to CollectionBase. Each BeginUpdate must be paired with an
 * EndUpdate, and the derived Update runs when the count returns to zero.
 */
using System;
using System.Collections;

namespace MidaVan
{
	public abstract class OutbarCollection : CollectionBase
	{
		protected int updateCount;

		protected abstract void Update();
		
          #region Public Methods
		
		public void BeginUpdate()
		{
			updateCount++;
		}
		
		public void EndUpdate()
		{
			updateCount--;
			if (updateCount == 0)
				Update();
		}
		
		public bool IsFirstItem(object obj)
		{
			int	i = List.IndexOf(obj);
			return ((i != -1) && (i == 0));
		}
		
		public bool IsLastItem(object obj)
		{
			int	i = List.IndexOf(obj);
			return ((i != -1) && (i == Count - 1));
		}
		
		/// <summary>
		/// Swaps the two entries rather than shifting them: A,B,C with Move(2,0) becomes C,B,A. The
		/// outer update defers Update until both assignments finish.
		/// </summary>
		public void Move(int curIndex, int newIndex)
		{
			BeginUpdate();
			try
			{
				object obj = List[curIndex];
				List[curIndex] = List[newIndex];
				List[newIndex] = obj;
			}
			finally
			{
				EndUpdate();
			}
		}
          #endregion

          #region Public Properties
		
		public bool UpdatesLocked
		{
			get { return (updateCount != 0); }
		}

          #endregion

	}
	
}
