/*
 * Converts between a bit-flag integer and the R2ActiveUsersImportType members it contains.
 * ParseFromInt keeps each member whose bits are all set, and ConvertToInt ORs the members
 * together.
 */
using Domain.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Helpers
{
    public sealed class R2ActiveUsersImportHelper
    {
        public static IEnumerable<R2ActiveUsersImportType> ParseFromInt(int combinedValue)
        {
            // If the members were 1, 2 and 4, input 5 would give 1 and 4; any member with value 0
            // always matches.
            return System.Enum.GetValues<R2ActiveUsersImportType>().Where(value => (combinedValue & (int)value) == (int)value);
        }

        public static int ConvertToInt(IEnumerable<R2ActiveUsersImportType> enumValues)
        {
            return enumValues.Aggregate(0, (current, value) => current | (int)value);
        }
    }
}
