/*
 * Form-bound request carrying one uploaded file of news to import.
 */
using Microsoft.AspNetCore.Http;

namespace Application.CaWebAPI.Resources;

public sealed class NewsImportFromFileResource
{
    public IFormFile File { get; set; }
}
