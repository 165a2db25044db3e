namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Enum that specifies the orientation in which the selective scrolling takes place.
    /// </summary>
    public enum SelectiveScrollingOrientation
    {
        /// <summary>
        /// Specifies that no selective scrolling should occur.
        /// </summary>
        None = 0,

        /// <summary>
        /// Specifies that only column scrolling should occur.
        /// </summary>
        Horizontal = 1,

        /// <summary>
        /// Specifies that only row scrolling should occur.
        /// </summary>
        Vertical = 2,

        /// <summary>
        /// Specifies that both column and row scrolling should occur.
        /// </summary>
        Both = 3,
    }
}
