using Application.CaWebAPI.Resources;
using Domain;
using Riok.Mapperly.Abstractions;

namespace Application.Mapping.New;

[Mapper]
public static partial class UserApplicationOvertimeExportConfigurationMapper
{
    // DTO → Domain — for Create

    public static partial UserApplicationOvertimeExportConfiguration ToDomain(
        this UserApplicationOvertimeExportConfigurationDto source,
        Guid companyId);

    // DTO → Domain — for Update

    public static partial void ApplyUpdate(
        this UserApplicationOvertimeExportConfiguration target,
        UserApplicationOvertimeExportConfigurationDto source);

    // Domain → DTO

    public static partial UserApplicationOvertimeExportConfigurationDto ToDto(
        this UserApplicationOvertimeExportConfiguration source);

    // Queryable projection

    public static partial IQueryable<UserApplicationOvertimeExportConfigurationDto> ProjectToDto(
        this IQueryable<UserApplicationOvertimeExportConfiguration> source);
}
