/*
 * Menu handlers that create or update a project's database schema through DomainCaller and report
 * the outcome in message boxes.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using EnvDTE;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.VSHelp;
using Microsoft.VisualStudio;
using Telerik.OpenAccess.Sdk.Addin.Core;
using Microsoft.VisualStudio.Data;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.UserOutput;
using Telerik.OpenAccess.Sdk.Addin.Config;

namespace Telerik.OpenAccess.Sdk.Addin.Sql
{
	/// <summary>
	/// The implementation of the commands that will be executed upon
	/// pressing a OpenAccess menu item which need DB opertaions
	/// </summary>
	internal class MenuCommands
	{
		#region General

		public MenuCommands()
		{
		}
		#endregion
		//Create the SQL Server database corresponding to the mapping
		public static void CreateDB(VAProject project)
		{
		
			// Runs only when the project's UpdateDatabase property equals TRUE in any letter case;
			// a menu call keeps create mode, so the full schema is created even when the database
			// already exists.
			try
			{
				string updateDb = project.GetProjectExtenderProperty("UpdateDatabase");
				if(updateDb.ToUpper() != "TRUE")
				{
					MyMessageBox.UserError("'Update Database' property of \"" + project.GetProjectName() + "\" project set to False");
					return;
				}

				DomainCaller.createOrUpdateSchema(project, true);

				string dbName = ConfigHelper.GetDatabaseName(project);
				MyMessageBox.Information("Database " + dbName + " created successfully.");
			}
			catch (AddinException exception)
			{
				// Add-in errors, such as an unreachable server reported by the existence check,
				// show the message plus its suggested fix as a warning.
				string message = exception.Message + exception.SuggestedFix;
				MessageBox.Show(message, "Telerik.OpenAccess - Create Database", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch( SQLUserException ex )
			{
				// SQLUserException carries user-readable text from the schema or database step,
				// including errors that CreateDBIfNotExists rethrows on the menu path.
				MyMessageBox.UserError(ex.Message);
			}
			catch (Exception exception)
			{
				// Anything else is reported as unexpected, with the full exception text.
				MyMessageBox.UnexpectedError(exception.ToString(), exception);

			}

		}
		//Update the corresponding SQL Server database of the mapping
		public static void UpdateDB(VAProject project)
		{

			try
			{
				string updateDb = project.GetProjectExtenderProperty("UpdateDatabase");
				if(updateDb.ToUpper() != "TRUE")
				{
					MyMessageBox.UserError("'Update Database' property of \"" + project.GetProjectName() + "\" project set to False");
					return;
				}

				// Update mode: with MenuCommands as the caller, CheckCreateOrUpdate leaves it
				// false even if the database was just created here.
				DomainCaller.createOrUpdateSchema(project, false);
				string dbName = ConfigHelper.GetDatabaseName(project);
				MyMessageBox.Information("Database " + dbName + " updated successfully.");
			}
			catch (AddinException exception)
			{
				string message = exception.Message + exception.SuggestedFix;
				MessageBox.Show(message, "Telerik.OpenAccess - Update Database", MessageBoxButtons.OK, MessageBoxIcon.Warning);

			}
			catch( SQLUserException ex )
			{
				MyMessageBox.UserError(ex.Message);
			}
			catch (Exception exception)
			{
				MyMessageBox.UnexpectedError(exception.ToString(), exception);

			}

		}
	}
}
