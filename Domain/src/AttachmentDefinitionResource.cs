/*
 * A flat copy of an AttachmentDefinition. The parameterless constructor lets callers or
 * serializers create an empty instance. The other constructor copies the entity's scalar fields
 * and reduces its Roles join rows to a list of role ids. ApplicationId and the Attachments
 * collection are not carried over.
 */
using Domain.Enums;

namespace Domain
{
    public class AttachmentDefinitionResource
    {
        public int? Id { get; set; }
        public string? CloudDir { get; set; }

        public string Name { get; set; }
        public string? Description { get; set; }
        public bool Required { get; set; }
        public bool Removable { get; set; }

        public bool RequireBeforeAccepting { get; set; }
        public bool CanUploadOnCreatedApplication { get; set; } = false;
        public int? Size { get; set; }
        /// <summary>
        /// Identyfikatory roli, które mogą przeglądać/akceptować załącznik wniosku (w którym ramach wniosku jest załącznik).
        /// To określa, która rola zatwierdzająca będzie proszona o zatwierdzenie tego załącznika przed zatwierdzeniem wniosku.
        /// Jeśli zna MailTEmplateType.VisibleForRoleChanged to powiadomienie zostanie wysłane do tych ról
        /// </summary>
        public IList<int> RoleIds { get; set; } = new List<int>();

        public AttachmentDefinitionResource()
        {
        }

        public AttachmentDefinitionResource(AttachmentDefinition attachmentDefinition)
        {
            Id = attachmentDefinition.Id;
            Name = attachmentDefinition.Name;
            CloudDir = attachmentDefinition.CloudDir;
            Description = attachmentDefinition.Description;
            Required = attachmentDefinition.Required;
            Removable = attachmentDefinition.Removable;
            CanUploadOnCreatedApplication = attachmentDefinition.CanUploadOnCreatedApplication;
            Size = attachmentDefinition.Size;
            // Only RoleId is taken from each join row, so the Order value is dropped. If Roles
            // holds no rows, RoleIds ends up empty.
            RoleIds = attachmentDefinition.Roles.Select(c => c.RoleId).ToList();
            RequireBeforeAccepting = attachmentDefinition.RequireBeforeAccepting;
        }
    }
}
