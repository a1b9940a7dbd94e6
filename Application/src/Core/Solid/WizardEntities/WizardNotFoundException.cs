/*
 * Signals that a wizard is missing, with a fixed message.
 */
namespace Application.Core.Solid.WizardEntities;

public class WizardNotFoundException : Exception
{
    public WizardNotFoundException()
        : base($"Wizard not found.")
    {
    }
}
