/*
 * Carries the object-provider dialog's values: helper type names with an index, the private-scope
 * flag, the result type, the query text, the named set, and request names with an index.
 * InitObjectProvider sets defaults, and the getters of the four string properties call it every
 * time, so a null string reads back as its default.
 */
namespace Telerik.OpenAccess.Sdk.Addin.Design
{
	internal class FormObjectProviderParameters : FormParameters
	{



		#region Members

		private string[] helperTypeNames;
		private int helperTypeIndex;

		private bool usePrivateScope;
		private string resultType;
		private string selectStatement;
		private string whereCondition;
		private string namedSetName;
		private string requestName;

		private string[] reqNames;
		/// <summary>
		/// -1 means no request name is chosen, and ObjectProviderDesigner then leaves the
		/// provider's RequestName untouched.
		/// </summary>
		private int reqNamesIndex = -1;




		#endregion

		#region Constructors

		public FormObjectProviderParameters() 
		{

            // Init(null) leaves the component list unset and loads only the persistent classes.
            Init(null);
          InitObjectProvider();
 		}


		public void InitObjectProvider()
		{
        

            // These two values are reset on every call, including calls made from the string
            // getters. Reading SelectStatement, WhereCondition, NamedSetName or RequestName
            // therefore sets HelperTypeNamesIndex back to 0 and UsePrivateScope back to true.
            helperTypeIndex=0;


            usePrivateScope=true;


            // Only null strings get defaults; values already set, including empty ones, are kept.
            if (selectStatement == null)
            {
                selectStatement = "SELECT * FROM %AliasName%Extent AS x";
            }

            if (whereCondition == null)
            {
                whereCondition = "SELECT * FROM %AliasName%Extent AS x";
            }


            if (namedSetName == null)
            {
                namedSetName = "";
            }


            if (requestName == null)
            {
                requestName = "";
            }




		}

		#endregion



		#region Properties


		public string[] HelperTypeNames
		{
			get
			{
				return helperTypeNames;
			}
			set
			{
				helperTypeNames=value;
				if (helperTypeNames == null || (helperTypeNames.Length == 0))
				{
					// A null or empty list becomes a one-entry placeholder, so index 0 is valid
					// after any set.
					helperTypeNames = new string[]{"<empty, please enable and compile project first>"};
				}
			}

		}



		public int HelperTypeNamesIndex
		{

			get
			{
				return helperTypeIndex;
			}

			set
			{
				helperTypeIndex=value;
			}
		}




		public string[] ReqNames
		{

			get
			{
				return reqNames;
			}

			set
			{
				reqNames=value;
			}
		}


		public int ReqNamesIndex
		{

			get
			{
				return reqNamesIndex;
			}

			set
			{
				reqNamesIndex = value;
			}
		}



		public bool UsePrivateScope
		{

			get
			{
				return usePrivateScope;
			}

			set
			{
				usePrivateScope=value;
			}
		}




		public string ResultType
		{

			get
			{
				return resultType;
			}

			set
			{
				resultType=value;
			}
		}




		public string SelectStatement
		{

			get
			{
                InitObjectProvider();
                return selectStatement;
			}

			set
			{
				selectStatement=value;
			}
		}



		public string WhereCondition
		{

			get
			{
                InitObjectProvider();
                return whereCondition;
			}

			set
			{
				whereCondition=value;
			}
		}



		public string NamedSetName
		{

			get
			{
                InitObjectProvider();
                return namedSetName;
			}

			set
			{
				namedSetName=value;
			}
		}


		public string RequestName
		{

			get
			{
                InitObjectProvider();
                return requestName;
			}

			set
			{
				requestName = value;
			}
		}




		#endregion

	}
}
