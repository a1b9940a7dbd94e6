using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201215220015_MigrationHelperFixUserApplicationDates")]
    public partial class MigrationHelperFixUserApplicationDates : Migration
    {
    }
}
