/*
 * Adds two nullable columns to the HrComponentNotifications table, an int DictionaryId and an
 * unbounded nvarchar ElementDictionaryValue, and removes them on rollback. EF Core runs Up when
 * applying this migration against AppDbContext and Down when reverting it, so the two must stay
 * mirror images.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230804104455_hrComponentNotificationDictionaryElementsMigration")]
    public partial class hrComponentNotificationDictionaryElementsMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows need no default value when the column is added.
            migrationBuilder.AddColumn<int>(
                name: "DictionaryId",
                table: "HrComponentNotifications",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ElementDictionaryValue",
                table: "HrComponentNotifications",
                type: "nvarchar(max)",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverting permanently discards any values stored in both columns.
            migrationBuilder.DropColumn(
                name: "DictionaryId",
                table: "HrComponentNotifications");

            migrationBuilder.DropColumn(
                name: "ElementDictionaryValue",
                table: "HrComponentNotifications");
        }
    }
}
