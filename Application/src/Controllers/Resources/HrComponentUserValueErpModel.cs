/*
 * Shapes ERP-side HR component values as a batch with an optional last synchronization time, a
 * list of values and a collection of settlements, both empty by default. Each ErpValue identifies
 * a component and an employee and carries a string value with optional dates.
 */
using Domain;
using Domain.Helpers;

namespace Application.Controllers.Resources
{
    public class HrComponentUserValueErpModel
    {
        public DateTime? LastSynchronizationTime { get; set; }

        public List<ErpValue> Values { get; set; } = new();

        public ICollection<ErpValue> Settlements { get; set; } = new List<ErpValue>();
    }

    public class ErpValue
    {
        public int? HRMainComponentId { get; set; }

        public string ValueIndex { get; set; }

        public string DataIndex { get; set; }

        public int HRComponentId { get; set; }

        public int EmployeeId { get; set; }

        public string Value { get; set; }

        public DateTime? Startdate { get; set; }

        public DateTime? FinishDate { get; set; }

        public int? R2MedicalExamId { get; set; }

        public int? R2Id { get; set; }

        public Guid Guid { get; set; } = Guid.Empty;
    }
}
