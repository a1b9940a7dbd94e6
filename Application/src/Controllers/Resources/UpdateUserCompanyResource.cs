/*
 * Body for updating a user's company profile. UserName, Email, FirstName, LastName and DomainUser
 * carry StringValidator and PhoneNumber carries PhoneNumberValidator. BirthDate, Pesel and the
 * three flags carry no validation attribute here.
 */
using Application.Core.Helpers.Validators;
using Domain;
using Domain.Common;

namespace Application.Controllers.Resources;

public class UpdateUserCompanyResource
{
    [StringValidator]
    public string UserName { get; set; }
    [StringValidator]
    public string Email { get; set; }
    public bool ErpUpdate { get; set; }
    public UnixTimestamp BirthDate { get; set; }
    public string Pesel { get; set; }
    [StringValidator]
    public string FirstName { get; set; }
    [PhoneNumberValidator]
    public string PhoneNumber { get; set; }
    [StringValidator]
    public string LastName { get; set; }
    [StringValidator]
    public string DomainUser { get; set; }
    public bool UserErpUpdate { get; set; }
    public bool ForExport { get; set; }
}
