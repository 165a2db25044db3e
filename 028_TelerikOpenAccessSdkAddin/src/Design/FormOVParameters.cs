/*
 * Parameters for the object-view dialog, built from a list of candidate components.
 */
using System.Collections;


namespace Telerik.OpenAccess.Sdk.Addin.Design
{
	internal class FormOVParameters : FormParameters
	{
		public FormOVParameters(ArrayList _components) 
		{


          Init(_components);
 		}


	}
}
