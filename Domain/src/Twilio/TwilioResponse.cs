/*
 * Stores one message record from the Twilio messaging service, linked to a required application
 * user and to a company, with sender, recipient, direction, status, price, error and timing
 * details. Segment and media counts and the price are kept as strings. The dates and the error
 * code are nullable, so they may be absent.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace Domain.Twilio
{
    public class TwilioResponse
    {
        public int Id { get; set; }
        /// <summary>
        /// Each record must name the application user it belongs to.
        /// </summary>
        [Required]
        public string ApplicationUserId { get; set; }
        public ApplicationUser ApplicationUser { get; set; }

        public Guid CompanyId { get; set; }
        public Company Company { get; set; }

        /// <summary>
        /// Body has a private setter and nothing here assigns it, so code outside the class cannot
        /// change it.
        /// </summary>
        public string Body { get; private set; }
        public string NumSegments { get; set; }
        public string Direction { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public DateTime? DateUpdated { get; set; }
        public string Price { get; set; }
        public string ErrorMessage { get; set; }
        public string Uri { get; set; }
        public string AccountSid { get; set; }
        public string NumMedia { get; set; }
        public string Status { get; set; }
        public string MessagingServiceSid { get; set; }
        public string Sid { get; set; }
        public DateTime? DateSent { get; set; }
        public DateTime? DateCreated { get; set; }
        public int? ErrorCode { get; set; }
        public string PriceUnit { get; set; }

    }
}
