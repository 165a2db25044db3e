using System;
using TeldaTor.Relational.metadata;
using TeldaTor.DataObjects.tools.workbench.model;

namespace TeldaTor.DataObjects.tools.workbench.classgeneration.codegen
{
    /// <summary> Maps one field (or the part of it a <see cref="GenMapper"/> names) to a column.</summary>
    public class FieldColMapper
    {
        private readonly GenMapper mapper;
        private RelationalColumn mappedCol;
        private readonly MdValue column;

        public FieldColMapper(GenMapper mapper, RelationalColumn mappedCol)
        {
            this.mapper = mapper;
            this.mappedCol = mappedCol;
            this.column = new MdValue(mappedCol == null ? null : mappedCol.name);
        }

        /// <summary> The field of the mapped column: for a reference, the referenced class's key field.</summary>
        public virtual GenMapper getMapper()
        {
            return mapper;
        }

        public virtual RelationalColumn getMappedCol()
        {
            return mappedCol;
        }

        public virtual void setMappedCol(RelationalColumn col)
        {
            this.mappedCol = col;
            column.setText(col == null ? null : col.name);
        }

        /// <summary> The column name as an editable value; its pick list is filled by the owner.</summary>
        public virtual MdValue getColumn()
        {
            return column;
        }
    }
}
