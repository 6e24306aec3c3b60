/*
 * Maps a LanguageType to a culture name, and to the part of that name after its dash.
 */
namespace Quarovan.WTIStability.Data.Standard
{
    public static class LanguageTypeHelper
    {
        private const string englishString = "en-US";
        private const string dutchString = "nl-NL";

        public static string GetLanguageString(this LanguageType type)
        {
            switch (type)
            {
                case LanguageType.Dutch:
                    return dutchString;
                case LanguageType.English:
                    return englishString;
                default:
                    return string.Empty;
            }
        }

        public static string GetShortLanguageString(this LanguageType type)
        {
            var languageString = GetLanguageString(type);
            var indexOfDash = languageString.IndexOf("-", System.StringComparison.Ordinal);
            // For Dutch, nl-NL gives NL; for English, en-US gives US. An unmapped type gives an
            // empty string: IndexOf returns -1, so Substring(0) returns that empty string
            // unchanged.
            return languageString.Substring(indexOfDash + 1);
        }
    }
}
