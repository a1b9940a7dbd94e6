namespace Presentation;

/// <summary>
/// Response whose body has a known type.
/// </summary>
public class Response<T>(string messageCode, T? body = default)
{
    public string MessageCode { get; } = messageCode;

    public T? Body { get; } = body;
}
