using System.Configuration;
using System;

namespace RalvoLio.Helpers
{
    /// <summary>
    /// Provides helper applicaton configuration and settings values.
    /// </summary>
    public static class EnvironmentHelper
    {
        /// <summary>
        /// Provides configuration value for CkFinderLicenseName
        /// </summary>
        /// <returns>CkFinderLicenseName</returns>
        public static string CkFinderLicenseName()
        {
            // Returns null when the key is not in the application settings; the other string
            // settings here behave the same way.
            return ConfigurationManager.AppSettings["CkFinderLicenseName"];
        }

        /// <summary>
        /// Provides configuration value for CkFinderLicenseKey
        /// </summary>
        /// <returns>CkFinderLicenseKey</returns>
        public static string CkFinderLicenseKey()
        {
            return ConfigurationManager.AppSettings["CkFinderLicenseKey"];
        }

        /// <summary>
        /// Provides configuration value for UseImpersonation
        /// </summary>
        /// <returns>UseImpersonation</returns>
        public static bool UseImpersonation()
        {
            // Boolean.Parse throws if the setting is missing or is not "true" or "false", in any
            // letter case.
            return Boolean.Parse(ConfigurationManager.AppSettings["UseImpersonation"]);
        }

        /// <summary>
        /// Provides configuration value for ImpersonateUserDomain
        /// </summary>
        /// <returns>ImpersonateUserDomain</returns>
        public static string ImpersonateUserDomain()
        {
            return ConfigurationManager.AppSettings["ImpersonateUserDomain"];
        }

        /// <summary>
        /// Provides configuration value for ImpersonateUserLogin
        /// </summary>
        /// <returns>ImpersonateUserLogin</returns>
        public static string ImpersonateUserLogin()
        {
            return ConfigurationManager.AppSettings["ImpersonateUserLogin"];
        }

        /// <summary>
        /// Provides configuration value for ImpersonateUserPassword
        /// </summary>
        /// <returns>ImpersonateUserPassword</returns>
        public static string ImpersonateUserPassword()
        {
            return ConfigurationManager.AppSettings["ImpersonateUserPassword"];
        }
    }
}
