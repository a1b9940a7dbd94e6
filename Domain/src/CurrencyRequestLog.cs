/*
 * Logs one currency request: its URL, a short status code, and an optional No and comment.
 */
using Domain.Abstractions;

namespace Domain;

public class CurrencyRequestLog : BaseAuditableEntity
{
  public string Url { get; set; }
  public string? No { get; set; }
  public short Status { get; set; }
  public string? Comment { get; set; }
}
