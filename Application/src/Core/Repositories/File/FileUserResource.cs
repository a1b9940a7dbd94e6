/*
 * Links a file name to a user id and display name.
 */
namespace Application.Core.Repositories.File;

public class FileUserResource
{
	public string FileName { get; set; }

	public string UserId { get; set; }

	public string DisplayName { get; set; }

	public FileUserResource()
	{
		// UserId starts as an empty string rather than null.
		UserId = "";
	}
}
