/*
 * Reports entity properties whose CLR type WCF Data Services cannot expose, namely char and the
 * unsigned integer types, each plain or nullable. Each property's return type name is compared
 * against the full names in a shared static list. Each match adds one error to its entity, so an
 * entity with two such properties gets two errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.OpenAccess.DSW
{
	public class EntitiesPropertyTypesValidationEngine : IEntitiesValidationEngine
	{
		/// <summary>
		/// Public, static and mutable, so any code may add or remove types, and the change affects
		/// every later validation in the process.
		/// </summary>
		public static List<Type> NotSupportedTypes = new List<Type>
																							{
																								typeof(char),
																								typeof(ushort),
																								typeof(uint),
																								typeof(ulong),
																								typeof(char?),
																								typeof(ushort?),
																								typeof(uint?),
																								typeof(ulong?),
																							};
		#region IEntitiesValidationEngine Members

		public void Validate(IEnumerable<Entity> entities)
		{
			if (entities == null)
			{
				return;
			}

			foreach (Entity entity in entities)
			{
				if (entity == null || entity.Properties == null)
				{
					continue;
				}

				for (int i = 0; i < entity.Properties.Count; i++)
				{
					Property property = entity.Properties[i];
					if (property == null)
					{
						continue;
					}

					// The match is an exact string comparison between Type.FullName and the
					// property's ReturnType. A property whose ReturnType is "System.UInt32"
					// matches typeof(uint); any other spelling of the same type does not.
					bool isNotSupported = NotSupportedTypes.Any(t => t.FullName == property.ReturnType);
					if (isNotSupported)
					{
						// The message names the property through its persistent member and quotes
						// the offending type name.
						string errorMessage = string.Format("Property '{0}' is of type '{1}' which is not supported by WCF Data Services. The full list of supported primitive types can be found here '{2}'. You can find more information on '{3}'.", property.PersistentMember.PropertyName, property.ReturnType, "http://msdn.microsoft.com/en-us/library/bb399213.aspx", "http://social.msdn.microsoft.com/Forums/en-US/adodotnetdataservices/thread/cd312840-43d6-4618-9c13-04618b6a57b2");
						entity.AddValidationError(errorMessage);
					}
				}
			}
		}

		#endregion
	}
}
