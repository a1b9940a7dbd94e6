/*
 * Gives one acceptance step its type and its Order position within a queue.
 */
using Domain;

namespace Application.Controllers.Resources
{
    public class ApplicationAcceptanceQueueResource
    {
        public int Id { get; set; }

        public ApplicationAcceptanceType Type { get; set; }

        public short Order { get; set; }
    }
}
