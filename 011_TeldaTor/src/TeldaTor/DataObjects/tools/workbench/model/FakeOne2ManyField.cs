/*
 * Represents the inverse side of a collection field that has no field of its own. The constructor
 * takes its relational field from the parent's inverse field metadata when there is one, otherwise
 * creates an empty RelationalRefField, and then binds to an extension element found or created
 * under the parent's collection, array or map element. Class and composite-key queries go to the
 * parent collection field, and equality and hashing rest only on that extension element.
 */
using System;
using TeldaTor.metadata;
using TeldaTor.Relational.metadata;
using Telerik.OpenAccess.Sdk.Dom;
using Telerik.OpenAccess.Sdk.IDEMetaData;

namespace TeldaTor.DataObjects.tools.workbench.model 
{
	[Serializable]
	public class FakeOne2ManyField : MdField, IFakeOne2ManyField 
	{
		internal MdField parentCol;

		public FakeOne2ManyField(MdField parentCol) 
		{
			this.parentCol = parentCol;

			FieldMetaData fmd = parentCol.fmd;
			if (fmd != null)
			{
				FieldMetaData inverse = fmd.inverseFieldMetaData;
				if (inverse != null)
				{
					// If the inverse's storeField is not a RelationalField, this cast throws
					// InvalidCastException; a null storeField leaves relationalField null for the
					// fallback below.
					this.relationalField = (RelationalField) inverse.storeField;
				}
			}
			// Reached when there is no field metadata, no inverse, or no store field, so
			// relationalField is never null once construction finishes.
			if (this.relationalField == null) 
			{
				this.relationalField = new RelationalRefField();
			}

			category = 5;
			refClass = parentCol.mdClass;

			MdElement collectionArrayOrMap = parentCol.getCollectionArrayOrMapElement();
			if (collectionArrayOrMap != null) 
			{
				// element is assigned only when the parent has a collection, array or map element;
				// otherwise the inherited value is kept.
				MdElement fakeOne2Many = XmlUtils.findOrCreateExtension(collectionArrayOrMap, 149);
				element = fakeOne2Many;
			}
		}

		public override MdClass getMdClass() 
		{
			return parentCol.getElementTypeMdClass();
		}

		public override bool isCompositePkRef() 
		{
			return parentCol.mdClass.isCompositePrimaryKey();
		}

		public override String getName() 
		{
			return FieldMetaData.NO_FIELD_TEXT;
		}

		/// <summary>
		/// Provides a human-readable string to identify this inverse fk column for debugging
		/// </summary>
		/// <returns></returns>
		public override String getMiniQName() 
		{
			return "inverse FK column";
		}

		/// <summary>
		/// Provides a human-readable string to identify this inverse fk column in a UI
		/// </summary>
		/// <returns></returns>
		public override String getMiniClassDef() 
		{

			return "[no field]";
		}

		public override bool Equals(object o) 
		{
			if (this == o) 
			{
				return true;
			}
			if (!(o is FakeOne2ManyField)) 
			{
				return false;
			}

			FakeOne2ManyField that = (FakeOne2ManyField)o;

			// parentCol is not compared, so two instances sharing the same element are equal,
			// which matches GetHashCode.
			if (element != null ? !element.Equals(that.element) : that.element != null) 
			{
				return false;
			}

			return true;
		}

		public override int GetHashCode()
		{
			return (element != null ? element.GetHashCode() : 0);
		}
	}
}
