using System;
using SubSonic;

namespace RalvoLio.Data
{
    /// <summary>
    /// Strongly-typed collection for the ContentPage class.
    /// </summary>
    [Serializable]
    public class ContentPageCollection : ActiveList<ContentPage, ContentPageCollection>
    {
        public ContentPageCollection() {}
    }
}
