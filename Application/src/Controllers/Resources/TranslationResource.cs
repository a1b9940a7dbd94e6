/*
 * Carries one translation entry: an id, a key, its text in five languages, a dictionary type, a
 * source-language string and a force flag, with every key and text property marked by
 * StringValidator.
 */
using Domain;
using Domain.Translations;
using Newtonsoft.Json;

namespace Application.Controllers.Resources
{
    /// <summary>
    /// Properties left null are dropped when Newtonsoft.Json serializes this object.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class TranslationResource
    {
        public int Id { get; set; }
        [StringValidator]
        public string Key { get; set; }
        [StringValidator]
        public string English { get; set; }
        [StringValidator]
        public string Polish { get; set; }
        [StringValidator]
        public string Russian { get; set; }
        [StringValidator]
        public string Ukrainian { get; set; }
        [StringValidator]
        public string Deutsch { get; set; }
        public bool Force { get; set; }
        public EDictionaryType Type { get; set; }
        public string FromLanguage { get; set; }
    }
}
