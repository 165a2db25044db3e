/*
 * Wraps a metadata exception for the workbench, turning its numeric error id into a display name,
 * the party that can fix it, resolution text and, for two ids, an automatic repair. getInstance
 * builds a handler from the exception's ErrorId. Callers then supply the class, field or project
 * through the setters, which getResolution and fix read. The description is taken from the
 * exception message, cut at any "-->" marker, and cached; extractName pulls a quoted name out of
 * it. Resolution strings interleave the single marker characters defined at the top of the class
 * with the message text.
 */
namespace TeldaTor.DataObjects.tools.workbench.model
{
	using System;
    using System.Reflection;
	using System.Collections;
    using Telerik.OpenAccess;
    using Telerik.OpenAccess.Exceptions;


	public class MdErrorHandler
	{
		

			/// <summary>
			/// STARTRED and ENDRED are the same character, so a red span's start and end can be
			/// told apart only by their order in the string.
			/// </summary>
			public const System.String STARTNEWLINE = "<";
			public const System.String ENDNEWLINE = ">";
			public const System.String STARTRED = "$";
			public const System.String ENDRED = "$";

			/// <summary>
			/// Error ids compared against MetadataException.ErrorId; each switch below maps them to
			/// names, fixers, resolutions and repairs, and ids without a case take the default
			/// branch.
			/// </summary>
			private const int MISSING_CLASS = 1;
			private const int MISSING_FIELD = 2;
			private const int EXPECTED_CLASS_FOUND_INTERFACE = 3;
			private const int EXPECTED_INTERFACE_FOUND_CLASS = 4;
			private const int MISSING_ID_CLASS = 6;
			private const int NOT_PUBLIC_CLASS = 7;
			private const int MISSING_IOBJECTID_INTF = 8;
			private const int MISSING_TOSTRING_METHOD = 9;
			private const int MISSING_NOARG_CTOR = 10;
			private const int MISSING_STRING_CTOR = 11;
			private const int REQUIRES_ACCESSORS = 12;
			private const int READ_ONLY_FIELD = 13;
			private const int FIRST_COLON_QUERY_FILE_NOT_FOUND = 16;
		
			private MdProject mdProject;
			private MdClass mdClass;
			private MdField mdField;
			private System.String jdoFieldName;
			private int errorId;
			private System.String description;
			private System.Exception error;
			
			/// <summary>
			/// Casts exc to MetadataException without checking, so other exception types are not
			/// accepted. Listed ids get a handler carrying the same id.
			/// FIRST_COLON_QUERY_FILE_NOT_FOUND, and any id without a case such as
			/// EXPECTED_INTERFACE_FOUND_CLASS or REQUIRES_ACCESSORS, returns null, so callers must
			/// handle a null result.
			/// </summary>
			public static MdErrorHandler getInstance(System.Exception exc)
			{
				int errorId = ((MetadataException) exc).ErrorId;
				switch (errorId)
				{
					
					case MISSING_CLASS:  {
						return new MdErrorHandler(MISSING_CLASS, exc);
					}
					
					case MISSING_FIELD:  {
						return new MdErrorHandler(MISSING_FIELD, exc);
					}
					
					case EXPECTED_CLASS_FOUND_INTERFACE:  {
						return new MdErrorHandler(EXPECTED_CLASS_FOUND_INTERFACE, exc);
					}
					
					case MISSING_ID_CLASS:  {
						return new MdErrorHandler(MISSING_ID_CLASS, exc);
					}
					
					case NOT_PUBLIC_CLASS:  {
						return new MdErrorHandler(NOT_PUBLIC_CLASS, exc);
					}
					
					case MISSING_IOBJECTID_INTF:  {
						return new MdErrorHandler(MISSING_IOBJECTID_INTF, exc);
					}
					
					case MISSING_TOSTRING_METHOD:  {
						return new MdErrorHandler(MISSING_TOSTRING_METHOD, exc);
					}
					
					case MISSING_NOARG_CTOR:  {
						return new MdErrorHandler(MISSING_NOARG_CTOR, exc);
					}
					
					case MISSING_STRING_CTOR:  {
						return new MdErrorHandler(MISSING_STRING_CTOR, exc);
					}
					
					case READ_ONLY_FIELD:  {
						return new MdErrorHandler(READ_ONLY_FIELD, exc);
					}
					
					case FIRST_COLON_QUERY_FILE_NOT_FOUND:  {
						return null;
					}
					
					}
				
				return null;
			}
			
			public virtual int getErrorId()
			{
				return errorId;
			}
			
			public virtual void  setClass(MdClass mdcls)
			{
				mdClass = mdcls;
			}
			
			public virtual void  setField(MdField mdfield)
			{
				mdField = mdfield;
			}

			public virtual void setProject(MdProject project)
			{
				mdProject = project;
			}
			
			public  MdErrorHandler(int errId, System.Exception exc)
			{
				errorId = errId;
				error = exc;
			}
			
			
			/// <summary>
			/// Lazily fills description from the exception message, cut before the first "--&gt;"
			/// when it appears after position 0. Example: "Field 'x' not found --&gt; detail"
			/// becomes "Field 'x' not found ". A message starting with "--&gt;" (index 0) is kept
			/// whole.
			/// </summary>
			public virtual System.String getDescription()
			{
                if (description == null || description.Length == 0)
                {
                    description = error.Message;
                    var idx = description.IndexOf("-->");
                    if (idx > 0)
                    {
                        description = description.Substring(0, idx);
                    }
                }
				return description;
			}
			
			/// <summary>
			/// Maps the id to a short title; any id without a case, including
			/// FIRST_COLON_QUERY_FILE_NOT_FOUND and REQUIRES_ACCESSORS, is shown as "Metadata
			/// Error".
			/// </summary>
			public virtual System.String getErrorName()
			{
				System.String name = "";
				switch (errorId)
				{
					
					case MISSING_CLASS: 
						name = "Class not found";
						break;
					
					case MISSING_FIELD: 
						name = "Field not found";
						break;
				
					case EXPECTED_CLASS_FOUND_INTERFACE: 
						name = "Expected class found interface";
						break;

					case EXPECTED_INTERFACE_FOUND_CLASS: 
						name = "Expected interface found class";
						break;

					case MISSING_ID_CLASS: 
						name = "ID class not found";
						break;
					
					case NOT_PUBLIC_CLASS: 
						name = "ID class not declared as 'public'";
						break;
					
					case MISSING_IOBJECTID_INTF: 
						name = "Telerik.OpenAccess.IObjectId not implemented";
						break;
					
					case MISSING_TOSTRING_METHOD: 
						name = "ToString() not overriden";
						break;
					
					case MISSING_NOARG_CTOR: 
						name = "Missing public no-arg constructor";
						break;
					
					case MISSING_STRING_CTOR: 
						name = "Missing 'String' arg constructor";
						break;
					
					case READ_ONLY_FIELD: 
						name = "ID class with wrong access for pk";
						break;

					default:
						name = "Metadata Error";
						break;
					
					}
				return name;
			}
			
			/// <summary>
			/// Only MISSING_CLASS and MISSING_FIELD name the library as the fixer, matching the two
			/// ids fix can repair; every other id reports "Manual".
			/// </summary>
			public virtual System.String FixablyBy()
			{
				System.String fixedBy = "";
				switch (errorId)
				{
					
					case MISSING_CLASS: 
						fixedBy = "Telerik.OpenAccess";
						break;
					
					case MISSING_FIELD: 
						fixedBy = "Telerik.OpenAccess";
						break;
				
					case EXPECTED_CLASS_FOUND_INTERFACE: 
						fixedBy = "Manual";
						break;

					case EXPECTED_INTERFACE_FOUND_CLASS: 
						fixedBy = "Manual";
						break;

					case MISSING_ID_CLASS: 
						fixedBy = "Manual";
						break;
					
					case NOT_PUBLIC_CLASS: 
						fixedBy = "Manual";
						break;
					
					case MISSING_IOBJECTID_INTF: 
						fixedBy = "Manual";
						break;
					
					case MISSING_TOSTRING_METHOD: 
						fixedBy = "Manual";
						break;
					
					case MISSING_NOARG_CTOR: 
						fixedBy = "Manual";
						break;
					
					case MISSING_STRING_CTOR: 
						fixedBy = "Manual";
						break;
					
					case READ_ONLY_FIELD: 
						fixedBy = "Manual";
						break;
					default:
						fixedBy = "Manual";
						break;

					}
				return fixedBy;
			}
			
			public virtual System.String extractName()
			{
				// Called for its side effect of filling the cached description before the field is
				// tested.
				getDescription();
				if (description != null && description.Length > 0)
				{
					// Splitting on single quotes puts the text between the first and second quote
					// at index 1; e.g. "Field 'name' not found" gives "name".
					System.String[] desc = description.Split("'".ToCharArray());
					return desc[1];
				}
				return "";
			}
			
			/// <summary>
			/// Builds one or two suggestions per id. MISSING_CLASS, MISSING_FIELD, both EXPECTED
			/// cases, MISSING_ID_CLASS and MISSING_NOARG_CTOR read mdClass, so setClass must come
			/// first. The remaining message cases get the name from extractName instead.
			/// REQUIRES_ACCESSORS, READ_ONLY_FIELD and any id without a case give an empty list.
			/// </summary>
			public virtual System.Collections.ArrayList getResolution()
			{
				System.Collections.ArrayList resList = new System.Collections.ArrayList();
				System.String res = null;
				switch (errorId)
				{
					
					case MISSING_CLASS:  {
						// The first entry describes the automatic fix and the second the manual
						// one; both are built from the class's simple name, qualified name and
						// package name.
						res = "Can be fixed automatically by clicking on the Fix Button. The mapping entry" + "$" + "<" + "<class name=\"" + mdClass.getName() + "\">" + ">... " + "<" + "</class>" + ">" + "$" + "will be removed from the project's  config file.";
						resList.Add(res);
						res = "Can be fixed manually by Removing the mapping entry for ['" + mdClass.getQName() + "'] from the project's config file." + "<" + "<namespace name=\"" + mdClass.getMdPackage().getName() + "\">" + ">... \t" + " $" + "<" + "<class name=\"" + mdClass.getName() + "\">" + ">... " + "<" + "</class>" + ">" + "$... " + "<" + "</namespace>" + ">";
						resList.Add(res);
						break;
					}
					
					case MISSING_FIELD:  {
						// extractName reads the description, loading it first when it is not yet
						// cached.
						jdoFieldName = extractName();
						res = "Can be fixed automatically by clicking on the Fix Button. The mapping entry" + "$" + "<" + "<field name=\"" + jdoFieldName + "\">" + ">" + "..." + "<" + "</field>" + ">" + "$" + "will be removed from the project's  config file.";
						resList.Add(res);
						res = "Can be fixed manually by Removing the mapping entry for  [class - '" + mdClass.getQName() + "'] from the project's config file." + "<" + "namespace name=\"" + mdClass.getMdPackage().getName() + "\"" + ">" + ">... \t " + "<" + "<class name=\"" + mdClass.getName() + "\"" + ">" + ">..." + "$" + "<" + "<field name=\"" + jdoFieldName + "\"" + ">" + ">..." + "<" + "</field>" + ">" + "$" + "..." + "<" + "</class>" + ">..." + " " + "<" + "</namespace>" + ">";
						resList.Add(res);
						break;
					}
					
					case EXPECTED_CLASS_FOUND_INTERFACE:  {
						res = "Can be fixed manually by Removing the mapping entry for class - '" + mdClass.getQName() + "' from the project's config file." + "<" + "<namespace name=\"" + mdClass.getMdPackage().getName() + "\">" + ">... \t" + " $" + "<" + "<class name=\"" + mdClass.getName() + "\">" + ">... " + "<" + "</class>" + ">" + "$... " + "<" + "</namespace>" + ">";
						resList.Add(res);
						break;
					}
					
					case EXPECTED_INTERFACE_FOUND_CLASS:  {
						res = "Can be fixed manually by Removing the extension entry for ['" + mdClass.getQName() + "'] from the project's config file." + "<" + "<namespace name=\"" + mdClass.getMdPackage().getName() + "\">" + ">... \t" + " $" + "<" + "<extension key=\"interface\" value=\"" + mdClass.getName() + "\">" + ">... " + "<" + "</extension>" + ">" + "$... " + "<" + "</namespace>" + ">";
						resList.Add(res);
						break;
					}
					
					case MISSING_ID_CLASS:  {
						res = "Can be fixed manually by specifying valid objectId class value" + "[" + "Telerik.OpenAccess.Persistent(Identity=typeof(" + "[" + "NAMESPACE" + "]" + "." + "[" + "ID" + "]))" + "]" + " for class '" + mdClass.getName() + "'" + " OR " + "Can be select the valid objectid class in mapping dialog for class '" + mdClass.getName() + "'";
						resList.Add(res);
						
						break;
					}
					
					case NOT_PUBLIC_CLASS:  {
						// Stores the extracted name in jdoFieldName as a side effect, as the
						// MISSING_FIELD case and fix also do.
						jdoFieldName = extractName();
						res = "Can be fixed manually by updating iobjectid class file." + "<$public$ class " + jdoFieldName + ": Telerik.OpenAccess.IObjectId" + ">";
						resList.Add(res);
						break;
					}
					
					case MISSING_IOBJECTID_INTF:  {
						jdoFieldName = extractName();
						res = "Can be fixed manually by updating iobjectid class file." + "<public class " + jdoFieldName + "$" + ": Telerik.OpenAccess.IObjectId$" + ">";
						resList.Add(res);
						break;
					}
					
					case MISSING_TOSTRING_METHOD:  {
						jdoFieldName = extractName();
						res = "Can be fixed manually by updating  the iobject id class " + jdoFieldName + "with method " + "$" + "<public override string ToString()" + ">" + "{" + "<" + "...." + ">" + "}" + "$";
						resList.Add(res);
						break;
					}
					
					case MISSING_NOARG_CTOR:  {
						res = "Can be fixed manually by updating  the iobject id class " + mdClass.getName() + " with constructor " + "$public " + mdClass.getName() + "() {}$";
						resList.Add(res);
						break;
					}
					
					case MISSING_STRING_CTOR:  {
						jdoFieldName = extractName();
						res = "Can be fixed manually by updating  the iobject id class " + jdoFieldName + " with constructor " + "$" + "<public " + jdoFieldName + "(string str)" + ">" + "{" + "<" + "...." + ">" + "}" + "$";
						resList.Add(res);
						break;
					}
					
					case REQUIRES_ACCESSORS:  {
						break;
					}
					
					case READ_ONLY_FIELD:  {
						break;
					}

					}
				
				return resList;
			}
			
			/// <summary>
			/// Only MISSING_CLASS and MISSING_FIELD change the model. The first removes the class
			/// from the project by qualified name; the second removes the named field from the
			/// class. Each returns false when its required context was not set. Every other id
			/// returns false and changes nothing.
			/// </summary>
			public virtual bool fix()
			{
				switch (errorId)
				{
					
					case MISSING_CLASS: 
					{
						// Both the project and the class must have been set through setProject and
						// setClass; otherwise nothing is removed.
						if (mdProject == null || mdClass == null)
							return false;
						mdProject.removeClassOrInterface(mdClass.getQName());
						return true;
						}
					
					case MISSING_FIELD: 
					{
						// extractName never returns null; an empty name means nothing can be
						// removed, so false is returned.
						jdoFieldName = extractName();
						if (System.String.IsNullOrEmpty(jdoFieldName) || mdClass == null)
							return false;
						mdClass.removeField(jdoFieldName);
						return true;
						}
				
					case EXPECTED_CLASS_FOUND_INTERFACE: 
					{
						return false;
						}

					case EXPECTED_INTERFACE_FOUND_CLASS: 
					{
						return false;
						}

					case MISSING_ID_CLASS: 
					{
						return false;
						}
					
					default:  {
						return false;
						}
					
				}
			}
	}
}
