/*
 * Opens a modal dialog for a domain model's settings and writes the accepted changes back in one
 * store transaction. EditValue finds the model through ModelSettingsTypeConverter, gets the editor
 * service from the model's bridge, and hands both to OnModelSettingsAction. The dialog works on a
 * copy of the settings, so cancelling leaves the model untouched. After a commit, the bridge and
 * its worker context are given a type resolver for the chosen backend.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Telerik.OpenAccess.Helpers;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Visitor;
using Telerik.OpenAccess.SPI;
using Microsoft.VisualStudio.Modeling.Validation;

namespace Telerik.Data.Dsl.Editors
{
    public class DomainModelSettingsEditor : System.ComponentModel.Design.ObjectSelectorEditor
    {
        /// <summary>
        /// Returns the incoming value unchanged, since the row's value is placeholder text and the
        /// edits are stored by OnModelSettingsAction.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            DomainModel model = ModelSettingsTypeConverter.GetModelFromContext(context);
            if (model != null)
            {
                IDslEditorService editorService = model.Bridge.DslServiceLocator.GetService<IDslEditorService>();
                OnModelSettingsAction(model, editorService);

            }
            return value;
        }

        public static void OnModelSettingsAction(DomainModel model, IDslEditorService editorService)
        {
            if (model == null || editorService == null)
            {
                return;
            }

            // The dialog edits this copy; model.Settings is changed only if the dialog returns
            // true.
            ModelSettings localModelSettings = new ModelSettings();
            localModelSettings.ApplyModelSettings(model.Settings);

            MetadataContainer metamodel = model.OpenAccessMetadata;
            WizardSettings wizardSettings = new WizardSettings()
            {
                ShowFluentMappingType = true
            };

            bool? edit = editorService.GetModelSettingsEditor(localModelSettings, metamodel, wizardSettings);

            // A result of null or false is treated as cancel, and nothing is written.
            if (edit.HasValue && edit.Value == true)
            {
                using (Transaction m = model.Store.TransactionManager.BeginTransaction())
                {
                    model.Bridge.SetMetaModelProperties(model.OpenAccessMetadata);//save-as from default code-gen options

                    // Settings are copied back only when they differ, so an unchanged dialog adds
                    // no settings change to the transaction.
                    if (!ModelSettings.AreModelSettingsEqual(model.Settings, localModelSettings))
                    {
                        model.Settings.ApplyModelSettings(localModelSettings);
                    }
                    // The backend chosen in the dialog is turned into a Backend value, with MsSql9
                    // passed as the fallback.
                    var backendType = EnumerationHelper.GetEnumValue<Backend>(localModelSettings.BackendConfigurationSettings.BackendConfiguration.Backend, Backend.MsSql9);

                    model.OpenAccessMetadata.BackendType = backendType;
                    m.Commit();

                    // Runs after Commit, so the resolver is built from the backend value stored in
                    // that transaction.
                    SetTypeResolver(model.Bridge);
                }
            }
        }

        /// <summary>
        /// Modal makes the grid show an ellipsis button that calls EditValue.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Setting the new type resolver for code generation when the backend is changed.
        /// </summary>
        static private void SetTypeResolver(DslBridge bridge)
        {
            // Does nothing when the bridge has no default mapping interface. Otherwise the backend
            // type read from bridge.MetaModel picks the schema mapper, and the same resolver is
            // given to both the bridge and the worker's context.
            MetadataContainer metamodel = bridge.MetaModel;
            if (bridge.DefaultMappingInterface == null)
                return;

            IDefaultSchemaMapper mapper = bridge.DefaultMappingInterface.GetDefaultSchemaMapperFor(metamodel.BackendType);
            ITypeResolver resolver = mapper.GetTypeResolver(metamodel);

            bridge.TypeResolver = resolver;
            bridge.Worker.Context.TypeResolver = resolver;
        }
    }
}
