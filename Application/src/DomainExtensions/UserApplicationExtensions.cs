/*
 * Extension methods that build and filter requests and their cached models, changing only
 * in-memory collections and saving nothing. SetSettlements turns settlement resources into
 * Settlement entities on a request. The two UploadFiles overloads check each uploaded file against
 * a definition's attachment definitions, buffer it in memory and append an attachment, with an
 * optional history note and email activity per file. The filter methods are lazy Where queries
 * that run only when enumerated. CalculateWorkHoursByDefinitions chains GetByDefinitions and
 * RemoveRejected before summing each request's work time.
 */
using Domain;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Domain.Abstractions;
using Microsoft.AspNetCore.Http;
using Application.Core.Exceptions;
using Application.Controllers.Resources;
using Application.Core.Repositories.Calendar;
using Domain.UserApplications;

namespace Application.DomainExtensions;

public static class UserApplicationExtensions
{
    /// <summary>
    /// Dodaj rozliczenia
    /// </summary>
    public static void SetSettlements(this UserApplication userApplication, IList<CreateSettlementResource> resources, int? acceptanceRoleId, string acceptanceUserId, Guid companyId)
    {
        // Each resource becomes one settlement, and all of them share the same acceptance role,
        // acceptance user and company. Settlements already on the request stay, and an empty list
        // adds nothing.
        foreach (var resource in resources)
        {
            var setTelement = new Settlement(resource.Date.ToDateTime(), resource.Description, resource.Number, resource.RatePerHour, resource.GetStartTime(), resource.GetTimeEnd(), resource.UserId, acceptanceRoleId, acceptanceUserId);
            // CompanyId is not passed to the constructor here, so it is set on each settlement
            // afterwards.
            setTelement.CompanyId = companyId;

            userApplication.Settlements.Add(setTelement);
        }
    }

    /// <summary>
    /// Dodaj pliki do wniosku
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    public static async Task UploadFiles(this UserApplication userApplication, ICollection<IFormFile> files, Domain.Application definition, bool addLog = false, string requestedUserId = null)
    {
        // Set before any file is checked, so it changes even when a later file throws.
        userApplication.LastModified = DateTime.Now;

        // The definitions are read into a list once, so each file's lookup scans that list instead
        // of enumerating AttachmentDefinitions again.
        var attachmentDefinitions = definition.AttachmentDefinitions.ToList();

        foreach (var file in files)
        {
            if (file == null)
            {
                // One null or empty file stops the loop, but attachments already added for earlier
                // files stay on the request.
                throw new ArgumentNullException(nameof(file));
            }

            // A zero-length file fails with a plain Exception, while an oversized file fails with
            // SepException below.
            if (file.Length == 0)
            {
                throw new Exception("Empty file");
            }

            // The parsed DefinitionId and Description feed the definition lookup, the attachment
            // name and the history note.
            var parsedName = userApplication.ParseAttachmentName(file.FileName);
            // A name that does not parse leaves defId at 0, so only a definition with Id 0 could
            // match.
            int.TryParse(parsedName.DefinitionId, out var defId);
            // When no definition has a matching Id, this is null, which gives the default size
            // limit and a null DefinitionId on the stored attachment.
            var attachmentDefinition = attachmentDefinitions.FirstOrDefault(d => d.Id == defId);

            // Definition Size is in kilobytes; without a matching definition the limit is 10485760
            // bytes (10 × 1024 × 1024, 10 MB). Example: Size 512 allows 524288 bytes.
            var maxFileSize = attachmentDefinition != null && attachmentDefinition.Size.HasValue ? attachmentDefinition.Size.Value * 1024 : 10485760;
            // The comparison is strict, so a file exactly at the limit passes. With Size 512, a
            // file of 524288 bytes is accepted and one of 524289 bytes is rejected.
            if (file.Length > maxFileSize)
            {
                throw new SepException("Max file size exceeded");
            }

            // Name comes from the definition when found, otherwise from the raw definition part of
            // the file name.
            var attachment = new UserApplicationAttachment()
            {
                FileName = attachmentDefinition?.Name ?? parsedName.DefinitionId,
                Description = parsedName.Description,
            };

            using (var ms = new System.IO.MemoryStream())
            {
                // The whole upload is buffered in memory, and ToArray copies the bytes, so they
                // stay valid after the stream is disposed.
                await file.CopyToAsync(ms);
                var fileBytes = ms.ToArray();

                // Size comes from the upload's reported length and Type from its content type, not
                // from the buffered bytes.
                var storedAttachment = new Domain.Attachment()
                {
                    Size = file.Length,
                    File = fileBytes,
                    DefinitionId = attachmentDefinition?.Id,
                    Type = file.ContentType
                };

                attachment.Attachment = storedAttachment;

                // With logging on, each file adds its own history note and an email activity for
                // the owner.
                if (addLog)
                {
                    // The note records the request's current status and requestedUserId, which is
                    // null unless the caller passes one.
                    userApplication.Acceptances.Add(new Domain.UserApplications.AcceptanceHistory()
                    {
                        Note = "Wgrano plik - " + parsedName.DefinitionId + (string.IsNullOrWhiteSpace(parsedName.Description) ? "" : $" ({parsedName.Description})"),
                        Status = userApplication.Status,
                        UserId = requestedUserId,
                    });

                    // The email activity is addressed to the request's owner, not to the user who
                    // uploaded the file.
                    userApplication.Emails.Add(new Domain.ApplicationEmailActivity() {
                        UserId = userApplication.OwnerId,
                        Type= Domain.ApplicationEmailActivityType.AttachmentUploaded,
                    });
                }
            }

            // The attachment is added only after every check and the copy succeed, so a file that
            // fails adds nothing of its own.
            userApplication.Attachments.Add(attachment);
        }
    }

    /// <summary>
    /// Dodaj pliki do szablonu wniosku
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    public static async Task UploadFiles(this UserApplication userApplication, ICollection<IFormFile> files, ApplicationBase definition, bool addLog = false, string requestedUserId = null)
    {
        // Same steps as the overload taking Domain.Application, with the same checks, size rule
        // and logging, but the attachment definitions come from an ApplicationBase.
        userApplication.LastModified = DateTime.Now;

        var attachmentDefinitions = definition.AttachmentDefinitions.ToList();

        foreach (var file in files)
        {
            if (file == null)
            {
                throw new ArgumentNullException(nameof(file));
            }

            if (file.Length == 0)
            {
                throw new Exception("Empty file");
            }

            var parsedName = userApplication.ParseAttachmentName(file.FileName);
            int.TryParse(parsedName.DefinitionId, out var defId);
            var attachmentDefinition = attachmentDefinitions.FirstOrDefault(d => d.Id == defId);

            // Same kilobyte rule as the other overload: Size 2048 allows 2097152 bytes, and no
            // matching definition allows 10485760 bytes.
            var maxFileSize = attachmentDefinition != null && attachmentDefinition.Size.HasValue ? attachmentDefinition.Size.Value * 1024 : 10485760;
            if (file.Length > maxFileSize)
            {
                throw new SepException("Max file size exceeded");
            }

            var attachment = new UserApplicationAttachment()
            {
                FileName = attachmentDefinition?.Name ?? parsedName.DefinitionId,
                Description = parsedName.Description,
            };

            using (var ms = new System.IO.MemoryStream())
            {
                await file.CopyToAsync(ms);
                var fileBytes = ms.ToArray();

                var storedAttachment = new Domain.Attachment()
                {
                    Size = file.Length,
                    File = fileBytes,
                    DefinitionId = attachmentDefinition?.Id,
                    Type = file.ContentType
                };

                attachment.Attachment = storedAttachment;

                if (addLog)
                {
                    userApplication.Acceptances.Add(new Domain.UserApplications.AcceptanceHistory()
                    {
                        Note = "Wgrano plik - " + parsedName.DefinitionId + (string.IsNullOrWhiteSpace(parsedName.Description) ? "" : $" ({parsedName.Description})"),
                        Status = userApplication.Status,
                        UserId = requestedUserId,
                    });

                    userApplication.Emails.Add(new Domain.ApplicationEmailActivity()
                    {
                        UserId = userApplication.OwnerId,
                        Type = Domain.ApplicationEmailActivityType.AttachmentUploaded,
                    });
                }
            }

            userApplication.Attachments.Add(attachment);
        }
    }

    public static IEnumerable<T> RemoveNotAccepted<T>(this IEnumerable<T> list)
        where T : UserApplicationCore
    {
        // Keeps only requests whose status is Zaakceptowany. The query is lazy, so a later change
        // to a status is seen when it is enumerated.
        return list
            .Where(application => application.Status == Domain.Enums.ApplicationStatus.Zaakceptowany);
    }

    /// <summary>
    /// Sums hours of requests in the given definitions, skipping rejected and resigned ones;
    /// requests without a work time add 0 hours but still add their id.
    /// </summary>
    public static double CalculateWorkHoursByDefinitions(this IEnumerable<UserApplicationCacheModel> list, IEnumerable<int> definitionIds, TimeSpan? scheduleHours, out List<int> activeDefinitionIds, out TimeSpan hoursTimeSpan)
    {
        // Out lists are always fresh, so a caller's earlier values are never kept.
        activeDefinitionIds = new List<int>();
        double workHours = 0;
        hoursTimeSpan = TimeSpan.Zero;

        // The requests are filtered by definition first and then by status. ToList evaluates the
        // chain once before the loop.
        foreach (var entity in list.GetByDefinitions(definitionIds).RemoveRejected().ToList())
        {
            var workTime = entity.GetWorkTime(scheduleHours);
            // A missing work time counts as 0 hours. Example: entries of 2 h 30 min and null give
            // workHours 2.5 and hoursTimeSpan 02:30, and both ids are added.
            var entityWorkHours = workTime?.TotalHours ?? 0;
            // One id is added per matching request, so the list holds duplicates when several
            // requests share a definition.
            activeDefinitionIds.Add(entity.ApplicationId);
            workHours += entityWorkHours;
            hoursTimeSpan += workTime ?? TimeSpan.Zero;
        }

        return workHours;
    }

    public static IEnumerable<UserApplicationCacheModel> HasCoordinates(this IEnumerable<UserApplicationCacheModel> list)
    {
        // Both coordinates are needed; a request with only a latitude or only a longitude is left
        // out.
        return list
            .Where(application => application.Latitude.HasValue && application.Longitude.HasValue);
    }

    public static IEnumerable<UserApplicationCacheModel> RemoveAccepted(this IEnumerable<UserApplicationCacheModel> list)
    {
        // Keeps every status except Zaakceptowany, the opposite of RemoveNotAccepted, for cache
        // models.
        return list
            .Where(application => application.Status != Domain.Enums.ApplicationStatus.Zaakceptowany);
    }

    /// <summary>
    /// Resigned requests count as rejected here.
    /// </summary>
    public static IEnumerable<UserApplicationCacheModel> RemoveRejected(this IEnumerable<UserApplicationCacheModel> list)
    {
        // Drops requests whose status is Odrzucony or Anulowany and keeps all other statuses.
        return list
            .Where(application => application.Status != Domain.Enums.ApplicationStatus.Odrzucony && application.Status != Domain.Enums.ApplicationStatus.Anulowany);
    }

    public static IEnumerable<UserApplicationCacheModel> GetByDefinitions(this IEnumerable<UserApplicationCacheModel> list, IEnumerable<int> definitionIds)
    {
        return list
            .Where(application => definitionIds.Contains(application.ApplicationId));
    }
}
