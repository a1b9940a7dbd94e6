/*
 * Asks to print one user application in a language; the result carries the PDF bytes, content type
 * and file name.
 */
using MediatR;

namespace Application.Common.Models;

public sealed record PrintUserApplicationsQuery : IRequest<PrintUserApplicationsResult>
{
    public int UserApplicationId { get; init; }
    public Language Lang { get; init; }
}

public sealed record PrintUserApplicationsResult(byte[] PdfContent, string ContentType, string FileName);
