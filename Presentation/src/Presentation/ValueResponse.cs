namespace Presentation;

/// <summary>
/// Wraps a single value, so a bare string is sent as {"value": ...} rather than as raw text.
/// </summary>
public class ValueResponse<T>(T value)
{
    public T Value { get; } = value;
}
