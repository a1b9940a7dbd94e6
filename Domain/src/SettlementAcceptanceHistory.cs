/*
 * Records one status change of a settlement: when it happened, the user who made it, the optional
 * role they acted in and the resulting status.
 */
using System.ComponentModel.DataAnnotations;
using Domain.Enums;

namespace Domain;

public class SettlementAcceptanceHistory
{
        public int Id {get; set;}
        public int SettlementId {get; set;}
        public Settlement Settlement {get; set;} = null!;
        public DateTime DateTime {get; set;}
        [Required] public string UserId {get; set;} = null!;
        public ApplicationUser User {get; set;} = null!;
        public int? RoleId {get; set;}
        public ApplicationRole? Role {get; set;}
        public ApplicationStatus Status {get; set;}
}
