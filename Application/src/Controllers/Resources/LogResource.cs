/*
 * Flat log entry holding the source, stack trace, extra information, status and operation type, a
 * timestamp, and the owning company and user with the user's display name.
 */
using Domain;
using System;

namespace Application.Controllers.Resources
{
    public class LogResource
    {
        public int Id { get; set; }
        public string Source { get; set; }
        public string StackTrace { get; set; }
        public string AdditionalInformation { get; set; }
        public LogStatus Status { get; set; }
        public OperationType OperationType { get; set; }
        public DateTime DateTime { get; set; }
        public string CompanyId { get; set; }
        public string ApplicationUserId { get; set; }
        public string DisplayName { get; set; }
    }
}
