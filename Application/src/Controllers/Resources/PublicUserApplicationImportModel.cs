/*
 * Import record for one user application with dates, times kept as strings and a substantiation,
 * plus a response type that adds an id, a success flag and an error.
 */
using System.Diagnostics.CodeAnalysis;
using Domain.Common;
using Riok.Mapperly.Abstractions;

namespace Application.Controllers.Resources;


public class PublicUserApplicationImportModel
{
    public string         UserId       { get; init; }
    public int            DefinitionId { get; init; }
    public UnixTimestamp  StartDate    { get; init; }
    public UnixTimestamp  EndDate      { get; init; }
    public string         TimeStart    { get; init; }
    public string         TimeEnd      { get; init; }
    public string         Substantiation       { get; init; }
}

public class PublicUserApplicationImportResponse : PublicUserApplicationImportModel
{
    public int    Id      { get; set; }
    public bool   Success { get; set; }
    public string Error   { get; set; }
}

[Mapper]
public static partial class PublicUserApplicationImportModelMapper
{
    /// <summary>
    /// Mapperly generates this body, copying the source's properties into a new response and
    /// matching the extra parameters to the response's properties by name.
    /// </summary>
    public static partial PublicUserApplicationImportResponse ToResponse(
        this PublicUserApplicationImportModel source, 
        bool success, 
        string error, 
        int? id = null);
}
