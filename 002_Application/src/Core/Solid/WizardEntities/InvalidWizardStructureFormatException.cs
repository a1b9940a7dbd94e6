namespace Application.Core.Solid.WizardEntities;

public class InvalidWizardStructureFormatException : Exception
{
    public InvalidWizardStructureFormatException()
        : base("Invalid wizard structure format.")
    {
    }
}
