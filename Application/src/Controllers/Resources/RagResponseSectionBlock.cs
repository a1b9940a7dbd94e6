/*
 * Positional record pairing a Section and a Block string, compared by value.
 */
namespace Application.Controllers.Resources;

public sealed record RagResponseSectionBlock(string Section, string Block);
