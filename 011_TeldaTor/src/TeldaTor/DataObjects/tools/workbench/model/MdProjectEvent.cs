/*
 * Describes a change in an MdProject as an event whose flags hold one of the ID constants, with an
 * optional payload set after construction. The project is passed to the base constructor as the
 * source, which getProject casts back, and toIdString turns the flags into a readable name for
 * ToString.
 */
using System;
using System.Linq;

namespace TeldaTor.DataObjects.tools.workbench.model
{
    using System;
    using System.Runtime.CompilerServices;

    [Serializable]
    public class MdProjectEvent : MdEvent
    {
        /// <summary>
        /// Each constant is a distinct event kind stored whole in flags, so compare flags for
        /// equality rather than testing bits.
        /// </summary>
        public const int ID_DIRTY_FLAG = 1;
        public const int ID_PARSED_META_DATA = 2;
        public const int ID_DATA_STORE_CHANGED = 3;
        public const int ID_ENGINE_STARTED = 4;
        public const int ID_ENGINE_STOPPED = 5;
        public const int ID_PARSED_DATABASE = 6;
        public const int ID_CLASSES_REMOVED = 7;
        /// <summary>
        /// Holds the optional payload; it stays null unless setArg is called after construction.
        /// </summary>
        private object arg;

        public MdProjectEvent(MdProject source, int flags) : base(source, source, null)
        {
            // flags belongs to the base class and is assigned after the base constructor has run.
            this.flags = flags;
        }

        public virtual object getArg()
        {
            return this.arg;
        }

        public override MdProject getProject()
        {
            // The cast holds because the constructor supplies an MdProject as the source.
            return (MdProject)this.source;
        }

        public virtual void setArg(object arg)
        {
            this.arg = arg;
        }

        public static string toIdString(int id)
        {
            switch (id)
            {
                case ID_DIRTY_FLAG:
                    return "ID_DIRTY_FLAG";

                case ID_PARSED_META_DATA:
                    return "ID_PARSED_META_DATA";

                case ID_DATA_STORE_CHANGED:
                    return "ID_DATA_STORE_CHANGED";

                case ID_ENGINE_STARTED:
                    return "ID_ENGINE_STARTED";

                case ID_ENGINE_STOPPED:
                    return "ID_ENGINE_STOPPED";

                case ID_PARSED_DATABASE:
                    return "ID_PARSED_DATABASE";

                case ID_CLASSES_REMOVED:
                    return "ID_CLASSES_REMOVED";
            }
            // Any value outside 1 to 7 falls through the switch, so 9 gives "UNKNOWN(9)".
            return ("UNKNOWN(" + id + ")");
        }

        public override string ToString()
        {
            // string.Concat writes a null arg or source as an empty string, so a missing payload
            // ends the text with "arg ".
            return string.Concat(new object[] { "MdProjectEvent ", toIdString(this.flags), " ", this.source, " arg ", this.arg });
        }
    }
}
