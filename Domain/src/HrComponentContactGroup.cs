/*
 * Named, ordered, company-owned group of HrComponentContact entries, with an auto-translated name.
 */
using Domain.Abstractions;
using lanreRex.Translate.Attributes;
using System.ComponentModel.DataAnnotations;

namespace Domain;

public class HrComponentContactGroup : IOrdered
{
    public int Id { get; set; }
    public short Order { get; set; }

    [Required] [AutoTranslate] public string Name { get; set; }

    public Guid CompanyId { get; set; }
    public Company Company { get; set; }

    public ICollection<HrComponentContact> HrComponentContacts { get; set; }

    public HrComponentContactGroup()
    {
        // Every constructor chains here, so HrComponentContacts starts as an empty list on each
        // new instance.
        HrComponentContacts = new List<HrComponentContact>();
    }

    public HrComponentContactGroup(string name, string companyId) : this()
    {
        Name = name;
        // new Guid(string) throws FormatException for text that is not a GUID and
        // ArgumentNullException for null, so a bad company id fails construction.
        CompanyId = new Guid(companyId);
    }

    public HrComponentContactGroup(string name, Guid companyId) : this()
    {
        Name = name;
        CompanyId = companyId;
    }
}
