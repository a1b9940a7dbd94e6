/*
 * A file read from the database: its name, content type and bytes.
 */
namespace Application.Common.Models;

public sealed class DatabaseFileResponse
{
    public string FileName { get; set; }
    public string ContentType { get; set; }
    public byte[] Content { get; set; }
}
