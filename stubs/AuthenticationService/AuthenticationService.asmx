<%@ WebService Language="C#" Class="AuthenticationStandIn.AuthenticationService" %>
// Stand-in for the corporate sign-in web service. Authenticate answers true only when the user
// name and password carried with the call (the WSE stand-in sends them as HTTP Basic
// credentials) match an entry of the short list below.
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.Services;

namespace AuthenticationStandIn
{
    [WebService(Namespace = "http://authservice.example/services/employee/Authentication/")]
    public class AuthenticationService : WebService
    {
        private static readonly Dictionary<string, string> accounts = new Dictionary<string, string>
        {
            { @"corpdomain\admin", "admin-pass" },
            { @"corpdomain\areaadmin", "areaadmin-pass" },
            { @"corpdomain\user", "user-pass" },
            { @"corpdomain\stranger", "stranger-pass" }
        };

        [WebMethod]
        public bool Authenticate(string ConsumerApplicationID)
        {
            string header = Context.Request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Basic "))
                return false;
            string[] credentials = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(new[] { ':' }, 2);
            string password;
            return credentials.Length == 2 && accounts.TryGetValue(credentials[0], out password) && password == credentials[1];
        }
    }
}
