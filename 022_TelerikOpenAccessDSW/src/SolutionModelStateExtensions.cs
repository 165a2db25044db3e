namespace Telerik.OpenAccess.DSW
{
    using System.Windows.Media;

    using Telerik.OpenAccess.Extensibility;
    using Telerik.OpenAccess.Extensibility.Contracts;

    /// <summary>
    /// Represents a set of custom extensions for the SolutionModelState.
    /// </summary>
    public static class SolutionModelStateExtensions
    {
        /// <summary>
        /// Returns a color depending on state value.
        /// </summary>
        /// <param name="state">
        /// The state to check.
        /// </param>
        /// <returns>
        /// The <see cref="System.Windows.Media.Color"/>.
        /// </returns>
        public static Color ToColor(this SolutionModelState state)
        {
            // The default is the system control text colour, so states other than New, Deleted and
            // Modified look like normal text.
            var color = ColorUtility.FromDrawingToMediaColor(System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlText));

            switch (state)
            {
                // New is shown green, Deleted red and Modified blue; the view relies on this
                // mapping to mark changes.
                case SolutionModelState.New:
                    color = ColorUtility.FromDrawingToMediaColor(System.Drawing.Color.Green);

                    break;
                case SolutionModelState.Deleted:
                    color = ColorUtility.FromDrawingToMediaColor(System.Drawing.Color.Red);
                    break;
                case SolutionModelState.Modified:
                    color = ColorUtility.FromDrawingToMediaColor(System.Drawing.Color.Blue);
                    break;
            }

            return color;
        }
    }
}
