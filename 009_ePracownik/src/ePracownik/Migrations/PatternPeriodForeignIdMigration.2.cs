using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20240103162443_PatternPeriodForeignIdMigration")]
    public partial class PatternPeriodForeignIdMigration : Migration
    {
    }
}
