/*
 * Holds the settings a data source designer edits: object-context type names with a chosen index,
 * the where text with its parameters, and the order expression. These sit on top of the
 * persistent-class list inherited from FormParameters. The two Set...ByName helpers turn a stored
 * name back into a list index, and GetFilterParametersArray hands the where parameters out as a
 * plain array.
 */
using System;
using System.Web.UI.WebControls;
using Telerik.OpenAccess.RT;

namespace Telerik.OpenAccess.Sdk.Addin.Design
{
	internal class DataSourceFormParameters : FormParameters
	{
		#region constructors
		public DataSourceFormParameters(DataSource.OpenAccessDataSourceDesigner designer)
		{
			this.designer = designer;
			// Passing null skips building the component list, so only the persistent classes are
			// loaded and SelectedClassIndex starts at 0.
			this.Init(null);
		}
		#endregion

		#region properties
		private string[] objectContextTypeNames;
		private int objectContextTypeIndex;
		private string where;
		private string orderExpresssion;
		private DataSource.OpenAccessDataSourceDesigner designer;
		private ParameterCollection whereParameters = new ParameterCollection();

		public DataSource.OpenAccessDataSourceDesigner Designer
		{
			get{return this.designer;}
		}
		public string[] ObjectContextTypeNames
		{
			get{return this.objectContextTypeNames;}
			set
			{
				this.objectContextTypeNames=value;
				// A null or empty list is replaced by a one-entry placeholder, so after any set
				// the list has at least one entry to show.
				if (this.objectContextTypeNames == null || (this.objectContextTypeNames.Length == 0))
				{
					this.objectContextTypeNames = new string[]{"<empty, please enable and compile project first>"};
				}
			}
		}
		public string OrderExpression
		{
			get{return this.orderExpresssion;}
			set{this.orderExpresssion = value;}
		}
		public int ObjectContextTypeNamesIndex
		{
			get
			{
				return this.objectContextTypeIndex;
			}
			set
			{
				this.objectContextTypeIndex=value;
			}
		}
		internal void SetObjectContextTypeIndex(String name)
		{
			// Needs ObjectContextTypeNames to be set first. The match is exact and case-sensitive,
			// and with no match the index keeps its previous value.
			for(int i=0;i<this.objectContextTypeNames.Length;i++)
			{
				if(this.objectContextTypeNames[i].Equals(name))
				{
					this.ObjectContextTypeNamesIndex=i;
					return;
				}
			}
		}

		internal void SetSelectedClassByName(string name)
		{
            // A single entry with a null Value is the placeholder Init adds when no classes were
            // found; it holds no Type, so matching is skipped.
            if (Persclasses.Count == 1)
            {
                if (this.Persclasses[0] is KeyDataAsStringAndObject)
                {
                    if(((KeyDataAsStringAndObject)this.Persclasses[0]).Value == null)
                        return;
                }
            }

			for(int i=0;i<this.Persclasses.Count;i++)
			{
				// Compares full type names; with no match SelectedClassIndex stays as it was.
				if (((Type)PersistentClassesProvider.Value(this.Persclasses[i])).FullName.Equals(name))
				{
                    this.SelectedClassIndex = i;
                    return;
				}
			}
		}
        public string Where
		{
			get{return this.where;}
			set{this.where=value;}
		}
        public ParameterCollection WhereParameters
		{
			get
			{
				return this.whereParameters;
			}
			set
			{
				this.whereParameters=value;
			}
		}
        internal Parameter[] GetFilterParametersArray()
        {
            int count = whereParameters.Count;
            Parameter[] filterParameters = new Parameter[count];
            for (int i = 0; i < count; i++)
            {
                filterParameters[i] = (Parameter)whereParameters[i];
            }
            return filterParameters;
        }
        #endregion
    }
}
