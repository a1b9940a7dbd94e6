using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Application.Core.Helpers.Converters;

/// <summary>
/// Reads a code sent either as a number or as the text of a member of TEnum (its
/// JsonStringEnumMemberName, else its name, ignoring case); text that names no member reads as null.
/// </summary>
public class EnumTextAsIntConverter<TEnum> : JsonConverter<int?> where TEnum : struct, Enum
{
    public override int? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.Number)
            return reader.GetInt32();
        if (reader.TokenType != JsonTokenType.String)
            return null;

        var text = reader.GetString();
        foreach (var field in typeof(TEnum).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            var name = field.GetCustomAttribute<JsonStringEnumMemberNameAttribute>()?.Name ?? field.Name;
            if (string.Equals(name, text, StringComparison.OrdinalIgnoreCase))
                return Convert.ToInt32(field.GetValue(null));
        }
        return null;
    }

    public override void Write(Utf8JsonWriter writer, int? value, JsonSerializerOptions options)
    {
        if (value.HasValue)
            writer.WriteNumberValue(value.Value);
        else
            writer.WriteNullValue();
    }
}
