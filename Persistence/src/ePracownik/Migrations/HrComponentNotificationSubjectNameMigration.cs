/*
 * EF Core migration for AppDbContext that renames one column of the HrComponentNotifications
 * table, with Down exactly undoing Up.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230920020638_HrComponentNotificationSubjectNameMigration")]
    public partial class HrComponentNotificationSubjectNameMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A rename, rather than a drop and add, keeps the existing values, so stored text
            // carries over into Subject.
            migrationBuilder.RenameColumn(
                name: "ManagerTemplateSingle",
                table: "HrComponentNotifications",
                newName: "Subject");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Must mirror Up with the names swapped, or rolling back leaves the column under the
            // wrong name.
            migrationBuilder.RenameColumn(
                name: "Subject",
                table: "HrComponentNotifications",
                newName: "ManagerTemplateSingle");
        }
    }
}
