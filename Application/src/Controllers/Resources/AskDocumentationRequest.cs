namespace Application.Controllers.Resources;

/// <summary>
/// A question to the documentation assistant, with the conversation so far as the last answer
/// returned it (RollingSummary and LastTurns).
/// </summary>
public sealed record AskDocumentationRequest
{
    public string Question { get; init; } = string.Empty;
    public string? RollingSummary { get; init; }
    public List<RagChatTurn> LastTurns { get; init; } = [];
}
