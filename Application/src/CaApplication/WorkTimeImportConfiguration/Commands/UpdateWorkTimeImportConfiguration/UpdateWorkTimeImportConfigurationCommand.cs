/*
 * Overwrites the settings of one stored work-time import configuration, found by id, with the
 * values sent in the command, and throws NotFoundException when no configuration has that id. Most
 * text fields are trimmed, and null stays null. A connection string or password sent back masked
 * as "***" keeps the stored secret. For the IntegriumOfferSyncApi type the base URL is given a
 * trailing slash. Nothing is written until the single save at the end.
 */
using Application.Abstractions;
using MediatR;

namespace Application.CaApplication.WorkTimeImportConfiguration.Commands.UpdateWorkTimeImportConfiguration;

using Application.CaApplication.Common.Exceptions;
using Domain;
using Domain.Enums;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;
using System;
using Microsoft.Data.SqlClient;

/// <summary>
/// Properties are settable because the handler may rewrite ConnectionString on the request itself
/// before copying it to the entity.
/// </summary>
public record UpdateWorkTimeImportConfigurationCommand : IRequest
{
    public int Id { get; set; }
    public string? Description { get; set; }
    public WorkTimeImportType Type { get; set; }
    public string? ConnectionString { get; set; }
    public string? Sql { get; set; }
    public string? FilePath { get; set; }
    public int? UserIdIndexStart { get; set; }
    public int? UserIdIndexLength { get; set; }
    public string? ImportStartDate { get; set; }
    public bool EnableTicketLogs { get; set; }
    public bool AllowEmptyEntrance { get; set; }
    public bool DisableMultipleWorkTimes { get; set; }
    public bool DisableRounds { get; set; }

    public string? ReaderIds { get; set; }

    public int? ImportStartEventId { get; set; }
    public string? AcceptedFileFormats { get; set; }
    public string? BaseUrl { get; set; }
    public string? Login { get; set; }
    public string? Password { get; set; }
    public string? Audience { get; set; }
}

public class UpdateWorkTimeImportConfigurationCommandHandler : IRequestHandler<UpdateWorkTimeImportConfigurationCommand>
{
    private readonly IAppDbContext _context;

    public UpdateWorkTimeImportConfigurationCommandHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task Handle(UpdateWorkTimeImportConfigurationCommand request, CancellationToken cancellationToken)
    {
        var configuration = await _context.WorkTimeImportConfigurations.FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);
        if (configuration is null)
        {
            throw new NotFoundException("configuration", request.Id);
        }

        // Every field is replaced, including with null, so a client that omits a field clears it
        // rather than leaving it unchanged.
        configuration.Description = request.Description?.Trim();
        configuration.Type = request.Type;
        // If the stored string is "Server=a;Password=p1" and the request sends
        // "Server=a;Password=***", the stored entity receives "Server=a;Password=p1".
        if (!string.IsNullOrWhiteSpace(request.ConnectionString) && request.ConnectionString.Contains("***"))
        {
            request.ConnectionString = ReplaceConnectionStringStarsToPassword(configuration.ConnectionString, request.ConnectionString);
        }

        configuration.ConnectionString = request.ConnectionString?.Trim();
        configuration.Sql = request.Sql?.Trim();
        configuration.FilePath = request.FilePath?.Trim();
        configuration.UserIdIndexStart = request.UserIdIndexStart;
        configuration.UserIdIndexLength = request.UserIdIndexLength;
        // The text is parsed with the pattern "yyyy-MM-dd", and a null request value clears the
        // stored date.
        configuration.ImportStartDate = request.ImportStartDate?.ToDateTime("yyyy-MM-dd");
        configuration.EnableTicketLogs = request.EnableTicketLogs;
        configuration.AllowEmptyEntrance = request.AllowEmptyEntrance;
        configuration.DisableMultipleWorkTimes = request.DisableMultipleWorkTimes;
        configuration.DisableRounds = request.DisableRounds;
        configuration.ReaderIds = request.ReaderIds?.Trim();
        configuration.ImportStartEventId = request.ImportStartEventId;
        configuration.AcceptedFileFormats = request.AcceptedFileFormats?.Trim();
        var baseUrl = request.BaseUrl?.Trim();
        // Only this type gets the slash, so "api" becomes "api/", while an empty URL or one
        // already ending in '/' is left alone.
        if (request.Type == WorkTimeImportType.IntegriumOfferSyncApi && !string.IsNullOrEmpty(baseUrl) && !baseUrl.EndsWith('/'))
        {
            baseUrl += "/";
        }
        configuration.BaseUrl = baseUrl;
        // Login, Password and Audience are stored exactly as sent, without trimming; a password
        // sent back masked as "***" keeps the stored one.
        configuration.Login = request.Login;
        configuration.Password = request.Password == "***" ? configuration.Password : request.Password;
        configuration.Audience = request.Audience;

        // The entity is tracked from the query above, so this one call persists all assignments
        // together.
        await _context.SaveChangesAsync(cancellationToken);
    }

    /// <summary>
    /// Takes the password from the stored connection string and puts it wherever "***" appears in
    /// the new one.
    /// </summary>
    private string? ReplaceConnectionStringStarsToPassword(string? currentConnectionString, string? newConnectionString)
    {
        if (!newConnectionString!.Contains("***"))
        {
            return newConnectionString;
        }
        
        try
        {
            var oldBuilder = new SqlConnectionStringBuilder(currentConnectionString);
            var currentPassword = oldBuilder.Password;
            // Replace swaps every "***" occurrence, and an empty stored password removes the
            // stars.
            return newConnectionString.Replace("***", currentPassword);
        }
        catch
        {
            // If the stored string cannot be parsed, the new string is returned with its stars
            // intact and saved that way.
            return newConnectionString;
        }
    }
}
