using System;

namespace SQLite
{
	/// <summary>Names the table a class is stored in.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class TableAttribute : Attribute
	{
		public string Name { get; set; }

		public TableAttribute(string name)
		{
			Name = name;
		}
	}
}
