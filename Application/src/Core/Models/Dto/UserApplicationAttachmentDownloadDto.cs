namespace Application.Core.Models.Dto;

/// <summary>
/// An application attachment read for download, with its file name stripped of diacritics.
/// </summary>
public class UserApplicationAttachmentDownloadDto
{
    public byte[] FileBytes { get; set; }
    public long FileLength { get; set; }
    public string NameNormalize { get; set; }
}
