/*
 * Keeps the metadata-side objects (project, class, field) next to a code-model element and keeps
 * them in step with the source. GetMdField finds the metadata field for a code variable. When the
 * field is not found, it reloads the project metadata and tries once more.
 * WritePersistentAttribute first writes the persistence attribute into the source file, then adds
 * the class to or removes it from the metadata project, and finally saves that project and
 * compiles the project metadata. getField builds a child metadata object that shares this object's
 * project and metadata objects.
 */
using System;
using Telerik.OpenAccess.Sdk.Addin.AttributeGenerator.AttributeRW;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.UserOutput;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls
{
    internal class VSMetadata : Model.VSMetadata
    {
        public VSMetadata()
        {
        }

        #region Enhance MD properties

        /// <summary>
        /// Set from outside. WritePersistentAttribute calls it directly, and both methods pass it
        /// to the full-name class lookups.
        /// </summary>
        private IDEMetaData.IMdProject mdProject;

        public IDEMetaData.IMdProject MdProject
        {
            get { return mdProject; }
            set { mdProject = value; }
        }

        private IDEMetaData.IMdField mdField;

        public IDEMetaData.IMdField MdField
        {
            get { return mdField; }
            set { mdField = value; }
        }

        /// <summary>
        /// Cached metadata class. WritePersistentAttribute fills it on a persistent write and
        /// clears it on a transient one, and getField copies it to each child.
        /// </summary>
        private IDEMetaData.IMdClass mdClass;

        /// <summary>
        /// Metadata class associated with the source/(model) class of the metadata
        /// </summary>
        public IDEMetaData.IMdClass MdClass
        {
            get { return mdClass; }
            set { mdClass = value; }
        }

        /// <summary>
        /// Metadata field associated with the source/(model) field of the metadata
        /// </summary>
        /// <returns></returns>
        public IDEMetaData.IMdField GetMdField()
        {
            IDEMetaData.IMdField findField = null;
            EnvDTE.CodeElement codeVariable = this.DteCodeElement;
            // Counts lookup passes. The loop allows two, and each failed pass reloads the project
            // metadata, so at most two reloads happen.
            int numInterations = 0;

            // A transient variable has no metadata field, so null is returned without looking
            // anything up or reloading.
            if (IsVariableTransient())
                return findField;

            // Example: the first pass misses, the project is reloaded, and the second pass finds
            // the field and the loop ends. If the second pass also misses, one more reload runs
            // and null is returned.
            while (findField == null && numInterations < 2)
            {
                // Only variable elements are looked up. For a null element or any other kind, the
                // pass does nothing but reload and count.
                if (codeVariable != null && codeVariable.Kind == EnvDTE.vsCMElement.vsCMElementVariable)
                {
                    EnvDTE.CodeVariable code = (EnvDTE.CodeVariable)codeVariable;
                    EnvDTE.CodeType parentType = (EnvDTE.CodeType)code.Parent;

                    // This local shadows the mdClass field, so the class found here is not cached
                    // on this object. The first try uses the short name of the declaring type.
                    IDEMetaData.IMdClass mdClass = MdClassHelper.GetMdClassByName(this, parentType.Name);
                    if (mdClass == null) // Generic class?
                    {
                        // The fallback uses the full name that VSCodeElement computes for the
                        // declaring type and looks it up in mdProject.
                        Model.VSCodeElement vsCodeElement = new Model.VSCodeElement(parentType);
                        mdClass = MdClassHelper.GetMdClassByFullName(mdProject, vsCodeElement.FullName);
                    }
                    if (mdClass != null)
                        findField = mdClass._findField(code.Name);
                }

                // A miss reloads the project metadata, so the next pass reads fresh data.
                if (findField == null)
                    MdProjectHelper.ReloadMdProject(this.Project);

                numInterations++;
            }

            return findField;
        }


        /// <summary>
        /// Write persistent attribute
        /// </summary>
        /// <param name="isPersistent">Is persistent is true, false is transient</param>
        /// <param name="identityField">Name of identity field</param>
        /// <param name="appIdClass">Usefull only if identity field is 'application', and is used to provide key class</param>
        /// <param name="versionField">Name of field to track versioning</param>
        public bool WritePersistentAttribute(bool isPersistent, string identityField, string appIdClass, string versionField)
        {
            bool ok = true;
            try
            {
                // If writing the attribute to the source fails, false is returned before any
                // metadata is changed.
                ok = PersistentAttributeManager.WritePersistentFlagsToFile(this, isPersistent, false, false, appIdClass, identityField, versionField);

                if (!ok)
                    return ok;

                // Refreshes the code model after the file edit, before CodeElement is read below.
                this.SyncWithCodeModel();

                if (mdClass != null)
                {
                    // On an already known class, waits 100 ms and then re-sets its primary key
                    // fields.
                    System.Threading.Thread.Sleep(100);
                    mdClass._setPrimaryKeyFields();
                }

                if (isPersistent)
                {
                    // Example: a class is made persistent for the first time. mdClass is null and
                    // the lookup fails, so addClassOrInterface runs and the class is read back
                    // into the field. If the class was already cached, ok keeps the true value
                    // from the write.
                    if (mdClass == null)
                    {
                        mdClass = MdClassHelper.GetMdClassByFullName(mdProject, this.CodeElement.FullName);

                        if (mdClass == null)
                        {
                            ok = mdProject.addClassOrInterface(this.CodeElement.FullName);
                            mdClass = MdClassHelper.GetMdClassByFullName(mdProject, this.CodeElement.FullName);
                        }
                    }
                }
                else
                {
                    // Making the class transient removes it from the metadata project and drops
                    // the cached class.
                    ok = mdProject.removeClassOrInterface(this.CodeElement.FullName);
                    mdClass = null;
                }

                // The project is saved and compiled only after a successful add or remove. A
                // failed add or remove shows an error dialog and returns false.
                if (ok)
                {
                    MdProjectHelper.SaveMdProject(this);
                    MdProjectHelper.CompileProjectMetadata(this, true, false);
                }
                else
                {
                    MyMessageBox.UnexpectedError("Changing configuration file failed. Add/removing class to file failed.", null);
                }
            }
            catch (Exception ex)
            {
                // Any exception is passed to ExceptionHelper, and the method reports failure by
                // returning false.
                Telerik.OpenAccess.Sdk.Addin.Exceptions.ExceptionHelper.HandleException(ex);
                ok = false;
            }
            return ok;
        }


        /// <summary>
        /// The metadata of a field of this class; it keeps this class's project and class metadata.
        /// </summary>
        public new VSMetadata getField(string fieldName)
        {
            // The child is a new object. Only Project, CodeElement, DteCodeElement and the two
            // metadata objects are set, so its MdField stays null.
            VSMetadata result = new VSMetadata();
            result.Project = this.Project;
            result.CodeElement = this.CodeElement.GetField(fieldName);
            // Sets the field's kind too, as the base class's constructor does.
            result.DteCodeElement = result.CodeElement.DteCodeElement;
            result.MdProject = this.mdProject;
            result.MdClass = this.mdClass;
            return result;
        }

        #endregion
    }
}
