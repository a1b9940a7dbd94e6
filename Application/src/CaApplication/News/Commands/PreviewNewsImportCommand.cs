/*
 * Command carrying a news import file model, whose handler returns a NewsImportPreviewResponse.
 */
using Application.CaWebAPI.Resources;

using Domain.TempAbstractions.Messaging;

using MediatR;

using Domain.Common;

namespace Application.CaApplication.News.Commands;

public sealed record PreviewNewsImportCommand(NewsImportFromFileResource Model)
    : ICommand<NewsImportPreviewResponse>;
