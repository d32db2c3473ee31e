using System;

namespace SQLite
{
	/// <summary>Specifies that this column is the primary key of its table.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PrimaryKeyAttribute : Attribute
    {
		public PrimaryKeyAttribute()
		{
		}
	}

	/// <summary>
	/// Specifies that this column auto-increments.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class AutoIncrementAttribute : Attribute
    {
		public AutoIncrementAttribute()
		{
		}
	}

	/// <summary>Specifies that this column will not exist in the database.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class IgnoreAttribute : Attribute
    {
		public IgnoreAttribute()
		{
		}
	}
	/// <summary>Marks a column as unique. Simply a friendlier name for IndexedAttribute with Unique = true.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class UniqueAttribute : IndexedAttribute
    {
		public override bool Unique
		{
			get { return true; }
			set { }
		}

		public UniqueAttribute()
		{
			
		}
	}

	/// <summary>
	/// Specifies that this column will not be allowed to be null.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class NotNullAttribute : Attribute { }
	/// <summary>Marks a type as to be stored as text.</summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum)]
	public class StoreAsTextAttribute : Attribute {
		public StoreAsTextAttribute() {
		}
	}
}
