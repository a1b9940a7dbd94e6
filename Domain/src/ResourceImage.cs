/*
 * Holds one image attached to a resource: its raw bytes, file name, optional description and
 * creation data, linked to its Resource through ResourceId.
 */
using Domain.Abstractions;
using System.ComponentModel.DataAnnotations;

namespace Domain;

public class ResourceImage : BaseEntity
{
    public byte[] Bytes { get; set; }

    [MaxLength(1024)]
    public string FileName { get; set; }

    [MaxLength(4096)]
    public string? Description { get; set; }

    public DateTime CreatedAt { get; set; }
    public string CreatedBy { get; set; }

    public int ResourceId { get; set; }
    public Resource Resource { get; set; }
}
