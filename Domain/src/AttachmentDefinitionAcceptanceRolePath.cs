/*
 * A join row between an AttachmentDefinition and an ApplicationRole, with Order giving that role's
 * position.
 */
namespace Domain
{
    public class AttachmentDefinitionAcceptanceRolePath
    {
        public int AttachmentId { get; set; }
        public AttachmentDefinition Attachment { get; set; }

        public int RoleId { get; set; }
        public ApplicationRole Role { get; set; }

        public int Order { get; set; }
    }
}
