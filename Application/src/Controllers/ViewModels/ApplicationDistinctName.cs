/*
 * Declares an immutable record pairing an integer Id with a name, compared by value.
 */
namespace Application.Controllers.ViewModels;

public record ApplicationDistinctName(int Id, string Name)
{
}
