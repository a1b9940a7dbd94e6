/*
 * Describes a stored attachment; Size is a long, allowing values beyond the int range, and
 * DefinitionId is nullable for attachments without one.
 */
using Domain;

using Newtonsoft.Json;

namespace Application.Controllers.Resources
{
    public class AttachmentDetails
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public long Size { get; set; }

        public string Type { get; set; }

        public int? DefinitionId { get; set; }
    }
}
