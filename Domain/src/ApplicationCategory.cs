/*
 * Groups application types under a named, ordered category that belongs to one company;
 * ApplicationBase.AccessDenied compares a request's company with this CompanyId.
 */
using System.ComponentModel.DataAnnotations;
using lanreRex.Translate.Attributes;
using Domain;
using Domain.Abstractions;

namespace Domain;

public class ApplicationCategory: IOrdered
{
    public int Id { get; set; }
    
    public short Order { get; set; }
    
    [Required, StringLength(254), AutoTranslate]
    public string Name { get; set; }
    
    public bool Active { get; set; }

    public Guid CompanyId { get; set; }
    
    public Company Company { get; set; }

    public ICollection<Application> Applications { get; set; } = new List<Application>();

    /// <summary>
    /// Sets only the foreign key; the Company navigation is left unchanged.
    /// </summary>
    public void SetCompanyId(Guid id)
    {
        CompanyId = id;
    }
}
