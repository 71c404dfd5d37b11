/*
 * Keeps one process-wide table that maps enum values to text per language key, and looks up text
 * for the current language. Enums nested in subclasses of Translator are found by reflection over
 * a set of assemblies. Each such subclass's init method runs first, and then every enum value gets
 * a "default" entry holding its name. XML files with dict/object/text/lang elements are merged
 * into the same table, and the table can be written back out in that format. All state is static
 * and shared, and reset or assigning AssembliesLoaded rebuilds it from scratch, which discards
 * anything loaded from files or set at runtime.
 */
using System;
using System.IO;
using System.Collections.Generic;
using log4net;
using System.Xml;
using System.Reflection;
namespace QTranslator
{
    public abstract class Translator
    {
		/// <summary>
		/// Language key under which each enum value's fallback text is stored; get falls back to
		/// it, and getAvailableLanguageKeys leaves it out by default.
		/// </summary>
		private const string DEFAULT_LANGUAGE_KEY = "default";
		private static readonly ILog logger = LogManager.GetLogger(typeof(Translator));
        /// <summary>
        /// Nested as enum type, then boxed enum value, then language key, then text; it is filled
        /// by updateLocalDictionary, setDefault and loadFromFile.
        /// </summary>
        private static Dictionary<Type, Dictionary<Object, Dictionary<string, string>>> dict = null;
        /// <summary>
        /// Per enum type, an extra language key under which setDefault also stores the text it is
        /// given.
        /// </summary>
        private static Dictionary<Type, string> defaultLanguageKeys = null;
        /// <summary>
        /// Language used by get(Object); it starts as "default", so lookups return the default
        /// texts until it is changed.
        /// </summary>
        private static string langKey = DEFAULT_LANGUAGE_KEY;
        /// <summary>
        /// Used both to find Translator subclasses and to resolve the type names in loaded XML
        /// files.
        /// </summary>
        private static Assembly[] assembliesLoaded;

		/// <summary>
		/// Builds the table the first time any static member is used; exceptions thrown by a
		/// subclass's init here surface as a TypeInitializationException.
		/// </summary>
		static Translator()
        {
            Translator.reset();
        }
		
		
        /// <summary>
        /// Sets the language key.    
        /// </summary>
        /// <returns><c>true</c>, if language key was set, <c>false</c> if the key is not present in the translator.</returns>
        /// <param name="languageKey">Language key.</param>
        public static Boolean setLanguageKey(String languageKey)
        {
            if (languageKey == null)
            {
                throw new Translator.TranslatorException("Null is not allowed as 'languageKey'.");
            }
            // The key is stored before the check, so an unknown key still takes effect and lookups
            // fall back to "default" until a later load supplies texts for it.
            Translator.langKey = languageKey;
            // Passing false counts "default" as present, so setLanguageKey("default") returns
            // true.
            if(!Translator.getAvailableLanguageKeys(false).Contains(languageKey))
            {
                Translator.logger.Warn("The language key '" + languageKey + "' is not present in the translation system at the moment.");
                return false;
            }
            return true;
        }

        public static String getLanguageKey()
        {
            return Translator.langKey;
        }

        /// <summary>
        /// Collects the distinct language keys of every enum value of every type, in first-seen
        /// order. For example, entries {default, de} and {default, fr} give [de, fr], or [default,
        /// de, fr] when omitDefaultKey is false.
        /// </summary>
        public static List<String> getAvailableLanguageKeys(Boolean omitDefaultKey = true)
        {
            List<String> availableLangKeys = new List<string>();

            foreach (Dictionary<Object, Dictionary<string, string>> typeTranslations in Translator.dict.Values)
            {
                foreach(Dictionary<string, string> objectTranslations in typeTranslations.Values)
                    foreach (String key in objectTranslations.Keys)
                    {
                        if (!availableLangKeys.Contains(key)) {
                            if (omitDefaultKey && key.Equals(DEFAULT_LANGUAGE_KEY))
                                continue;
                            
                            availableLangKeys.Add(key);
                        }
                    }
            }

            return availableLangKeys;
        }

        /// <summary>
        /// The setter discards all translations and type default keys, then rescans only the given
        /// assemblies; the current language key is kept.
        /// </summary>
        public static System.Reflection.Assembly[] AssembliesLoaded
        {
            get
            {
                return Translator.assembliesLoaded;
            }
            set 
            {
                Translator.dict = new Dictionary<Type, Dictionary<Object, Dictionary<string, string>>>();
                Translator.defaultLanguageKeys = new Dictionary<Type, string>();
                Translator.assembliesLoaded = value;
                Translator.updateLocalDictionary();
            }
        }

		/// <summary>
		/// Looks up the text in the current language, using the fallbacks described on the private
		/// overload.
		/// </summary>
		public static String get(Object enumObject)
		{
			return get(enumObject, Translator.langKey);
		}

		/// <summary>
		/// With overwriteExistingValues true, a text in the file replaces an existing text for the
		/// same language; with false, existing texts are kept. Any failure, including malformed
		/// XML, is wrapped in a TranslatorException, but entries merged before the failure stay,
		/// because merging writes straight into the shared table.
		/// </summary>
		public static void loadFromFile(String fileName, bool overwriteExistingValues = true)
		{
            FileStream fileStream = null;
            try
            {
                fileStream = File.OpenRead(fileName);
                StreamReader streamReader = new StreamReader(fileStream);
                Translator.loadFromStream(streamReader, overwriteExistingValues);
            }
            catch (Exception ex)
            {
                throw new Translator.TranslatorException("Error while trying to load translation file '" + fileName + "'.", ex);
            }
            finally 
            {
                if(fileStream != null)
                {
                    fileStream.Close();
                }
            }
		}

		public static void writeCurrentTranslationInfosToFile(String fileName, Boolean emptyStubEntriesForAllKnownLanguages = false)
		{
            // File.OpenWrite does not truncate, so an existing longer file would otherwise keep
            // trailing bytes after the new XML.
            if(File.Exists(fileName)) {
                File.Delete(fileName);
            }
            FileStream fileStream = File.OpenWrite(fileName);
            try
            {
                StreamWriter streamWriter = new StreamWriter(fileStream, System.Text.Encoding.UTF8);
                Translator.writeCurrentTranslationInfosToStream(streamWriter, emptyStubEntriesForAllKnownLanguages);
            }
            finally
            {
                fileStream.Close();
            }
		}

        /// <summary>
        /// T must be an enum nested in a Translator subclass. The key only affects later setDefault
        /// calls and does not copy texts into existing entries; a second call replaces the first
        /// key.
        /// </summary>
        public static void setDefaultLanguageKey<T> (String newDefaultLanguageKey)
        {
            Translator.makeSureThatEnumObjectIsPartOfThisClass<T>();
            Type enumType = typeof(T);
            if(newDefaultLanguageKey == null || newDefaultLanguageKey.Equals(String.Empty))
            {
                throw new Translator.TranslatorException("The new default language key is '" + newDefaultLanguageKey + "'. Null or empty default language key is not allowed!");
            }

            if (Translator.defaultLanguageKeys.ContainsKey (enumType))
            {
                Translator.defaultLanguageKeys.Remove(enumType);
            }
            Translator.defaultLanguageKeys.Add (enumType, newDefaultLanguageKey);
        }

		/// <summary>
		/// Stores defaultText under "default" and, if the type has a default language key, under
		/// that key as well; with overwrite false, existing texts are left alone. For example,
		/// setDefaultLanguageKey&lt;Colors&gt;("en") followed by setDefault(Colors.Red, "Red")
		/// gives {default: Red, en: Red}.
		/// </summary>
		public static void setDefault(Object enumObject, String defaultText, Boolean overwrite = true)
		{
            Translator.makeSureThatEnumObjectIsPartOfThisClass(enumObject);

			Dictionary<Object, Dictionary<string, string>> typeTranslations = null;
			// The inner dictionaries are created on demand, so this also works for a type that has
			// no entries yet.
			Translator.dict.TryGetValue(enumObject.GetType(), out typeTranslations);

			if (typeTranslations == null)
			{
				typeTranslations = new Dictionary<Object, Dictionary<string, string>>();
				Translator.dict.Add(enumObject.GetType(), typeTranslations);
			}

			Dictionary<String, String> objectTranslations = null;
			typeTranslations.TryGetValue(enumObject, out objectTranslations);

			if (objectTranslations == null)
			{
				objectTranslations = new Dictionary<string, string>();
				typeTranslations.Add(enumObject, objectTranslations);
			}

			if (overwrite)
			{
				if (objectTranslations.ContainsKey(DEFAULT_LANGUAGE_KEY))
				{
					objectTranslations.Remove(DEFAULT_LANGUAGE_KEY);
				}

				objectTranslations.Add(DEFAULT_LANGUAGE_KEY, defaultText);
			}
			else if (!objectTranslations.ContainsKey(DEFAULT_LANGUAGE_KEY))
			{
				objectTranslations.Add(DEFAULT_LANGUAGE_KEY, defaultText);
			}

            String typeDefaultLangKey = null;
            if (Translator.defaultLanguageKeys.TryGetValue (enumObject.GetType(), out typeDefaultLangKey) && typeDefaultLangKey != "") {
                if (overwrite)
                {
                    if (objectTranslations.ContainsKey(typeDefaultLangKey))
                    {
                        objectTranslations.Remove(typeDefaultLangKey);
                    }

                    objectTranslations.Add(typeDefaultLangKey, defaultText);
                }
                else if (!objectTranslations.ContainsKey(typeDefaultLangKey))
                {
                    objectTranslations.Add(typeDefaultLangKey, defaultText);
                }
            }
		}

		/// <summary>
		/// Restores the initial state: current language "default", no translations or type default
		/// keys, and assemblies set to those loaded in the current AppDomain; the rescan then calls
		/// every subclass's init again.
		/// </summary>
		public static void reset()
		{
            Translator.dict = new Dictionary<Type, Dictionary<Object, Dictionary<string, string>>>();
            Translator.defaultLanguageKeys = new Dictionary<Type, string>();
            Translator.langKey = DEFAULT_LANGUAGE_KEY;
            // Assemblies loaded after this call are not scanned until reset runs again or
            // AssembliesLoaded is assigned.
            Translator.assembliesLoaded = Translator.getDefaultAssemblies();

            Translator.updateLocalDictionary();
		}

        /// <summary>
        /// Tries the requested language, then "default", then the enum's ToString, and treats an
        /// empty string as missing at each step. For example, with Red = {default: "Red", de: ""},
        /// asking for "de" logs a debug message and returns "Red". Keys are boxed enum values, and
        /// boxed enums compare by type and value, so a freshly boxed value finds its entry.
        /// </summary>
        private static String get(Object enumObject, String langKey)
        {
            //if enumObject == null this method does not make any sense, so throw an exception here
            if (enumObject == null)
            {
                throw new Translator.TranslatorException("Null is not allowed for enumObject.");
            }

			Dictionary<Object, Dictionary<string, string>> typeTranslations = null;
            Translator.dict.TryGetValue(enumObject.GetType(), out typeTranslations);

            if (typeTranslations != null)
            {

                Dictionary<String, String> objectTranslations = null;
                typeTranslations.TryGetValue(enumObject, out objectTranslations);

                if (objectTranslations != null)
                {
                    String translation = null;
                    objectTranslations.TryGetValue(langKey, out translation);
                    if (translation == null || translation.Equals(String.Empty))
                    {
                        logger.Debug("Could not find '" + langKey + "'-translation for enum key '" + enumObject.ToString() + "'. Fallback to default translation.");
                        objectTranslations.TryGetValue(DEFAULT_LANGUAGE_KEY, out translation);
                    }
                    if (translation != null && !translation.Equals(String.Empty))
                    {
                        return translation;
                    }
                }
            }
                
            //always return something, the enumObject.ToString() actually is equal to the key
            return enumObject.ToString();
        }

        /// <summary>
        /// Only a method named init that is public, static and parameterless is called; exceptions
        /// it throws propagate out of the rescan.
        /// </summary>
        private static void invokeInitMethodOfTranslationClass(Type type)
        {
            System.Reflection.MethodInfo initMethodInfo = type.GetMethod("init");

            if (initMethodInfo != null
                && initMethodInfo.IsStatic
                && initMethodInfo.GetParameters().Length == 0
                && initMethodInfo.IsPublic) {
                initMethodInfo.Invoke(null, null);
            }
        }

        private static void loadFromStream(StreamReader streamReader, bool overwriteExistingValues)
        {
            XmlReader xmlReader = XmlReader.Create(streamReader);
            try
            {
                // Only the first dict element is read, and content outside it is ignored; if there
                // is no dict element, the reader is not on an element and ReadSubtree throws.
                xmlReader.ReadToFollowing("dict");


                Translator.getTranslation(xmlReader.ReadSubtree(), Translator.dict, overwriteExistingValues);
            }
            finally
            {
                xmlReader.Close();
            }
        }

        /// <summary>
        /// Each object element's name is resolved as a full type name in the assemblies in order,
        /// and the first match wins; unknown names are logged and skipped. The type's existing
        /// entries are passed down so the file merges into them. The same dictionary is returned,
        /// and loadFromStream passes the shared table, so merging happens in place.
        /// </summary>
        private static Dictionary<Type, Dictionary<Object, Dictionary<string, string>>> getTranslation(XmlReader subtreeReader, Dictionary<Type, Dictionary<Object, Dictionary<string, string>>> localDict, Boolean overwriteExistingValues)
        {
            try
            {
                if (localDict == null)
                {
                    localDict = new Dictionary<Type, Dictionary<Object, Dictionary<string, string>>>();
                }
        
                while (subtreeReader.ReadToFollowing("object"))
                {
                    // Nested enum names use '+', as in "Ns.Outer+Colors", which is the form the
                    // writer produces through Type.ToString, so written files load back.
                    String enumName = subtreeReader.GetAttribute("name").ToString();

                    Type enumType = null;
                    foreach (Assembly assembly in Translator.assembliesLoaded)
                    {
                        enumType = assembly.GetType(enumName);
                        if (enumType != null)
                        {
                            break;
                        }
                    }

                    if (enumType != null)
                    {
                        Dictionary<Object, Dictionary<string, string>> localObjectDict = null;

                        if (localDict.ContainsKey(enumType))
                        {
                            localDict.TryGetValue(enumType, out localObjectDict);
                            // Taken out here and re-added after merging, which amounts to updating
                            // the type's entry.
                            localDict.Remove(enumType);
                        }

                        //read enum translation
                        Dictionary<Object, Dictionary<string, string>> objectDict = Translator.getObjectTranslation(subtreeReader.ReadSubtree(), enumType, localObjectDict, overwriteExistingValues);
                        localDict.Add(enumType, objectDict);
                    }
                    else
                    {
                        logger.Warn("Could not find the object '" + enumName + "'. Ignoring the object!");
                    }

                }

                return localDict;
            }
            finally
            {
                // Closing a subtree reader leaves its parent on the element's end tag, so the next
                // ReadToFollowing in the caller moves on to the next sibling.
                subtreeReader.Close();
            }
        }

        /// <summary>
        /// Each text element's key goes through Enum.Parse, which is case-sensitive and also
        /// accepts numbers and comma-separated names. Any exception while handling one element,
        /// including from reading its languages, is logged, and only that element is skipped.
        /// </summary>
        private static Dictionary<Object, Dictionary<string, string>> getObjectTranslation(XmlReader subtreeReader, Type enumType, Dictionary<Object, Dictionary<string, string>> localDict, Boolean overwriteExistingValues)
        {
            try
            {
                if (localDict == null)
                {
                    localDict = new Dictionary<Object, Dictionary<string, string>>();
                }

                while (subtreeReader.ReadToFollowing("text"))
                {
                    String enumKey = subtreeReader.GetAttribute("key").ToString();

                    try
                    {
                        System.Object enumObject = Enum.Parse(enumType, enumKey);

                        Dictionary<string, string> localTranslationDict = null;
                        if (localDict.ContainsKey(enumObject))
                        {
                            localDict.TryGetValue(enumObject, out localTranslationDict);
                            localDict.Remove(enumObject);
                        }

                        //read single translation from element
                        Dictionary<string, string> singleTranslation = Translator.getSingleTranslation(subtreeReader.ReadSubtree(), localTranslationDict, overwriteExistingValues);
                        localDict.Add(enumObject, singleTranslation);
                    }   
                    catch(Exception ex)
                    {
						logger.Warn("Could not parse enum '" + enumType.ToString() + "'. Ignoring value!", ex);
					}
				}
				
				return localDict;
            }
            finally 
            {
                subtreeReader.Close();
            }
        }

        /// <summary>
        /// Merges the lang elements of one text element into the given language-to-text map; with
        /// overwriteExistingValues false, an existing text for a language is kept. For example,
        /// with {de: "Rot"} and a file text "Rot2" for de, the result is Rot2 when overwriting and
        /// Rot otherwise.
        /// </summary>
        private static Dictionary<string, string> getSingleTranslation(XmlReader subtreeReader, Dictionary<String, String> localDict, Boolean overwriteExistingValues)
        {
            try
            {
                if (localDict == null)
                {
                    localDict = new Dictionary<string, string>();
                }

                // ReadElementContentAsString leaves the reader on the node after the element; when
                // that is already the next "lang" (no whitespace between), it is taken as it is,
                // because ReadToFollowing would step over it.
                while ((subtreeReader.NodeType == XmlNodeType.Element && subtreeReader.Name == "lang") || subtreeReader.ReadToFollowing("lang"))
                {
                    String langKey = subtreeReader.GetAttribute("key").ToString();
                    String text = subtreeReader.ReadElementContentAsString();

                    // Empty texts are skipped, so stub files written with empty entries never
                    // blank out existing translations when loaded back.
                    if (text != String.Empty)
                    {
                        if (localDict.ContainsKey(langKey))
                        {
                            if (overwriteExistingValues)
                            {
                                localDict.Remove(langKey);
                                localDict.Add(langKey, text);
                            }
                        }
                        else
                        {
                            localDict.Add(langKey, text);
                        }
                    }
                }

                return localDict;
            }
            finally 
            {
                subtreeReader.Close();
            }
        }

        /// <summary>
        /// Writes dict, then one object per enum type (named by its type name), one text per enum
        /// value (keyed by its ToString) and one lang per language key. In stub mode every language
        /// key known anywhere, including "default", is written for each value, with empty content
        /// where it has none. Otherwise only the keys that value has are written. Element order
        /// follows dictionary enumeration.
        /// </summary>
        private static void writeCurrentTranslationInfosToStream(StreamWriter streamWriter, Boolean emptyStubEntriesForAllKnownLanguages)
        {
            List<String> availableLanguageKeys = Translator.getAvailableLanguageKeys(false);

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;

            settings.IndentChars = "    ";

            XmlWriter xmlWriter = XmlWriter.Create(streamWriter, settings);
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("dict");

            foreach (Type enumType in Translator.dict.Keys)
            {
                String typeName = enumType.ToString();
                // Puts a comment naming the enum type before each object element.
                xmlWriter.WriteComment(" Translated text elements for enum type '" + typeName + "' ");
                xmlWriter.WriteStartElement("object");

                xmlWriter.WriteAttributeString("name", typeName);

                Dictionary<Object, Dictionary<string, string>> enumTextDict = null;
                Translator.dict.TryGetValue(enumType, out enumTextDict);

                foreach (Object enumObject in enumTextDict.Keys)
                {
                    xmlWriter.WriteStartElement("text");

                    xmlWriter.WriteAttributeString("key", enumObject.ToString());

                    Dictionary<string, string> valueDict = null;
                    enumTextDict.TryGetValue(enumObject, out valueDict);

                    IEnumerable<String> languageKeysToUse = null;

                    if (emptyStubEntriesForAllKnownLanguages)
                    {
                        languageKeysToUse = availableLanguageKeys;
                    }
                    else
                    {
                        languageKeysToUse = valueDict.Keys;
                    }

                    foreach (String key in languageKeysToUse)
                    {
                        String text = null;
                        valueDict.TryGetValue(key, out text);

                        xmlWriter.WriteStartElement("lang");
                        xmlWriter.WriteAttributeString("key", key);
                        // In stub mode a missing text comes back null and is written as an empty
                        // element.
                        xmlWriter.WriteValue(text ?? String.Empty);
                        xmlWriter.WriteEndElement();
                    }

                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();
            xmlWriter.Close();
        }

        /// <summary>
        /// Init runs before a subclass's enums get entries, so texts that init sets through
        /// setDefault survive: an enum name is stored under "default" only where no default exists.
        /// An assembly whose types cannot all load is skipped entirely.
        /// </summary>
        private static void updateLocalDictionary()
        {
            //try to load all sub-classes of the 'Translator' class
            List<Type[]> typesList = new List<Type[]>();
            foreach (Assembly assembly in Translator.assembliesLoaded)
            {
                //loading an assembly might cause ReflectionTypeLoadException, because of unlinked libraries etc. catch it
                try
                {
                    // GetTypes throws ReflectionTypeLoadException when some types cannot be
                    // loaded, for example when a referenced library is not present.
                    typesList.Add(assembly.GetTypes());
                }
                catch(System.Reflection.ReflectionTypeLoadException typeLoadExc)
                {
                    logger.Warn("Could not load assembly to look for translation classes. Ingoring assembly '" + assembly.ToString() + "'.", typeLoadExc);
                }
            }

            //scan all loaded assemblies for Translator sub-classes
            foreach (Type[] types in typesList)
            {
                foreach (Type type in types)
                {
                    //only sub-classes of the Translator class are of interest here
                    if (type.IsSubclassOf(typeof(Translator)))
                    {
                        Translator.invokeInitMethodOfTranslationClass(type);

                        //get all nested classes
                        Type[] nestedClasses = type.GetNestedTypes();
                        foreach (Type nestedClass in nestedClasses)
                        {
                            //only look at enum types
                            if (nestedClass.IsEnum)
                            {
                                //get all enum entries as value objects
                                Array enumValues = Enum.GetValues(nestedClass);

                                foreach (System.Object enumEntryKey in enumValues)
                                {

                                    Dictionary<Object, Dictionary<string, string>> localTypeTranslations = null;
                                    if (!Translator.dict.TryGetValue(nestedClass, out localTypeTranslations))
                                    {
                                        localTypeTranslations = new Dictionary<object, Dictionary<string, string>>();
                                        Translator.dict.Add(nestedClass, localTypeTranslations);
                                    }

                                    Dictionary<string, string> localObjectTranslations = null;
                                    if (!localTypeTranslations.TryGetValue(enumEntryKey, out localObjectTranslations))
                                    {
                                        localObjectTranslations = new Dictionary<string, string>();
                                        localTypeTranslations.Add(enumEntryKey, localObjectTranslations);
                                    }
									
									String defaultTranslation = null;
									// An existing default, for example one set by init, is never
									// replaced here.
									if(!localObjectTranslations.TryGetValue(DEFAULT_LANGUAGE_KEY, out defaultTranslation)) {
										//no default language was added so far
										defaultTranslation = enumEntryKey.ToString();
										localObjectTranslations.Add(DEFAULT_LANGUAGE_KEY, defaultTranslation);
									}
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Requires the value's type to be nested directly in a class derived from Translator;
        /// otherwise a TranslatorException names the object.
        /// </summary>
        private static void makeSureThatEnumObjectIsPartOfThisClass(Object enumObject)
        {
            //throw an exception if the Enum is not a sub-type of a enum class extending this Translator class
            if (enumObject.GetType().DeclaringType == null || !enumObject.GetType().DeclaringType.IsSubclassOf(typeof(Translator)))
            {
				String exceptionMessage = "The object '" + enumObject.ToString() + "' is not part of a class which is derived from '" + typeof(Translator) + "'";
                throw new Translator.TranslatorException(exceptionMessage);
            }
        }

        /// <summary>
        /// Same rule as the overload above, checked on the type argument when there is no value to
        /// inspect.
        /// </summary>
        private static void makeSureThatEnumObjectIsPartOfThisClass<T>()
        {
            //throw an exception if the Enum is not a sub-type of a enum class extending this Translator class
            if (typeof(T).DeclaringType == null || !typeof(T).DeclaringType.IsSubclassOf(typeof(Translator)))
            {
                String exceptionMessage = "The type '" + typeof(T).ToString() + "' is not part of a class which is derived from '" + typeof(Translator) + "'";
                throw new Translator.TranslatorException(exceptionMessage);
            }
        }

        private static Assembly[] getDefaultAssemblies()
        {
            // Returns the assemblies loaded in the current AppDomain at the time of the call.
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        /// <summary>
        /// Thrown for rejected arguments and types, and to wrap any failure while loading a
        /// translation file.
        /// </summary>
        public class TranslatorException: System.Exception
        {
            public TranslatorException(String exText): base(exText)
            {
                
            }

            public TranslatorException(String exText, System.Exception innerException): base(exText, innerException)
            {

            }
        }
    }
}
