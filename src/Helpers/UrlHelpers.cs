/*
 * Returns the application's virtual path without a trailing slash, so a root of "/" becomes "" and
 * paths like "/Images/..." can be appended directly.
 */
using System;
using System.Web;

namespace RalvoLio.Helpers
{
    public class UrlHelpers
    {
        public static string GetWebRoot(HttpRequest request)
        {
            return request.ApplicationPath.TrimEnd('/');
        }
    }
}
