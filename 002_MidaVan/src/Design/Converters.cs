/*
 * Lets the Windows Forms designer write outbar items and groups into generated code as calls to
 * their parameterless constructors. BasicCollectionItemCoverter does the conversion, and each
 * subclass supplies only the item or group type it handles. CollectionEditorEx changes the
 * property grid in the collection editor dialog so it sorts by category and shows its toolbar.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace MidaVan.Design
{
	public abstract class BasicCollectionItemCoverter : TypeConverter
	{
		protected abstract Type GetCollectionItemType();
		// Override method to say we can convert an item to an InstanceDescriptor.
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor))
				return true;
			return base.CanConvertTo( context, destinationType);
		}

		// Override method to convert an item to an InstanceDescriptor.
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, 
			object value, Type destinationType)
		{
			// Only instances of the type given by the subclass are converted here; any other value
			// or target type goes to the base converter.
			if (destinationType == typeof(InstanceDescriptor) && GetCollectionItemType().IsInstanceOfType( value))
			{
				// An empty Type array selects the parameterless constructor; if there is none,
				// ctor is null and the base conversion runs.
				ConstructorInfo ctor = GetCollectionItemType().GetConstructor( new Type[0]);
				if (ctor != null)
					return new InstanceDescriptor( ctor, null, false);// we don't want to binary serialize items
			}
			return base.ConvertTo( context, culture, value, destinationType);
		}
	}

	public class ItemConverter : BasicCollectionItemCoverter
	{
		protected override Type GetCollectionItemType()
		{return typeof(OutbarItem);}
	}

	public class XPItemConverter : BasicCollectionItemCoverter
	{
		protected override Type GetCollectionItemType()
		{return typeof(XPOutbarItem);}
	}

	public class GroupConverter : BasicCollectionItemCoverter
	{
		protected override Type GetCollectionItemType()
		{return typeof(OutbarGroup);}
	}
	public class XPGroupConverter : BasicCollectionItemCoverter
	{
		protected override Type GetCollectionItemType()
		{return typeof(XPOutbarGroup);}
	}

	public class CollectionEditorEx : CollectionEditor
	{
		public CollectionEditorEx(System.Type Type) : base(Type)
		{}
		protected override CollectionForm CreateCollectionForm()
		{
			CollectionForm form = base.CreateCollectionForm();
			// Only the form's direct child controls are searched, and the loop stops at the first
			// PropertyGrid found.
			foreach(Control ctr in form.Controls)
				if (ctr is PropertyGrid)
				{
					PropertyGrid grid = (PropertyGrid)ctr;
					grid.PropertySort = PropertySort.CategorizedAlphabetical;
					grid.ToolbarVisible = true;
					break;
				}
			return form;
		}
	}
}
