/*
 * Maps reverse-engineering tree nodes to images in a shared 16-by-16 icon strip. The ImageList
 * property loads one embedded bitmap on first use, cuts it into images and caches the list for
 * every later caller. GetImage looks at a node's runtime type and, for tree levels and generated
 * fields, at their action code and flags. It returns the matching Icon member as an int, and that
 * number is the member's position in the enum.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Drawing;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree.procedure;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility
{
    internal class Icons
    {
        /// <summary>
        /// The icons
        /// </summary>
        public enum Icon
        {
            /// <summary>
            /// Members have no explicit values, so they number from 0 in declared order: Class is
            /// 0, Reference 1, Locked 11. Inserting or reordering members shifts every later number
            /// and changes the image each one refers to.
            /// </summary>
            Class,
            Reference,
            CollectionJoin,
            Collection,
            CollectionM2N,
            Dictionary,
            OldField,
            PrimaryKey,
            VersionCheckmark,
            Column,
            Table,
            Locked,
            Folder,
            StoredProcedure,
            View,
            Parameter,
            Field,
            VersionFieldWithLock,
            PersistentClass,
            InternalClass,
            PersistentReference,
            InternalReference,
            PersistentCollection,
            InternalCollection,
            PersistentTable,
            InternalTable,
            PersistentField,
            InternalField,
            PersistentFolder,
            InternalFoldeer,
            Struct,
            PersistentStruct,
            InternalStruct,
            Index,
            FieldDisabled,
            VersionFieldWithLockDisabled
        }

        /// <summary>
        /// ImageList containing all the icons
        /// </summary>
        private static ImageList imgList;
        internal static ImageList ImageList
        {
            get
            {
                // The list is built once and kept in the static field. AddStrip cuts the bitmap
                // into consecutive 16-pixel-wide images from left to right, so the image order
                // follows the bitmap's layout.
                if (imgList == null)
                {
                    imgList = new ImageList();
                    imgList.ImageSize = new Size(16, 16);
                    Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Telerik.OpenAccess.Sdk.Addin.ReverseEngineering.ReverseIcons.bmp");
                    Bitmap image = new Bitmap(manifestResourceStream);
                    imgList.Images.AddStrip(image);
                }

                return imgList;
            }
        }

        /// <summary>
        /// Returns the icon as int
        /// </summary>
        internal static int GetImage(object node)
        {
            // The checks run in a fixed order and the first match wins. A null or unrecognised
            // node fails every type test and falls through to Class.
            if (node is TreeLevel2)
            {
                TreeLevel2 level2 = (TreeLevel2)node;
                // A locked level shows Locked whatever its action, because this test comes before
                // the switch.
                if (level2.isLocked())
                    return (int)Icon.Locked;
                int action = level2.getAction();

                switch (action)
                {
                    case 2:
                        // A level with action 2 gets the many-to-many icon only when it has a
                        // generated field that asks for many-to-many. A null field gives
                        // CollectionJoin.
                        if (level2.getGenField() != null && level2.getGenField().isCreateMany2Many())
                            return (int)Icon.CollectionM2N;
                        return (int)Icon.CollectionJoin;
                    case 3:
                        return (int)Icon.Dictionary;
                    case 1:
                        return (int)Icon.Class;
                    default:
                        if (level2.IsView)
                            return (int)Icon.View;
                        return (int)Icon.Table;
                }
            }
            if (node is TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.GenField)
            {
                TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.GenField field = (TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.GenField)node;
                int action = field.getAction();
                // Field action codes map differently from level codes: here 2 gives Reference and
                // 3 gives Collection.
                switch (action)
                {
                    case 2:
                        return (int)Icon.Reference;
                    case 6:
                        return (int)Icon.Dictionary;
                    case 4:
                        if (field.isCreateMany2Many())
                            return (int)Icon.CollectionM2N;
                        return (int)Icon.CollectionJoin;
                    case 3:
                        return (int)Icon.Collection;

                    // Primary key is checked before version, and version before the generate flag.
                    // For example, a version field with generation off returns
                    // VersionFieldWithLockDisabled, while a plain field with generation off
                    // returns FieldDisabled.
                    default:
                        if (field.isPk())
                            return (int)Icon.PrimaryKey;
                        if (field.isVersion())
                        {
                            if (field.isGenerate())
                                return (int)Icon.VersionFieldWithLock;
                            return (int)Icon.VersionFieldWithLockDisabled;
                        }
                        if (!field.isGenerate())
                            return (int)Icon.FieldDisabled;
                        return (int)Icon.Field;
                }
            }
            if (node is TreeColumn)
            {
                return (int)Icon.Column;
            }
            if (node is ProcedureRootNode || node is TreeLevel1)
            {
                return (int)Icon.Folder;
            }
            if (node is ProcedureNode)
            {
                return (int)Icon.StoredProcedure;
            }
            return (int)Icon.Class;
        }
    }
}
