using static Telerik.OpenAccess.Sdk.Design.Core.AddinDefs;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.IDEMetaData;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	///<summary>
	/// OpenAccess supports 1:N relationships
	/// OpenAccess supports N:M relationships
	///</summary>
	enum Relationship {
			OneToMany,
			ManyToMany,
			None
	};
	class RelationshipHelper
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public RelationshipHelper()
		{
		}


		/// <summary>
		/// Analyze the persistent field, <see cref="mdField">mdField</see>, together with 
		/// its inverse field, if such exist. Based on this analysis the relationship
		/// of the field is determined. If the relationship is N:M then fieldMM and fieldMMinv
		/// will be set to the N:M field and the N:M field-inverse respective. Otherwise
		/// these two parameters will be set to null.
		/// </summary>
		/// <param name="mdField"></param>
		/// <param name="fieldMM"></param>
		/// <returns></returns> 
		public static Relationship analyzeFieldMapping(IMdField mdField, ref IMdField fieldMM, ref IMdField fieldMMinv)
		{
			// Reset up front so every return path other than N:M leaves both outputs null.
			fieldMM = fieldMMinv = null;

			// Only modifier 1, marked persistent, is analysed. Every other modifier yields None.
			switch (mdField.getPersistenceModifierInt()) 
			{
				case 1 : // persistent
					if (mdField.getInverseStr() != null) 
					{ 
						IMdField imdf = mdField._getInverseField();
						if (imdf != null && imdf.getCategory() == 7) // inverse field points to other class
						{
							fieldMM = imdf;
							fieldMMinv = mdField;
							return Relationship.ManyToMany;
						}
						// A named inverse that is not category 7, or that does not resolve, still
						// counts as 1:N.
						return Relationship.OneToMany;
					}
					else
					{
						// Without its own inverse string, a field can only be N:M as the target of
						// another field's inverse. In that case fieldMM is this field.
						IMdField imdfinv = mdField._getFieldWeAreInverseFor();
						if (imdfinv != null && imdfinv.getCategory() == 7) // N:M on mdField
						{
							fieldMM = mdField; 
							fieldMMinv = imdfinv; 
							return Relationship.ManyToMany;
						}
						return Relationship.None;
					}
				default : 
					return Relationship.None;
			}
		}
	}
}
