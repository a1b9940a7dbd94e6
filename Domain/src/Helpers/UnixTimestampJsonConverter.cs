/*
 * Lets System.Text.Json read and write UnixTimestamp and UnixTimestamp? as a bare JSON integer.
 * The factory accepts either type and hands back one of two nested converters, chosen by
 * nullability. Both converters read only Number tokens through GetInt64 and reject any other token
 * with JsonException. They differ only on JSON null: the non-nullable converter rejects it, while
 * the nullable one maps it to null and writes null back out.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Domain.Common;

namespace Domain.Helpers;

public class UnixTimestampJsonConverter : JsonConverterFactory
{
    public override bool CanConvert(Type typeToConvert)
    {
        return (Nullable.GetUnderlyingType(typeToConvert) ?? typeToConvert) == typeof(UnixTimestamp);
    }

    public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options)
    {
        // Nullable.GetUnderlyingType returns null for a non-nullable type, so UnixTimestamp takes
        // this branch and UnixTimestamp? falls through.
        if (Nullable.GetUnderlyingType(typeToConvert) == null)
        {
            return new UnixTimestampConverter();
        }

        return new NullableUnixTimestampConverter();
    }

    private class UnixTimestampConverter : JsonConverter<UnixTimestamp>
    {
        public override UnixTimestamp Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Null)
                throw new JsonException("Unexpected null value for non-nullable UnixTimestamp type");

            if (reader.TokenType != JsonTokenType.Number)
                throw new JsonException($"Unexpected token type: {reader.TokenType}");

            // GetInt64 throws FormatException for numbers a long cannot hold, such as 1.5 or 1e30.
            return new UnixTimestamp(reader.GetInt64());
        }
        
        public override void Write(Utf8JsonWriter writer, UnixTimestamp value, JsonSerializerOptions options) =>
            writer.WriteNumberValue(value.Value);
    }

    private class NullableUnixTimestampConverter : JsonConverter<UnixTimestamp?>
    {
        public override UnixTimestamp? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Null)
                return null;

            if (reader.TokenType != JsonTokenType.Number)
                throw new JsonException($"Unexpected token type: {reader.TokenType}");

            return new UnixTimestamp(reader.GetInt64());
        }

        public override void Write(Utf8JsonWriter writer, UnixTimestamp? value, JsonSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            // The first .Value unwraps the Nullable, and the second is the timestamp's stored
            // number.
            writer.WriteNumberValue(value.Value.Value);
        }
    }
}
