/*
 * Represents a geoname entry as an immutable id, name and child flag, whose identity is the
 * numeric id alone.
 */
using System;

namespace QuanoLin.Mobile.Presentation.Site
{
	public class GeonameItem : IGeonameItem
	{
		public const string UndefinedName = "__UNDEFINED__";
		public const long UndefinedId = -1;

		private readonly long m_id;
		private readonly string m_name;
		private readonly bool m_hasChildren;

		public GeonameItem(long id, string name, bool hasChildren)
		{
			m_id = id;
			m_name = name;
			m_hasChildren = hasChildren;
		}

		public long Id
		{
			get { return m_id; }
		}

		public string Name
		{
			get { return m_name; }
		}

		public bool HasChildren
		{
			get { return m_hasChildren; }
		}

		/// <summary>
		/// Each call creates a new placeholder, but all placeholders are equal to one another
		/// because Equals compares only ids.
		/// </summary>
		public static GeonameItem Undefined()
		{
			return new GeonameItem(UndefinedId, UndefinedName, false
				);
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Only ids are compared, so items with id 5 and different names are equal, and GetHashCode
		/// uses the same id.
		/// </summary>
		public override bool Equals(object obj)
		{
			GeonameItem other = obj as GeonameItem;
			if (other == null)
			{
				return false;
			}
			return m_id.Equals(other.m_id);
		}

		public override int GetHashCode()
		{
			return m_id.GetHashCode();
		}

		#region Implementation of IGeonameItem

		/// <summary>
		/// The interface sees the long id boxed as object.
		/// </summary>
		object IGeonameItem.Id
		{
			get { return m_id; }
		} 

		#endregion
	}

}
