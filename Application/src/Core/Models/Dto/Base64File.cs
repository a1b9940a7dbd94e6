/*
 * Holds a file's content as a string, along with its content type and file name.
 */
namespace Application.Core.Models.Dto;

public class Base64File
{
    public string Content { get; set; }
    public string ContentType { get; set; }
    public string FileName { get; set; }
}
