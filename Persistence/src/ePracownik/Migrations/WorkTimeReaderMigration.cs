using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230516125356_WorkTimeReaderMigration")]
    public partial class WorkTimeReaderMigration : Migration
    {
    }
}
