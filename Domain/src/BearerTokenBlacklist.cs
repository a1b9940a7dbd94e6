/*
 * Stores a token string together with the local time it was recorded. The private constructor sets
 * CreatedDate and the public one chains to it, so every instance built in code gets a timestamp.
 */
using System.ComponentModel.DataAnnotations;

namespace Domain
{
    /// <summary>
    /// Definer of a JWT Bearer Token which is black listed.
    /// Useful for big dudes with keys to your systen in order to prevent reusing of the leaked tokens.
    /// </summary>
    public class BearerTokenBlacklist
    {
        public int Id { get; set; }

        [Required]
        public string Token { get; set; } = default!;
        public DateTime CreatedDate { get; set; }

        private BearerTokenBlacklist()
        {
            CreatedDate = DateTime.Now;
        }

        /// <summary>
        /// Crates new black listed JWT Token.
        /// </summary>
        /// <param name="token">The token to black list</param>
        public BearerTokenBlacklist(string token) : this()
        {
            Token = token;
        }
    }
}
