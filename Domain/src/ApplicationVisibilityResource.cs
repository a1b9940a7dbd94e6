/*
 * Carries only an id and an ApplicationVisibilityType value.
 */
using Domain.Enums;

namespace Domain
{
    public class ApplicationVisibilityResource
    {
        public int Id { get; set; }
        public ApplicationVisibilityType Type { get; set; }
    }
}
