/*
 * Builds a company-scoped public view of a user: the constructor copies identity fields, picks the
 * email for that company, optionally includes the Pesel, and keeps only that company's groups. A
 * separate filter shape carries lookup fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Domain;

namespace Application.Controllers.Resources;

public class PublicUserDetails
{
    public string Id          { get; set; }
    public string DisplayName { get; set; }
    public string Email       { get; set; }
    /// <summary>
    /// Left unset unless getWithPesel is true, and omitted from serialized output when null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string Pesel       { get; set; }
    public List<PublicUserGroupDetails> Groups { get; set; }

    public PublicUserDetails(ApplicationUser user, Guid companyId, bool getWithPesel)
    {
        Id = user.Id;
        DisplayName = user.DisplayName;
        Email = user.GetEmail(companyId);
        if (getWithPesel)
        {
            Pesel = user.Pesel;
        }
        // Groups of other companies are dropped, IsEmployee is true if either worker flag is set,
        // and IsManager likewise for the manager flags.
        Groups = user.Groups.Where(c => c.Group.CompanyId == companyId).Select(c =>
            new PublicUserGroupDetails
            {
                Id = c.GroupId,
                Name = c.Group.Name,
                IsEmployee = c.Worker || c.WorkerErp,
                IsManager = c.Manager || c.ManagerErp
            }).ToList();
    }
}

public class PublicUserGroupDetails
{
    public int    Id         { get; set; }
    public string Name       { get; set; }
    public bool   IsEmployee { get; set; }
    public bool   IsManager { get; set; }
}

public class PublicFindUserFilter
{
    public string Email { get; set; }
    public string Id  { get; set; }
    public bool   Pesel { get; set; }
}
