/*
 * One step in a template's type-based acceptance queue, pairing an acceptance type with its
 * position.
 */
using Domain;

namespace Application.Core.Solid.WizardEntities
{
    public class ApplicationTemplateAcceptanceQueue
    {
        public ApplicationAcceptanceType Type { get; set; }
        public short Order { get; set; }
    }
}
