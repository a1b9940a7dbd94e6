/*
 * One settings row per company: CompanyId is both the primary key and the foreign key, and the row
 * holds a MinimizeHeader flag that is false by default.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Domain
{
    public class CalendarConfiguration
    {
        [Key]
        [ForeignKey(nameof(Company))]
        public Guid CompanyId { get; set; }
        public Company? Company { get; set; }

        public bool MinimizeHeader { get; set; } = false;
    }
}
