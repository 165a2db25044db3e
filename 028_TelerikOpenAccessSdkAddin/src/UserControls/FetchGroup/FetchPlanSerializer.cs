using System;
using System.Collections;


using EnvDTE;
using Telerik.OpenAccess.Sdk.CodeModelWrapper;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;

using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using Telerik.OpenAccess.Sdk.Addin.Core;
namespace Telerik.OpenAccess.Sdk.Addin.UserControls.FetchGroup
{
	/// <summary>
	/// This class manages the serialization and deserialization of the fetch plan values in the FetchPlans class.
	/// </summary>
	internal class FetchPlanSerializer
	{

		private VASolution solution;
		private VAProject project;
		ProjectItem fetchPlanItem;

		#region ctor
		/// <summary>
		/// The default constructor
		/// </summary>
		public FetchPlanSerializer()
		{
			
		}
		#endregion		

	
		/// <summary>
		/// Start the serialization of the FetchPlan in the code.
		/// </summary>
		/// <param name="fetchPlanList"> List of all FetchPlans.</param>
		public void WriteToSourceCode(ArrayList fetchPlanList)
		{
			try
			{
                        fetchPlanItem = GetProjectItem();

				// A missing file is created from the template. If that fails, AddCodeInTheClass
				// finds no item and writes nothing.
				if (fetchPlanItem==null)
				{
					fetchPlanItem = GenerateClassFromTemplate();
					
				}
				
				foreach (FetchPlan fetchPlan in fetchPlanList)
				{
					AddCodeInTheClass(fetchPlan);
				}
			}
			catch (Exception e)
			{				
				// Errors are reported here, never passed to the caller.
				ExceptionHelper.HandleException(e);
			}
			
		}

		/// <summary>
		/// Verify if the projectItem "FetchPlans" exist or not, if yes, return it. if not, return null
		/// </summary>
		/// <returns>the projectItem "FetchPlans".</returns>
		private ProjectItem GetProjectItem()
		{
			solution = OpenAccessAddin80.TheAddin.Solution;
            project = solution.GetActiveProject();

			string extension = project.GetProjectItemExtension();
			string fetchPlanFileName = "FetchPlans"+extension;
			ProjectItem  projectItem = project.GetProjectItemByName(null,fetchPlanFileName);
			
			return projectItem;
			
			
		}

		/// <summary>
		/// return an array of fetch groups for the analyse expression.
		/// </summary>
		/// <param name="fetchPlan">the fetch plan who contains the list of fetch groups</param>
		/// <returns>an array of fetch groups in string</returns>
		private ArrayList GetFetchGroupCode(FetchPlan fetchPlan)
		{
			ArrayList fetchGroupCodeList = new ArrayList();
			
			
			// FetchGroups must hold at least one entry. "Default" and "All" are written as
			// FetchPlan members and every other name as a string literal, so ["Default","Orders"]
			// gives FetchPlan.Default and "Orders".
			if (fetchPlan.FetchGroups[0].Equals("Default")|| fetchPlan.FetchGroups[0].Equals("All"))
			{
				fetchGroupCodeList.Add("FetchPlan."+fetchPlan.FetchGroups[0]);
			}
			else
				fetchGroupCodeList.Add("\"" + fetchPlan.FetchGroups[0]+"\"" );
			
			
			for (int i = 1; i < fetchPlan.FetchGroups.Length; i++)
			{
				if (fetchPlan.FetchGroups[i].Equals("Default")|| fetchPlan.FetchGroups[i].Equals("All"))
				{
					fetchGroupCodeList.Add("FetchPlan."+fetchPlan.FetchGroups[i]);
				}
				else
					fetchGroupCodeList.Add("\"" + fetchPlan.FetchGroups[i]+"\"" );
			}
			return fetchGroupCodeList;
		}

		/// <summary>
		/// return the edited maxDepth (in text)
		/// </summary>
		/// <param name="fetchPlan">the fetchplan containing the maxdepth value.</param>
		private string GetMaxDepth(FetchPlan fetchPlan)
		{
			string editedMaxDepth = null;

			int maxDepth = fetchPlan.MaxDepth;
			// A depth of 3 is written as FetchPlan.DefaultMaxDepth, and AnalyzeExpression maps
			// that name back to 3.
			if (!maxDepth.Equals(3))
			{
				editedMaxDepth =fetchPlan.MaxDepth.ToString();
			}
			else 
				editedMaxDepth = "FetchPlan.DefaultMaxDepth";
			return editedMaxDepth;
		}

		/// <summary>
		/// return the edited MaxObjectFetched (in text).
		/// </summary>
		/// <param name="fetchPlan">the fetchPlan containing the MaxObjectFetched value.</param>
		private string GetMaxObjectFetched(FetchPlan fetchPlan)
		{
			string maxObjectFetched = null;

			int objectFetched = fetchPlan.Limit;
			// A limit of 0 is written as FetchPlan.NoLimit, and AnalyzeExpression maps it back to
			// 0.
			if (!objectFetched.Equals(0))
			{
				maxObjectFetched =fetchPlan.Limit.ToString();
			}
			else 
				maxObjectFetched ="FetchPlan.NoLimit";
			return maxObjectFetched;
		}

		/// <summary>
		///  The following method returns a textual representation of the FetchPlan object as C#-code.
		/// </summary>
		/// <returns>a string.</returns>
		private string GetGeneratedCodeForCSharp(FetchPlan fp)
		{
			string space = "\r\n\t\t\t";
			ArrayList groupsListCode = GetFetchGroupCode(fp);
			object[] testArray = groupsListCode.ToArray();

			string toAdd = (string)testArray[0];
			for (int i = 1; i <testArray.Length;i++)
			{
				toAdd = toAdd + ","+(string)testArray[i];
			}
			toAdd = "new string[] { "+toAdd +"}, ";
			// For example: new FetchPlan( new string[] { FetchPlan.All,"Orders"}, 5,
			// FetchPlan.NoLimit ), with each part on its own indented line.
			string toRet = space+"new FetchPlan( "+space +toAdd + space  + GetMaxDepth(fp) +"," +space+ GetMaxObjectFetched(fp) + " ) " ;
			return toRet;
		}

		/// <summary>
		/// The following method returns a textual representation of the FetchPlan object as VB.NET-code.
		/// </summary>
		/// <returns>a string.</returns>
		private string GetGeneratedCodeForVB(FetchPlan fp)
		{
			string space = "\r\n\t";
			ArrayList groupsListCode = GetFetchGroupCode(fp);
			object[] testArray = groupsListCode.ToArray();
			
			string toAdd = (string)testArray[0];
			for (int i = 1; i <testArray.Length;i++)
			{
				toAdd = toAdd + ","+(string)testArray[i];
			}
			toAdd = "New String() { "+toAdd +"}, ";
			// The expression spans several lines, so every line break in VB needs the " _"
			// continuation.
			string toRet = space+"New FetchPlan( _"+ space +toAdd +"_"+ space + GetMaxDepth(fp) +", _"+ space + GetMaxObjectFetched(fp) + " ) " ;
			
			return toRet;
		}
		
		/// <summary>
		/// Add the code in the class "FetchPlans". 
		/// </summary>
		/// <param name="fetchPlan">the fetchPlan added.</param>
		private void AddCodeInTheClass(FetchPlan fetchPlan)
		{
			try
			{
                // This call also refreshes the project field that the code below relies on.
                ProjectItem fetchPlanItem = GetProjectItem();
				if (fetchPlanItem ==null)
				{
					return;
				}

				fetchPlanItem.Open(Constants.vsViewKindPrimary);
				TextDocument document = (TextDocument) fetchPlanItem.Document.Object("TextDocument");
                string className = "FetchPlans";
                string namespaceName = project.GetDefaultNamespace();
                // The class is loaded by its full name, which is prefixed with the default
                // namespace only when that namespace is not blank.
                if (namespaceName != null && namespaceName.Trim().Length > 0)
                {
                    className = namespaceName + "." + className;
                }

				CMWClass theClass = CMWClass.loadClass(className, new CodeModel[] { project.CodeModel });
				CMWField[] classFields = theClass.getDeclaredFields(false);
				
				TextPoint finallyStart = null;
				TextPoint finallyEnd = null;
				string newCode = null;
				if(project.IsCSharp())
				{
					newCode = "\r\n\t\tpublic static FetchPlan  "+fetchPlan.Name +" ="+GetGeneratedCodeForCSharp(fetchPlan)+";";
				}
				if(project.IsVB())
				{
					newCode = "Public Shared  "+fetchPlan.Name +" As _"+GetGeneratedCodeForVB(fetchPlan);
				}
					

				//if there is any fetch plans before
				if (classFields.Length>0)
				{
					for(int i=0; i < classFields.Length; i++)
					{
						// An existing field of the same name is rewritten only when the plan is
						// dirty. C# replaces only the initializer, while VB replaces the whole
						// declaration with newCode.
						if(classFields[i].getName().Equals(fetchPlan.Name) && fetchPlan.IsDirty)
						{
							if(project.IsCSharp())
							{
								classFields[i].setInitExpression(GetGeneratedCodeForCSharp(fetchPlan),typeof(global::Telerik.OpenAccess.FetchPlan).FullName);
							}
							if (project.IsVB())
							{
								classFields[i].replaceCodeVariableText(newCode);
							}

							// Clearing the flag here stops the insert below from adding a second
							// field with the same name.
							fetchPlan.IsDirty= false;
							
						}
					}
					// New fields go after the last declared field.
					finallyStart = Utils.getCodeVariable(theClass.getCodeType() ,classFields[(classFields.Length-1)].getName()).StartPoint;
					finallyEnd= Utils.getCodeVariable(theClass.getCodeType() ,classFields[(classFields.Length-1)].getName()).EndPoint;
				}

				//create the new fetchPlan if it's a new fetchPlan.
				if(fetchPlan.IsDirty)
				{
					EditPoint edPoint = null;

					if(project.IsVB())
					{
						newCode ="\r\n"+newCode;
					}
									
					// With no fields yet, the code is inserted relative to the class start. C#
					// moves one line further than VB, which has no opening brace line.
					if (finallyStart==null && finallyEnd==null)
					{
					
						finallyStart = theClass.getCodeType().StartPoint;
						finallyEnd = theClass.getCodeType().EndPoint;
						edPoint = finallyStart.CreateEditPoint();
						finallyEnd.CreateEditPoint();						
					
						document.Selection.MoveToPoint(edPoint, false);
						int editPointLine = 0;
						if(project.IsCSharp())
						{
							editPointLine = document.Selection.ActivePoint.Line+2;

						}
						if(project.IsVB())
						{
							editPointLine = document.Selection.ActivePoint.Line+1;
						}

						document.Selection.GotoLine(editPointLine,true);
						document.Selection.Insert(newCode,(int)vsInsertFlags.vsInsertFlagsInsertAtEnd);
						
					}
					else
					{
						edPoint = finallyEnd.CreateEditPoint();
						// The line break keeps the new declaration off the line of the previous
						// field.
						edPoint.Insert(System.Environment.NewLine);
						edPoint.Insert(newCode);				
					}	
				}
				// Selecting the whole document lets SmartFormat re-indent all inserted code.
				// Cancel then drops the selection.
				document.Selection.StartOfDocument(false);
				document.Selection.EndOfDocument(false);
				document.Selection.SmartFormat();
					
				// The flag is cleared even when nothing was written.
				fetchPlan.IsDirty=false;
				document.Selection.Cancel();				
				
			}

			catch(Exception e)
			{
				ExceptionHelper.HandleException(e);
			}
			
		}

		
		/// <summary>
		/// Generate the class from the template.
		/// </summary>
		/// <returns>a project item.</returns>
		private ProjectItem GenerateClassFromTemplate()
		{
			ProjectItem projectItem = null;
			
			string templateName = "templateFetchPlan";
			string templateDir = ProjectEnabler.GetTemplatesDir(); 
			string extension = project.GetProjectItemExtension();
			
			string result = null;
			string names = null;

			
			string templateFileName = templateDir + templateName + extension;

			
			string classFileName = "FetchPlans" + extension;
			
			//	Add project item.
			try
			{
			
				projectItem = ProjectEnabler.AddToProject(project, null, templateFileName, classFileName, true);	
				// ReplaceProjectItemTemplate always returns 0, so the outcome depends only on
				// whether the item was added.
				if (projectItem!=null && ReplaceProjectItemTemplate(projectItem,"FetchPlans",extension)==0)
				{	
					result += " generated";
				}
				else
				{
					result += " failed";
				}
				names += result;
				names += "\n";

				
			}
			catch(Exception ex)
			{
				// A cancelled add is only shown on the status bar, and the method returns null.
				if(ex.Message.IndexOf("cancelled")>=0)
				{
					ProjectEnabler.GetDTE().StatusBar.Text =ex.Message;
					
				}
				else
				{
					AddinException exception = new AddinException(ex);
					
					string message = ex.Message;
					string prefix = "Cannot find file ";
					
					int index = message.IndexOf(prefix);
					// A message that starts with this prefix is reported with the file name after
					// the prefix. Other failures are reported as they are and return whatever item
					// was obtained, which may be null.
					if (index==0)
					{
						string fileName = message.Substring(index+prefix.Length);
						int result1 = message.IndexOf(prefix);
						if (result1==0)
						{
							exception.Add(AddinException.ErrorCode.ErrorTemplateFileNotFound, fileName);					
							ExceptionHelper.HandleException(exception);
							return null;
						}
					}
					else
					{
						ExceptionHelper.HandleException(ex);
					}
					
					
				}
				
			}
			
			return projectItem;
		}

		/// <summary>
		/// Replace the file Item Template.
		/// </summary>
		/// <param name="projectItem"> the projectItem template </param>
		/// <param name="className"> the name of the class </param>
		/// <param name="file_ext"> the extension name</param>
		private int ReplaceProjectItemTemplate(ProjectItem projectItem, string className, string file_ext)
		{
			Window window = projectItem.Open(Constants.vsViewKindPrimary);
			TextDocument doc = (TextDocument)projectItem.Document.Object("TextDocument");

			int flags = 8964;
			TextRanges replacements = null;

			OpenAccessAddin80 addin = OpenAccessAddin80.TheAddin;

			doc.ReplacePattern("%ProjectName%", this.project.Name, flags, ref replacements);
			
			// A null class name replaces the placeholder with nothing.
			if (className == null)
				className = "";

			string companyName = addin.GetCompanyName();
			doc.ReplacePattern("%ProductNamespace%", addin.GetProductNamespace(), flags, ref replacements);
			doc.ReplacePattern("%DefaultNamespace%", project.GetDefaultNamespace(), flags, ref replacements);
			doc.ReplacePattern("%ClassName%", className,	flags, ref replacements);
			doc.ReplacePattern("%CompanyName%", companyName, flags, ref replacements);

			// The substituted text is saved so the code model can load the class.
			window.Close(vsSaveChanges.vsSaveChangesYes);
			
			
			return 0;
		}
		/// <summary>
		/// Deserialize the fetch plan configuration in the code.
		/// </summary>
		/// <returns> an array list of fetch plans.</returns>
		public System.Collections.ArrayList GetFetchPlans()
		{
			ArrayList fetchPlanList = new ArrayList() ;
			
			try
			{

				ProjectItem fetchPlanItem = GetProjectItem();
				if (fetchPlanItem==null)
				{
					// Null, not an empty list, means the file does not exist.
					return null;
				}
				
				
				string className = "FetchPlans";
                string namespaceName = project.GetDefaultNamespace();
                if (namespaceName != null && namespaceName.Trim().Length > 0)
                {
                    className = namespaceName + "." + className;
                }
				
				CMWClass theClass = CMWClass.loadClass(className, new CodeModel[] { project.CodeModel });
				
				
				CMWField[] classFields;
				classFields = theClass.getDeclaredFields(false);
				FetchPlan fetchPlan =null;

				for(int i=0; i < classFields.Length; i++)
				{
					string expression = classFields[i].getInitExpression(typeof(global::Telerik.OpenAccess.FetchPlan).FullName);
					
					// Fields without an initializer expression of this type are skipped.
					if(expression != null)
					{
                                                fetchPlan = AnalyzeExpression(classFields[i].getName() , expression);
                                           

						// Duplicates are detected with FetchPlan's own equality.
						if(!fetchPlanList.Contains(fetchPlan))
						{
							fetchPlanList.Add(fetchPlan);	
						}
						
						
					}

				}
			}
			catch(Exception ex)
			{
				ExceptionHelper.HandleException(ex);
				
			}
			return fetchPlanList;
		}

		

		/// <summary>
		/// modify the FetchPlan and return the edited one. 
		/// </summary>
		/// <param name="fetchPlanName">Name of the FetchPlan</param>
		/// <param name="exp">the text in the code</param>
		/// <returns>a FetchPlan object</returns>
		private FetchPlan AnalyzeExpression(string fetchPlanName, string exp)
		{
			char[] separator ={','};
			
			//the trim chars
			char[] trimChar ={'{','\r','\n','\t','"'};
						
			// The group list is the text between the last '{' and the last '}'. For example, "new
			// string[] { FetchPlan.Default,"Orders"}, 3, FetchPlan.NoLimit )" gives "
			// FetchPlan.Default,"Orders"".
			string fetchGroup = exp.Substring(exp.LastIndexOf('{')+1, exp.LastIndexOf('}') -1 - exp.LastIndexOf('{') );
			string[] i = fetchGroup.Split(separator,StringSplitOptions.RemoveEmptyEntries);

			ArrayList fetchGroupArray =new ArrayList();
			for (int tmp=0; tmp<i.Length; tmp++)
			{			
				// A lone "_" is a VB line continuation left over from the comma split, not a group
				// name.
				if (!i[tmp].Equals("_"))
				{
					// Splitting on braces, quotes, tabs and line breaks strips the quoting, so
					// ""Orders"" becomes Orders.
					string[] cleanGroupName = i[tmp].Trim().Split(trimChar, StringSplitOptions.RemoveEmptyEntries);
					foreach(string Name in cleanGroupName)
					{
						string test = Name.Trim();
						if(test !="" && !test.Equals("_"))
						{
							fetchGroupArray.Add(test);
						}
					}
				}
			}
			string[] fetchGroupNameList =(string[]) fetchGroupArray.ToArray(typeof(string));

			//strip a qualifier such as "FetchPlan." from the group names
			for (int index = 0; index < fetchGroupNameList.Length; index++)
			{
				// Removes any qualifier, so "FetchPlan.Default" reads back as "Default". This
				// undoes what GetFetchGroupCode writes.
				string groupName = fetchGroupNameList[index];
				if (groupName.IndexOf('.') != -1)
				{
					groupName = groupName.Substring(groupName.LastIndexOf('.') + 1);
					fetchGroupNameList[index] = groupName;
				}
			}

			//to get what is after the }, exemple : "xxx",\r\n\t\t\t5, 111)
			//*********************   code for Limit and MaxDepth            **********************
			string	code = exp.Substring(exp.LastIndexOf('}') + 2, exp.LastIndexOf(')') -exp.LastIndexOf('}') -2 ).Trim();

			//separate it with trimChar separator
			char[] trimChar1 ={',','{','\r','\n','\t','"',' ','_'};
			// '_' is a separator here so that VB continuations such as "5, _\r\n\t111" still split
			// into "5" and "111".
			string[] code_line = code.Split(trimChar1,StringSplitOptions.RemoveEmptyEntries);

			//maxDepth is the first line, limit - the second line.
			string maxDepth = code_line[0];
			string objectFecthed = code_line[1];

			// These lines reverse GetMaxDepth and GetMaxObjectFetched: DefaultMaxDepth reads back
			// as 3, and NoLimit (matched on "Limit") reads back as 0.
			if(maxDepth.IndexOf("DefaultMaxDepth")!= -1) {maxDepth = "3";}
			if(objectFecthed.IndexOf("Limit")!= -1 ) {objectFecthed ="0";}
			// Any other text makes int.Parse throw. The handler in GetFetchPlans catches it and
			// returns the plans read so far.
			FetchPlan modedFetchPlan = new FetchPlan(fetchPlanName, fetchGroupNameList, int.Parse(maxDepth),int.Parse(objectFecthed) );

			// A plan read from code starts clean, so writing it back does not change its field.
			modedFetchPlan.IsDirty =false;

			return modedFetchPlan;

		}

	}
}
