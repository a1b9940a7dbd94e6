/*
 * Maps one work time type within a company to a color string of at most 16 characters.
 */
using Domain.Enums;
using System.ComponentModel.DataAnnotations;

namespace Domain;

public class CompanyRcpColor
{
  public Guid CompanyId { get; init; }
  public Company Company { get; init; }
  public WorkTimeType Type { get; init; }
  [MaxLength(16)] public string Color { get; set; }
}
