/*
 * Defines a named group of resource types that belongs to one company; Create sets only the name
 * and company id and leaves the type collection empty.
 */
using Domain.Abstractions;
using System.ComponentModel.DataAnnotations;

namespace Domain;

public class ResourceGroup : BaseEntity
{
    [MaxLength(128)]
    public required string Name { get; init; }

    public Company Company { get; init; }
    public Guid CompanyId { get; init; }
    public ICollection<ResourceType> ResourceTypes { get; init; } = [];


    public static ResourceGroup Create(string name, Guid companyId) =>
        new()
        {
            CompanyId = companyId,
            Name = name
        };
}
