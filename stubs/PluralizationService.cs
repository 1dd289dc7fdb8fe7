// Stand-in for PluralizationService of .NET Framework's System.Data.Entity.Design, which .NET lacks.
// The work is handed on to the PluralizeService.Core package, which knows English alone.
using System.Globalization;

namespace System.Data.Entity.Design.PluralizationServices
{
    public class PluralizationService
    {
        private PluralizationService()
        {
        }

        public static PluralizationService CreateService(CultureInfo culture)
        {
            if (culture.TwoLetterISOLanguageName != "en")
            {
                throw new NotImplementedException($"Pluralization is not supported for culture '{culture.Name}'");
            }
            return new PluralizationService();
        }

        public string Pluralize(string word)
        {
            return PluralizeService.Core.PluralizationProvider.Pluralize(word);
        }
    }
}
