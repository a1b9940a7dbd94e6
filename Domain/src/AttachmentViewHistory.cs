/*
 * Holds one timestamped row tied to a required user, with no link to a specific attachment.
 */
using System.ComponentModel.DataAnnotations;

namespace Domain
{
    public class AttachmentViewHistory
    {
        public int Id { get; set; }

        public DateTime DateTime { get; set; }

        [Required]
        public string UserId { get; set; }
        public ApplicationUser User { get; set; }
    }
}
