/*
 * Resolves display text for an id, per assembly and per language, from static tables that all
 * callers share. The first request that involves an assembly creates its empty tables and fills
 * them from each embedded resource whose name ends with "Translations.xml". Later requests look
 * the id up in the current language. An id with no entry is added on the fly, with the id itself
 * as its English text and the other languages given a prefixed copy of it, and the assembly is
 * then marked dirty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Quarovan.WTIStability.Data.Standard
{
    public class LocalizationManager
    {
        private static LanguageType currentLanguageType = LanguageType.English;
        /// <summary>
        /// Kept in step with currentLanguageType: it is built from the same language string, and
        /// the CurrentLanguage setter rebuilds both together.
        /// </summary>
        private static CultureInfo currentCultureInfo = new CultureInfo(LanguageTypeHelper.GetLanguageString(LanguageType.English));

        /// <summary>
        /// Per assembly, maps each id to its entry, so an id repeated in the XML replaces the
        /// earlier entry.
        /// </summary>
        private static readonly Dictionary<Assembly, Dictionary<string, TranslateInfo>> Translations = new Dictionary<Assembly, Dictionary<string, TranslateInfo>>();
        /// <summary>
        /// Holds the same TranslateInfo objects in load and insertion order, so an id repeated in
        /// the XML adds a second list item while the dictionary keeps only the last one.
        /// </summary>
        private static readonly Dictionary<Assembly, List<TranslateInfo>> TranslationLists = new Dictionary<Assembly, List<TranslateInfo>>();
        /// <summary>
        /// Assemblies that gained or changed entries through UpdateTranslation; each is listed at
        /// most once.
        /// </summary>
        private static readonly List<Assembly> DirtyAssemblies = new List<Assembly>();
        const LanguageType defaultLanguage = LanguageType.English;

        public static LanguageType CurrentLanguage
        {
            get
            {
                return currentLanguageType;
            }
            set
            {
                // Setting the current value again does nothing, unless the culture is missing and
                // must be rebuilt.
                if (value != currentLanguageType || currentCultureInfo == null)
                {
                    currentLanguageType = value;
                    currentCultureInfo = new CultureInfo(LanguageTypeHelper.GetLanguageString(value));
                }
            }
        }

        public static string GetTranslatedText(Type type, string id)
        {
            // A null type or an empty or null id is returned unchanged, without loading anything.
            if (type == null || string.IsNullOrEmpty(id))
                return id;
            var assembly = type.Assembly;

            // Loading happens once per assembly, because CreateTables adds the key that this check
            // tests on later calls.
            if (!Translations.ContainsKey(assembly))
            {
                CreateTables(assembly);
                LoadLanguage(assembly);
            }


            if (Translations[assembly].ContainsKey(id))
            {
                return Translations[assembly][id][currentLanguageType];
            }
            else
            {
                if (!id.Equals(""))
                {
                    // Registers the id as its own English text, so the next call finds it in the
                    // dictionary; this call still returns the id.
                    UpdateTranslation(type, id, id);
                }
                return id;
            }
        }

        public static string GetTranslatedText(object targetObject, string id)
        {
            // The object's runtime type, and so that type's assembly, selects the tables; a null
            // object returns the id.
            return targetObject != null ? GetTranslatedText(targetObject.GetType(), id) : id;
        }

        private static void UpdateTranslation(Type type, String identifier, String english)
        {
            if (!Translations.ContainsKey(type.Assembly))
            {
                CreateTables(type.Assembly);
                LoadLanguage(type.Assembly);
            }

            if (!Translations[type.Assembly].ContainsKey(identifier))
            {
                // With a short code "XX" and English "Save", English gets "Save" and every other
                // language gets "XX-Save".
                var info = new TranslateInfo();
                info.Id = identifier;
                foreach (LanguageType language in Enum.GetValues(typeof(LanguageType)))
                {
                    if(language == defaultLanguage)
                        info[language] = english;
                    else
                        info[language] = LanguageTypeHelper.GetShortLanguageString(language) + "-" + english; // Fall back to English-value, with prefix
                }

                Translations[type.Assembly][identifier] = info;
                TranslationLists[type.Assembly].Add(info);
            }
            else
            {
                // English is always overwritten. In every other language, an empty value, or one
                // equal to the prefixed English, becomes the prefixed English. A value that starts
                // with the prefix but differs is kept as it is, and any other real translation is
                // kept too.
                var info = Translations[type.Assembly][identifier];
                foreach (LanguageType language in Enum.GetValues(typeof(LanguageType)))
                {
                    if(language == defaultLanguage)
                        info[language] = english;
                    else
                    {
                        // Keep existing content, or pick English with prefix
                        var currentContent = info[language];
                        var prefix = LanguageTypeHelper.GetShortLanguageString(language) + "-";
                        var expectedWhenNotTranslated = prefix + english;
                        if (string.IsNullOrEmpty(currentContent) || currentContent == expectedWhenNotTranslated)
                            info[language] =  prefix+english; // Fall back to English-value, with prefix
                        else if (currentContent.StartsWith(prefix))
                        {} //unchanged
                        else
                            info[language] = currentContent;
                    }
                }
            }

            if( !DirtyAssemblies.Contains(type.Assembly))
                DirtyAssemblies.Add(type.Assembly);
        }

        private static void LoadLanguage(Assembly assembly)
        {
            // Resources are read in the order the assembly returns them, so an id defined in
            // several files ends with the last file's entry.
            IEnumerable<string> goodTranslations = from res in assembly.GetManifestResourceNames()
                                                   where res.EndsWith("Translations.xml")
                                                   select res;

            foreach (var res in goodTranslations)
            {
                // Each resource stream is disposed once its file has been read.
                using (Stream stream = assembly.GetManifestResourceStream(res))
                {
                    LoadDictionary(assembly, stream);
                }
            }
        }

        private static void LoadDictionary(Assembly assembly, Stream translatedXmlStream)
        {
            // Does nothing if the tables already exist, so a second resource adds to the same
            // tables.
            CreateTables(assembly);
            Dictionary<string, TranslateInfo> translations = Translations[assembly];

            XmlReader reader = XmlReader.Create(translatedXmlStream);
            XmlDocument doc = new XmlDocument();

            doc.Load(reader);
            doc.Normalize();
            XmlNodeList nodeList = doc.GetElementsByTagName("Translation");
            foreach (XmlNode node in nodeList)
            {
                if (node.Attributes == null) throw new ArgumentException("node has no attributes");
                // Each Translation element must carry an ID attribute, whose value becomes the
                // key.
                var idAttribute = node.Attributes["ID"];
                var id = idAttribute.Value;
                var info = new TranslateInfo();
                info.Id = id;
                foreach (LanguageType language in Enum.GetValues(typeof(LanguageType)))
                {
                    // The attribute name for each language is its full language string, the same
                    // one used to build the culture; a missing attribute leaves that language
                    // unset.
                    var contentAttribute = node.Attributes[LanguageTypeHelper.GetLanguageString(language)];
                    if (contentAttribute != null)
                        info[language] = contentAttribute.Value;
                }
                translations[id] = info;
                TranslationLists[assembly].Add(info);
            }
            reader.Close();
            Translations[assembly] = translations;

        }

        private static void CreateTables(Assembly assembly)
        {
            // Calling it again is harmless, because existing tables are kept.
            if (Translations.ContainsKey(assembly)) return;
            Translations[assembly] = new Dictionary<string, TranslateInfo>();
            TranslationLists[assembly] = new List<TranslateInfo>();
        }
    }
}
