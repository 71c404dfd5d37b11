/*
 * Gathers application-wide facts and the licence state as static members. The static constructor
 * resolves the product name once, and that name is part of every registry key and of the per-user
 * configuration folder path. Registration and licence values are read from the registry on first
 * use and cached in static fields. Each setter writes through to the registry and clears the
 * cached licence verdict, so LicenceIsValid runs getLatestLicenceInfo again on its next read.
 * tryToSaveNewLicenceIfLicenceIsValid adopts a licence file that passes the checks, and
 * migrateOldCfgFolder moves an older all-users folder into the per-user folder and rewrites the
 * paths that pointed into it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using BriteDor;

namespace ElectronicJournalView
{
    /// <summary>
    /// All members are static, so the cached values below are shared by the whole process.
    /// </summary>
    class AppInfo
    {
        #region File name of configuration file
        private const string CONFIG_FILE_NAME = "config.xml";
        public static string ConfigFile
        {
            // ConfigPath already ends with a backslash, so the file name is appended directly;
            // reading it also creates the folder if it is missing.
            get { return ConfigPath + CONFIG_FILE_NAME; }
        }
        #endregion

        #region Short id of program
        private const string PROGRAM_SHORT_ID = "EJV";
        public static string ProgramShortId
        {
            get { return PROGRAM_SHORT_ID; }
        }
        #endregion

        #region Receipt line limit when used in demo mode
        private const int DEMO_RECEIPT_LINES_LIMIT = 100;
        public static int DemoReceiptLinesLimit
        {
            get { return DEMO_RECEIPT_LINES_LIMIT; }
        }
        #endregion

        #region Info about software-licence
        /// <summary>
        /// Fallback used when the assembly carries no AssemblyProductAttribute.
        /// </summary>
        const string DEFAULT_ASSEMBLY_PRODUCT = "EJV";

        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(AppInfo));

        /// <summary>
        /// Set once by the static constructor and then used to build every registry key and folder
        /// path in this class.
        /// </summary>
        private static string assemblyProduct = null;
        public static string AssemblyProduct
        {
            get { return assemblyProduct; }
        }

        /// <summary>
        /// Tri-state cache of the licence check. Null means not yet checked, or cleared by one of
        /// the registry setters. True or false is the last verdict stored by LicenceIsValid or
        /// tryToSaveNewLicenceIfLicenceIsValid.
        /// </summary>
        private static bool? licenceIsValid = null;

        /// <summary>
        /// Lazy caches for the registry values. A read that yields no string leaves the field null,
        /// so a value that is absent from the registry is looked up again on every get.
        /// </summary>
        private static string userNameInRegistry = null;
        private static string userEMailInRegistry = null;
        private static string userPhoneInRegistry = null;
        private static string userStreetAndNumberInRegistry = null;
        private static string userPostcodeInRegistry = null;
        private static string userCityInRegistry = null;
        private static string userCountryInRegistry = null;
        private static string userCompanyInRegistry = null;
        private static string userVatRegNoInRegistry = null;
        private static string distributorNameInRegistry = null;

        private static string licenceFileFullPathInRegistry = null;
        private static string licenceIDInRegistry = null;
        private static string licencedAssemblyVersionInRegistry = null;


        /// <summary>
        /// Runs before the first use of AppInfo. It reads AssemblyProductAttribute only from the
        /// executing assembly, not from inherited attributes, and if none is found it logs a
        /// warning and falls back to the default.
        /// </summary>
        static AppInfo()
        {
            // get assembly product
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
            if (attributes.Length == 0)
            {
                logger.Warn("Unable to get 'AssemblyProduct', using default value.");
                assemblyProduct = DEFAULT_ASSEMBLY_PRODUCT;
            }
            else
            {
                assemblyProduct = ((AssemblyProductAttribute)attributes[0]).Product.ToString();
            }


            
        }

        #region static OR GET VALUES
        /// <summary>
        /// A pointer size of 8 bytes means the current process runs as 64-bit, whatever the bitness
        /// of the operating system.
        /// </summary>
        public static bool Is64Bit
        {
            get { return IntPtr.Size == 8; }
        }

        /// <summary>
        /// Get the version which is defined in 'Properties'->'Assembly-Information'
        /// </summary>
        public static Version AssemblyVersion
        {
            get { return ExecutingAssembly.GetName().Version; }
        }

        public static Assembly ExecutingAssembly
        {
            get { return System.Reflection.Assembly.GetExecutingAssembly(); }
        }


        public static string VersionMajorMinorRevisionAddOnString
        {
            get
            {
                string format = "{0}.{1}.{2}{3}";
                return string.Format(format, AssemblyVersion.Major, AssemblyVersion.Minor, AssemblyVersion.Revision, Is64Bit ? " 64bit" : "");
            }
        }
        #endregion

        #region UserNameInRegistry
        /// <summary>
        /// This is the pattern shared by every registry-backed property below. Get reads the value
        /// under the product key once and caches it. Set clears licenceIsValid, updates the cache
        /// and writes through to the registry, so changing any of these values forces a fresh
        /// licence check.
        /// </summary>
        public static string UserNameInRegistry
        {
            get
            {
                if (userNameInRegistry == null)
                {
                    WindowsManagement winMgmt = new WindowsManagement();
                    userNameInRegistry = winMgmt.readValue("Software\\ZenteTia\\" + AssemblyProduct, "Name") as string;
                }
                return userNameInRegistry;
            }
            set
            {
                licenceIsValid = null;
                userNameInRegistry = value;
                WindowsManagement winMgmt = new WindowsManagement();
                winMgmt.setRegistryEntry("Software\\ZenteTia\\" + AssemblyProduct, "Name", userNameInRegistry);
            }
        }
        #endregion

        #region UserEMailInRegistry
        public static string UserEMailInRegistry
        {
            get
            {
                if (userEMailInRegistry == null)
                {
                    WindowsManagement winMgmt = new WindowsManagement();
                    userEMailInRegistry = winMgmt.readValue("Software\\ZenteTia\\" + AssemblyProduct, "Email") as string;
                }
                return userEMailInRegistry;
            }
            set
            {
                licenceIsValid = null;
                userEMailInRegistry = value;
                WindowsManagement winMgmt = new WindowsManagement();
                winMgmt.setRegistryEntry("Software\\ZenteTia\\" + AssemblyProduct, "Email", userEMailInRegistry);
            }
        }
        #endregion

        #region UserPhoneInRegistry
        public static string UserPhoneInRegistry
        {
            get
            {
                if (userPhoneInRegistry == null)
                {
                    WindowsManagement winMgmt = new WindowsManagement();
                    userPhoneInRegistry = winMgmt.readValue("Software\\ZenteTia\\" + AssemblyProduct, "Phone") as string;
                }
                return userPhoneInRegistry;
            }
            set
            {
                licenceIsValid = null;
                userPhoneInRegistry = value;
                WindowsManagement winMgmt = new WindowsManagement();
                winMgmt.setRegistryEntry("Software\\ZenteTia\\" + AssemblyProduct, "Phone", userPhoneInRegistry);
            }
        }
        #endregion

        #region UserStreetAndNumberInRegistry
        public static string UserStreetAndNumberInRegistry
        {
            get
            {
                if (userStreetAndNumberInRegistry == null)
                {
                    WindowsManagement winMgmt = new WindowsManagement();
                    userStreetAndNumberInRegistry = winMgmt.readValue("Software\\ZenteTia\\" + AssemblyProduct, "StreetAndNumber") as string;
                }
                return userStreetAndNumberInRegistry;
            }
            set
            {
                licenceIsValid = null;
                userStreetAndNumberInRegistry = value;
                WindowsManagement winMgmt = new WindowsManagement();
                winMgmt.setRegistryEntry("Software\\ZenteTia\\" + AssemblyProduct, "StreetAndNumber", userStreetAndNumberInRegistry);
            }
        }
        #endregion

        #region UserPostcodeInRegistry
        public static string UserPostcodeInRegistry
        {
            get
            {
                if (userPostcodeInRegistry == null)
                {
                    WindowsManagement winMgmt = new WindowsManagement();
                    userPostcodeInRegistry = winMgmt.readValue("Software\\ZenteTia\\" + AssemblyProduct, "Postcode") as string;
                }
                return userPostcodeInRegistry;
            }
            set
            {
                licenceIsValid = null;
                userPostcodeInRegistry = value;
                WindowsManagement winMgmt = new WindowsManagement();
                winMgmt.setRegistryEntry("Software\\ZenteTia\\" + AssemblyProduct, "Postcode", userPostcodeInRegistry);
            }
        }
        #endregion

        #region UserCityInRegistry
        public static string UserCityInRegistry
        {
            get
            {
                if (userCityInRegistry == null)
                {
                    WindowsManagement winMgmt = new WindowsManagement();
                    userCityInRegistry = winMgmt.readValue("Software\\ZenteTia\\" + AssemblyProduct, "City") as string;
                }
                return userCityInRegistry;
            }
            set
            {
                licenceIsValid = null;
                userCityInRegistry = value;
                WindowsManagement winMgmt = new WindowsManagement();
                winMgmt.setRegistryEntry("Software\\ZenteTia\\" + AssemblyProduct, "City", userCityInRegistry);
            }
        }
        #endregion

        #region UserCountryInRegistry
        public static string UserCountryInRegistry
        {
            get
            {
                if (userCountryInRegistry == null)
                {
                    WindowsManagement winMgmt = new WindowsManagement();
                    userCountryInRegistry = winMgmt.readValue("Software\\ZenteTia\\" + AssemblyProduct, "Country") as string;
                }
                return userCountryInRegistry;
            }
            set
            {
                licenceIsValid = null;
                userCountryInRegistry = value;
                WindowsManagement winMgmt = new WindowsManagement();
                winMgmt.setRegistryEntry("Software\\ZenteTia\\" + AssemblyProduct, "Country", userCountryInRegistry);
            }
        }
        #endregion

        #region UserCompanyInRegistry
        public static string UserCompanyInRegistry
        {
            get
            {
                if (userCompanyInRegistry == null)
                {
                    WindowsManagement winMgmt = new WindowsManagement();
                    userCompanyInRegistry = winMgmt.readValue("Software\\ZenteTia\\" + AssemblyProduct, "Company") as string;
                }
                return userCompanyInRegistry;
            }
            set
            {
                licenceIsValid = null;
                userCompanyInRegistry = value;
                WindowsManagement winMgmt = new WindowsManagement();
                winMgmt.setRegistryEntry("Software\\ZenteTia\\" + AssemblyProduct, "Company", userCompanyInRegistry);
            }
        }
        #endregion

        #region UserVatRegNoInRegistry
        public static string UserVatRegNoInRegistry
        {
            get
            {
                if (userVatRegNoInRegistry == null)
                {
                    WindowsManagement winMgmt = new WindowsManagement();
                    userVatRegNoInRegistry = winMgmt.readValue("Software\\ZenteTia\\" + AssemblyProduct, "VatRegNo") as string;
                }
                return userVatRegNoInRegistry;
            }
            set
            {
                licenceIsValid = null;
                userVatRegNoInRegistry = value;
                WindowsManagement winMgmt = new WindowsManagement();
                winMgmt.setRegistryEntry("Software\\ZenteTia\\" + AssemblyProduct, "VatRegNo", userVatRegNoInRegistry);
            }
        }
        #endregion

        #region DistributorNameInRegistry
        public static string DistributorNameInRegistry
        {
            get
            {
                if (distributorNameInRegistry == null)
                {
                    WindowsManagement winMgmt = new WindowsManagement();
                    distributorNameInRegistry = winMgmt.readValue("Software\\ZenteTia\\" + AssemblyProduct, "Distributor") as string;
                }
                return distributorNameInRegistry;
            }
            set
            {
                licenceIsValid = null;
                distributorNameInRegistry = value;
                WindowsManagement winMgmt = new WindowsManagement();
                winMgmt.setRegistryEntry("Software\\ZenteTia\\" + AssemblyProduct, "Distributor", distributorNameInRegistry);
            }
        }
        #endregion

        #region LicenceFileFullPathInRegistry
        /// <summary>
        /// Full path of the licence file as copied into the configuration folder by
        /// tryToSaveNewLicenceIfLicenceIsValid, or as rewritten by migrateOldCfgFolder.
        /// </summary>
        public static string LicenceFileFullPathInRegistry
        {
            get
            {
                if (licenceFileFullPathInRegistry == null)
                {
                    WindowsManagement winMgmt = new WindowsManagement();
                    licenceFileFullPathInRegistry = winMgmt.readValue("Software\\ZenteTia\\" + AssemblyProduct, "Licencefile") as string;
                }
                return licenceFileFullPathInRegistry;
            }
            set
            {
                licenceIsValid = null;
                licenceFileFullPathInRegistry = value;
                WindowsManagement winMgmt = new WindowsManagement();
                winMgmt.setRegistryEntry("Software\\ZenteTia\\" + AssemblyProduct, "Licencefile", licenceFileFullPathInRegistry);
            }
        }
        #endregion

        #region LicenceIDInRegistry
        /// <summary>
        /// Holds the getFileHash value of the stored licence file. getLatestLicenceInfo and
        /// oldLicenceAvailable both require the file at LicenceFileFullPathInRegistry to give this
        /// same value.
        /// </summary>
        public static string LicenceIDInRegistry
        {
            get
            {
                if (licenceIDInRegistry == null)
                {
                    WindowsManagement winMgmt = new WindowsManagement();
                    licenceIDInRegistry = winMgmt.readValue("Software\\ZenteTia\\" + AssemblyProduct, "LicenceID") as string;
                }
                return licenceIDInRegistry;
            }
            set
            {
                licenceIsValid = null;
                licenceIDInRegistry = value;
                WindowsManagement winMgmt = new WindowsManagement();
                winMgmt.setRegistryEntry("Software\\ZenteTia\\" + AssemblyProduct, "LicenceID", licenceIDInRegistry);
            }
        }
        #endregion

        #region LicencedAssemblyVersionInRegistry
        /// <summary>
        /// Stores the full AssemblyVersion string of the program that saved the licence.
        /// </summary>
        public static string LicencedAssemblyVersionInRegistry
        {
            get
            {
                if (licencedAssemblyVersionInRegistry == null)
                {
                    WindowsManagement winMgmt = new WindowsManagement();
                    licencedAssemblyVersionInRegistry = winMgmt.readValue("Software\\ZenteTia\\" + AssemblyProduct, "Version") as string;
                }
                return licencedAssemblyVersionInRegistry;
            }
            set
            {
                licenceIsValid = null;
                licencedAssemblyVersionInRegistry = value;
                WindowsManagement winMgmt = new WindowsManagement();
                winMgmt.setRegistryEntry("Software\\ZenteTia\\" + AssemblyProduct, "Version", licencedAssemblyVersionInRegistry);
            }
        }
        #endregion

        /// <summary>
        /// Get path to configuration- and update- files
        /// </summary>
        public static string ConfigPath
        {
            // Evaluated anew on every access. It builds the per-user, non-roaming application data
            // path with the vendor and product folders and a trailing backslash. If creating the
            // folder fails, the error is only logged and the path is still returned, so a caller
            // can receive a folder that does not exist.
            get
            {
                WindowsManagement wma = new WindowsManagement();
                string dirName = wma.GetNonRoamingUserApplicationDataDirectoryName() + "\\ZenteTia\\" + AssemblyProduct + "\\";

                if (!Directory.Exists(dirName))
                {
                    try
                    {
                        Directory.CreateDirectory(dirName);
                    }
                    catch (Exception ex)
                    {
                        logger.Error("Unable to create user directory '" + dirName + "'. Exception: " + ex.Message);
                    }
                }
                return dirName;
            }
        }

        /// <summary>
        /// Get the path of the directory where the program is running 
        /// Apllication.StartupPath gives you the path without the last '\' (backslash) so it will be given in this function
        /// </summary>
        public static string StartupPath
        {
            get
            {
                return Application.StartupPath + "\\";
            }
        }

        /// <summary>
        /// The full check runs only while the cache is null. After that the cached verdict is
        /// returned until a registry setter clears it. The "?? false" only unwraps the nullable,
        /// because the cache has just been set.
        /// </summary>
        public static bool LicenceIsValid
        {
            get
            {
                if (licenceIsValid == null)
                {
                    licenceIsValid = getLatestLicenceInfo();
                }
                return licenceIsValid ?? false;
            }
        }

        /// <summary>
        /// Checks the licence recorded in the registry the same way as getLatestLicenceInfo, but
        /// without the major-version comparison, and reports the version the licence was issued
        /// for. userName and userEMail are returned even when the check fails, while appVersion
        /// stays empty unless every step passes.
        /// </summary>
        public static bool oldLicenceAvailable(out string appVersion, out string userName, out string userEMail)
        {
            appVersion = String.Empty;
            userName = UserNameInRegistry;
            userEMail = UserEMailInRegistry;

            string pathToLicenceFile = LicenceFileFullPathInRegistry;
            string licenceID = LicenceIDInRegistry;

            // All four registry values must be present; if any of them is null, no earlier licence
            // is reported.
            if (userName != null && userEMail != null && pathToLicenceFile != null && licenceID != null)
            {
                if (File.Exists(pathToLicenceFile))
                {
                    SecretFile sf = new SecretFile(new RijndaelManaged());
                    String fileHash = sf.getFileHash(pathToLicenceFile);

                    // A licence file that now gives a different value from the one stored in the
                    // registry fails here.
                    if (fileHash == licenceID)
                    {
                        if (sf.checkLicence(pathToLicenceFile, userName, userEMail, AssemblyProduct, ExecutingAssembly))
                        {
                            // Read only after checkLicence has passed on the same SecretFile
                            // instance, the same order used in checkLicenceWithVersionNumberCheck.
                            SecretFile.LicenceInfomation info = sf.getLicenceInformations();
                            appVersion = info.ProgramVersion;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary />
        /// <returns>
        /// TRUE - licence is valid. FALSE - licence is NOT vaild
        /// </returns>
        public static bool tryToSaveNewLicenceIfLicenceIsValid(string pathToNewLicenceFile, string userName, string userEMail)
        {
            // Validates a licence file chosen by the caller and adopts it only if it passes. It
            // copies the file into ConfigPath, overwriting a file of the same name, and then
            // stores the version, the user data, the new path and the hash of the copy in the
            // registry.
            SecretFile sf = new SecretFile(new RijndaelManaged());


            /* the licence must be valid for the userName, userEMail and this service version */
            if (checkLicenceWithVersionNumberCheck(sf, pathToNewLicenceFile, userName, userEMail))
            {
                // Keeps the text after the last backslash. For "D:\keys\ejv.lic", LastIndexOf
                // gives 7, so the start is 8 and the length is 15 - 7 - 1 = 7, which yields
                // "ejv.lic". A path with no backslash gives -1, so the whole string is kept.
                string newFileName = pathToNewLicenceFile.Substring(pathToNewLicenceFile.LastIndexOf("\\") + 1, pathToNewLicenceFile.Length - pathToNewLicenceFile.LastIndexOf("\\") - 1);

                string fileName = ConfigPath + newFileName;
                File.Copy(pathToNewLicenceFile, fileName, true);

                LicencedAssemblyVersionInRegistry = AssemblyVersion.ToString();

                UserNameInRegistry = userName;
                UserEMailInRegistry = userEMail;

                LicenceFileFullPathInRegistry = fileName;

                // The hash is taken from the copy, because the copy is the path that
                // getLatestLicenceInfo checks later.
                LicenceIDInRegistry = sf.getFileHash(fileName);

                bool returnValue = true;
                // Each registry setter above clears licenceIsValid, so the verdict can only be
                // cached after all of them have run.
                licenceIsValid = returnValue;
                return returnValue;
            }
            else
                return false;
        }

        #region migrateOldCfgFolder
        /// <summary>
        /// If the version update is from an earlier version to v1.2.0.0 the path of the configfile must be changed
        /// from 'AllUsersApplicationData' to 'NonRoamingUserApplicationData'
        /// If in the 'AllUsersApplicationData' there is 'EJournalView' and in NonRoamingUserApplicationData isn't
        /// EJournalView': copy all from AllUsersApplicationData' to 'NonRoamingUserApplicationData'
        /// </summary>
        public static void migrateOldCfgFolder()
        {
            // Works on the two directory names directly instead of reading ConfigPath, because
            // reading ConfigPath would create the per-user folder and the move condition below
            // would then never hold.
            WindowsManagement wm = new WindowsManagement();

            string allUserDir = wm.GetAllUserApplicationDataDirectoryName() + "\\ZenteTia\\" + AssemblyProduct + "\\";
            string nonRoamingDir = wm.GetNonRoamingUserApplicationDataDirectoryName() + "\\ZenteTia\\" + AssemblyProduct + "\\";

            if (Directory.Exists(allUserDir) && !Directory.Exists(nonRoamingDir))
            {
                // Returns a map from each old full file path to its new full path.
                Dictionary<string, string> movedDatabaseFiles = moveDirectory(allUserDir, nonRoamingDir);

                /* update config file */
                ConfigurationWrapper config = Configuration.loadConfiguration<ConfigurationWrapper>(ConfigFile);
                // Rewrites the current database file and each history entry whose stored path
                // equals a moved file's old full path exactly. Paths written differently, for
                // example with other letter case, are left unchanged.
                foreach (String key in movedDatabaseFiles.Keys)
                {
                    if (key == config.databaseFileName)
                    {
                        config.databaseFileName = movedDatabaseFiles[key];
                    }
                    for (int i = 0; i < config.databaseFileNameHistory.Count; ++i)
                    {
                        if (key == config.databaseFileNameHistory[i])
                        {
                            config.databaseFileNameHistory[i] = movedDatabaseFiles[key];
                        }
                    }
                }

                // Everything in the old folder has been copied by now, so it is deleted with its
                // subfolders; a failure, such as a file still in use, is only logged.
                try
                {
                    /* delete all old directories */
                    Directory.Delete(allUserDir, true);
                }
                catch (Exception ex)
                {
                    logger.Warn("Unable to delete directory '" + allUserDir + "'. Exception: " + ex.Message);
                }

                // Moves the licence path along with the folder. For example, an old-folder path
                // ending in "lic.dat" becomes the new folder plus "lic.dat". The setter also
                // clears the cached licence verdict.
                string licenceFileName = LicenceFileFullPathInRegistry;
                if (licenceFileName != null && licenceFileName.StartsWith(allUserDir))
                {
                    licenceFileName = (nonRoamingDir + licenceFileName.Remove(0, allUserDir.Length));
                    LicenceFileFullPathInRegistry = licenceFileName;
                }


                // Writes back the database paths that were changed above.
                config.saveConfiguration();
            }
        }
        #endregion


        #region private functions
        /// <summary>
        /// Moves a folder tree by copying each file and then deleting its source, recursing into
        /// subfolders and merging their path maps into one. CopyTo without overwrite throws if a
        /// target file already exists. A source file that cannot be deleted is only logged, so it
        /// stays behind while its copy is still listed in the map.
        /// </summary>
        private static Dictionary<string, string> moveDirectory(string sourceDirName, string destinationDirName)
        {
            Dictionary<string, string> fileNameMapping = new Dictionary<string, string>(); // old name --> new name

            DirectoryInfo dir = new DirectoryInfo(sourceDirName);

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException("Source directory not found: " + sourceDirName);
            }

            // If the destination directory doesn't exist, create it. 
            if (!Directory.Exists(destinationDirName))
            {
                Directory.CreateDirectory(destinationDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                FileInfo newFile = file.CopyTo(Path.Combine(destinationDirName, file.Name));
                // Read-only is cleared on each copy so that it can be changed or deleted later.
                if (newFile.IsReadOnly)
                {
                    newFile.IsReadOnly = false;
                }
                fileNameMapping.Add(file.FullName, newFile.FullName);

                try
                {
                    file.Delete();
                }
                catch (Exception ex)
                {
                    logger.Warn("Unable to delete file '" + file.FullName + "'. Exception: " + ex.Message);
                }
            }

            // Get dirs recursively and copy them to the new location.
            DirectoryInfo[] dirs = dir.GetDirectories();
            foreach (DirectoryInfo subdir in dirs)
            {
                Dictionary<string, string> tmpMapping = moveDirectory(subdir.FullName, Path.Combine(destinationDirName, subdir.Name));
                foreach (string key in tmpMapping.Keys)
                {
                    fileNameMapping.Add(key, tmpMapping[key]);
                }
            }
            return fileNameMapping;
        }
        #endregion

        /// <summary>
        /// Runs the same presence, file and hash checks as oldLicenceAvailable, then finishes with
        /// checkLicenceWithVersionNumberCheck, so a licence issued for a lower major version counts
        /// as invalid.
        /// </summary>
        private static bool getLatestLicenceInfo()
        {
            string userName = UserNameInRegistry;
            string userEmail = UserEMailInRegistry;
            string pathToLicenceFile = LicenceFileFullPathInRegistry;
            string licenceID = LicenceIDInRegistry;


            if (userName != null && userEmail != null && pathToLicenceFile != null && licenceID != null)
            {
                if (File.Exists(pathToLicenceFile))
                {
                    SecretFile sf = new SecretFile(new RijndaelManaged());
                    String fileHash = sf.getFileHash(pathToLicenceFile);

                    if (fileHash == licenceID)
                        return checkLicenceWithVersionNumberCheck(sf, pathToLicenceFile, userName, userEmail);
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts a licence only if checkLicence passes for this user, e-mail and product, and the
        /// major part of the licence's ProgramVersion is at least the running major version. For
        /// example, a licence for "3.0" with app version 3.2 passes because 3 &gt;= 3, while
        /// "2.5.1" with app version 3.0 fails and is logged.
        /// </summary>
        private static bool checkLicenceWithVersionNumberCheck(SecretFile secFile, String pathToLicenceFile, String username, String email)
        {
            // check with given user data
            if (secFile.checkLicence(pathToLicenceFile, username, email, AssemblyProduct, ExecutingAssembly))
            {
                SecretFile.LicenceInfomation info = secFile.getLicenceInformations();

                // check whether the licenced version is at least the service version
                string[] licencedVersionParts = info.ProgramVersion.Split('.');
                if (licencedVersionParts.Length > 0)
                {
                    int licenceMajorVersion = 0;
                    if (Int32.TryParse(licencedVersionParts[0], out licenceMajorVersion))
                    {
                        int serviceMajorVersion = AssemblyVersion.Major;

                        if (licenceMajorVersion >= serviceMajorVersion)
                            return true;
                    }
                }
                // Reached when the licence's major version is lower than the program's, and also
                // when its first part is not a number.
                logger.Warn(String.Format("Licence seems to be valid, but for an incorrect version of the application. Licenced version: {0}, Application version: {1}", info.ProgramVersion, AssemblyVersion.ToString()));
            }
            return false;
        }
        #endregion
    }
}
