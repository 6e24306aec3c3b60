/*
 * Translation support. Translate looks up text for an id under the runtime type of any object
 * through LocalizationManager. TranslateInfo keeps one id with a text per LanguageType, and
 * TranslationAttribute tags a class, method, property or field with an id.
 */
using System;
using System.Collections.Generic;

namespace Quarovan.WTIStability.Data.Standard
{
    public static class TranslateHelper
    {
        public static string Translate(this Object anObject, String id)
        {
            // The runtime type is used, so a derived object looks up under its own type; a null
            // object throws NullReferenceException at GetType.
            return LocalizationManager.GetTranslatedText(anObject.GetType(), id);
        }
    }

    public class TranslateInfo
    {
        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        private string id = "";
        private readonly Dictionary<LanguageType, string> languageTable = new Dictionary<LanguageType, string>();

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string this[LanguageType language]
        {
            // Reading a language that was never set throws KeyNotFoundException; setting one
            // replaces any earlier text.
            get { return languageTable[language]; }
            set { languageTable[language] = value; }
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method |
                    AttributeTargets.Property | AttributeTargets.Field)]
    public class TranslationAttribute : Attribute
    {
        private readonly string id;

        public TranslationAttribute(string id)
        {
            this.id = id;
        }

        public string Id
        {
            get
            {
                return id;
            }
        }
    }
}
