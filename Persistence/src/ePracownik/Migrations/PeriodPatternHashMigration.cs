/*
 * Moves the schema forward and back for one Entity Framework Core migration bound to AppDbContext.
 * Up changes the fixed default GUID on the Id column of two schedule tables. It then seeds one
 * permission named Users.TEMPORARY_PERMISSION and grants it to two roles, both as role claims and
 * as rows in the Role_PermissionIds join table. Down deletes exactly the rows Up inserted, by
 * their keys, and then restores the earlier defaults, undoing Up in reverse order.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250409162636_PeriodPatternHashMigration")]
    public partial class PeriodPatternHashMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only the default value changes here; the column stays TEXT and non-null. Because the
            // default is one constant GUID, every insert that omits Id would receive that same
            // value.
            migrationBuilder.AlterColumn<Guid>(
                name: "Id",
                table: "ScheduleWorkTimes",
                type: "TEXT",
                nullable: false,
                defaultValue: new Guid("7e3667ac-0dd7-4078-ab13-6c15d17cd21d"),
                oldClrType: typeof(Guid),
                oldType: "TEXT",
                oldDefaultValue: new Guid("5000f728-b3c0-4c3c-bb26-fcda6a1f7e05"));

            // The same default-only change for the pattern table's Id, replacing one constant GUID
            // with another.
            migrationBuilder.AlterColumn<Guid>(
                name: "Id",
                table: "ScheduleWorkTimePatterns",
                type: "TEXT",
                nullable: false,
                defaultValue: new Guid("43ed4485-5839-4bed-8c4d-62652d535177"),
                oldClrType: typeof(Guid),
                oldType: "TEXT",
                oldDefaultValue: new Guid("c75260d5-510f-4b97-a374-21a8df616d41"));

            // Claim ids 411 and 412 are set explicitly so Down can delete these two rows by key.
            // Each row ties the permission string to one of the two role ids that the join-table
            // insert below uses again.
            migrationBuilder.InsertData(
                table: "AspNetRoleClaims",
                columns: new[] { "Id", "ClaimType", "ClaimValue", "RoleId" },
                values: new object[,]
                {
                    { 411, "Permission", "Users.TEMPORARY_PERMISSION", new Guid("070b2bea-8476-4bd6-8a93-9802cfc9fbe6") },
                    { 412, "Permission", "Users.TEMPORARY_PERMISSION", new Guid("f88bba8b-98e4-445d-88bf-36e363a556e5") }
                });

            // The permission row is inserted before the join rows that carry its id.
            migrationBuilder.InsertData(
                table: "Permission",
                columns: new[] { "Id", "Droppable", "Name" },
                values: new object[,]
                {
                    { new Guid("00000000-0000-0000-0000-000000000011"), true, "Users.TEMPORARY_PERMISSION" }
                });

            // One row per role, pairing the new permission id with the same two role ids that
            // received the claims above.
            migrationBuilder.InsertData(
                table: "Role_PermissionIds",
                columns: new[] { "PermissionIds", "Roles_AssignedIds" },
                values: new object[,]
                {
                    { new Guid("00000000-0000-0000-0000-000000000011"), new Guid("070b2bea-8476-4bd6-8a93-9802cfc9fbe6") },
                    { new Guid("00000000-0000-0000-0000-000000000011"), new Guid("f88bba8b-98e4-445d-88bf-36e363a556e5") }
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Removes the claim rows by the explicit ids chosen in Up.
            migrationBuilder.DeleteData(
                table: "AspNetRoleClaims",
                keyColumn: "Id",
                keyValue: 411);

            migrationBuilder.DeleteData(
                table: "AspNetRoleClaims",
                keyColumn: "Id",
                keyValue: 412);

            // The join rows are matched on both columns, permission id and role id, so each grant
            // is deleted on its own.
            migrationBuilder.DeleteData(
                table: "Role_PermissionIds",
                keyColumns: new[] { "PermissionIds", "Roles_AssignedIds" },
                keyValues: new object[] { new Guid("00000000-0000-0000-0000-000000000011"), new Guid("070b2bea-8476-4bd6-8a93-9802cfc9fbe6") });

            migrationBuilder.DeleteData(
                table: "Role_PermissionIds",
                keyColumns: new[] { "PermissionIds", "Roles_AssignedIds" },
                keyValues: new object[] { new Guid("00000000-0000-0000-0000-000000000011"), new Guid("f88bba8b-98e4-445d-88bf-36e363a556e5") });

            // This runs only after both join rows are gone, so no Role_PermissionIds row still
            // names this permission id when it is removed.
            migrationBuilder.DeleteData(
                table: "Permission",
                keyColumn: "Id",
                keyValue: new Guid("00000000-0000-0000-0000-000000000011"));

            // Puts back the default that Up replaced, with the new and old values swapped relative
            // to the Up call.
            migrationBuilder.AlterColumn<Guid>(
                name: "Id",
                table: "ScheduleWorkTimes",
                type: "TEXT",
                nullable: false,
                defaultValue: new Guid("5000f728-b3c0-4c3c-bb26-fcda6a1f7e05"),
                oldClrType: typeof(Guid),
                oldType: "TEXT",
                oldDefaultValue: new Guid("7e3667ac-0dd7-4078-ab13-6c15d17cd21d"));

            migrationBuilder.AlterColumn<Guid>(
                name: "Id",
                table: "ScheduleWorkTimePatterns",
                type: "TEXT",
                nullable: false,
                defaultValue: new Guid("c75260d5-510f-4b97-a374-21a8df616d41"),
                oldClrType: typeof(Guid),
                oldType: "TEXT",
                oldDefaultValue: new Guid("43ed4485-5839-4bed-8c4d-62652d535177"));
        }
    }
}
