using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ElectronicJournalView
{
    /**
     * This class is the Configuration holder. It provides the basic loading and saving
     * mechanism that can be extended.
     */
    //@see http://msdn.microsoft.com/de-de/library/aa730869(v=vs.80).aspx
    public abstract class Configuration
    {

        /// <summary>
        /// The read and write paths are kept apart so a configuration can be loaded from one file
        /// and saved to another. Only loadConfiguration sets them.
        /// </summary>
        private String configFileNameRead;
        private String configFileNameWrite;

        protected Configuration()
        {
        }

        /**
         * This finalizer tries to automatically save the config when
         * its object is garbage collected.
         */
        ~Configuration()
        {
            // The finalizer saves only if saveConfiguration was never called. Any earlier call
            // counts, even one that failed or had no write path.
            if (!triedToSaveConfigurationAtLeastOnce)
                saveConfiguration();
        }

        /// <summary>
        /// saveConfiguration sets this before it attempts the write, so the finalizer never saves a
        /// second time.
        /// </summary>
        private bool triedToSaveConfigurationAtLeastOnce = false;

        /**
         * Loads the configuration with XML de-serialization, by using the same
         * filename for read and write of the XML structure.
         */
        public static CONF_WRAPPER loadConfiguration<CONF_WRAPPER>(String configFileName) where CONF_WRAPPER : Configuration
        {
            return loadConfiguration<CONF_WRAPPER>(configFileName, configFileName);
        }

        /**
         * Loads the configuration with XML de-serialization, by using 2 filenames for
         * read and write in the configuration.
         */
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(Configuration));

        /// <summary>
        /// Any exception while opening or deserializing the read file falls back to a default
        /// instance. That covers a missing file, a locked file and malformed XML. A file that
        /// exists but could not be read is not overwritten by that instance.
        /// ConfigurationFileException is thrown only when the type has no public parameterless
        /// constructor.
        /// </summary>
        public static CONF_WRAPPER loadConfiguration<CONF_WRAPPER>(String configFileNameRead, String configFileNameWrite) where CONF_WRAPPER : Configuration
        {
            XmlSerializer applicationConfigurationSerializer = new XmlSerializer(typeof(CONF_WRAPPER));
            CONF_WRAPPER applicationConfiguration = null;
            try
            {
                // FileMode.Open throws when the file is missing, which sends a first run into the
                // default-instance path below.
                using (FileStream fileStream = new FileStream(configFileNameRead, FileMode.Open,
                    FileAccess.Read))
                    applicationConfiguration = (CONF_WRAPPER)applicationConfigurationSerializer.Deserialize(fileStream);
            }
            catch (Exception e)
            {
                // Saving the defaults over a file that is there but locked or malformed would
                // replace the user's settings and profiles, so that instance gets no write path.
                if (File.Exists(configFileNameRead) && configFileNameWrite == configFileNameRead)
                    configFileNameWrite = null;
                logger.Warn("Could not load config file '" + configFileNameRead
                        + "', using default instance. IMPORTANT: This is to be expected at the first run of the application" +
                            " (or the first use of an application part with its own configuration file), because some config files" +
                            " don't exist in the beginning; they are created when needed.", e);
                // Type.EmptyTypes selects the public parameterless constructor, the same one
                // XmlSerializer itself needs.
                ConstructorInfo constructor = typeof(CONF_WRAPPER).GetConstructor(Type.EmptyTypes);
                if (constructor == null)
                {
                    throw new ConfigurationFileException(
                            "Unable to load configuration from file and unable to create default configuration instance due to missing default constructor. At least the second should not happen.");
                }
                applicationConfiguration = (CONF_WRAPPER)constructor.Invoke(new Object[] { });
            }
            // Both paths are assigned after deserialization. Private fields are not written by
            // XmlSerializer, so the paths never come from the XML content.
            applicationConfiguration.configFileNameRead = configFileNameRead;
            applicationConfiguration.configFileNameWrite = configFileNameWrite;
            return applicationConfiguration;
        }

        /**
         * Does the saving of the configuration with XML serialization.
         * If some exception is thrown while saving, this exception is logged
         * and not passed on to the caller.
         */
        public void saveConfiguration()
        {
            // The flag is set before the null check, so a configuration without a write path still
            // counts as saved for the finalizer.
            triedToSaveConfigurationAtLeastOnce = true;
            // An instance not created through loadConfiguration has no write path and is never
            // written.
            if (configFileNameWrite != null)
            {
                // Serializing this.GetType() writes the concrete subclass, including its public
                // fields such as a profile list.
                XmlSerializer applicationConfigurationSerializer = new XmlSerializer(this.GetType());
                try
                {
                    // FileMode.Create truncates an existing file before serialization starts.
                    using (FileStream fileStream = new FileStream(configFileNameWrite, FileMode.Create))
                        applicationConfigurationSerializer.Serialize(fileStream, this);
                }
                catch (Exception e)
                {
                    // Save errors are only logged; callers, including the finalizer, get no
                    // exception.
                    logger.Error("Exception while trying to save configuration!", e);
                }
            }
        }

        [Serializable]
        public class ConfigurationFileException : Exception
        {
            public ConfigurationFileException(string message)
                : base(message)
            {
            }

            public ConfigurationFileException(string message, Exception innerException)
                : base(message, innerException)
            {
            }
        }

    }

    /**
     * This is a special class that represents a Configuration that contains single Profiles.
     * This makes it possible to change settings for the complete software from profile to
     * profile.
     */
    public abstract class ConfigurationProfile<PROFILE> : Configuration
    {

        protected ConfigurationProfile()
        {
        }

        // interface
        protected abstract PROFILE getProfile(String key);

        public abstract List<String> getProfileKeys();

        public abstract void saveCurrentSettingToProfile(String key);

        public abstract void deleteProfile(String key);

        public abstract void addOrUpdateProfile(PROFILE profile);

        // specific implementation //

        public delegate void ProfileChange(PROFILE profile);

        /// <summary>
        /// Both events are private, so subscribers can only be attached in pairs through
        /// addProfileListenerAndProvider.
        /// </summary>
        private event ProfileChange onProfileChange;

        public delegate PROFILE GetCurrentProfileSettings();

        private event GetCurrentProfileSettings onGetCurrentProfileSettings;

        /// <summary>
        /// This stays null until changeOrUpdateProfile receives a key; getCurrentProfile then looks
        /// up a null key.
        /// </summary>
        private String currentKey = null;

        /**
         * Tells all listeners that a profile does update.
         */
        public void changeOrUpdateProfile(String key = null)
        {
            // Called without a key, this keeps the current key and only notifies the listeners
            // again.
            if (key != null)
                currentKey = key;
            if (onProfileChange != null)
                onProfileChange(getCurrentProfile());
        }

        public String getCurrentProfileKey()
        {
            return currentKey;
        }

        public void saveCurrentSettingToProfile()
        {
            saveCurrentSettingToProfile(currentKey);
        }

        public void addProfileListenerAndProvider(ProfileChange profileChange, GetCurrentProfileSettings getCurrentProfileSettings)
        {
            onProfileChange += profileChange;
            onGetCurrentProfileSettings += getCurrentProfileSettings;
        }

        public void removeProfileListenerAndProvider(ProfileChange profileChange, GetCurrentProfileSettings getCurrentProfileSettings)
        {
            onProfileChange -= profileChange;
            onGetCurrentProfileSettings -= getCurrentProfileSettings;
        }

        protected PROFILE getCurrentProfile()
        {
            return getProfile(currentKey);
        }

        // internal
        protected PROFILE getCurrentProfileSettings()
        {
            // With several providers attached, the multicast delegate returns the result of the
            // last one added.
            if (onGetCurrentProfileSettings != null)
            {
                return onGetCurrentProfileSettings();
            }
            else
                return getCurrentProfile();
        }

    }

    /**
     * This class handles the List type of the ConfigurationProfile.
     * The profiles are organized in a list, so caution is advised while
     * accessing the profiles with the get-methods.
     */
    public abstract class ConfigurationProfileListType<PROFILE> : ConfigurationProfile<PROFILE>
    {

        protected ConfigurationProfileListType()
        {
        }

        /// <summary>
        /// This is a public field so that XmlSerializer writes the profiles into the configuration
        /// file.
        /// </summary>
        public List<PROFILE> profiles = new List<PROFILE>();

        protected abstract PROFILE getNewProfile();

        protected abstract String getProfileName(int index);
        protected abstract String getProfileName(ref PROFILE profile);
        protected abstract void setProfileName(ref PROFILE profile, String key);

        public override void deleteProfile(String key)
        {
            for (int i = 0; i < profiles.Count; i++)
                if (getProfileName(i) == key)
                    profiles.RemoveAt(i);
        }

        public override void addOrUpdateProfile(PROFILE profile)
        {
            // Profiles are matched by name only. The first entry with an equal name is replaced;
            // otherwise the profile is appended.
            for (int i = 0; i < profiles.Count; i++)
                if (getProfileName(i) == getProfileName(ref profile))
                {
                    profiles[i] = profile;
                    return;
                }
            profiles.Add(profile);
        }

        public override void saveCurrentSettingToProfile(String key)
        {
            PROFILE profile = getCurrentProfileSettings();
            if (profile != null)
            {
                // The settings returned by the provider are renamed to the key before being
                // stored, so the key decides which entry is replaced.
                setProfileName(ref profile, key);
                for (int i = 0; i < profiles.Count; i++)
                    if (getProfileName(i) == key)
                    {
                        profiles[i] = profile;
                        return;
                    }
                profiles.Add(profile);
            }
        }

        public override List<string> getProfileKeys()
        {
            List<string> profileKeys = new List<string>();
            for (int i = 0; i < profiles.Count; i++)
                profileKeys.Add(getProfileName(i));
            // The keys are returned sorted by the current culture's string comparison, not in list
            // order.
            profileKeys.Sort();
            return profileKeys;
        }

        /// <summary>
        /// Looking up an unknown key creates, names and stores a new profile, so this getter can
        /// grow the list.
        /// </summary>
        protected override PROFILE getProfile(String key)
        {
            for (int i = 0; i < profiles.Count; i++)
                if (getProfileName(i) == key)
                    return profiles[i];
            PROFILE profile = getNewProfile();
            setProfileName(ref profile, key);
            addOrUpdateProfile(profile);
            return profile;
        }

    }

}
