/*
 * List row for a work scheme: id, Unix-timestamp validity range, last modifying user.
 */
using Domain.Common;

namespace Application.Core.Models.Dto;

public class WorkSchemeListDto
{
    public int Id { get; set; }
    public UnixTimestamp DateFrom { get; set; }
    public UnixTimestamp DateTo { get; set; }
    public string? LastModifiedUser { get; set; }
}
