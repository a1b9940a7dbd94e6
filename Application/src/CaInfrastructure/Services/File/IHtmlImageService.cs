/*
 * Processes images within new HTML, given the previous HTML and a company id, and asynchronously
 * returns the resulting HTML.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http;

namespace Application.CaInfrastructure.Services.File;

public interface IHtmlImageService
{
    Task<HtmlString> HandleImageProcessing(HtmlString html, HtmlString oldHtml, Guid companyId, CancellationToken ct = default);
}
