namespace Application.Controllers.Resources;

/// <summary>
/// One exchange of the documentation chat: the user's question and the answer given.
/// </summary>
public sealed record RagChatTurn(string Question, string Answer);
