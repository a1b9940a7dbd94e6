#nullable disable

namespace ePracownik.Migrations;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

[DbContext(typeof(AppDbContext))]
[Migration("20251204094359_BonusUserApplicationSinglePublishMigration")]
public partial class BonusUserApplicationSinglePublishMigration : Microsoft.EntityFrameworkCore.Migrations.Migration
{
    ///  <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
    }

    ///  <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
    }

}
