using System.ComponentModel.DataAnnotations;

namespace Domain;

/// <summary>
/// A company served by this installation, with its settings and the collections that belong to it.
/// </summary>
public class Company
{
    public Guid Id { get; set; }

    [Required, StringLength(254)]
    public string Name { get; set; }
}
