/*
 * Record of attachment settings: a name, an optional size, a description and three boolean flags.
 */
namespace Application.Applications.Duplication
{
    public record AttachmentDefinitionDuplicate
    {
        public string Name { get; init; }
        /// <summary>
        /// Nullable, so an absent size stays distinct from zero.
        /// </summary>
        public int? Size { get; init; }
        public string Description { get; init; }
        public bool Required { get; init; }
        public bool Removable { get; init; }
        public bool CanUploadOnCreatedApplication { get; init; }
    }
}
