/*
 * Requests UatFileHandlers answers: one lists a request's UAT files, and the others fetch the
 * newest .xml or .xsd by its bare name.
 */
using MediatR;

namespace Application.Common.Models;

public sealed record DownloadUatSintResponseQuery(int UserApplicationId) : IRequest<List<UserApplicationUatFile>>;

public sealed record DownloadUatXmlFileQuery(string FileName) : IRequest<DatabaseFileResponse>;

public sealed record DownloadUatXsdFileQuery(string FileName) : IRequest<DatabaseFileResponse>;
