using System;

namespace SQLite
{
	/// <summary>Specifies that this column is indexed; a unique index when <see cref="Unique"/> is true.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class IndexedAttribute : Attribute
	{
		public virtual bool Unique { get; set; }

		public IndexedAttribute()
		{
		}
	}
}
