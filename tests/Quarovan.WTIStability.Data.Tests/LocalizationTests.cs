/*
 * Tests text lookup through LocalizationManager. An id without a translation comes back unchanged
 * in English and prefixed with "NL-" in Dutch. SurfaceLine2's default name follows the language,
 * and Translate looks up by the object's own type.
 */
using Quarovan.WTIStability.Data.Geo;
using Quarovan.WTIStability.Data.Standard;
using Xunit;

namespace Quarovan.WTIStability.Data.Tests
{
    [Collection(LocalizationCollection.Name)]
    public class LocalizationTests
    {
        [Fact]
        public void UnknownIdComesBackBareAndDutchPrefixesIt()
        {
            const string id = "IdWithoutTranslation";
            // This read relies on English being the language before the switch.
            Assert.Equal(id, LocalizationManager.GetTranslatedText(typeof(Validator), id));
            try
            {
                LocalizationManager.CurrentLanguage = LanguageType.Dutch;

                Assert.Equal("NL-" + id, LocalizationManager.GetTranslatedText(typeof(Validator), id));
                Assert.Equal("Maaiveldlijn", new SurfaceLine2().Name);
            }
            finally
            {
                // Restoring English in finally keeps a failed assertion from leaving Dutch set for
                // later tests in the collection.
                LocalizationManager.CurrentLanguage = LanguageType.English;
            }
            Assert.Equal(id, LocalizationManager.GetTranslatedText(typeof(Validator), id));
        }

        [Fact]
        public void TranslateLooksUpByTheObjectsOwnType()
        {
            Assert.Equal("The characteristic points are not in ascending X order.",
                         new SurfaceLine2Validator().Translate("ChartPointsNotAscending"));
            // A plain object has no table for the id, so the id comes back as is.
            Assert.Equal("ChartPointsNotAscending", new object().Translate("ChartPointsNotAscending"));
        }
    }
}
