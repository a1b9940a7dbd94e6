/*
 * Describes an attachment slot of an Application. It holds a name marked for automatic
 * translation, an optional cloud directory and size limit, and flags that say when the attachment
 * is required, removable or uploadable. Roles links it to acceptance roles through
 * AttachmentDefinitionAcceptanceRolePath rows, and Attachments holds the files stored against it.
 */
using lanreRex.Translate.Attributes;
using System.ComponentModel.DataAnnotations;

namespace Domain
{
    public class AttachmentDefinition
    {
        public int Id { get; set; }

        public int ApplicationId { get; set; }
        public Application Application { get; set; }
        [Required]
        [StringLength(255)]
        [AutoTranslate]
        public string Name { get; set; }

        [MaxLength(1024)]
        public string? CloudDir { get; set; }

        /// <summary>
        /// Maksymalny rozmiar załącznika w MBajtach
        /// </summary>
        public int? Size { get; set; }
        public string? Description { get; set; }

        /// <summary>
        /// Czy wymagaj załącznika przy składaniu wniosku
        /// </summary>
        public bool Required { get; set; }

        /// <summary>
        /// Definia czy załącznik może zostać usunięty przed zaakceptowaniem wniosku.
        /// </summary>
        public bool Removable { get; set; }

        /// <summary>
        /// Definia czy załącznik może być dodany, gdy wniosek jest tylko w stanie wpisania i pozostaje możliwość edycji np w stanie "poprawić"
        /// </summary>
        public bool CanUploadOnCreatedApplication { get; set; }

        /// <summary>
        /// Definiuje czy załącznik jest wymagany przez wszystkich akceptujących wniosek przed zaakceptowaniem go przez kolejne osoby w ścieżce.
        /// </summary>
        public bool RequireBeforeAccepting { get; set; }

        /// <summary>
        /// Both collections start empty rather than null, so code can enumerate or add to them on a
        /// newly built definition. The AttachmentDefinitionResource constructor reads Roles to
        /// build its RoleIds.
        /// </summary>
        public ICollection<AttachmentDefinitionAcceptanceRolePath> Roles { get; set; } = new List<AttachmentDefinitionAcceptanceRolePath>();
        public ICollection<Attachment> Attachments { get; set; } = new List<Attachment>();
    }
}
