/*
 * Immutable chat reply record whose answer and list properties default to empty rather than null.
 */
namespace Application.Controllers.Resources;

public sealed record RagChatResponse
{
    public string Answer { get; init; } = string.Empty;
    public List<RagResponseSectionBlock> PickedBlocks { get; init; } = [];
    public bool IsKnowledgeGap { get; init; }
    /// <summary>
    /// Stays null unless a summary is set.
    /// </summary>
    public string? RollingSummary { get; init; }
    public List<RagChatTurn> LastTurns { get; init; } = [];
}
