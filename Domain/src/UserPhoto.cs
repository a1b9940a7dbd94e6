/*
 * Holds a user's photo bytes, the time of the last change and the id of the user who made it. The
 * bytes and both user ids are required.
 */
using System.ComponentModel.DataAnnotations;

namespace Domain
{
    public class UserPhoto
    {
        public int Id { get; set; }

        [Required]
        public byte[] Bytes { get; set; }

        [Required]
        public string ApplicationUserId { get; set; }
        public ApplicationUser ApplicationUser { get; set; }

        public DateTime LastUpdate { get; set; }

        [Required]
        public string LastUpdateUserId { get; set; }
    }
}
