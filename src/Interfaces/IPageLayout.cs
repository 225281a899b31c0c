using System.Collections.Generic;

namespace RalvoLio.Interfaces
{
    /// <summary>
    /// A page layout control (ContentTemplates/*.ascx) that shows and edits the named sections of
    /// a content page.
    /// </summary>
    public interface IPageLayout
    {
        ContentPageMode PageMode { get; set; }

        void LoadContentSections(Dictionary<string, string> contentSections);

        Dictionary<string, string> SaveContentSections();
    }
}
