/*
 * Starts the application: it moves the old configuration folder, sets up log4net from a config
 * file, logs a startup banner, shows the splash screen and then runs the main window. If the
 * migration fails, a dialog is shown and startup goes on. An exception that escapes the message
 * loop is logged as fatal and thrown again.
 */
using System;
using System.IO;

using System.Windows.Forms;
using log4net;
using System.Reflection;
using BriteDor;
using log4net.Util;
using log4net.Config;

namespace ElectronicJournalView
{
	static class Program
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(Program));

        /// <summary>
        /// Looks first in the user config directory and then in the application directory. If
        /// neither has the file, only a warning dialog is shown and log4net stays unconfigured, so
        /// later logger calls write nothing.
        /// </summary>
        private static void initLogger()
        {
            String logFileName = AppInfo.ConfigPath + LOG4NET_CONFIG_FILE;
            if ( !File.Exists( logFileName ))
                logFileName = AppInfo.StartupPath + LOG4NET_CONFIG_FILE;

            if (!File.Exists(logFileName))
            {
                String message = "No configuration file found for the log4net system, therefore the logging will not work.{0}" +
                    "The application expects the file '{1}' either in the application directory '{2}' or in the user/config directory '{3}'.{0}" +
                    "Hint: The installation file of the application includes a standard config file for the logging system, therefore reinstalling the software should solve the problem. If you know how to do so another option is to create a config file manually.";
                String caption = "Warning";
                MessageBox.Show(string.Format(message, "\n\n", LOG4NET_CONFIG_FILE, AppInfo.StartupPath, AppInfo.ConfigPath), caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // Set before Configure so the config file can refer to the config path while it is
                // being read.
                log4net.GlobalContext.Properties["ConfigPath"] = AppInfo.ConfigPath;
                XmlConfigurator.Configure(new System.IO.FileInfo(logFileName));
            }

        }

		private const string LOG4NET_CONFIG_FILE = "log4net.config";
		
		[STAThread]
		static void Main()
		{
            try {
                AppInfo.migrateOldCfgFolder();
            }
            catch (Exception e) {
                String message = "Error while migrating " + AppInfo.AssemblyProduct + " configuration folder. The configuration might be broken.\n\n" +
                    "Exception: " + e.ToString();
                MessageBox.Show(message, AppInfo.AssemblyProduct + " Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
            // Runs after the migration, so a log4net.config in the migrated config folder can
            // already be found.
            initLogger();

            logger.Info(string.Format("*** '{0}' ({1}) V {2} (Build {3}{4}) startup ({5}) ***",
                AppInfo.AssemblyProduct, AppInfo.LicenceIsValid? "Registered Version" : "Demo Version", 
                AppInfo.VersionMajorMinorRevisionAddOnString, AppInfo.AssemblyVersion.Build, AppInfo.Is64Bit ? ", 64bit": "", System.DateTime.Now.ToString()));

			try
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

                // The splash screen is shown before the main window's message loop starts.
                Splash.show();				
			    Application.Run(new MainWindow());
				

			}
			catch (Exception e)
			{
				// A bare throw keeps the original stack trace when the exception is passed on.
				logger.Fatal("Unhandled exception!", e);
				// make sure the exception is propagated to OS
				throw ; 
			}
		}
	}
}
