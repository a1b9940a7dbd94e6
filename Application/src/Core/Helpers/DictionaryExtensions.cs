using System.Text.Json;

namespace Application.Core.Helpers;

public static class DictionaryExtensions
{
    /// <summary>
    /// Builds an object whose members are the dictionary's keys and values.
    /// </summary>
    public static T? DictionaryToObject<T>(this IDictionary<string, object> properties)
    {
        return JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(properties));
    }
}
