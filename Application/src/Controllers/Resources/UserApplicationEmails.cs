/*
 * Records one email activity for a user; a null WasSendDate means no send time was recorded.
 */
using Domain;

namespace Application.Controllers.Resources
{
    public class UserApplicationEmails
    {
        public int Id { get; set; }

        public ApplicationEmailActivityType Type { get; set; }

        public string UserId { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime? WasSendDate { get; set; }

        public string WasSendTo { get; set; }
    }
}
