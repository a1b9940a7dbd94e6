/*
 * Profile fields of one user; only Avatar is declared nullable, though the other strings can still
 * hold null, and the work-time flag defaults to false.
 */
namespace Application.Controllers.Resources
{
    public class UserDetails
    {
        public string Id { get; set; }

        public string DisplayName { get; set; }

        public string Email { get; set; }

        public string GoogleId { get; set; }

        public string FacebookId { get; set; }

        public string? Avatar { get; set; }

        public string Department { get; set; }

        public string Position { get; set; }

        public string Card { get; set; }

        public bool IsWorkTimeValidationEnabled { get; set; }
    }
}
