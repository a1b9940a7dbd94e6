using System.Text.Json;

namespace Infrastructure.Messaging;

/// <summary>
/// The text form of a message payload between this node and the broker: the payload's type name
/// beside its JSON, so the receiving side knows which payload it reads.
/// </summary>
internal static class MessagePayload
{
    private sealed record Envelope(string Type, JsonElement Data);

    public static string Write(object payload)
        => JsonSerializer.Serialize(new Envelope(payload.GetType().Name, JsonSerializer.SerializeToElement(payload, payload.GetType())));

    public static (string Type, JsonElement Data) Read(string text)
    {
        var envelope = JsonSerializer.Deserialize<Envelope>(text) ?? throw new JsonException("Empty payload.");
        return (envelope.Type, envelope.Data);
    }
}
