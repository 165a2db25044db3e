/*
 * Turns an ErrorReport into a tree of Item nodes for display. ToItems builds one root node and
 * adds a child for each non-null information section, with one formatted text line per value.
 * Exception data goes through AddObjectInfoItem, which picks a builder by the runtime type of the
 * ObjectInfo. The complex builders call back into it for nested objects and non-primitive property
 * values, so the tree follows the object graph with no depth limit in this code. Node text comes
 * from the three helper formatters, and icons come from the image path fields.
 */
namespace Telerik.OpenAccess.ExceptionHandling
{
    using System.Collections.Generic;

    using Telerik.OpenAccess.Common.UI.ExceptionHandling.UI;

    public static class ErrorReportExtensions
    {
        #region Image information

        /// <summary>
        /// These icon paths are relative, and this class only hands them to Item, so the code that
        /// loads the images decides which directory they resolve against.
        /// </summary>
        public static readonly string ImgErrorReportPath = @"..\Resources\ImgErrorReport.bmp";

        public static readonly string ImgApplicationInfoPath = @"..\Resources\ImgApplicationInfo.bmp";

        public static readonly string ImgEnvInfoPath = @"..\Resources\ImgEnvInfo.bmp";

        public static readonly string ImgProccessInfoPath = @"..\Resources\ImgProccessInfo.bmp";

        public static readonly string ImgFormsInfoPath = @"..\Resources\ImgFormsInfo.bmp";

        public static readonly string ImgFormInfoPath = @"..\Resources\ImgFormInfo.bmp";

        public static readonly string ImgUserInfoPath = @"..\Resources\ImgUserInfo.bmp";

        public static readonly string ImgCategoriesPath = @"..\Resources\ImgCategories.bmp";

        public static readonly string ImgCategoryPath = @"..\Resources\ImgCategory.bmp";

        /// <summary>
        /// Used for every leaf value line, every property line and the custom-information category
        /// node.
        /// </summary>
        public static readonly string ImgDefaultInfoPath = @"..\Resources\ImgDefaultInfo.bmp";

        #endregion

        #region Convert methods

        /// <summary>
        /// Returns a one-element list holding the root, so the result can serve as a tree's top
        /// level. Sections appear in a fixed order: application, environment, process, exception,
        /// user, custom. A null section is left out rather than shown empty.
        /// </summary>
        public static IList<Item> ToItems(this ErrorReport errorReport)
        {
            // A null report yields an empty list, not a root with no children.
            if (errorReport == null)
            {
                return new List<Item>();
            }

            // The root is created before any section check, so a report whose sections are all
            // null still yields one childless root.
            Item root = new Item(ResourceFile.ErrorReport, ImgErrorReportPath);

            // Application Info Category
            if (errorReport.ApplicationInformation != null)
            {
                // Each value becomes a leaf pairing a resource label with the value, for example
                // "label -> Value: 'N/A'" when the value is null.
                Item item = new Item(ResourceFile.ApplicationInformation, ImgApplicationInfoPath, new List<Item>()
                {
                    new Item(GetValueItemText(ResourceFile.ProductName, errorReport.ApplicationInformation.ProductName), ImgDefaultInfoPath),
                    new Item(GetValueItemText(ResourceFile.ProductVersion, errorReport.ApplicationInformation.ProductVersion), ImgDefaultInfoPath),
                    new Item(GetValueItemText(ResourceFile.CurrentCulture, errorReport.ApplicationInformation.CurrentCulture),  ImgDefaultInfoPath),
                    new Item(GetValueItemText(ResourceFile.StartupPath, errorReport.ApplicationInformation.StartupPath), ImgDefaultInfoPath),
                    new Item(GetValueItemText(ResourceFile.ExecutablePath, errorReport.ApplicationInformation.ExecutablePath), ImgDefaultInfoPath),
                    new Item(GetValueItemText(ResourceFile.CommonAppDataPath, errorReport.ApplicationInformation.CommonAppDataPath), ImgDefaultInfoPath)
                });

                root.Items.Add(item);
            }

            // Environment Info category
            if (errorReport.EnvironmentInformation != null)
            {
                Item item = new Item(ResourceFile.EnvironmentInformation, ImgEnvInfoPath, new List<Item>()
                {
                    new Item(GetValueItemText(ResourceFile.CLRVersion, errorReport.EnvironmentInformation.CLRVersion), ImgDefaultInfoPath),
                    new Item(GetValueItemText(ResourceFile.OSVersion, errorReport.EnvironmentInformation.OSVersion), ImgDefaultInfoPath),
                    new Item(GetValueItemText(ResourceFile.CurrentDirectory, errorReport.EnvironmentInformation.CurrentDirectory),  ImgDefaultInfoPath),
                    new Item(GetValueItemText(ResourceFile.SystemDirectory, errorReport.EnvironmentInformation.SystemDirectory), ImgDefaultInfoPath),
                    new Item(GetValueItemText(ResourceFile.HasShutdownStarted, errorReport.EnvironmentInformation.HasShutdownStarted), ImgDefaultInfoPath)
                });

                root.Items.Add(item);
            }

            // Current Process Info category
            if (errorReport.CurrentProcessInformation != null)
            {
                Item item = new Item(ResourceFile.CurrentProcessInformation, ImgProccessInfoPath, new List<Item>()
                {
                    new Item(GetValueItemText(ResourceFile.AllocatedPhysicalMemoryAmount, errorReport.CurrentProcessInformation.AllocatedPhysicalMemoryAmount), ImgDefaultInfoPath),
                    new Item(GetValueItemText(ResourceFile.AllocatedVirtualMemoryAmount, errorReport.CurrentProcessInformation.AllocatedVirtualMemoryAmount), ImgDefaultInfoPath),
                    new Item(GetValueItemText(ResourceFile.MaxAllocatedPhysicalMemoryAmount, errorReport.CurrentProcessInformation.MaxAllocatedPhysicalMemoryAmount),  ImgDefaultInfoPath),
                    new Item(GetValueItemText(ResourceFile.MaxAllocatedVirtualMemoryAmount, errorReport.CurrentProcessInformation.MaxAllocatedVirtualMemoryAmount), ImgDefaultInfoPath)
                });

                root.Items.Add(item);
            }

            // Exception Info category
            if (errorReport.ExceptionInformation != null)
            {
                // Unlike the other sections, exception data gets no category node of its own: the
                // object node that AddObjectInfoItem builds is attached straight to the root.
                AddObjectInfoItem(root, errorReport.ExceptionInformation);
            }

            // User info category
            if (errorReport.UserInformation != null)
            {
                Item item = new Item(ResourceFile.UserInformation, ImgUserInfoPath, new List<Item>()
                {
                    new Item(GetValueItemText(ResourceFile.StepByStepDescription, errorReport.UserInformation.StepByStepDescription), ImgDefaultInfoPath)
                });

                root.Items.Add(item);
            }

            // Custom info category
            if (errorReport.CustomInformation != null)
            {
                // The custom category node is added even when its Items list is null or empty, so
                // an empty custom section still shows as a childless node.
                Item item = new Item(ResourceFile.CustomInformation, ImgDefaultInfoPath);

                if (errorReport.CustomInformation.Items != null &&
                    errorReport.CustomInformation.Items.Count > 0)
                {
                    for (int i = 0; i < errorReport.CustomInformation.Items.Count; i++)
                    {
                        CustomItemInfo customItem = errorReport.CustomInformation.Items[i];

                        if (item != null)
                        {
                            // Each custom entry shows its Name as the label and its Description as
                            // the value.
                            Item subItem = new Item(GetValueItemText(customItem.Name, customItem.Description), ImgDefaultInfoPath);
                            item.Items.Add(subItem);
                        }
                    }
                }

                root.Items.Add(item);
            }

            return new List<Item>() { root };
        }

        /// <summary>
        /// Dispatches on runtime type with three separate casts, and an ObjectInfo that matches
        /// none of the three subtypes adds nothing to rootItem. The argument must be non-null;
        /// ToItems and the loops below check this before calling.
        /// </summary>
        internal static void AddObjectInfoItem(Item rootItem, ObjectInfo objectInfo)
        {
            var primitiveObjectInfo = objectInfo as PrimitiveObjectInfo;
            if (primitiveObjectInfo != null)
            {
                AddPrimitiveObjectInfoItem(rootItem, primitiveObjectInfo);
            }

            var singleComplexObjectInfo = objectInfo as SingleComplexObjectInfo;
            if (singleComplexObjectInfo != null)
            {
                AddSingleComplexObjectInfoItem(rootItem, singleComplexObjectInfo);
            }

            var multiComplexObjectInfo = objectInfo as MultiComplexObjectInfo;
            if (multiComplexObjectInfo != null)
            {
                AddMultiComplexObjectInfoItem(rootItem, multiComplexObjectInfo);
            }
        }

        /// <summary>
        /// A primitive becomes a single leaf carrying both type and value, for example "label -&gt;
        /// Type: 'System.Int32' Value: '5'".
        /// </summary>
        internal static void AddPrimitiveObjectInfoItem(Item rootItem, PrimitiveObjectInfo objectInfo)
        {
            Item item = new Item(GetTypeValueItemText(ResourceFile.Object, objectInfo.Type, objectInfo.Value), ImgCategoryPath);
            rootItem.Items.Add(item);
        }

        /// <summary>
        /// Null or empty Items adds no node at all, unlike AddSingleComplexObjectInfoItem, which
        /// always adds one. Null entries are skipped, and each other entry is built recursively
        /// beneath the collection node. If every entry is null, the collection node is still added
        /// with no children.
        /// </summary>
        internal static void AddMultiComplexObjectInfoItem(Item rootItem, MultiComplexObjectInfo objectInfo)
        {
            if (objectInfo.Items == null || 
                objectInfo.Items.Count == 0)
            {
                return;
            }

            Item item = new Item(GetTypeItemText(ResourceFile.Items, objectInfo.Type), ImgCategoriesPath);

            for (int i = 0; i < objectInfo.Items.Count; i++)
            {
                ObjectInfo subObjectInfo = objectInfo.Items[i];
                if (subObjectInfo != null)
                {
                    // Recursion goes back through the type dispatch, so nested collections and
                    // objects nest in the tree to any depth.
                    AddObjectInfoItem(item, subObjectInfo);
                }
            }

            rootItem.Items.Add(item);
        }

        /// <summary>
        /// The object node is added even when it has no properties, showing only its type.
        /// </summary>
        internal static void AddSingleComplexObjectInfoItem(Item rootItem, SingleComplexObjectInfo objectInfo)
        {
            Item item = new Item(GetTypeItemText(ResourceFile.Object, objectInfo.Type), ImgCategoryPath);

            if (objectInfo.Properties != null &&
                objectInfo.Properties.Count > 0)
            {
                AddObjectPropertyInfosItems(item, objectInfo.Properties);
            }

            rootItem.Items.Add(item);
        }

        /// <summary>
        /// Null entries are skipped, and the remaining properties keep their list order in the
        /// tree.
        /// </summary>
        internal static void AddObjectPropertyInfosItems(Item rootItem, List<ObjectPropertyInfo> propertyInfos)
        {
            for (int i = 0; i < propertyInfos.Count; i++)
            {
                ObjectPropertyInfo propertyInfo = propertyInfos[i];
                if (propertyInfo != null)
                {
                    AddObjectPropertyInfoItem(rootItem, propertyInfo);
                }
            }
        }

        /// <summary>
        /// Produces one of three shapes. A null value gives the leaf "Name -&gt; Value: 'N/A'". A
        /// primitive value gives a leaf with type and value under the property's name. Any other
        /// value gives a node labelled with the Property resource text and the property name as its
        /// value, with the nested object built beneath it through AddObjectInfoItem.
        /// </summary>
        internal static void AddObjectPropertyInfoItem(Item rootItem, ObjectPropertyInfo propertyInfo)
        {
            Item item = null;

            if (propertyInfo.Value == null)
            {
                item = new Item(GetValueItemText(propertyInfo.Name, null), ImgDefaultInfoPath);
            }
            else
            {
                PrimitiveObjectInfo value = propertyInfo.Value as PrimitiveObjectInfo;
                if (value != null)
                {
                    item = new Item(GetTypeValueItemText(propertyInfo.Name, value.Type, value.Value), ImgDefaultInfoPath);
                }
                else
                {
                    item = new Item(GetValueItemText(ResourceFile.Property, propertyInfo.Name), ImgDefaultInfoPath);
                    AddObjectInfoItem(item, propertyInfo.Value);
                }
            }

            rootItem.Items.Add(item);
        }

        #endregion

        #region Helpers

        internal static string GetValueItemText(string propertyName, object propertyValue)
        {
            // A null value is shown as N/A; for example, ("Count", 5) gives "Count -> Value: '5'".
            return string.Format("{0} -> Value: '{1}'", propertyName, propertyValue == null ? "N/A" : propertyValue.ToString());
        }

        internal static string GetTypeValueItemText(string propertyName, string propertyType, object propertyValue)
        {
            // For example, ("Count", "System.Int32", null) gives "Count -> Type: 'System.Int32'
            // Value: 'N/A'".
            return string.Format("{0} -> Type: '{1}' Value: '{2}'", propertyName, propertyType, propertyValue == null ? "N/A" : propertyValue.ToString());
        }

        internal static string GetTypeItemText(string propertyName, string propertyType)
        {
            // A null propertyType leaves the quotes empty, because string.Format writes null
            // arguments as empty strings.
            return string.Format("{0} -> Type: '{1}'", propertyName, propertyType);
        }

        #endregion
    }
}
