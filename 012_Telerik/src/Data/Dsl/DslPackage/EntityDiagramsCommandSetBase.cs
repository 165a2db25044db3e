using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Validation;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// The designer's command set base: the current document view and data of the designer, and
    /// the standard Validate Model command, which validates the whole model through the document's
    /// validation controller.
    /// </summary>
    [CLSCompliant(false)]
    internal abstract class EntityDiagramsCommandSetBase : CommandSet
    {
        protected EntityDiagramsCommandSetBase(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        protected EntityDiagramsDocView CurrentEntityDiagramsDocView
        {
            get { return this.CurrentDocView as EntityDiagramsDocView; }
        }

        protected EntityDiagramsDocData CurrentEntityDiagramsDocData
        {
            get { return this.CurrentDocData as EntityDiagramsDocData; }
        }

        protected override IList<MenuCommand> GetMenuCommands()
        {
            IList<MenuCommand> commands = base.GetMenuCommands();
            commands.Add(new DynamicStatusMenuCommand(this.OnStatusValidateModel, this.OnMenuValidateModel, CommonModelingCommands.ValidateModel));
            return commands;
        }

        /// <summary>
        /// Status of the per-element Validate command.
        /// </summary>
        internal virtual void OnStatusValidate(object sender, EventArgs e)
        {
            MenuCommand command = sender as MenuCommand;
            command.Visible = command.Enabled = this.CurrentEntityDiagramsDocData != null;
        }

        internal virtual void OnStatusValidateModel(object sender, EventArgs e)
        {
            MenuCommand command = sender as MenuCommand;
            command.Visible = command.Enabled = this.CurrentEntityDiagramsDocData != null;
        }

        internal virtual void OnMenuValidateModel(object sender, EventArgs e)
        {
            EntityDiagramsDocData docData = this.CurrentEntityDiagramsDocData;
            if (docData != null && docData.Store != null)
            {
                docData.ValidationController.Validate(docData.Store, ValidationCategories.Menu);
            }
        }
    }
}
