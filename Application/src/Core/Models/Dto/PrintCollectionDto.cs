/*
 * Immutable record holding a name and its print HTML as two strings.
 */
namespace Application.Core.Models.Dto;

public record PrintCollectionDto(string Name, string PrintHtml);
