using Application.Core;
using Application.Core.Models.Dto;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

internal sealed partial class UserApplicationRepository : IUserApplicationRepository
{
    /// <summary>
    /// Null when the attachment does not exist or belongs to an application of another company.
    /// </summary>
    public async Task<UserApplicationAttachmentDownloadDto> DownloadAttachment(int id, Guid companyId)
    {
        var attachment = await _context.UserApplicationAttachments
            .Include(c => c.Attachment)
            .FirstOrDefaultAsync(c => c.Id == id && c.UserApplication.CompanyId == companyId);

        if (attachment == null)
            return null;

        return new UserApplicationAttachmentDownloadDto
        {
            FileBytes = attachment.Attachment.File,
            FileLength = attachment.Attachment.Size,
            NameNormalize = attachment.FileName.RemoveDiacritics()
        };
    }

    /// <summary>
    /// Changes the item's value and default value without saving; the caller commits. False when
    /// the user may not edit the item, unless force is set.
    /// </summary>
    public async Task<bool> UpdateHrValue(int id, string value, string defaultValue, bool force, string userId)
    {
        var item = await FindHrItem(id);
        if (!force && !HrItemEditAccess(userId, item.CompanyId, id))
            return false;

        var valueBefore = item.Value;
        if (value != null)
            item.Value = value;
        if (defaultValue != null)
            item.DefaultValue = defaultValue;
        item.AddChangeHistory(valueBefore, userId);
        return true;
    }

    /// <summary>
    /// Changes the item's comments without saving; false for an unknown item.
    /// </summary>
    public bool UpdateHrComment(int id, string comments)
    {
        var item = _context.UserApplicationHrItems.Find(id);
        if (item == null)
            return false;

        item.Comments = comments;
        return true;
    }
}
