/*
 * Attribute that tags a class with a display name for a layout and the template file behind it.
 * AllowMultiple lets one class carry several such pairs, and both values are fixed at construction
 * and read-only afterwards.
 */
using System;

namespace RalvoLio.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class PageLayoutInfo : Attribute
    {
        private string _displayName;
        private string _templateName;

        public string DisplayName
        {
            get { return _displayName; }
        }

        public string TemplateName
        {
            get { return _templateName; }
        }

        public PageLayoutInfo(string displayName, string templateName)
        {
            _displayName = displayName;
            _templateName = templateName;
        }
    }
}
