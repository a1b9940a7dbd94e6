using Application.Controllers.Resources;
using AutoMapper;
using Domain;

namespace Application.Mapping;

/// <summary>
/// The ids of the users linked to the company, in link order.
/// </summary>
public class CompanyResourceUserIdsResolver : IValueResolver<Company, CompanyResource, ICollection<string>>
{
    public ICollection<string> Resolve(Company source, CompanyResource destination, ICollection<string> destMember, ResolutionContext context)
        => source.ApplicationUserCompany.Select(x => x.ApplicationUserId).ToList();
}
