/*
 * Stores TimeSpan values as JSON strings in TimeSpan's default text form and parses them back on
 * read.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Application.Core.Helpers;

public class JsonTimeSpanConverter : JsonConverter<TimeSpan>
{
    public override TimeSpan Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        return TimeSpan.Parse(reader.GetString()!);
    }

    public override void Write(Utf8JsonWriter writer, TimeSpan value, JsonSerializerOptions options)
    {
        // The default constant format gives, for example, "1.02:03:04" for one day, two hours,
        // three minutes and four seconds.
        writer.WriteStringValue(value.ToString());
    }
}
