/*
 * Query for the attachment list items under a NewsId, plus a record pairing a type string with
 * file bytes.
 */
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.News.Queries.Attachments;

public sealed record GetNewsAttachmentListQuery(int NewsId) : IQuery<List<NewsAttachmentListItemResponse>>;
public sealed record NewsAttachmentFileData(string Type, byte[] File);
