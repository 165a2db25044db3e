/*
 * Builds the delete, insert and update stored procedure descriptions for one class node of the
 * generation tree, using the node's action to decide which columns go into each procedure's
 * interface. Each builder returns null when the node's action is ACTION_IGNORE. Otherwise it names
 * the procedure through the driver's name generator, with a one-letter kind code, and passes the
 * chosen columns to the driver, which fills in the procedure's interface. The builders keep no
 * state between calls apart from the driver and the name generator made from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TeldaTor.Relational.sql;
using TeldaTor.Relational.metadata;
using Telerik.OpenAccess.Runtime.KeyGenerator;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;

namespace TeldaTor.DataObjects.tools.workbench.classgeneration.tree.procedure
{
    public class StoredProcedureBuilder
    {
        private readonly SqlDriver sqlDriver;
        /// <summary>
        /// Created once from the driver in the constructor and shared by all three builders, so
        /// procedure names follow that driver's naming rules.
        /// </summary>
        private readonly RelationalNameGenerator nameGenerator;

        public StoredProcedureBuilder(SqlDriver sqlDriver)
        {
            this.sqlDriver = sqlDriver;
            this.nameGenerator = sqlDriver.createJdbcNameGenerator();
        }

        public RelationalProcedure GetDeleteProcedure(TreeLevel2 classNode)
        {
            // Stays null for ACTION_IGNORE, and also for any action that is neither ACTION_CLASS
            // nor greater than 1.
            RelationalProcedure rp = null;
            int action = classNode.getAction();
            if (action != TreeLevel2.ACTION_IGNORE)
            {
                RelationalTable table = classNode.TableNode.Table;
                if (action == TreeLevel2.ACTION_CLASS)
                {
                    String sqlProcedureName = nameGenerator.generateProcedureName(classNode.getText(),
                                                                          table.getCanonicName(), 'd');
                    rp = new RelationalProcedure(sqlProcedureName, string.Empty , sqlDriver, false);

                    // Only primary-key fields of the generated class that are mapped to a column
                    // are collected; fields without a column are skipped.
                    List<RelationalColumn> pkColsToDelete = new List<RelationalColumn>(table.cols.Length);
                    GenClass genClass = classNode.getGenClass();
                    if (genClass != null)
                    {
                        IList fields = genClass.getPkFields();
                        foreach (GenField field in fields)
                        {
                            if (field.Column != null)
                            {
                                pkColsToDelete.Add(field.Column);
                            }
                        }
                    }
                    // If no primary-key field has a column, the procedure is returned with its
                    // name but no generated interface.
                    if(pkColsToDelete.Count > 0)
                    {
                        sqlDriver.GenerateProcedureInterface(rp, null, table, pkColsToDelete.ToArray(), 'd');
                    }
                }
                else if (action > 1)
                {
                    RelationalColumn[] pkColsToDelete = table.pk;
                    // ACTION_LINK uses the link field. Every other action but ACTION_CLASS uses the map field.
                    GenField field = action == TreeLevel2.ACTION_LINK ? classNode.getLinkField() : classNode.getMapField();
                    GenClass genClass = field.getGenClass();
                    if (genClass != null)
                    {
                        // The key columns come from the table of the class the link or map field
                        // refers to, while the interface is still generated against this node's
                        // own table.
                        pkColsToDelete = genClass.getJdbcTable().pk;
                        // The name combines the referenced class's node text with this node's
                        // table name.
                        String sqlProcedureName = nameGenerator.generateProcedureName(genClass.getTreeLevel2().getText(),
                                                                          table.getCanonicName(), 'd');
                        rp = new RelationalProcedure(sqlProcedureName, string.Empty, sqlDriver, false);
                        sqlDriver.GenerateProcedureInterface(rp, null, table, pkColsToDelete, 'd');
                    }
                    else
                    {
                        // Without a target class, the procedure takes the node's text as its name
                        // unchanged and gets no interface.
                        rp = new RelationalProcedure(classNode.getText(), string.Empty, sqlDriver, false);
                    }
                }
            }
            return rp;
        }

        #region GetInsertProcedure
        public RelationalProcedure GetInsertProcedure(TreeLevel2 classNode)
        {
            RelationalProcedure rp = null; 
            int action = classNode.getAction();
            if (action != TreeLevel2.ACTION_IGNORE)
            {            
                RelationalTable table = classNode.TableNode.Table;
                String sqlProcedureName = nameGenerator.generateProcedureName(classNode.getText(), table.getCanonicName(), 'i');
                rp = new RelationalProcedure(sqlProcedureName, string.Empty, sqlDriver, false);
                RelationalClass theClass = null;
                // For actions other than ACTION_CLASS this list goes to the driver as it is, and
                // no class is passed.
                List<RelationalColumn> colsToInsert = classNode.MappedColumns;
                if (action == TreeLevel2.ACTION_CLASS)
                {
                    theClass = new RelationalClass(sqlDriver);
                    theClass.table = table;
                    GenClass genClass = classNode.getGenClass();
                    List<RelationalColumn> relationalColumns = new List<RelationalColumn>(colsToInsert.Count);
                    // Columns are rebuilt in the class's field order. For example, with mapped
                    // columns [a, b, c] and fields mapped to c (a key) and then a, the result is
                    // [c flagged as key, a, b].
                    foreach (GenField field in genClass.getFields())
                    {
                        if (field.Column != null && colsToInsert.Contains(field.Column))
                        {
                            // A copy is used so that setting the key flag does not change the
                            // shared column; name and table are copied over explicitly.
                            RelationalColumn column = field.Column.copy();
                            column.name = field.Column.name;
                            column.table = field.Column.table;
                            if (field.isPk())
                            {
                                column.pk = true;
                            }
                            relationalColumns.Add(column);
                            // Removing the claimed column leaves only the mapped columns that no
                            // field uses, and these are appended after the loop.
                            colsToInsert.Remove(field.Column);
                        }
                        // Only the first auto-increment field creates a key generator; later ones
                        // are ignored because the generator is already set.
                        if (theClass.relationalKeyGenerator == null && field.isAutoInc())
                        {
                            theClass.relationalKeyGenerator = new AutoIncRelationalKeyGenerator(table, null);
                        }
                    }

                    // Mapped columns that no field claimed are still inserted, also as copies, but
                    // they never get the key flag.
                    foreach (RelationalColumn column in colsToInsert)
                    {
                        RelationalColumn newColumn = column.copy();
                        newColumn.name = column.name;
                        newColumn.table = column.table;
                        relationalColumns.Add(newColumn);
                    }
                    colsToInsert = relationalColumns;
                }
                // The class is passed only for ACTION_CLASS, so only then can the driver see the
                // key generator.
                sqlDriver.GenerateProcedureInterface(rp, theClass, table, colsToInsert.ToArray(), 'i');
            }
            return rp;
        }
        #endregion

        #region GetUpdateProcedure
        public RelationalProcedure GetUpdateProcedure(TreeLevel2 classNode)
        {
            RelationalProcedure relationalProcedure = null;
            int action = classNode.getAction();
            if (action != TreeLevel2.ACTION_IGNORE)
            {
                // Kind code 'u' is used for ACTION_CLASS and for any action other than link or
                // map. For those other actions the column list stays empty.
                char procedureType = 'u';
                RelationalTable table = classNode.TableNode.Table;
                List<RelationalColumn> colsToUpdate = new List<RelationalColumn>();

                if ((action == TreeLevel2.ACTION_LINK) || (action == TreeLevel2.ACTION_MAP))
                {
                    // Link and map nodes get kind 'r', and their interface is built from the
                    // table's primary-key columns.
                    procedureType = 'r';
                    colsToUpdate = new List<RelationalColumn>(table.pk);
                }

                String sqlProcedureName = nameGenerator.generateProcedureName(classNode.getText(),
                                                                    table.getCanonicName(), procedureType);
                relationalProcedure = new RelationalProcedure(sqlProcedureName, string.Empty, sqlDriver, false);
                RelationalClass rc = null;

                if (classNode.getAction() == TreeLevel2.ACTION_CLASS)
                {
                    colsToUpdate = classNode.MappedColumns;
                    GenClass genClass = classNode.getGenClass();
                    rc = new RelationalClass(sqlDriver);
                    rc.table = table;
                    rc.allTables = new RelationalTable[]{table};
                    // This locking mode holds unless a version field is found in the loop below,
                    // which switches it to 2.
                    rc.optimisticLocking = 4;
                    List<RelationalColumn> relationalColumns = new List<RelationalColumn>(colsToUpdate.Count);

                    foreach (GenField field in genClass.getFields())
                    {
                        if (field.Column != null && colsToUpdate.Contains(field.Column))
                        {
                            RelationalColumn column = field.Column.copy();
                            column.name = field.Column.name;
                            column.table = field.Column.table;
                            if (field.isPk())
                            {
                                column.pk = true;
                            }
                            relationalColumns.Add(column);
                            colsToUpdate.Remove(field.Column);
                        }
                        // Only the first version field is used; its original column, not a copy,
                        // becomes the locking column.
                        if (rc.optimisticLockingField == null && field.isVersion())
                        {
                            rc.optimisticLockingField = new RelationalSimpleField();
                            rc.optimisticLockingField.col = field.Column;
                            rc.optimisticLocking = 2;
                        }
                    }

                    // As in the insert builder, columns that no field claimed follow the
                    // field-ordered columns, as copies without the key flag.
                    foreach (RelationalColumn column in colsToUpdate)
                    {
                        RelationalColumn newColumn = column.copy();
                        newColumn.name = column.name;
                        newColumn.table = column.table;
                        relationalColumns.Add(newColumn);
                    }
                    colsToUpdate = relationalColumns;
                }
                // The kind code chosen above is also passed to the driver, so link and map nodes
                // get an interface of kind 'r'.
                sqlDriver.GenerateProcedureInterface(relationalProcedure, rc, table, colsToUpdate.ToArray(), procedureType );
            }
            return relationalProcedure;
        }
        #endregion
    }
}
