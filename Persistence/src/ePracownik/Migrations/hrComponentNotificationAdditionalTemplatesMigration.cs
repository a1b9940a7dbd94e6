/*
 * Reshapes the HrComponentNotifications table through EF Core migrations. Up renames Template to
 * UserTemplate, then adds two nullable nvarchar(max) manager template columns and two non-null bit
 * flags that default to false. Down undoes these changes in reverse order, returning the table to
 * its earlier shape.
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
    [Migration("20230725065234_hrComponentNotificationAdditionalTemplatesMigration")]
    public partial class hrComponentNotificationAdditionalTemplatesMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A rename rather than a drop and add keeps each row's existing template text, now
            // under UserTemplate.
            migrationBuilder.RenameColumn(
                name: "Template",
                table: "HrComponentNotifications",
                newName: "UserTemplate");

            migrationBuilder.AddColumn<string>(
                name: "ManagerTemplateMulti",
                table: "HrComponentNotifications",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ManagerTemplateSingle",
                table: "HrComponentNotifications",
                type: "nvarchar(max)",
                nullable: true);

            // Rows that already exist receive false for both flags, so none of them is marked
            // SendToManager or SendToUser after upgrading until it is updated.
            migrationBuilder.AddColumn<bool>(
                name: "SendToManager",
                table: "HrComponentNotifications",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "SendToUser",
                table: "HrComponentNotifications",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards any data stored in the four added columns; only the renamed
            // template text survives.
            migrationBuilder.DropColumn(
                name: "ManagerTemplateMulti",
                table: "HrComponentNotifications");

            migrationBuilder.DropColumn(
                name: "ManagerTemplateSingle",
                table: "HrComponentNotifications");

            migrationBuilder.DropColumn(
                name: "SendToManager",
                table: "HrComponentNotifications");

            migrationBuilder.DropColumn(
                name: "SendToUser",
                table: "HrComponentNotifications");

            // The rename comes last, mirroring how Up performs it first.
            migrationBuilder.RenameColumn(
                name: "UserTemplate",
                table: "HrComponentNotifications",
                newName: "Template");
        }
    }
}
