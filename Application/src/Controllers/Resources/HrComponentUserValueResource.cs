/*
 * One stored value of an HR component for a user: a string value, optional validity dates, an
 * integer index, a Guid and optional links.
 */
using Domain;
using Domain.Helpers;

namespace Application.Controllers.Resources
{
    public class HrComponentUserValueResource
    {
        public int Id { get; set; }
        public string Value { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int ValueIndex { get; set; }
        public Guid Guid { get; set; }

        public int? ParentId { get; set; }
        public int? R2MedicalExamId { get; set; }
    }
}
