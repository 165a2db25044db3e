using System;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.AttributeGenerator.AttributeRW;
using Telerik.OpenAccess.Sdk.Addin.UserOutput;
using Telerik.OpenAccess.Sdk.Design.Core;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.ItemTypeDialog
{
    /// <summary>
    /// Static helper that opens the item type dialog for one code element and writes the chosen
    /// type back to the source file.
    /// </summary>
    class ItemTypeFormManager
    {
        #region Constructors

        public ItemTypeFormManager()
            : base()
        {
        }

        #endregion

        #region Public static methods

        //Show the form to set the item type for a code element
        public static bool ShowForm(VSMetadata metadata)
        {
            //Variable
            bool userOK = false;
            string itemTypeName = "";
            string itemTypeNamespace = "";
            AddinDefs.ItemTypeKind itemType = new AddinDefs.ItemTypeKind();

            //Check if this code element exists and his type is persistent
            if (metadata.CodeElement != null)
            {
                // If the parent type is not persistent, nothing is shown and false is returned.
                if (metadata.CheckParentTypeIsPersistent())
                {
                    // Any failure while reading, showing or writing is reported to the user and
                    // counts as cancelled, so callers never see the exception.
                    try
                    {
                        //Get the current item types from the model
                        ItemTypeAttributeManager.GetExistingItemTypes(metadata, ref itemType, ref itemTypeName, ref itemTypeNamespace);

                        //Display the window
                        ItemTypeForm itemTypeForm = new ItemTypeForm(metadata, itemType, itemTypeName, itemTypeNamespace);
                        // Modal; the selection is read only after the dialog closes.
                        itemTypeForm.ShowDialog();

                        //If the user clicked OK
                        if ((userOK = itemTypeForm.ExitWithOK()))
                        {
                            //Write the item types

                            //Get the new item types
                            itemTypeForm.GetSelectedItemType(ref itemTypeName, ref itemTypeNamespace);

                            //Write them
                            ItemTypeAttributeManager.WriteItemTypeToFile(metadata, itemType, itemTypeName, itemTypeNamespace);
                        }
                    }
                    catch (Exception ex)
                    {
                        userOK = false;
                        MyMessageBox.UnexpectedError(ex.ToString(), ex);
                    }
                }
            }
            else
            {
                // A null code element means there is nothing to edit, so a message is shown and
                // false is returned.
                MyMessageBox.AddinManager();
            }

            return userOK;
        }

        #endregion
    }
}
