/*
 * Registers an AutoMapper map from ApplicationCategory to ApplicationCategoryResource, as an
 * extension on MappingProfile, using AutoMapper's default name matching.
 */
using Application.Controllers.Resources;
using Application.Mapping;
using AutoMapper;
using Domain;

namespace Application.Core.Models;

public static class ApplicationCategoryMappingDomain
{
    public static void ConfigureApplicationCategoryDomain(this MappingProfile profile)
    {
        profile.CreateMap<ApplicationCategory, ApplicationCategoryResource>();
    }
}
