/*
 * Reads Linq to SQL mapping metadata for members, functions and parameters and turns it into the
 * values the converter and its log need. Each type-related helper parses the member's DbType
 * afresh through DbTypeService.Instance.ParseExpression, which cuts the text at its first space,
 * lowercases it and splits off length and scale. An empty DbType short-circuits to an empty, zero,
 * null or false result without parsing, while a null member throws. The instance is replaceable
 * and every method is virtual, so a derived class can override any answer.
 */
using System;
using System.Data.Linq.Mapping;
using Telerik.OpenAccess.Converters.Common;

namespace Telerik.OpenAccess.L2SConverter.Engine
{
    public class L2SMetadataService
    {
        private static L2SMetadataService instance;

        protected L2SMetadataService() { }

        /// <summary>
        /// Created on first read; assigning a derived instance, or null to force a fresh default,
        /// changes what every later caller gets.
        /// </summary>
        public static L2SMetadataService Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new L2SMetadataService();
                }

                return instance;
            }

            set
            {
                instance = value;
            }
        }

        /// <summary>
        /// A primary key is reported as non-nullable even when the metadata says CanBeNull.
        /// </summary>
        public virtual bool TryGetIsNullable(System.Data.Linq.Mapping.MetaDataMember metadataMember)
        {
            if (metadataMember == null)
            {
                throw new ArgumentNullException("metadataMember", "Cannot be null.");
            }

            return metadataMember.CanBeNull && !metadataMember.IsPrimaryKey;
        }

        /// <summary>
        /// Returns only the type name. For example, "NVarChar(50) NOT NULL" is cut at the space to
        /// "nvarchar(50)", and "nvarchar" is returned. "NVarChar(MAX)" keeps its brackets and comes
        /// back as "nvarchar(max)", while "RowVersion" comes back as "timestamp".
        /// </summary>
        public virtual string TryGetSqlType(System.Data.Linq.Mapping.MetaDataMember metadataMember)
        {
            if (metadataMember == null)
            {
                throw new ArgumentNullException("metadataMember", "Cannot be null.");
            }

            if (string.IsNullOrEmpty(metadataMember.DbType))
            {
                return string.Empty;
            }

            DbType dbType = DbTypeService.Instance.ParseExpression(metadataMember.DbType);
            if (dbType != null)
            {
                return dbType.TypeName;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gives the OpenAccessType as its integer value: "Int NOT NULL IDENTITY" yields
        /// OpenAccessType.Int, while a name OAUtility does not know, such as "geography", falls
        /// back to OpenAccessType.Char.
        /// </summary>
        public virtual int TryGetAdoType(System.Data.Linq.Mapping.MetaDataMember metadataMember)
        {
            if (metadataMember == null)
            {
                throw new ArgumentNullException("metadataMember", "Cannot be null.");
            }

            if (string.IsNullOrEmpty(metadataMember.DbType))
            {
                return 0;
            }

            DbType dbType = DbTypeService.Instance.ParseExpression(metadataMember.DbType);
            if (dbType != null)
            {
                return (int)dbType.AdoType;
            }

            return 0;
        }

        /// <summary>
        /// Null only for an empty DbType; otherwise ParseExpression fills a missing length with 0.
        /// So "Int" gives 0, "Decimal(18,2)" gives 18, and DateTime2 gives 7 whatever size was
        /// written.
        /// </summary>
        public virtual int? TryGetLength(System.Data.Linq.Mapping.MetaDataMember metadataMember)
        {
            if (metadataMember == null)
            {
                throw new ArgumentNullException("metadataMember", "Cannot be null.");
            }

            if (string.IsNullOrEmpty(metadataMember.DbType))
            {
                return null;
            }

            DbType dbType = DbTypeService.Instance.ParseExpression(metadataMember.DbType);
            if (dbType != null)
            {
                return dbType.Length;
            }

            return null;
        }

        /// <summary>
        /// Follows the same rules as the length: "Decimal(18,2)" gives 2, and a type without a
        /// second bracket value gives 0 rather than null.
        /// </summary>
        public virtual int? TryGetScale(System.Data.Linq.Mapping.MetaDataMember metadataMember)
        {
            if (metadataMember == null)
            {
                throw new ArgumentNullException("metadataMember", "Cannot be null.");
            }

            if (string.IsNullOrEmpty(metadataMember.DbType))
            {
                return null;
            }

            DbType dbType = DbTypeService.Instance.ParseExpression(metadataMember.DbType);
            if (dbType != null)
            {
                return dbType.Scale;
            }

            return null;
        }

        /// <summary>
        /// Only bigint, decimal, int, smallint and tinyint count as numeric, so "Money" or "Float"
        /// returns false.
        /// </summary>
        public virtual bool TryGetIsDbTypeNumeric(System.Data.Linq.Mapping.MetaDataMember metadataMember)
        {
            if (metadataMember == null)
            {
                throw new ArgumentNullException("metadataMember", "Cannot be null.");
            }

            if (string.IsNullOrEmpty(metadataMember.DbType))
            {
                return false;
            }

            DbType dbType = DbTypeService.Instance.ParseExpression(metadataMember.DbType);
            if (dbType == null)
            {
                return false;
            }
            
            return DbTypeService.Instance.IsDBTypeNumeric(dbType.TypeName);
        }

        /// <summary>
        /// True only for an IsVersion member whose parsed type is timestamp; "rowversion" also
        /// qualifies because ParseExpression renames it to timestamp.
        /// </summary>
        public virtual bool TryGetIsBackendVersion(System.Data.Linq.Mapping.MetaDataMember metadataMember)
        {
            if (metadataMember == null)
            {
                throw new ArgumentNullException("metadataMember", "Cannot be null.");
            }

            if (string.IsNullOrEmpty(metadataMember.DbType))
            {
                return false;
            }

            DbType dbType = DbTypeService.Instance.ParseExpression(metadataMember.DbType);
            if (dbType == null)
            {
                return false;
            }

            return metadataMember.IsVersion && dbType.TypeName == DbTypeService.Timestamp;
        }

        /// <summary>
        /// Names the declaring side by its table name when the type is mapped to a table, otherwise
        /// by the type name, and uses that one value for both name fields. Nullability, length and
        /// SQL type each come from the helpers above, so overriding a helper also changes the log
        /// entry.
        /// </summary>
        public virtual LogSettings ToLogSettingsColumn(System.Data.Linq.Mapping.MetaDataMember metadataMember, bool isDeclaringTypeTable)
        {
            if (metadataMember == null)
            {
                throw new ArgumentNullException("metadataMember", "Cannot be null.");
            }

            string declaringTypeName = string.Empty;
            if (metadataMember.DeclaringType != null)
            {
                declaringTypeName = metadataMember.DeclaringType.Name;
                if (metadataMember.DeclaringType.Table != null)
                {
                    declaringTypeName = metadataMember.DeclaringType.Table.TableName;
                }
            }

            return new LogSettings
            {
                Name = metadataMember.Name,
                DeclaringTypeName = declaringTypeName,
                DeclaringTypeFullName = declaringTypeName,
                IsNullable = this.TryGetIsNullable(metadataMember),
                IsPrimaryKey = metadataMember.IsPrimaryKey,
                Length = this.TryGetLength(metadataMember),
                SqlType = this.TryGetSqlType(metadataMember),
                IsDeclaringTypeTable = isDeclaringTypeTable
            };
        }

        /// <summary>
        /// Unlike the column variant, this keeps the declaring type name even for table-mapped
        /// types and fills in only the two names.
        /// </summary>
        public virtual LogSettings ToLogSettingsProperty(System.Data.Linq.Mapping.MetaDataMember metadataMember)
        {
            if (metadataMember == null)
            {
                throw new ArgumentNullException("metadataMember", "Cannot be null.");
            }

            string declaringTypeName = string.Empty;
            if (metadataMember.DeclaringType != null)
            {
                declaringTypeName = metadataMember.DeclaringType.Name;
            }

            return new LogSettings
            {
                DeclaringTypeName = declaringTypeName,
                Name = metadataMember.Name
            };
        }

        public virtual LogSettings ToLogSettingsFunction(System.Data.Linq.Mapping.MetaFunction metaFunction)
        {
            if (metaFunction == null)
            {
                throw new ArgumentNullException("metaFunction", "Cannot be null.");
            }

            return new LogSettings
            {
                Name = metaFunction.Name
            };
        }

        /// <summary>
        /// Produces only Default or InOut. A null parameter or a non-by-ref parameter type gives
        /// Default; a by-ref type or a missing parameter type gives InOut, so out parameters are
        /// reported as InOut too.
        /// </summary>
        public virtual ParameterMode TryGetParameterMode(MetaParameter metaParameter)
        {
            if (metaParameter == null)
            {
                return ParameterMode.Default;
            }
            else if (metaParameter.ParameterType != null && !metaParameter.ParameterType.IsByRef)
            {
                return ParameterMode.Default;
            }

            return ParameterMode.InOut;
        }

        /// <summary>
        /// Both arguments are required, and the function's name is logged as the declaring type
        /// name.
        /// </summary>
        public virtual LogSettings ToLogSettingsParameter(MetaParameter metaParameter, MetaFunction declaringFuntion)
        {
            if (metaParameter == null)
            {
                throw new ArgumentNullException("metaParameter", "Cannot be null.");
            }

            if (declaringFuntion == null)
            {
                throw new ArgumentNullException("declaringFuntion", "Cannot be null.");
            }

            // Like the member helpers, an empty parameter DbType gives an empty SQL type instead
            // of reaching ParseExpression.
            return new LogSettings
            {
                Name = metaParameter.Name,
                DeclaringTypeName = declaringFuntion.Name,
                SqlType = string.IsNullOrEmpty(metaParameter.DbType) ? string.Empty : DbTypeService.Instance.ParseExpression(metaParameter.DbType).TypeName,
                ParameterMode = this.TryGetParameterMode(metaParameter)
            };
        }
    }
}
