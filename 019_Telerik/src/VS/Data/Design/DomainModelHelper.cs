using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Validation;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Design;
using Telerik.OpenAccess.Dsl.OpenAccessDesignDomainModel;
using PresenterData = Telerik.OpenAccess.Dsl.OpenAccessDesignDomainModel.PresentationData;
using Telerik.VS.Data.Design.CodeGeneration;
using Telerik.VS.Data.Design.Wizards;
using Telerik.OpenAccess.Design.Wizard.NextStepAction;
using Telerik.VS.Data.Design.NextStepAction;
using Telerik.OpenAccess.Design.Utilities;
using System.Threading;
using Thread = System.Threading.Thread;

namespace Telerik.VS.Data.Design
{
	/// <summary>
	/// Helper class for managing the Domain Model (OpenAccess Design Language).
	/// </summary>
	public static class DomainModelHelper
	{
		#region Predefined collection of target platforms

		/// <summary>
		/// Represents the default collection of target platforms (.NET only).
		/// </summary>
		public static TargetFrameworkPlatformList DefaultTargetPlatformCollection
		{
			// A new list is built on every get, so callers can change it without affecting each
			// other.
			get
			{
				var list = new TargetFrameworkPlatformList();

				var platform = new TargetFrameworkPlatform
				{
					TargetFramework = TargetFramework.DotNet20, // plain .NET
					PlatformName = PlatformNames.NetPlatform
				};

				list.Add(platform);

				return list;
			}
		}

		#endregion Predefined collection of target platforms

		#region Backend generation methods

		/// <summary>
		/// Does the pre-generation operation for <see cref="OpenAccessCustomTool"/>.
		/// </summary>
		public static void PreGenerate(EntityDesignerDocData docData)
		{
			Store store = docData.Store;
			// Without a store there is nothing to generate for, so the backend is not notified.
			if (store == null)
			{
				return;
			}

			IVsEntityDesignerBackendEvents entityDesignerBackend = VSHelpers.GetService<IVsEntityDesignerBackendEvents>(typeof(IVsEntityDesignerBackend));
			// Paired with Generated(0) in PostGenerate. Both are sent to the same backend service.
			entityDesignerBackend.Generating(0);
		}


		/// <summary>
		/// Does the post-generation operation for <see cref="OpenAccessCustomTool"/>.
		/// </summary>
		public static void PostGenerate(EntityDesignerDocData docData)
		{
			Store store = docData.Store;
			if (store == null)
			{
				return;
			}

			IVsEntityDesignerBackendEvents entityDesignerBackend = VSHelpers.GetService<IVsEntityDesignerBackendEvents>(typeof(IVsEntityDesignerBackend));
			entityDesignerBackend.Generated(0);
		}

		#endregion

		#region Loading/unloading methods

		/// <summary>
		/// This method specified the behavior when the model is reloaded by VS.
		/// </summary>
		public static void RequestModelElementChildren(EntityDesignerDocData docData)
		{
		}

		/// <summary>
		/// Initializes the a model-first scenario.
		/// </summary>
		public static void InitializeModel(EntityDesignerDocData docData, IReferenceManager refManager)
		{
			Store store = docData.Store;

			// Constraints.
			Name_MatchMustFollowCSharpIdentifierRulesConstraint.Register(store);
			Name_MatchMustFollowVisualBasicIdentifierRulesConstraint.Register(store);
			GreaterThanOrEqualToZeroConstraint.Register(store);
			NonZeroConstraint.Register(store);
			MustBeLessThanOrEqualToYConstraint.Register(store);
			LastPartOfPlatformShouldMatchDevicePlatformDisplayNameConstraint.Register(store);
			SelectionValuesMustBeSpecifiedConstraint.Register(store);

			// Value providers.
			PresenterData.ReadOnlyValueProvider.Register(store);

			// Preset request class names.
			PresenterData.UIHelpers.OpenMappingForClassPresenter_RequestName.Register(store);
			PresenterData.UIHelpers.OpenModelForClassPresenter_RequestName.Register(store);
			PresenterData.UIHelpers.OpenMappingForFieldPresenter_RequestName.Register(store);
			PresenterData.UIHelpers.OpenModelForFieldPresenter_RequestName.Register(store);

			// Ensure default OpenAccess designer collection(s) and specify which
			// of these will be the one loaded when the designer is loaded.
			// This is done here because the same write-lock is used by the
			// remainder of this method or by the OnPropertyChanged handler
			// which will be invoked while processing default props.
			if (refManager == null || refManager.ProjectItemCount == 0)
			{
				// With no reference manager or no project items, only the default collection is
				// ensured. The relative path and backend features are left untouched.
				EnsureDefaultDesignerCollection(docData);
			}
			else
			{
				docData.CurrentCollectionIndex = docData.IndexOfCollection(refManager.ProjectItemCollectionName);
				// The saved relative path is recomputed on every open, so it follows the designer
				// folder's current location.
				UpdateSaveObjectRelativePath(docData.OpenAccessDesignerFullPath, docData.Store);
				UpdateBackendFeatures(store, refManager);

				// If we are in the middle of initialzing ReferenceManagerMemberCache
				// then do this asynchronously post initializing. Otherwise, do this
				// synchronously (i.e. when opening the document).
				if (PackageOpenAccessDesignerExtenderProvider.ReferenceManagerMemberCache.IsInitializing)
				{
					//  Detailed Explanation:
					//  1. To enable the OpenAccess extension, open a Web-site
					//  2. From Solution Explorer, click on 'Refresh' button
					//  3. After ~20-40secs, enable the OpenAccess extension on Web-site
					//  4. First editor window might open first time w/o any problems
					//  5. Close all 'editor' windows
					//  6. When another editor window OR the first editor window is re-opened, OnPropertyChanged()* causes
					//     a deadlock on the m_DocData.SelectedCollectionChange because another lock is being acquired within
					//     another function which is called when the Architecture Explorer member is opened.
					//  7. Detailed root is the call to modify OpenAccess designer member in Solution Explorer while
					//     OnPropertyChanged* is being handled.
					//
					Thread postInitThread = new Thread(delegate(object state)
					{
						// Wait for ReferenceManagerMemberCache to complete initializing.
						var waitEvent = (ManualResetEvent) state;
						// The event is never signalled, so WaitOne always times out. This loop is
						// a poll at one-second intervals until initialization ends.
						while (PackageOpenAccessDesignerExtenderProvider.ReferenceManagerMemberCache.IsInitializing)
						{
							waitEvent.WaitOne(1000);
						}

						// Add project item and update backend features.
						PackageOpenAccessDesignerExtenderProvider
							.ReferenceManagerMemberCache.AddProjectItem(
								refManager.ProjectName,
								refManager.ProjectItemName);
						// Runs on the worker thread, not the thread that called InitializeModel.
						UpdateBackendFeatures(store, refManager);
					});

					// The thread is a foreground thread by default, so it keeps the process alive
					// until the cache finishes initializing.
					ManualResetEvent evt = new ManualResetEvent(false);
					postInitThread.Start(evt);
				}
				else
				{
					// Same two steps as the deferred path, run immediately because the cache is
					// ready.
					PackageOpenAccessDesignerExtenderProvider
						.ReferenceManagerMemberCache.AddProjectItem(
							refManager.ProjectName,
							refManager.ProjectItemName);
					UpdateBackendFeatures(store, refManager);
				}
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Ensures that SaveObjectsRelativePath is always updated with the
		/// last known OPENACCESSDESIGNER folder in the project.
		/// 
		/// This is done to cater for Project Rename operations.
		/// </summary>
		private static void UpdateSaveObjectRelativePath(
			string fullPathOpenAccessDesignerFolder,
			Store store)
		{
			// The store's domain model must be an EntityDomainModel; otherwise the cast yields
			// null and the next assignment throws.
			EntityDomainModel domainModel = store.DomainModel as EntityDomainModel;
			string csprojDir = Path.GetDirectoryName(LoadedModelManager.Instance.GetProjectFileName(fullPathOpenAccessDesignerFolder));
			domainModel.SaveObjectsRelativePath = PathUtil.RelativePath(
				Path.GetFullPath(csprojDir),
				fullPathOpenAccessDesignerFolder);
		}


		/// <summary>
		/// Ensures that we have an 'OpenAccess' Designer collection configured
		/// for the current project and that there is also a collection marked
		/// as the one to be when the designer is loaded.
		/// </summary>
		private static void EnsureDefaultDesignerCollection(EntityDesignerDocData docData)
		{
			IList<EntityDesignerCollection> collections = docData.Collections;
			// At most one collection is added, and only when none exist.
			if (collections != null && collections.Count == 0)
			{
				EntityDesignerCollection newCollection = CreateNewCollection(docData);
				docData.Collections.Add(newCollection);
			}

			//  now check to see what is currently configured to be loaded on startup
			//  (the issue here is that if none is configured then none will show the
			//  loaded image yet the current collection will state that there is one)
			IDictionary VSActiveCollections = PackageOpenAccessDesignerExtenderProvider.Instance.VSActiveCollections;
			IDictionary VSActiveCollectionNames = PackageOpenAccessDesignerExtenderProvider.Instance.VSActiveCollectionNames;

			// The key is lower-cased so lookups ignore case; the path comparison below also
			// ignores case.
			object designerKey = docData.OpenAccessDesignerFullPath.ToLower();
			// Only VSActiveCollectionNames is written here. VSActiveCollections is only read.
			if (VSActiveCollections == null || VSActiveCollections.Count == 0 || !VSActiveCollections.Contains(designerKey))
			{
				//  none are configured or any pending for this document therefore we
				//  should set the current collection as the one to load when the designer
				//  is shown. (the issue here is that if none is set to load then the
				//  check on the node which should be loaded is not displayed)
				IList<ProjectItemCollection> files = LoadedModelManager.Instance.GetCurrentProjectFiles(docData.SolutionFullPath);
				foreach (ProjectItemCollection item in files)
				{
					if (item.FullPath.Equals(docData.OpenAccessDesignerFullPath, StringComparison.InvariantCultureIgnoreCase))
					{
						// The check avoids the duplicate-key exception from IDictionary.Add. When
						// several items match, the first match's name is kept.
						if (!VSActiveCollectionNames.Contains(designerKey))
						{
							VSActiveCollectionNames.Add(designerKey, item.Name);
						}
					}
				}
			}
		}


		/// <summary>
		/// Creates a new collection based on the name contained within the document data and
		/// the namespace specified for the root node.
		/// </summary>
		/// <param name="docData">document but which has the class being used and the collection details</param>
		private static EntityDesignerCollection CreateNewCollection(EntityDesignerDocData docData)
		{
			EntityDesignerCollection newCollection = null;

			string collectionName = null;
			IList<EntityDesignerCollection> collections = docData.Collections;
			// Reuses the first existing collection's name. EnsureDefaultDesignerCollection calls
			// this only when none exist, so there the resource text is used.
			if (collections != null && collections.Count > 0)
			{
				collectionName = collections[0].CollectionName;
			}
			else
			{
				collectionName = Properties.Resources.StartPage_GenerateFromDBText;
			}

			newCollection = new EntityDesignerCollection(collectionName);

			return newCollection;
		}


		/// <summary>
		/// Update the backend features for the Domain model.
		/// </summary>
		private static void UpdateBackendFeatures(Store store, IReferenceManager refManager)
		{
			// Without a store or reference manager, the support flags keep their current values.
			if (store == null ||
				refManager == null)
			{
				return;
			}

			EntityDomainModel domainModel = store.DomainModel as EntityDomainModel;
			Features backendFeatures = refManager.BackendFeatures;
			// Both language flags follow whether the backend supports reading the schema from the
			// database on that platform.
			domainModel.CSharpSupportsSensitiveDataOption = backendFeatures.IsFeatureSupportedFor(
				new Feature
				{
					FeatureType = FeatureType.ReadingSchemaFromDatabase,
					Platform = FrameworkPlatform.CSharp
				});
			domainModel.VisualBasicSupportsSensitiveDataOption = backendFeatures.IsFeatureSupportedFor(
				new Feature
				{
					FeatureType = FeatureType.ReadingSchemaFromDatabase,
					Platform = FrameworkPlatform.VisualBasic
				});
		}

		#endregion Private methods
	}
}
