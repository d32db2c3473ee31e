/*
 * Represents a country as an immutable code, a name, and two flags that say whether city entry and
 * address entry are allowed; the code alone identifies it.
 */
using System;

namespace QuanoLin.Mobile.Presentation.Site
{
	public class CountryItem : IGeonameItem
	{
		private readonly string m_code;
		private readonly string m_name;
		private readonly bool m_enteringCityEnabled;
		private readonly bool m_enteringAddressEnabled;

		public CountryItem(string code, string name, bool enteringCityEnabled, bool enteringAddressEnabled)
		{
			m_code = code;
			m_name = name;
			m_enteringCityEnabled = enteringCityEnabled;
			m_enteringAddressEnabled = enteringAddressEnabled;
		}

		public string Code
		{
			get { return m_code; }
		}

		public string Name
		{
			get { return m_name; }
		}

		public bool EnteringCityEnabled
		{
			get { return m_enteringCityEnabled; }
		}

		public bool EnteringAddressEnabled
		{
			get { return m_enteringAddressEnabled; }
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Only codes are compared, so two items with code "DE" and different names or flags are
		/// equal, and the hash also comes from the code.
		/// </summary>
		public override bool Equals(object obj)
		{
			CountryItem other = obj as CountryItem;
			if (other == null)
			{
				return false;
			}
			return m_code.Equals(other.m_code);
		}

		public override int GetHashCode()
		{
			return m_code.GetHashCode();
		}

		#region Implementation of IGeonameItem

		/// <summary>
		/// The interface id here is the string code, while GeonameItem uses a long.
		/// </summary>
		object IGeonameItem.Id
		{
			get { return m_code; }
		} 

		#endregion
	}
}
