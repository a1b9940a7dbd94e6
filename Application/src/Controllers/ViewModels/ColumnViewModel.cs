/*
 * Declares an immutable record holding tooltip text and a name, compared by value.
 */
namespace Application.Controllers.ViewModels;

public record ColumnViewModel(string Tooltip, string Name);
