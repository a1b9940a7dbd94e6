/*
 * Wizard steps numbered 0–6, with Completed at 999 and General at 1000, outside that range.
 */
namespace Domain.Enums;

public enum WizardStep
{
    Step1InitialData = 0,
    Step2License = 1,
    Step3Smtp = 2,
    Step4Security = 3,
    Step5DbConfiguration = 4,
    Step6Synchronization = 5,
    Step7Modules = 6,
    Completed = 999,
    General = 1000,
}
