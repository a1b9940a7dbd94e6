/*
 * Carries a component id with an optional group id, a FromLanguage value and GrName.
 */
namespace Application.Controllers.Resources
{
    public class HrComponentIncludeToModuleModel
    {
        public int Id { get; set; }
        public int? GroupId { get; set; }
        public string FromLanguage { get; set; }
        public string GrName { get; set; }
    }
}
