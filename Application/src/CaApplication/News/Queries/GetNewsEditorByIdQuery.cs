/*
 * Query record carrying the integer id of the news post whose editor response is wanted.
 */
using Application.CaWebAPI.Resources;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.News.Queries;

public sealed record GetNewsEditorByIdQuery(int Id) : IQuery<NewsEditorByIdResponse>;
