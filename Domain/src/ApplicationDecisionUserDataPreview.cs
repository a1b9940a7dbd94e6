/*
 * Ties an application to a preview type and an HR component. The init-only setters fix each value
 * once the object is created.
 */
using Domain.Abstractions;
using Domain.ComplexTypes;

namespace Domain
{

    public sealed class ApplicationDecisionUserDataPreview : BaseEntity
    {
        public int ApplicationId { get; init; }
        public Application Application { get; init; }

        public ApplicationDecisionUserDataPreviewType Type { get; init; }
        /// <summary>
        /// Defaults to an instance built from two nulls, so the property is non-null unless it is
        /// set otherwise.
        /// </summary>
        public HrComponentElementParent HrComponent { get; init; } = new(null, null);
    }

}
