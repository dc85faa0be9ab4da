// Stand-in for the framework assembly Widgetsphere.EFCore that the DAL references: the
// attributes the entities carry.
using System;

namespace Widgetsphere.EFCore.Attributes
{
	/// <summary>
	/// Describes the table behind an entity; nothing reads it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class EntityMetadataAttribute : Attribute
	{
		public EntityMetadataAttribute(string name, bool flag1, bool flag2, bool flag3, bool flag4, string text, bool flag5, bool flag6, bool flag7, string schema)
		{
		}
	}

	/// <summary>
	/// Names the FieldNameConstants enum of an entity.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class FieldNameConstantsAttribute : Attribute
	{
		public FieldNameConstantsAttribute(Type type)
		{
			this.TargetType = type;
		}

		public Type TargetType { get; private set; }
	}

	/// <summary>
	/// Marks the FieldNameConstants value of a primary key field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class PrimaryKeyAttribute : Attribute
	{
	}
}
