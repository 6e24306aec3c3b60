using System;
using System.Collections.Generic;

namespace Quarovan.WTIStability.Data.Standard
{
    public static class TranslateHelper
    {
        /// <summary>
        /// Looks up text by the runtime type of the object, not its static type.
        /// </summary>
        public static string Translate(this Object anObject, String id)
        {
            return LocalizationManager.GetTranslatedText(anObject.GetType(), id);
        }
    }

    public class TranslateInfo
    {
        /// <summary>
        /// The Id property stores its value in this field despite the field's name.
        /// </summary>
        private string languageType = "";
        private readonly Dictionary<LanguageType, string> languageTable = new Dictionary<LanguageType, string>();

        public string Id
        {
            get { return languageType; }
            set { languageType = value; }
        }

        public string this[LanguageType language]
        {
            // Reading a language that was never set throws KeyNotFoundException.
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
