using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210613185131_WorkTimeScheduleConfigurationElementRestrictionPatterns")]
    public partial class WorkTimeScheduleConfigurationElementRestrictionPatterns : Migration
    {
    }
}
