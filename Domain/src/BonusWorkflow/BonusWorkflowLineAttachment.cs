/*
 * Stores one uploaded file for a bonus line as raw bytes, with its size, name, content type and
 * creator. The private constructor forces callers through Create. Create rejects null or empty
 * content and a blank file name or creator id before building the object.
 * BonusWorkflowLine.AddAttachment then sets the link to the line.
 */
using System.ComponentModel.DataAnnotations;

namespace Domain.BonusWorkflow;

public sealed class BonusWorkflowLineAttachment
{
    /// <summary>
    /// Taken from the local clock when the object is constructed.
    /// </summary>
    public DateTime CreatedAt { get; private set; } = DateTime.Now;

    private BonusWorkflowLineAttachment()
    {
    }

    public int Id { get; set; }

    public int BonusWorkflowLineId { get; set; }

    public BonusWorkflowLine BonusWorkflowLine { get; set; } = null!;

    public byte[] File { get; private set; } = null!;

    /// <summary>
    /// Stored as passed to Create, not derived from the length of File.
    /// </summary>
    public long Size { get; private set; }

    [Required]
    [MaxLength(260)]
    public string FileName { get; private set; } = null!;

    [MaxLength(100)]
    public string? ContentType { get; private set; }

    [Required]
    [MaxLength(450)]
    public string CreatedByUserId { get; private set; } = null!;

    public ApplicationUser CreatedByUser { get; private set; } = null!;

    public static BonusWorkflowLineAttachment Create(
        byte[] file,
        long size,
        string fileName,
        string? contentType,
        string createdByUserId)
    {
        if (file is null || file.Length == 0)
        {
            throw new ArgumentException("File content is required.", nameof(file));
        }

        if (string.IsNullOrWhiteSpace(fileName))
        {
            throw new ArgumentException("File name is required.", nameof(fileName));
        }

        if (string.IsNullOrWhiteSpace(createdByUserId))
        {
            throw new ArgumentException("Creator id is required.", nameof(createdByUserId));
        }

        return new BonusWorkflowLineAttachment
        {
            File = file,
            Size = size,
            FileName = fileName,
            ContentType = contentType,
            CreatedByUserId = createdByUserId
        };
    }
}
