/*
 * Links a user to one company with that company's own login name, email, phone, disabled flag and
 * manager, plus the deputies tied to the link. The private constructor sets the shared fields and
 * chains to the parameterless one, so UserDeputies is never left null. The two public overloads
 * then attach the link either by company id or by user object.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Domain;

public class ApplicationUserCompany
{
    /// <summary>
    /// The ForeignKey attribute ties this id to the ApplicationUser navigation below it.
    /// </summary>
    [ForeignKey("ApplicationUser")] public string? ApplicationUserId { get; set; }

    public ApplicationUser? ApplicationUser { get; set; }

    public Guid CompanyId { get; set; }

    public Company? Company { get; set; }

    public string? UserName { get; set; }

    public string? Email { get; set; }

    public string? PhoneNumber { get; set; }

    public bool Disabled { get; set; }

    public bool DisableErpUpdate { get; set; }

    public string? ManagerId { get; set; }

    public ApplicationUser? Manager { get; set; }

    public bool ManagerAssignedManually { get; set; }

    public ICollection<ApplicationUserDeputy> UserDeputies { get; set; }

    public ApplicationUserCompany()
    {
        UserDeputies = new List<ApplicationUserDeputy>();
    }

    private ApplicationUserCompany(string? userName, string? email, string? phoneNumber, bool disabled) : this()
    {
        UserName = userName;
        PhoneNumber = phoneNumber;
        Email = email;
        Disabled = disabled;
    }

    public ApplicationUserCompany(string? userName, string? email, string? phoneNumber, bool disabled,
        Guid companyId) : this(userName, email, phoneNumber, disabled)
    {
        CompanyId = companyId;
    }

    public ApplicationUserCompany(string? userName, string? email, string? phoneNumber, bool disabled,
        ApplicationUser user) : this(userName, email, phoneNumber, disabled)
    {
        ApplicationUser = user;
    }
}
