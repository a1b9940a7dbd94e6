/*
 * Reworks the role and group visibility tables of applications, replacing the surrogate identity
 * Id key with a composite key of application, role or group, and a new integer Type column. Up and
 * Down are exact mirrors, and within each the steps are ordered so that no constraint is dropped
 * or created while a column it depends on is missing or present.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20220504075223_ApplicationRestrictCreationSettings")]
    public partial class ApplicationRestrictCreationSettings : Migration
    {
        /// <summary>
        /// Runs the same steps on both tables, first tearing down the old key and index, then
        /// reshaping the columns, then building the new key.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The key must go before its Id column can be dropped, because the constraint still
            // references that column.
            migrationBuilder.DropPrimaryKey(
                name: "PK_ApplicationRoleVisibility",
                table: "ApplicationRoleVisibility");

            // The separate ApplicationId index is dropped because the new key starts with
            // ApplicationId, so the key's own index can serve those lookups.
            migrationBuilder.DropIndex(
                name: "IX_ApplicationRoleVisibility_ApplicationId",
                table: "ApplicationRoleVisibility");

            migrationBuilder.DropPrimaryKey(
                name: "PK_ApplicationGroupVisibility",
                table: "ApplicationGroupVisibility");

            migrationBuilder.DropIndex(
                name: "IX_ApplicationGroupVisibility_ApplicationId",
                table: "ApplicationGroupVisibility");

            migrationBuilder.DropColumn(
                name: "Id",
                table: "ApplicationRoleVisibility");

            migrationBuilder.DropColumn(
                name: "Id",
                table: "ApplicationGroupVisibility");

            // Every existing row gets Type 0, so each existing application and role pair must
            // already be unique, or the key added below cannot be created.
            migrationBuilder.AddColumn<int>(
                name: "Type",
                table: "ApplicationRoleVisibility",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "Type",
                table: "ApplicationGroupVisibility",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // For example, role 5 on application 3 can now appear once per Type value, such as (3,
            // 5, 0) and (3, 5, 1), but never twice with the same Type.
            migrationBuilder.AddPrimaryKey(
                name: "PK_ApplicationRoleVisibility",
                table: "ApplicationRoleVisibility",
                columns: new[] { "ApplicationId", "ApplicationRoleId", "Type" });

            migrationBuilder.AddPrimaryKey(
                name: "PK_ApplicationGroupVisibility",
                table: "ApplicationGroupVisibility",
                columns: new[] { "ApplicationId", "GroupId", "Type" });
        }

        /// <summary>
        /// Restores the Id-keyed layout, discarding Type values, so rows differing only in Type
        /// become separate rows under new Id values.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropPrimaryKey(
                name: "PK_ApplicationRoleVisibility",
                table: "ApplicationRoleVisibility");

            migrationBuilder.DropPrimaryKey(
                name: "PK_ApplicationGroupVisibility",
                table: "ApplicationGroupVisibility");

            migrationBuilder.DropColumn(
                name: "Type",
                table: "ApplicationRoleVisibility");

            migrationBuilder.DropColumn(
                name: "Type",
                table: "ApplicationGroupVisibility");

            // With the SQL Server identity annotation (seed 1, step 1), existing rows are numbered
            // automatically, so the non-null column needs no default.
            migrationBuilder.AddColumn<int>(
                name: "Id",
                table: "ApplicationGroupVisibility",
                type: "int",
                nullable: false)
                .Annotation("SqlServer:Identity", "1, 1");

            migrationBuilder.AddColumn<int>(
                name: "Id",
                table: "ApplicationRoleVisibility",
                type: "int",
                nullable: false)
                .Annotation("SqlServer:Identity", "1, 1");

            migrationBuilder.AddPrimaryKey(
                name: "PK_ApplicationRoleVisibility",
                table: "ApplicationRoleVisibility",
                column: "Id");

            migrationBuilder.AddPrimaryKey(
                name: "PK_ApplicationGroupVisibility",
                table: "ApplicationGroupVisibility",
                column: "Id");

            // The ApplicationId index is recreated because the restored Id key no longer covers
            // lookups by application.
            migrationBuilder.CreateIndex(
                name: "IX_ApplicationRoleVisibility_ApplicationId",
                table: "ApplicationRoleVisibility",
                column: "ApplicationId");

            migrationBuilder.CreateIndex(
                name: "IX_ApplicationGroupVisibility_ApplicationId",
                table: "ApplicationGroupVisibility",
                column: "ApplicationId");
        }
    }
}
