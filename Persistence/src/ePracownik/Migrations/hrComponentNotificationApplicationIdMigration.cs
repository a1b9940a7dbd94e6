/*
 * EF Core schema migration that adds two columns to the HrComponentNotifications table in Up and
 * removes them in Down.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20230731133624_hrComponentNotificationApplicationIdMigration")]
public partial class hrComponentNotificationApplicationIdMigration : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Nullable, so existing rows simply receive NULL and need no default value.
        migrationBuilder.AddColumn<int>(
            name: "ApplicationId",
            table: "HrComponentNotifications",
            type: "int",
            nullable: true);

        // The column is non-nullable, so defaultValue false is what fills every existing row when
        // the column is added.
        migrationBuilder.AddColumn<bool>(
            name: "UseApplicationEndDate",
            table: "HrComponentNotifications",
            type: "bit",
            nullable: false,
            defaultValue: false);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Rolling back drops both columns and discards any values stored in them.
        migrationBuilder.DropColumn(
            name: "ApplicationId",
            table: "HrComponentNotifications");

        migrationBuilder.DropColumn(
            name: "UseApplicationEndDate",
            table: "HrComponentNotifications");
    }
}
