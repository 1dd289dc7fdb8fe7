// Stand-in for PluralizationService of .NET Framework's System.Data.Entity.Design, which .NET lacks.
// The work is handed on to the PluralizeService.Core package.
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
            return new PluralizationService();
        }

        public string Pluralize(string word)
        {
            return PluralizeService.Core.PluralizationProvider.Pluralize(word);
        }
    }
}
