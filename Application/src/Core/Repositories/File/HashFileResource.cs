/*
 * Pairs a hash string with a file's user details and its content resource.
 */
using System.Collections.Generic;

namespace Application.Core.Repositories.File;

public class HashFileResource
{
	public string Hash { get; set; }

	public KeyValuePair<FileUserResource, CreateFileResource> FileResource { get; set; }
}
