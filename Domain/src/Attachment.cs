/*
 * Stores an attachment's file bytes, size and type string, optionally linked to an
 * AttachmentDefinition. File may be null.
 */
using System.ComponentModel.DataAnnotations;

namespace Domain
{
    public class Attachment
    {
        public int Id { get; set; }

        public byte[]? File { get; set; }

        public long Size { get; set; }

        public string Type { get; set; }

        public int? DefinitionId { get; set; }
        public AttachmentDefinition? Definition { get; set; }
    }
}
