/*
 * Carries one HR value of the update command. The handler matches stored rows on Guid, Order,
 * HrComponentModelId and HrComponentModelParentId and turns the Unix timestamp dates into DateTime
 * before saving. For confirmation checkboxes, a Value of "true" in any case marks the gate
 * checked.
 */
using System;
using Domain.Enums;

namespace Application.CaApplication.UserApplicationHrValues.Commands.UpdateUserApplicationHrValue
{
    public class UserApplicationHrValueResource
    {
        public string Value { get; set; }

        public Guid? Guid { get; set; }

        public int HrComponentModelId { get; set; }

        public int? HrComponentModelParentId { get; set; }

        public Domain.Common.UnixTimestamp? StartDate { get; set; }

        public Domain.Common.UnixTimestamp? EndDate { get; set; }

        public int ValueIndex { get; set; }

        public int DataIndex { get; set; }

        public int Order { get; set; }

        public HrDataOperationType OperationType { get; set; }

        public UserApplicationHrValueCommandType CommandType { get; set; }
    }
}
