/*
 * Extends the HrComponentNotifications table with three expiration-related columns when applied
 * (Up) and removes the same three when rolled back (Down). The attributes bind the migration to
 * AppDbContext and give it the identifier that EF Core uses to order and track applied migrations.
 */
#pragma warning disable IDE1006, IDE0300, IDE0305, SYSLIB1045
namespace ePracownik.Migrations{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Persistence.Database;


    [DbContext(typeof(AppDbContext))]
    [Migration("20230823122723_HrComponentNotificationExpirationDatesMigration")]
    public partial class HrComponentNotificationExpirationDatesMigration : Migration {

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows gain the column as NULL with no default needed.
            migrationBuilder.AddColumn<int>(
                name: "ExpirationElementId",
                table: "HrComponentNotifications",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "ExpirationParentId",
                table: "HrComponentNotifications",
                type: "int",
                nullable: true);

            // A non-nullable bit column must have a value for rows already present, so the default
            // false fills them.
            migrationBuilder.AddColumn<bool>(
                name: "UseExpirationStartDate",
                table: "HrComponentNotifications",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Removing the columns also discards any values stored in them since Up ran.
            migrationBuilder.DropColumn(
                name: "ExpirationElementId",
                table: "HrComponentNotifications");

            migrationBuilder.DropColumn(
                name: "ExpirationParentId",
                table: "HrComponentNotifications");

            migrationBuilder.DropColumn(
                name: "UseExpirationStartDate",
                table: "HrComponentNotifications");
        }
    }
}
