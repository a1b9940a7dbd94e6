/*
 * Query asking for one news attachment's file by id, answered with its bytes, MIME type and file
 * name.
 */
using Domain.Common;
using Domain.TempAbstractions.Messaging;

using NewsAttachmentFileData = (byte[] content, string mime, string fileName);
namespace Application.CaApplication.News.Queries.Attachments;

public sealed record GetAttachmentFileDownloadQuery(int AttachmentId)
    : IQuery<NewsAttachmentFileData>;
