/*
 * Attribute for methods and properties that describes a script item by insert text, name, optional
 * description, a simple flag and a category.
 */
using System;

namespace FenreVan
{

	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
	internal sealed class ScriptItemDescription : Attribute
	{
		public enum ScriptItemCategory
		{
			/// <summary>
			/// Pinned to -1, so Component is 0 and the rest count up by one to System at 7.
			/// </summary>
			Property = -1,
			Component,
			CCA,
			Interface,
			Variables,
			Navigation,
			Communication,
			Telephony,
			System
		}

		public string sInsert;
		public string sName;
		public string sDescription;
		public bool bSimple;
		public ScriptItemCategory cCategory;

		public string Insert { get { return sInsert; } set { sInsert = value; } }
		public string Name { get { return sName; } set { sName = value; } }
		public string Description { get { return sDescription; } set { sDescription = value; } }
		public bool Simple { get { return bSimple; } set { bSimple = value; } }
		public ScriptItemCategory Category { get { return cCategory; } set { cCategory = value; } }

		/// <summary>
		/// Description defaults to empty and simple to true, so only insert text, category and name
		/// are required.
		/// </summary>
		public ScriptItemDescription(string insert, ScriptItemCategory category, string name, string description = "", bool simple = true)
		{
			Insert = insert;
			Name = name;
			Description = description;
			bSimple = simple;
			cCategory = category;
		}
	}
}
