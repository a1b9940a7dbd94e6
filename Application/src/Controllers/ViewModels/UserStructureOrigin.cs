/*
 * Two user structure origins: Base, which is the zero default, and Replacement.
 */
namespace Application.Controllers.ViewModels;

public enum UserStructureOrigin
{
    Base,
    Replacement
}
