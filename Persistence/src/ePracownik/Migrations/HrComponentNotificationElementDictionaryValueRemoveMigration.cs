/*
 * Entity Framework Core migration for AppDbContext that removes the ElementDictionaryValue column
 * from the HrComponentNotifications table when applied, and re-creates it when rolled back.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230905114327_HrComponentNotificationElementDictionaryValueRemoveMigration")]
    public partial class HrComponentNotificationElementDictionaryValueRemoveMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every value stored in it, and rolling back does not
            // bring those values back.
            migrationBuilder.DropColumn(
                name: "ElementDictionaryValue",
                table: "HrComponentNotifications");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so existing rows can take it without a default value, and
            // each of them gets null.
            migrationBuilder.AddColumn<string>(
                name: "ElementDictionaryValue",
                table: "HrComponentNotifications",
                type: "nvarchar(max)",
                nullable: true);
        }
    }
}
