/*
 * Init-only record of a name, an HTML string and a flag, plus two settable integer id lists.
 */
using System.Collections.Generic;

namespace Application.Applications.Duplication
{
    public record ApplicationPrintDuplicate
    {
        public string Name { get; init; }
        public string PrintHtml { get; init; }
        public bool AddAcceptanceInfo { get; init; }
        /// <summary>
        /// These lists start empty rather than null and, unlike the other properties, can be
        /// reassigned; record equality compares list references, not contents.
        /// </summary>
        public List<int> RoleIds { get; set; } = new();
        public List<int> GroupIds { get; set; } = new();
    }
}
