using System;
using System.Linq;
using System.Reflection;
using System.Xml;
using ActiveReports.Chart.Internal;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// Base of the chart's items: a node of the item tree that marks its parent dirty when it
	/// changes, and writes its public properties to XML and reads them back.
	/// </summary>
	public abstract class Item : IGraphItem, IGraphXmlSerializable
	{
		private IGraphItem parent;
		private bool dirty;
		private bool attachable = true;

		public virtual object Clone()
		{
			Item copy = (Item)MemberwiseClone();
			copy.parent = null;
			return copy;
		}

		/// <summary>Marks this item, and so its parents, dirty.</summary>
		/// <summary>The items and collections above this one, the nearest first.</summary>
		internal System.Collections.ArrayList InternalGetParents()
		{
			var parents = new System.Collections.ArrayList();
			for (IGraphItem item = parent; item != null; item = item.Parent)
				parents.Add(item);
			return parents;
		}

		protected void Changed()
		{
			((IGraphItem)this).IsDirty = true;
		}

		protected virtual bool IsDirty
		{
			get { return dirty; }
		}

		bool IGraphItem.IsDirty
		{
			get { return IsDirty; }
			set
			{
				dirty = value;
				if (value && parent != null)
					parent.IsDirty = true;
				if (value)
					MarkedDirty();
			}
		}

		/// <summary>Called when this item is marked dirty, after its parents are.</summary>
		protected virtual void MarkedDirty()
		{
		}

		bool IGraphItem.IsAttachable
		{
			get { return attachable; }
			set { attachable = value; }
		}

		IGraphItem IGraphItem.Parent
		{
			get { return parent; }
		}

		void IGraphItem.AttachParent(IGraphItem newParent)
		{
			if (!attachable)
				return;
			parent = newParent;
			((IGraphItem)this).IsDirty = true;
		}

		/// <summary>The public read-write properties not marked GraphXmlNonSerializable.</summary>
		internal virtual PropertyInfo[] GetSerializableProperties(GraphXmlSerializationContext context)
		{
			return GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
				.Where(p => p.CanRead && p.GetIndexParameters().Length == 0
					&& Attribute.GetCustomAttribute(p, typeof(GraphXmlNonSerializableAttribute)) == null)
				.ToArray();
		}

		internal virtual XmlNode ToXml(string name, GraphXmlSerializationContext context)
		{
			XmlElement element = context.Doc.CreateElement(name);
			// Null values are left out, as custom properties do; reading leaves them as they are.
			foreach (PropertyInfo property in GetSerializableProperties(context))
			{
				object value = property.GetValue(this, null);
				if (value != null)
					element.AppendChild(SerializationHelper.SerializeValue(value, property.Name, context));
			}
			return element;
		}

		internal virtual void FromXml(XmlNode node, GraphXmlSerializationContext context)
		{
			foreach (PropertyInfo property in GetSerializableProperties(context))
			{
				XmlNode child = node.SelectSingleNode(property.Name);
				if (child == null)
					continue;
				object value = property.GetValue(this, null);
				SerializationHelper.DeserializeValue(ref value, child, property.PropertyType, context);
				// Lists are filled in place; other values are set back.
				if (property.CanWrite && !(value is System.Collections.IList && !property.PropertyType.IsArray))
					property.SetValue(this, value, null);
			}
		}

		XmlNode IGraphXmlSerializable.ToXml(string nodeName, GraphXmlSerializationContext context)
		{
			return ToXml(nodeName, context);
		}

		void IGraphXmlSerializable.FromXml(XmlNode node, GraphXmlSerializationContext context)
		{
			FromXml(node, context);
		}
	}
}
