/*
 * Registers an AutoMapper map that turns an ERP event definition response into a domain
 * HrEventDefinition.
 */
using System.Linq;
using Application.Core.Models;
using Application.Mapping;
using AutoMapper;
using Domain;

namespace Application.Core.Models;

public static class HrEventDefinitionMappingErpResponse
{
    public static void ConfigureHrEventDefinitionErpResponse(this MappingProfile profile)
    {
        // The response Id goes to ErpId, while the local Id, CompanyId and Company are ignored so
        // the map leaves them untouched; each integer in Conflicts becomes a new
        // HrEventDefinitionConflict with that Value, so [3, 7] gives two conflicts.
        profile.CreateMap<HrEventDefinitionResponse, HrEventDefinition>()
        .ForMember(c => c.ErpId, opt => opt.MapFrom(src => src.Id))
        .ForMember(c => c.Id, opt => opt.Ignore())
        .ForMember(c => c.CompanyId, opt => opt.Ignore())
        .ForMember(c => c.Company, opt => opt.Ignore())
        .ForMember(c => c.Conflicts, opt => opt.MapFrom(src =>
            src.Conflicts.Select(confl => new HrEventDefinitionConflict() { Value = confl })
        ));
    }
}
