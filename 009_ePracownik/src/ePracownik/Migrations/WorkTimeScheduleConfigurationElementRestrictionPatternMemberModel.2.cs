using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210614135439_WorkTimeScheduleConfigurationElementRestrictionPatternMemberModel")]
    public partial class WorkTimeScheduleConfigurationElementRestrictionPatternMemberModel : Migration
    {
    }
}
