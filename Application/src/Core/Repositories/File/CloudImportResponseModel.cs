/*
 * Per-file import outcome: file name, message, success flag, and the user id it relates to.
 */
namespace Application.Core.Repositories.File;

public class CloudImportResponseModel
{
    public string FileName { get; set; }

    public string Message { get; set; }

    public bool Successfully { get; set; }

    public string UserId { get; set; }
}
