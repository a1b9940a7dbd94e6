/*
 * An Entity Framework Core migration that adds an int Source column to
 * ApplicationRoleHrComponentModel and makes it part of that table's composite primary key, and
 * adds a bool MigrateWorkTimeScheduleConfiguration column to MigrationHelper. Down reverses both
 * changes. In each direction the primary key is dropped first and rebuilt last, with the column
 * changes in between.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(global::Persistence.Database.AppDbContext))]
    [Migration("20220114135800_HrComponentWorkTimeScheduleRoles")]
    public partial class HrComponentWorkTimeScheduleRoles : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The key is dropped first because its column set cannot be changed in place, and
            // Source must exist before it can join the key.
            migrationBuilder.DropPrimaryKey(
                name: "PK_ApplicationRoleHrComponentModel",
                table: "ApplicationRoleHrComponentModel");

            // Every existing row receives true.
            migrationBuilder.AddColumn<bool>(
                name: "MigrateWorkTimeScheduleConfiguration",
                table: "MigrationHelper",
                type: "bit",
                nullable: false,
                defaultValue: true);

            // Existing rows all receive 0, so their current ApplicationRoleId, HrComponentModelId
            // and ParentId combinations stay unique under the wider key.
            migrationBuilder.AddColumn<int>(
                name: "Source",
                table: "ApplicationRoleHrComponentModel",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // With Source in the key, one role, component and parent combination can appear once
            // for each Source value.
            migrationBuilder.AddPrimaryKey(
                name: "PK_ApplicationRoleHrComponentModel",
                table: "ApplicationRoleHrComponentModel",
                columns: new[] { "ApplicationRoleId", "HrComponentModelId", "ParentId", "Source" });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The key is dropped before Source is removed because a column that belongs to a
            // primary key cannot be dropped.
            migrationBuilder.DropPrimaryKey(
                name: "PK_ApplicationRoleHrComponentModel",
                table: "ApplicationRoleHrComponentModel");

            migrationBuilder.DropColumn(
                name: "MigrateWorkTimeScheduleConfiguration",
                table: "MigrationHelper");

            // Rows that differ only by Source will share the same values in the three remaining
            // key columns, so the key added below fails if any such rows exist.
            migrationBuilder.DropColumn(
                name: "Source",
                table: "ApplicationRoleHrComponentModel");

            migrationBuilder.AddPrimaryKey(
                name: "PK_ApplicationRoleHrComponentModel",
                table: "ApplicationRoleHrComponentModel",
                columns: new[] { "ApplicationRoleId", "HrComponentModelId", "ParentId" });
        }
    }
}
