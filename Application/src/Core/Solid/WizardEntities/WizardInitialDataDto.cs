/*
 * Holds a company's name, shortcut, tax number and address, each checked by StringValidator; only
 * Name is required and capped at 255 characters.
 */
using System.ComponentModel.DataAnnotations;
using Domain;

namespace Application.Core.Solid.WizardEntities;

public class WizardInitialDataDto
{
    [Required]
    [StringLength(255)]
    [StringValidator]
    public string Name { get; set; } = null!;

    [StringValidator]
    public string? Shortcut { get; set; }

    [StringValidator]
    public string? Nip { get; set; }

    [StringValidator]
    public string City { get; set; } = null!;

    [StringValidator]
    public string Street { get; set; } = null!;

    [StringValidator]
    public string HouseNumber { get; set; } = null!;

    [StringValidator]
    public string? ApartmentNumber { get; set; }

    [StringValidator]
    public string PostalCode { get; set; } = null!;

    /// <summary>
    /// Trims every field in place; a null field stays null through ?., and a field of only spaces
    /// becomes an empty string.
    /// </summary>
    public void TrimAllValues()
    {
        Name = Name?.Trim();
        Shortcut = Shortcut?.Trim();
        Nip = Nip?.Trim();
        City = City?.Trim();
        Street = Street?.Trim();
        HouseNumber = HouseNumber?.Trim();
        ApartmentNumber = ApartmentNumber?.Trim();
        PostalCode = PostalCode?.Trim();
    }
}
