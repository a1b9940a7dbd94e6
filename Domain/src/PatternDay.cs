using lanreRex.Translate.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Domain.Helpers;

namespace Domain
{
    public class PatternDay : IEquatable<PatternDay>
    {
        public int Id { get; set; }
        public int? ErpId { get; set; }
        [Required]
        [MaxLength(255)]
        [AutoTranslate]
        public string Name { get; set; }

        [MaxLength(32)]
        public string? UniqueShortcut { get; set; }
        
        public bool DisableErpUpdate { get; set; }
        public bool DayOff { get; set; }
        public bool Holiday { get; set; }
        public bool Sunday { get; set; }
        public bool ShowOnAdditional { get; set; } = false;
        public bool Temp { get; set; }
        public bool ErpTemp { get; set; }
        public string BackgroundColor { get; set; }
        public string Color { get; set; }

        public Guid CompanyId { get; set; }
        public Company Company { get; set; }

        public ICollection<PatternPeriodPatternDay> Periods { get; set; } = new List<PatternPeriodPatternDay>();

        public List<PatternDayTimeDefinition> TimeDefinitions { get; set; } = new();

        public PatternDay()
        {
        }

        public PatternDay(Guid companyId) : this()
        {
            CompanyId = companyId;
        }

        public bool Equals(PatternDay other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Only content fields count: Id, ErpId, UniqueShortcut, DisableErpUpdate and Periods
            // are ignored, so a stored day and its copy match. ErpTemp does count, so a clone made
            // with a different ErpTemp value never equals its source.
            if (Name == other.Name &&
                DayOff == other.DayOff &&
                Holiday == other.Holiday &&
                Sunday == other.Sunday &&
                ShowOnAdditional == other.ShowOnAdditional &&
                BackgroundColor == other.BackgroundColor &&
                ErpTemp == other.ErpTemp &&
                Temp == other.Temp &&
                Color == other.Color &&
                CompanyId.Equals(other.CompanyId) &&
                TimeDefinitions.OrderBy(x => x.Index).SequenceEqual(other.TimeDefinitions.OrderBy(x => x.Index)))
            {
                return true;
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // An exact type match is required, so an instance of a derived type never equals a
            // base PatternDay.
            if (obj.GetType() != GetType())
                return false;

            return Equals((PatternDay) obj);
        }

        public override int GetHashCode()
        {
            // XOR makes the result independent of order. Two equal definitions cancel each other
            // out, which only adds collisions and does not break equality.
            var aggregateTimeDefinitionHash = TimeDefinitions != null
                ? TimeDefinitions.OrderBy(x => x.Index).Aggregate(0, (acc, timeDefinition) => acc ^ timeDefinition.GetHashCode())
                : 0;

            // The hash is built from mutable fields. Changing any compared field while the day
            // sits in a HashSet or dictionary key will make it impossible to find.
            return HashingHelper.CombineHashes(
                HashingHelper.GetStableHash(Name), DayOff.GetHashCode(), Holiday.GetHashCode(), Sunday.GetHashCode(),
                ShowOnAdditional.GetHashCode(), HashingHelper.GetStableHash(BackgroundColor), ErpTemp.GetHashCode(),
                Temp.GetHashCode(), HashingHelper.GetStableHash(Color), CompanyId.GetHashCode(), aggregateTimeDefinitionHash);
        }

        /// <summary>
        /// Creates a shallow clone of the current PatternDay instance.
        /// </summary>
        /// <remarks>The cloned instance will have the same company ID and a copy of the compared fields of
        /// the current instance. The clone is independent of the original for value-type properties, but reference type
        /// properties will point to the same objects as the original.</remarks>
        /// <returns>A new PatternDay object that is a shallow copy of the current instance, with the same Name, DayOff, Holiday,
        /// Sunday, ShowOnAdditional, BackgroundColor, Temp, Color, and TimeDefinitions values and ErpTemp set to the given value.</returns>
        public PatternDay ErpTempShallowClone(bool erpTemp = true)
        {
            // ErpId field is excluded from cloning
            return new PatternDay(CompanyId)
            {
                Name = Name,
                DayOff = DayOff,
                Holiday = Holiday,
                Sunday = Sunday,
                ShowOnAdditional = ShowOnAdditional,
                BackgroundColor = BackgroundColor,
                ErpTemp = erpTemp,
                Temp = Temp,
                Color = Color,
                TimeDefinitions = TimeDefinitions
            };
        }
    }
}
