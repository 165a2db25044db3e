/*
 * Holds a database column type's name, optional length and scale, and OpenAccess type.
 */
namespace Telerik.OpenAccess.L2SConverter.Engine
{
    public class DbType
    {
        public virtual string TypeName { get; set; }

        public virtual int? Length { get; set; }

        public string TypeNameAndLength
        {            
            get
            {
                // For TypeName "varchar" and Length 50 this yields "varchar(50)"; Scale is never
                // appended.
                string type = TypeName;
                if (this.Length != null)
                {
                    type = type + "(" + this.Length.Value + ")";
                }

                return type;
            }
        }

        public virtual int? Scale { get; set; }

        public virtual OpenAccessType AdoType { get; set; }
    }
}
