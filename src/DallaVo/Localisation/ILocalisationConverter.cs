/*
 * Turns localisation keys into text for the language in LanguageCode.
 */
namespace DallaVo.Localisation {
    public interface ILocalisationConverter {
        string LanguageCode { get; }

        string ConvertLocalisationText(string key);
    }
}
