/*
 * Placed on a class, this attribute gives the property grid a Properties tab and an Events tab,
 * each scoped to the component.
 */
using System;

namespace MidaVan.Design
{
   	[AttributeUsage(AttributeTargets.Class)]
	public class StandardAttribute : System.ComponentModel.PropertyTabAttribute
	{
		public StandardAttribute()
		{
			// The tab types and the scopes are matched by position, so both arrays must stay the
			// same length and order.
			Type[]  tabClasses = new Type[] {typeof(System.Windows.Forms.PropertyGridInternal.PropertiesTab), typeof(System.Windows.Forms.Design.EventsTab)};
			System.ComponentModel.PropertyTabScope[] tabScopes =
							  new System.ComponentModel.PropertyTabScope[]
							  {System.ComponentModel.PropertyTabScope.Component,System.ComponentModel.PropertyTabScope.Component};
		  base.InitializeArrays(tabClasses, tabScopes);
		}
	}
}
