using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210830065109_NightHoursExportedHours")]
    public partial class NightHoursExportedHours : Migration
    {
    }
}
