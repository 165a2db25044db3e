/*
 * Provides a placeholder GraphColumn that carries only display text, with shared "..." and blank
 * instances, and reports empty DDL and no table, comment or primary key.
 */
namespace TeldaTor.DataObjects.tools.workbench.model
{
    public class DotDotDotColumn : GraphColumn
    {
        public static readonly DotDotDotColumn INSTANCE = new DotDotDotColumn("...");
        public static readonly DotDotDotColumn SPACE_INSTANCE = new DotDotDotColumn(" ");

        private string text;

        public DotDotDotColumn(string text)
        {
            this.text = text;
        }

        public virtual string getColumnName()
        {
            return text;
        }

        public virtual string getSqlDDL()
        {
            return "";
        }

        public virtual GraphTable getTable()
        {
            return null;
        }

        public virtual string getComment()
        {
            return null;
        }

        public virtual bool isPrimaryKey()
        {
            return false;   
        }
    }
}
