/*
 * File content with size, type, name and declaration type, plus helpers that pair each file name
 * with the SHA-256 hash of its bytes.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using Domain;

namespace Application.Core.Repositories.File;

public class CreateFileResource
{
	public long Size { get; set; }

	public byte[] Bytes { get; set; }

	public string Type { get; set; }

	public string FileName { get; set; }

	public DeclarationType DeclarationType { get; set; }

	/// <summary>
	/// Hashes Bytes and formats the digest as lowercase hex with BitConverter's dashes removed, so
	/// hash bytes AB-01 become "ab01", 64 characters in all.
	/// </summary>
	public KeyValuePair<string, string> CreateFileHashShortcut(SHA256 sha256)
    {
	    return new KeyValuePair<string, string>(FileName, BitConverter.ToString(sha256.ComputeHash(Bytes)).Replace("-", "")
		    .ToLowerInvariant());
    }

    /// <summary>
    /// Keeps input order and any duplicate file names; one SHA256 instance hashes every file, so it
    /// must not be used from another thread meanwhile.
    /// </summary>
    public static List<KeyValuePair<string, string>> CreateFileHashShortcuts(List<CreateFileResource> resources, SHA256 sha256)
    {
	    List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
	    foreach (CreateFileResource resource in resources)
	    {
		    list.Add(resource.CreateFileHashShortcut(sha256));
	    }

	    return list;
    }
}
