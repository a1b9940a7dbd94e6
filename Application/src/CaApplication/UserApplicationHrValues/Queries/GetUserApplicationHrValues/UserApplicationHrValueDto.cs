/*
 * Defines the DTO for a user application's HR values and two ways to build it: a Mapperly mapper
 * for single objects and query projections, and an AutoMapper profile. Both turn start and end
 * dates into Unix timestamps.
 */
using System;
using System.Linq;
using System.Text.Json.Serialization;
using Application.Core.Models.Enums;
using AutoMapper;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Riok.Mapperly.Abstractions;

namespace Application.CaApplication.UserApplicationHrValues.Queries.GetUserApplicationHrValues;

[Mapper]
public static partial class UserApplicationHrValueDtoMapper
{
    public static partial UserApplicationHrValueDto? MapToDto(this UserApplicationHrValue? source);

    public static partial IQueryable<UserApplicationHrValueDto> ProjectToDto(this IQueryable<UserApplicationHrValue> query);

    /// <summary>
    /// Mapperly uses this method for the DateTime? to UnixTimestamp? members, such as StartDate and
    /// EndDate.
    /// </summary>
    private static UnixTimestamp? MapDateTimeToMillis(DateTime? datetime)
    {
        return datetime.ToUnixTimestamp();
    }
}

public class UserApplicationHrValueDto : IMapFrom<UserApplicationHrValue>
{
    public void Mapping(Profile profile)
    {
        // Status is ignored, so it stays unset after mapping. The query handler sets it only when
        // status is asked for.
        profile.CreateMap<UserApplicationHrValue, UserApplicationHrValueDto>()
            .ForMember(d => d.StartDate,
                opt => opt.MapFrom(s => (UnixTimestamp?)s.StartDate.ToUnixTimestamp()))
            .ForMember(d => d.EndDate,
                opt => opt.MapFrom(s => (UnixTimestamp?)s.EndDate.ToUnixTimestamp()))
            .ForMember(d => d.Status, opt => opt.Ignore());
    }

    public int Id { get; set; }
    public Guid? Guid { get; set; }
    public string? Value { get; set; }
    public int HrComponentModelId { get; set; }
    public int? HrComponentModelParentId { get; set; }
    public UnixTimestamp? StartDate { get; set; }
    public UnixTimestamp? EndDate { get; set; }
    public int Order { get; set; }
    public int ValueIndex { get; set; }

    /// <summary>
    /// A null status or error is left out of the JSON, so a response without ERP data has neither
    /// field.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public ErpSynchronizationStatusView? Status { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? ErpError { get; set; }

    public HrDataOperationType OperationType { get; set; }
    public UserApplicationHrValueCommandType CommandType { get; set; }
}
