/*
 * Builds two parallel arrays, backend display names and backend kinds, for use in design-time UI.
 * They are limited to the backends whose provider is available. If anything throws, the full
 * predefined lists are returned instead, so callers always get arrays.
 */
namespace Telerik.OpenAccess.Common.UI
{
    using System;
    using System.Collections;

    using Telerik.OpenAccess.Config;
    using Telerik.VS.Data.Design;
    using Telerik.OpenAccess.Metadata;
    using Telerik.OpenAccess.SPI;
    
    public static class BackendUtils
    {
        public static void GetBackendLists(out string[] backendStrings, out Backend[] backendKinds)
        {
            try
            {
                ArrayList stringsList = new ArrayList();
                ArrayList kindsList = new ArrayList();
                // Uses the same index in both BackendDefs arrays, so each name must sit at the
                // same position as its kind.
                for (int i = 0; i < BackendDefs.BackendStrings.Length; i++)
                {
                    bool hasProvider = false;
                    // Every kind listed here asks whether the SQL backend type is available, so
                    // they are all kept or all dropped together. A kind with no case keeps
                    // hasProvider false and is left out.
                    switch (BackendDefs.BackendKinds[i])
                    {
                        case Backend.MsSql:
                            hasProvider = Backends.HasBackend(global::Telerik.OpenAccess.Config.ConfigDefs.BackendType.SQL);
                            break;
                        case Backend.Oracle:
                            hasProvider = Backends.HasBackend(global::Telerik.OpenAccess.Config.ConfigDefs.BackendType.SQL);
                            break;
                        case Backend.MySql:
                            hasProvider = Backends.HasBackend(global::Telerik.OpenAccess.Config.ConfigDefs.BackendType.SQL);
                            break;
                        case Backend.Firebird:
                            hasProvider = Backends.HasBackend(global::Telerik.OpenAccess.Config.ConfigDefs.BackendType.SQL);
                            break;
                        case Backend.SqlAnywhere:
                            hasProvider = Backends.HasBackend(global::Telerik.OpenAccess.Config.ConfigDefs.BackendType.SQL);
                            break;
                        case Backend.Ads:
                            hasProvider = Backends.HasBackend(global::Telerik.OpenAccess.Config.ConfigDefs.BackendType.SQL);
                            break;
                        case Backend.SQLite:
                            hasProvider = Backends.HasBackend(global::Telerik.OpenAccess.Config.ConfigDefs.BackendType.SQL);
                            break;
                        case Backend.PostgreSql:
                            hasProvider = Backends.HasBackend(global::Telerik.OpenAccess.Config.ConfigDefs.BackendType.SQL);
                            break;
                        case Backend.VistaDB:
                            hasProvider = Backends.HasBackend(global::Telerik.OpenAccess.Config.ConfigDefs.BackendType.SQL);
                            break;
                        case Backend.SqlAzure:
                            hasProvider = Backends.HasBackend(global::Telerik.OpenAccess.Config.ConfigDefs.BackendType.SQL);
                            break;
                        case Backend.SqlCe:
                            hasProvider = Backends.HasBackend(global::Telerik.OpenAccess.Config.ConfigDefs.BackendType.SQL);
                            break;
                    }
                    // Adding to both lists together keeps them aligned, so stringsList[n] always
                    // names kindsList[n].
                    if (hasProvider)
                    {
                        stringsList.Add(BackendDefs.BackendStrings[i]);
                        kindsList.Add(BackendDefs.BackendKinds[i]);
                    }
                }

                // Converts the untyped lists to typed arrays; if no backend qualified, both arrays
                // are empty.
                backendStrings = (string[])stringsList.ToArray(typeof(string));
                backendKinds = (Backend[])kindsList.ToArray(typeof(Backend));
            }
            catch (Exception)
            {
                // Just don't let the exception show up in the designer
                backendStrings = BackendDefs.BackendStrings;
                // The fallback hands back the BackendDefs arrays themselves rather than copies, so
                // changes a caller makes to them show up in BackendDefs.
                backendKinds = BackendDefs.BackendKinds;
            }
        }
    }
}
