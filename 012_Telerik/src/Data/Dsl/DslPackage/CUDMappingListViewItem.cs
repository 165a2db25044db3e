/*
 * Shows one stored procedure parameter and the primitive class member mapped to it as a single
 * list row, using the parameter's name as the row text. The constructor fixes the two inherited
 * system image indices and the column image index. All three fields can be replaced later through
 * plain properties, which neither check the value nor refresh Text.
 */
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl.DslPackage
{
 /// <summary>
    /// Represents a list view item that holds a stored procedure parameter, the class member mapped to it and a system column image
    /// </summary>
    class CUDMappingListViewItem : EditableListViewItem
    {
        private MetaStoredProcedureParameter parameter;
        private MetaPrimitiveMember classMember;
        private int systemColumnImage;

        public CUDMappingListViewItem(MetaStoredProcedureParameter parameter, MetaPrimitiveMember member)
        {
            this.parameter = parameter;
            this.classMember = member;
            // A null parameter leaves Text at its default, so the row shows no name; a null member
            // is stored as is.
            if (parameter != null)
                this.Text = parameter.Name;


            this.SystemImageIndex1 = 15;
            this.SystemImageIndex2 = 41;

            // Set through the property, which only stores the value in systemColumnImage.
            this.SystemColumnImage = 9;
        }
         public MetaPrimitiveMember Member
        {
            get
            {
                return this.classMember;
            }
            set
            {
                this.classMember = value;              
            }
        }

        public MetaStoredProcedureParameter Parameter
        {
            get
            {
                return this.parameter;
            }
            set
            {
                this.parameter = value;
            }
        }

        public int SystemColumnImage
        {
            get
            {
                return this.systemColumnImage;
            }
            set
            {
                this.systemColumnImage = value;
            }
        }
    }
}
