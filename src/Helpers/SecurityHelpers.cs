using System;
using System.Collections.Generic;
using System.Web.SessionState;
using RalvoLio.Data;
using SubSonic;

namespace RalvoLio.Helpers
{
    /// <summary>
    /// Provides helper functions for the webapplication.
    /// </summary>
    public class SecurityHelpers
    {
        /// <summary>
        /// Logs the specified user in, if the user can authenticate (he exists in the database and the login and password
        /// are correct). Session keys Userid and AreasAdministered are set if the login was valid;
        /// </summary>
        /// <param name="login">Login name of the user</param>
        /// <param name="password">Password of the user</param>
        /// <returns></returns>
        public static bool LoginUser(HttpSessionState session, string login, string password)
        {
            // Stays false when no local user has this login, so the remote service is only called
            // for known users.
            bool loginSuccessful = false;
            User user = DB.Select()
                .From(Tables.User)
				.Where(User.LoginColumn).IsEqualTo(login)
				.ExecuteSingle<User>();

            if (user != null)
            {
                // Session keys are only set after remote authentication succeeds.
                loginSuccessful = AuthenticateUser(login, password);
                if (loginSuccessful)
                {
                    // Add user's ID to session
                    session["UserId"] = user.Id;
                    // Add the indicator of system administrator if available
                    session["IsSystemAdministrator"] = user.IsSystemAdministrator;

                    // Get the list of administered areas, and add to seesion.
                    AreaAdministratorCollection areas = DB.Select()
                        .From(Tables.AreaAdministrator)
                        .Where(AreaAdministrator.UserIdColumn).IsEqualTo(user.Id)
                        .ExecuteAsCollection<AreaAdministratorCollection>();
                    // Duplicate area rows collapse into one entry; the list holds nullable ints so
                    // it matches the int? taken by IsAreaAdministrator.
                    List<int?> areasAdministered = new List<int?>();

                    foreach (AreaAdministrator a in areas)
                    {
                        if (!areasAdministered.Contains(a.AreaId))
                        {
                            areasAdministered.Add(a.AreaId);
                        }
                    }

                    session["AreasAdministered"] = areasAdministered;
                }
            }
            return loginSuccessful;
        }

        /// <summary>
        /// Logs the user out.
        /// </summary>
        public static void LogoutUser(HttpSessionState session)
        {
            // Removes exactly the keys that LoginUser sets, so every rights check then fails.
            session.Remove("UserId");
            session.Remove("IsSystemAdministrator");
            session.Remove("AreasAdministered");
        }

        /// <summary>
        /// Gets the Id of the currently logged in user, from the session.
        /// </summary>
        /// <returns>Id of the currently logged in user, if any. Null if there is no user logged in (i.e. session key
        /// is absent or null), or the key is corrupted (i.e. exists but is not an integer).</returns>
        public static int? GetLoggedInUserId(HttpSessionState session)
        {
            int? userId;
            userId = null;

            // Treats a value that does not parse as an integer the same as an absent one and
            // returns null.
            if (session["UserId"] != null)
            {
                int id = 0;
                if (int.TryParse(session["UserId"].ToString(), out id))
                {
                    userId = new int?(id);
                }
            }
            return userId;
        }

        /// <summary>
        /// Gets a value indicating whether there is a logged in user (session key is not null and not empty).
        /// </summary>
        /// <returns>True if there is a currently logged in user, false otherwise.</returns>
        public static bool IsLoggedInUser(HttpSessionState session)
        {
            if (session["UserId"] != null && 
                session["UserId"].ToString() != "")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating whether currently logged in user (if any) is system administrator, i.e.
        /// session key IsSystemAdministrator is set and true.
        /// </summary>
        /// <returns>True if the currently logged in user is system administrator, false otherwise.</returns>
        public static bool IsSystemAdministrator(HttpSessionState session)
        {
            // The cast requires the stored value to be a bool; a missing key means not an
            // administrator.
            if (session["IsSystemAdministrator"] != null && (bool)session["IsSystemAdministrator"])
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating whether the currently logged in user is an administrator for the
        /// specified area.
        /// </summary>
        /// <param name="areaId">The ID of the area whose administrator status we should check</param>
        /// <returns>True if the user is an administrator for the specified area, false otherwise.</returns>
        public static bool IsAreaAdministrator(HttpSessionState session, int? areaId)
        {
            // With no list in the session, as after logout, the user administers no area; a null
            // areaId only matches if the list has a null entry.
            if (session["AreasAdministered"] != null)
            {
                List<int?> areasAdministered = (List<int?>)session["AreasAdministered"];

                if (areasAdministered.Contains(areaId))
                {
                    return true;
                }
            }
            return false;
        }

        #region Private methods

        /// <summary>
        /// Authenticate a user against the web service, presenting credentials.
        /// </summary>
        /// <param name="login">The login name of the user to validate</param>
        /// <param name="password">The password of the user to validate</param>
        /// <returns>True if login succeeded, otherwise false.</returns>
        private static bool AuthenticateUser(string login, string password)
        {
            AuthenticationService webService = new AuthenticationService();
            Microsoft.Web.Services3.Design.UsernameTokenProvider tokenProvider =
                new Microsoft.Web.Services3.Design.UsernameTokenProvider(@"corpdomain\" + login, password);

            // prepare policy
            Microsoft.Web.Services3.Design.UsernameOverTransportAssertion policyAssertion
                = new Microsoft.Web.Services3.Design.UsernameOverTransportAssertion();

            policyAssertion.UsernameTokenProvider = tokenProvider;
            policyAssertion.ServiceActor = "http://auth.example/security/webservicesecurity";
            webService.SetPolicy(new Microsoft.Web.Services3.Design.Policy(policyAssertion));

            // call service method
            try
            {
                if (webService.Authenticate("ENCFORM"))
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        #endregion
    }
}
