using Microsoft.AspNetCore.Identity;
using System.ComponentModel.DataAnnotations;

namespace Domain;

/// <summary>
/// Reprezentuje grupę uprawnień o ustalonej kolejności w ramach panelu uprawnień
/// </summary>
public class OrderedPermission
{
    public int Id { get; set; }

    /// <summary>
    /// Identyfikator firmy, do której należy rekord. Jest to identyfikator używany w operacjach CRUD, rekord powinien być najbardziej zewnętrzny.
    /// </summary>
    public Guid CompanyId { get; set; }
    public Company Company { get; set; }

    /// <summary>
    /// Nazwa sekcji uprawnień
    /// </summary>
    [StringLength(255)]
    public string Name { get; set; }

    /// <summary>
    /// Role, których dotyczy dane uprawnienie
    /// </summary>
    [Required]
    public string IdentityRoleId { get; set; }
    public IdentityRole IdentityRole { get; set; }

    /// <summary>
    /// Rekord jest stylizowany na nagłówek
    /// </summary>
    public bool IsHeader { get; set; }

    /// <summary>
    /// Rekord jest dostępny
    /// </summary>
    public bool IsActive { get; set; }

    /// <summary>
    /// Rekord jest wyświetlany w sekcji musisz mieć uprawnienia
    /// </summary>
    public bool IsMain { get; set; }

    /// <summary>
    /// Podrzędne sekcje uprawnień
    /// </summary>
    public List<OrderedPermission> Permissions { get; set; } = [];

    public OrderedPermission() { }
    /// <summary>
    /// New records are always active; the role id and company id are filled in from the navigations
    /// when saved.
    /// </summary>
    public OrderedPermission(Company company, string name, IdentityRole role, bool isHeader = false, bool isMain = false)
    {
        Name = name;
        IdentityRole = role;
        IsHeader = isHeader;
        IsActive = true;
        IsMain = isMain;
        Company = company;
    }
}
