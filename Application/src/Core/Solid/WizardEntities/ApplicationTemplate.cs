/*
 * Holds one application template's settings as plain mutable properties. Its acceptance steps are
 * kept in two separate ordered sequences, one keyed by acceptance type and one by role name. The
 * constructor starts both sequences as empty lists and sets a default colour, so a freshly built
 * template can be enumerated and drawn without extra setup.
 */
using Domain;
using Domain.Enums;
using System.Collections.Generic;

namespace Application.Core.Solid.WizardEntities
{
    public class ApplicationTemplate
    {
        public int ErpId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Shortcut { get; set; }
        public string Category { get; set; }
        public string Icon { get; set; }
        public int? ErpVacationBalanceId { get; set; }
        public int? ErpVacationBalanceParentId { get; set; }
        public ApplicationDateType DateType { get; set; }
        public ApplicationFieldAccess DeputyAccess { get; set; }
        public ApplicationFieldAccess SubstantiationAccess { get; set; }
        public int? NumberOfDaysBack { get; set; }
        public bool UseEmailService { get; set; }
        public bool TimeRequired { get; set; }
        public bool ShowConflicts { get; set; }
        public bool WorkTimeConflict { get; set; }
        public bool FilterNoWorkTimeEvent { get; set; }
        public short Order { get; set; }
        public short CategoryOrder { get; set; }
        public string Color { get; set; }
        public R2EventSubType? R2EventTypeSubtype { get; set; }
        public PredefinedApplicationType? PredefinedApplicationType { get; set; }
        public IEnumerable<ApplicationTemplateAcceptanceQueue> AcceptanceQueue { get; set; }
        public IEnumerable<ApplicationTemplateAcceptanceRoleQueue> AcceptanceRoleQueue { get; set; }

        public ApplicationTemplate()
        {
            // Both queues start as empty lists rather than null, so callers can iterate them
            // without null checks; assigning null later removes that guarantee.
            this.AcceptanceQueue = new List<ApplicationTemplateAcceptanceQueue>();
            this.AcceptanceRoleQueue = new List<ApplicationTemplateAcceptanceRoleQueue>();
            // The default colour is a hex RGB string; callers can overwrite it after construction.
            Color = "#3F51B5";
        }
    }
}
