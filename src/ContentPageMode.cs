namespace RalvoLio
{
    /// <summary>
    /// How a content page is shown: read only, edited, or added as a new child page.
    /// </summary>
    public enum ContentPageMode
    {
        View,
        Edit,
        Add
    }
}
