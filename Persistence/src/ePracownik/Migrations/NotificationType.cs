/*
 * An Entity Framework Core migration that adds an integer NotificationType column to
 * ApplicationUserPasswordNotifications on Up and removes it on Down.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200825194455_NotificationType")]
    public partial class NotificationType : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so the default of 0 is what every row already in the
            // table receives.
            migrationBuilder.AddColumn<int>(
                name: "NotificationType",
                table: "ApplicationUserPasswordNotifications",
                nullable: false,
                defaultValue: 0);
        }

        /// <inheritdoc />
        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Rolling back deletes the column with all values stored in it.
            migrationBuilder.DropColumn(
                name: "NotificationType",
                table: "ApplicationUserPasswordNotifications");
        }
    }
}
