/*
 * Exception carrying a caller-supplied message about a licence upload.
 */
namespace Application.Core.Helpers.Exceptions;

public class UploadLicenceException : Exception
{
    public UploadLicenceException(string message) : base(message)
    {
    }
}
