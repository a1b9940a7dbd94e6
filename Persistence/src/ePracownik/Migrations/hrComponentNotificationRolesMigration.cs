/*
 * Entity Framework Core migration for AppDbContext that ties each HrComponentNotificationRoles
 * row's RoleId to an ApplicationRoles Id. Up first indexes RoleId, then adds the foreign key. Down
 * undoes both in reverse order.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20230720091745_hrComponentNotificationRolesMigration")]
public partial class hrComponentNotificationRolesMigration : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The index lets lookups by RoleId, including those made by cascading deletes, avoid
        // scanning the whole table.
        migrationBuilder.CreateIndex(
            name: "IX_HrComponentNotificationRoles_RoleId",
            table: "HrComponentNotificationRoles",
            column: "RoleId");

        // With Cascade, deleting an ApplicationRoles row also deletes every notification-role row
        // pointing at it.
        migrationBuilder.AddForeignKey(
            name: "FK_HrComponentNotificationRoles_ApplicationRoles_RoleId",
            table: "HrComponentNotificationRoles",
            column: "RoleId",
            principalTable: "ApplicationRoles",
            principalColumn: "Id",
            onDelete: ReferentialAction.Cascade);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // The key goes before the index, reversing Up, so the index is not removed while the key
        // may still depend on it.
        migrationBuilder.DropForeignKey(
            name: "FK_HrComponentNotificationRoles_ApplicationRoles_RoleId",
            table: "HrComponentNotificationRoles");

        migrationBuilder.DropIndex(
            name: "IX_HrComponentNotificationRoles_RoleId",
            table: "HrComponentNotificationRoles");
    }
}
