/*
 * Base for user-linked access records; the user id and user are init-only.
 */
namespace Domain.Abstractions
{
    public abstract class UserAccessReference
    {
        public string UserId { get; init; } = null!;
        public ApplicationUser User { get; init; } = null!;
    }
}
