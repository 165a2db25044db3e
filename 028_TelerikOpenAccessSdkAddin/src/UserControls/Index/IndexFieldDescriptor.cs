/*
 * Turns each grid row into one field's membership in every index of its class.
 * IndexFieldDescriptor reports the reflected properties followed by one
 * IndexFieldPropertyDescriptor per index, so each index becomes a column named after it. Reading a
 * cell asks the index whether it contains the row's field. Writing a changed value adds or removes
 * that field and saves the project.
 */
using System;
using System.ComponentModel;
using System.Collections;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Index
{
	/// <summary>
	/// Summary description for IndexFieldDescriptor.
	/// </summary>
	internal class IndexFieldDescriptor:FieldTypeDescriptor
	{
        public IndexFieldDescriptor(IMdField _mdField, IMdClass _mdClass, VSMetadata _metadata)
            : base(_mdField, _mdClass,_metadata)
        {
        }
		
		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			IList indexList = mdClass.getIndexList();

			// Reflection over the type bypasses this override, so tmp_props holds only the
			// declared public properties.
			PropertyDescriptorCollection tmp_props = TypeDescriptor.GetProperties(this.GetType());
			// Create an array loong enuf to hold ALL the properties

			PropertyDescriptor[] props = new PropertyDescriptor[indexList.Count+tmp_props.Count];
			// Copy the original TypeDescriptor to the new instance of PropertyDescriptor array
			tmp_props.CopyTo(props,0);

			IEnumerator indexListEnum = indexList.GetEnumerator();
			// Index columns start at slot 1, after the single reflected property: with FieldName
			// as the only public property shown and two indexes, the array has three slots, with
			// FieldName in slot 0 and the indexes in slots 1 and 2.
			int elementIndex = 1;
			while(indexListEnum.MoveNext())
			{
				IMdIndex mdIndex =(IMdIndex)indexListEnum.Current; 

                IndexFieldPropertyDescriptor mslfpd = new IndexFieldPropertyDescriptor(mdIndex, this.metadata);
				// Add this new PropertyDescriptor to the array of PropertyDescriptors
				props[elementIndex++] = mslfpd;
			}

			PropertyDescriptorCollection myNewProperCollection = new PropertyDescriptorCollection(props);

			return myNewProperCollection;
			
		}
	}

	// This helper class describes a property that belongs to each field
	internal class IndexFieldPropertyDescriptor:FieldPropertyDescriptor
	{
		private IMdIndex mdIndex;
		public IndexFieldPropertyDescriptor(IMdIndex mdIndex, VSMetadata _metadata):
			base(mdIndex.getIndexName(), _metadata)
		{
			this.mdIndex = mdIndex;
		}

		public IMdIndex getMdIndex()
		{
			return mdIndex;
		}

		public override object GetValue(object component)
		{
			IndexFieldDescriptor fielDescriptor = (IndexFieldDescriptor)component;
			string fieldName = fielDescriptor.getMdField().getName();

			return mdIndex._isIndexField(fieldName);
		}

		public override void SetValue(object component, object value)
		{
			try
			{
				IndexFieldDescriptor indexFielDescriptor = (IndexFieldDescriptor)component;
				// Writing the current value again returns at once, so re-committing a cell neither
				// changes the index nor saves.
				if((bool)GetValue(component) == (bool)value)
					return;
				IMdField tmpfield = indexFielDescriptor.getMdField();
				addRemoveField(indexFielDescriptor, tmpfield, (bool) value);
			}
			catch(Exception ex)
			{
				ExceptionHelper.HandleException(ex);
			}
		}

		public override Type PropertyType
		{
			get 
			{
				// Without an index the column is typed as string; otherwise its values are
				// booleans.
				if(mdIndex == null)
					return typeof(string);
				else
			        return typeof(Boolean);
			}
		}

		/*
		 * Additional functions
		 */
		private void addRemoveField(IndexFieldDescriptor indexFieldDesc, IMdField field, bool val)
		{
			string fieldName = indexFieldDesc.FieldName;
			try
			{
				// The save flag is set to the opposite of the solution option saveIndexUsingAttrib
				// before each change, so every edit follows the option's value at the time of the
				// edit.
				mdIndex.setSaveElement(!metadata.Project.Solution.Options.saveIndexUsingAttrib);
				
				if(val) 
				{
					mdIndex.addField(indexFieldDesc.FieldName);
				}
				else	
				{
					mdIndex.removeField(indexFieldDesc.FieldName);

				}
				MdProjectHelper.SaveMdProject(metadata);
				
			}
			catch(Exception ex)
			{
				ExceptionHelper.HandleException(ex);
			}
		}
	}
}
