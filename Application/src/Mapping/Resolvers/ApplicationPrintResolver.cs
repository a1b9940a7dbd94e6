/*
 * Maps an application resource's prints to the domain application's print list, one print per
 * incoming item and in the same order. An item whose id is null or zero becomes a new print with
 * id zero. An item whose id matches a print already on the destination updates that print in
 * place, and the same instance is returned. Any other id gives a new print that keeps the id.
 * Destination prints that no item names are left out of the returned list.
 */
using Application.Controllers.Resources;
using AutoMapper;
using Domain;

namespace Application.Mapping.Resolvers
{
    public class ApplicationPrintResolver : IValueResolver<ApplicationResource, Domain.Application, List<ApplicationPrint>>
    {
        public List<ApplicationPrint>? Resolve(ApplicationResource src, Domain.Application dest, List<ApplicationPrint>? destMember,
            ResolutionContext context)
        {
            return src.ApplicationPrints.Select(x =>
            {
                if (x.Id == null || x.Id == 0)
                {
                    return new ApplicationPrint
                    {
                        Id = 0,
                        Name = x.Name,
                        PrintHtml = x.PrintHtml,
                        RoleIds = x.RoleIds,
                        GroupIds = x.GroupIds,
                        AddAcceptanceInfo = x.AddAcceptanceInfo
                    };
                }

                // When dest.ApplicationPrints is null, every item with an id goes on to the branch
                // below.
                if (dest.ApplicationPrints?.FirstOrDefault(a => a.Id == x.Id) is { } applicationPrint)
                {
                    applicationPrint.Name = x.Name;
                    applicationPrint.PrintHtml = x.PrintHtml;
                    applicationPrint.RoleIds = x.RoleIds;
                    applicationPrint.GroupIds = x.GroupIds;
                    applicationPrint.AddAcceptanceInfo = x.AddAcceptanceInfo;
                    return applicationPrint;
                }

                return new ApplicationPrint
                {
                    Id = x.Id ?? 0,
                    Name = x.Name,
                    PrintHtml = x.PrintHtml,
                    RoleIds = x.RoleIds,
                    GroupIds = x.GroupIds,
                    AddAcceptanceInfo = x.AddAcceptanceInfo
                };
            })
                .ToList();
        }
    }
}
