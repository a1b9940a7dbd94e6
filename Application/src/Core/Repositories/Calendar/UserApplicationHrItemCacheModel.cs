/*
 * Plain property bag for an HR item attached to a user application. It carries the item's value
 * and default, comments, acceptance step, accepting role or user, item status and ERP status, and
 * the status, error and id of a linked event. StringLength caps the three text fields at 4000
 * characters.
 */
using Domain.Common;
using Domain.UserApplications;
using System;
using System.ComponentModel.DataAnnotations;
using Domain;

namespace Application.Core.Repositories.Calendar
{
    public class UserApplicationHrItemCacheModel
    {
		public int Id { get; set; }
		public int? GroupId { get; set; }

		[StringLength(4000)]
		public string DefaultValue { get; set; }
		[StringLength(4000)]
		public string Value { get; set; }
		public bool SettlementModule { get; set; }
		[StringLength(4000)]
		public string Comments { get; set; }
		/// <summary>
		/// UserId is a string while CompanyId is a Guid; both identify the owner of the item.
		/// </summary>
		public string UserId { get; set; }
		public Guid CompanyId { get; set; }
		public string AcceptanceStep { get; set; }
		public int UserApplicationId { get; set; }
		public UserApplicationHrItemStatus Status { get; set; }
		public ErpStatus ErpStatus { get; set; }
		public DateTime CreatedDate { get; set; }
        public int? AcceptanceRoleId { get; set; }
        public string AcceptanceUserId { get; set; }
		public ErpStatus EventErpStatus { get; set; }
        public string EventErpError { get; set; }
        public Guid? EventId { get; set; }
		
    }
}
