/*
 * Adds a required integer column DecreaseTimeBalanceLimit to both the UserApplications and
 * Applications tables, and Down removes it from both again. Entity Framework Core runs Up when
 * applying this migration and Down when reverting it.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20220905170013_UserApplicationsBalanceLimit")]
public partial class UserApplicationsBalanceLimit : Microsoft.EntityFrameworkCore.Migrations.Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The column is non-nullable, so rows that already exist need a value; the default fills
        // each of them with 0.
        migrationBuilder.AddColumn<int>(
            name: "DecreaseTimeBalanceLimit",
            table: "UserApplications",
            type: "int",
            nullable: false,
            defaultValue: 0);

        migrationBuilder.AddColumn<int>(
            name: "DecreaseTimeBalanceLimit",
            table: "Applications",
            type: "int",
            nullable: false,
            defaultValue: 0);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Dropping the columns also discards any limits stored in them.
        migrationBuilder.DropColumn(
            name: "DecreaseTimeBalanceLimit",
            table: "UserApplications");

        migrationBuilder.DropColumn(
            name: "DecreaseTimeBalanceLimit",
            table: "Applications");
    }
}
