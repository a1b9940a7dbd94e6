using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20240726153812_OvertimeToleranceMigration")]
    public partial class OvertimeToleranceMigration : Migration
    {
    }
}
