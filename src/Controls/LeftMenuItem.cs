/*
 * One node of the left menu tree, holding a page's title, ids, position, area flag and child
 * nodes. ToHtml renders the node and, recursively, its children as nested list items linking to
 * Default.aspx. CompareTo orders nodes by Position so List.Sort can arrange siblings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace RalvoLio.Controls
{
    public class LeftMenuItem: IComparable
    {
        private List<LeftMenuItem> _childItems = new List<LeftMenuItem>();

        private string _title;
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        private int? _areaId;
        public int? AreaId
        {
            get { return _areaId; }
            set { _areaId = value; }
        }

        private int? _pageId;
        public int? PageId
        {
            get { return _pageId; }
            set { _pageId = value; }
        }

        private int _position;
        public int Position
        {
            get { return _position; }
            set { _position = value; }
        }

        private bool _isArea;
        public bool IsArea
        {
            get { return _isArea; }
            set { _isArea = value; }
        }

        public List<LeftMenuItem> ChildItems
        {
            get { return _childItems; }
            set { _childItems = value; }
        }

        public string ToHtml(int currentPageId, bool showActionMenu)
        {
            StringBuilder html = new StringBuilder();

            if (_isArea)
            {
                html.Append("<li class=\"area_item\">");
            }
            else
            {
                html.Append("<li>");
            }

            // Comparing int with int? is false when PageId is null, so such an item is never
            // marked current.
            if (currentPageId == _pageId)
            {
                html.Append(string.Format("<a id=\"current\" href=\"{0}/Default.aspx?page_id={1}\">", Helpers.UrlHelpers.GetWebRoot(HttpContext.Current.Request), _pageId.ToString()));
            }
            else
            {
                html.Append(string.Format("<a href=\"{0}/Default.aspx?page_id={1}\">", Helpers.UrlHelpers.GetWebRoot(HttpContext.Current.Request), _pageId.ToString()));
            }

            html.Append(HttpUtility.HtmlEncode(_title));

            html.Append("</a>");

            // The hidden input carries the page id next to the action button image; the same flag
            // is passed unchanged to every child below.
            if (showActionMenu)
            {
                html.Append(string.Format("<input type=\"hidden\" value=\"{0}\" />", _pageId));

                html.Append(string.Format("<img class=\"action_menu_button\" src=\"{0}/Images/arrow_right.gif\" width=\"16px\" height=\"16px\" />", Helpers.UrlHelpers.GetWebRoot(HttpContext.Current.Request)));
            }

            // Sorts the child list in place on each render, so the stored order changes as a side
            // effect; with no children no nested ul is written.
            _childItems.Sort();
            if (_childItems.Count > 0)
            {
                html.Append("<ul>");
                foreach (LeftMenuItem item in _childItems)
                {                    
                    html.Append(item.ToHtml(currentPageId, showActionMenu));                    
                }
                html.Append("</ul>");
            } 
            
            html.Append("</li>");

            return html.ToString();

        }

        #region IComparable Members

        /// <summary>
        /// Orders by ascending Position: 2 against 5 gives a negative result, so 2 comes first.
        /// Anything that is not a LeftMenuItem, including null, throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is LeftMenuItem)
            {
                LeftMenuItem otherTemperature = (LeftMenuItem)obj;

                return Position.CompareTo(otherTemperature.Position);
            }
            else
                throw new ArgumentException("Object is not a Temperature");
        }

        #endregion
    }
}
