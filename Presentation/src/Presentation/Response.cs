namespace Presentation;

/// <summary>
/// Answer body of the account actions: a message code (e.g. "0x00004") the client translates, an
/// optional body, and optionally a second code with its own body.
/// </summary>
public class Response
{
    public Response(string messageCode, object? body = null)
    {
        MessageCode = messageCode;
        Body = body;
    }

    public string MessageCode { get; }

    public object? Body { get; }

    public string? MessageCodePlus { get; init; }

    public object? BodyPlus { get; init; }
}
