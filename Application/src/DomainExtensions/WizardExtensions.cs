/*
 * Marks the wizard as updated, and advances its step only when the saved step is not behind the
 * current one.
 */
using Domain;
using Domain.Enums;

namespace Application.DomainExtensions
{
    public static class WizardExtensions
    {
        public static void Updated(this Wizard wizard, WizardStep srcStep)
        {
            wizard.UpdateLastUpdateField();

            if (wizard.Step <= srcStep)
            {
                wizard.IncrementStep();
            }
        }
    }
}
