using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210614133107_WorkTimeScheduleConfigurationElementRestrictionPatternMember")]
    public partial class WorkTimeScheduleConfigurationElementRestrictionPatternMember : Migration
    {
    }
}
