/*
 * Exposes the application's configuration as static read-only properties nested in ConfigSettings.
 * Each property reads appSettings or connectionStrings again on every access, with no caching.
 * Numeric values are parsed at read time, so a bad entry only fails when that property is first
 * used.
 */
using System.Configuration;
using System.Linq;

namespace CalveRix.Erp.Processor
{
    class Settings
    {
        internal class ConfigSettings
        {
            /// <summary>
            /// Gets the value from the web.config
            /// Example: 
            ///     <configuration>
            ///       <appSettings>
            ///         <add key="ImagesSourcePath" value="D:\tmp\ERPImages\From\"/>
            ///         <add key="ImagesDestinationPath" value="D:\tmp\ERPImages\To\"/>
            ///         <add key="ImageMaxWidth" value="210"/>
            ///         <add key="ImageMaxHeight" value="280"/>
            ///         <add key ="SecurityCode" value="YOUR_SECURITY_CODE" />
            ///         <add key ="WebshopId" value="1" />
            ///       </appSettings>
            ///     </configuration>
            /// </summary>
            internal static string ImagesSourcePath { get { return ConfigurationManager.AppSettings["ImagesSourcePath"]; } }
            internal static string ImagesDestinationPath { get { return ConfigurationManager.AppSettings["ImagesDestinationPath"]; } }
            /// <summary>
            /// int.Parse throws FormatException for a non-numeric value such as "210px". When the
            /// key is absent, AppSettings yields null and int.Parse throws ArgumentNullException.
            /// ImageMaxHeight and WebshopId behave the same way.
            /// </summary>
            internal static int ImageMaxWidth { get { return int.Parse(ConfigurationManager.AppSettings["ImageMaxWidth"]); } }
            internal static int ImageMaxHeight { get { return int.Parse(ConfigurationManager.AppSettings["ImageMaxHeight"]); } }
            internal static string SecurityCode { get { return ConfigurationManager.AppSettings["SecurityCode"]; } }
            internal static int WebshopId { get { return int.Parse(ConfigurationManager.AppSettings["WebshopId"]); } }
            /// <summary>
            /// This reads the connectionStrings section, not appSettings. If no entry is named
            /// ConnectionString, the indexer returns null and reading .ConnectionString throws
            /// NullReferenceException.
            /// </summary>
            internal static string ConnectionString { get { return ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString; } }
            /// <summary>
            /// These string settings simply return null when their key is missing; no exception is
            /// raised.
            /// </summary>
            internal static string FTPServer { get { return ConfigurationManager.AppSettings["FTPServer"]; } }
            internal static string FtpUsername { get { return ConfigurationManager.AppSettings["FtpUsername"]; } }
            internal static string FtpPassword { get { return ConfigurationManager.AppSettings["FtpPassword"]; } }
            internal static string FtpFolder { get { return ConfigurationManager.AppSettings["FtpFolder"]; } }
            internal static string ClearCacheUrl { get { return ConfigurationManager.AppSettings["ClearCacheUrl"]; } }
        }
    }
}
