/*
 * Holds four role names as Polish string constants and returns them together.
 */
namespace Application.Core.Solid.WizardEntities;

public static class TemplateRoles
{
    public const string Kadry = "Specjalista ds. kadr";
    public const string Place = "Specjalista ds. płac";
    public const string Employee = "Pracownik";
    public const string Manager = "Kierownik";

    /// <summary>
    /// Get template roles
    /// </summary>
    public static string[] GetAllRoles()
    {
        // Builds a new array on each call, so changes to it do not carry over, and puts Place last
        // rather than second.
        return new[]
        {
            Kadry,
            Employee,
            Manager,
            Place
        };
    }
}
