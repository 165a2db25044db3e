/*
 * Holds the choices of a data source configuration: the context type, the entity set, and the
 * entity type with its properties, plus the insert, update and delete switches. LoadState rebuilds
 * these choices from a DataSourceState by looking names up through OpenAccessLinqDataSourceWorker.
 * SaveState writes the names and switches back. ServiceProvider must be set before LoadState,
 * because the context lookup uses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.OpenAccess.Web.Design
{
	internal class DataSourceConfiguration : IDataSourceConfiguration
	{
		#region Properties
		public IServiceProvider ServiceProvider { get; set; }
		public OpenAccessLinqDataSourceTypeItem ContextType { get; set; }
		public OpenAccessLinqDataSourceTypeItem EntityType { get; set; }
		public Tuple<string, Type> EntitySet { get; set; }
		public IList<OpenAccessLinqDataSourcePropertyItem> EntityProperties { get; set; }
		public bool EnableInsert { get; set; }
		public bool EnableUpdate { get; set; }
		public bool EnableDelete { get; set; }
		#endregion

		public void LoadState(DataSourceState state, IList<OpenAccessLinqDataSourcePropertyItem> properties)
		{
			this.EnableInsert = state.EnableInsert;
			this.EnableUpdate = state.EnableUpdate;
			this.EnableDelete = state.EnableDelete;
						
			var contexts = OpenAccessLinqDataSourceWorker.GetContextTypes(this.ServiceProvider);
			if (contexts != null && contexts.Count > 0)
			{
				// Each later lookup runs only if the one before it found a match; otherwise the
				// remaining properties keep whatever values they had.
				this.ContextType = contexts.FirstOrDefault((OpenAccessLinqDataSourceTypeItem c) => c.DisplayName == state.ContextTypeName);
				if (this.ContextType != null)
				{
					var sets = OpenAccessLinqDataSourceWorker.GetEntitySets(this.ContextType.Type, true, true);
					this.EntitySet = sets.FirstOrDefault((Tuple<string, Type> e) => e.Item1 == state.EntitySetName);
					if (this.EntitySet != null)
					{
						this.EntityType = OpenAccessLinqDataSourceWorker.GetEntityTypeFromEntitySetType(this.EntitySet.Item2);

						if (this.EntityType != null)
						{
							this.EntityProperties = OpenAccessLinqDataSourceWorker.GetProperties(this.EntityType.Type, true, false);
						}
					}
				}
			}
		}

		public void SaveState(DataSourceState state)
		{
			state.EnableInsert = this.EnableInsert;
			state.EnableUpdate = this.EnableUpdate;
			state.EnableDelete = this.EnableDelete;
			// Names are written only when a context type is known. When there is none, or no
			// entity set is chosen, the state keeps the names it already held.
			if (this.ContextType != null && this.ContextType.Type != null)
			{
				state.ContextTypeName = this.ContextType.Type.FullName;
				if (this.EntitySet != null)
				{
					state.EntitySetName = this.EntitySet.Item1;
				}
			}
		}
	}
}
