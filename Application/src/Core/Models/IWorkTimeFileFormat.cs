/*
 * Settings shared by file-based imports: a path and the accepted file formats.
 */
namespace Application.Core.Models;

public interface IWorkTimeFileFormat
{
    string Path { get; set; }
    string AcceptedFileFormats { get; set; }
}
