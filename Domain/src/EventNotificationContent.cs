/*
 * Holds a company's notification template for one event type: title, subject, content of up to
 * 131072 characters, a 512-character Emails string and a nullable enabled flag.
 */
using Domain.Enums;
using System.ComponentModel.DataAnnotations;

namespace Domain;

public class EventNotificationContent
{
  public EventNotificationType Type { get; set; }
  [MaxLength(256)] public string Title { get; set; }
  [MaxLength(256)] public string Subject { get; set; }
  [MaxLength(131072)] public string Content { get; set; }
  [MaxLength(512)] public string Emails { get; set; }
  public bool? IsEnabled { get; set; }
  public Guid CompanyId { get; set; }
  public Company Company { get; set; }
}
