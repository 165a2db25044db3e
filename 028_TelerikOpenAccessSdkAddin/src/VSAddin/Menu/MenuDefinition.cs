/*
 * Pairs a menu entry with ordered candidate places for it, each a menu path plus an index or the
 * name of an item to go before. AddPosition creates the list on first use and returns the
 * definition for chaining.
 */
namespace Telerik.OpenAccess.Sdk.Addin.VSAddin.Menu
{
	using System.Collections.Generic;

	public class MenuDefinition
	{
		public MenuEntry Entry {get;set;}

        internal struct Position
        {
            /// <summary>
            /// Null marks a before-name position; when registered, a negative value counts back
            /// from the end of the menu.
            /// </summary>
            public int? pos;
            public string before;
            public string[] path;
        }

        internal List<Position> Positions { get; private set; }

        public MenuDefinition AddPosition(int pos, params string[] path)
        {
            if (Positions == null) Positions = new List<Position>();

            Positions.Add(new Position() { pos = pos, path = path, before = null });
            return this;
        }

        public MenuDefinition AddPosition(string before, params string[] path)
        {
            if (Positions == null) Positions = new List<Position>();

            Positions.Add(new Position() { pos = null, before = before, path = path });
            return this;
        }
	}
}
