/*
 * An Entity Framework Core migration that makes every attachment require a user application and
 * makes deleting a user application also delete its attachments and deputy rows. Up first removes
 * attachments that have no application. It then drops both foreign keys and the deputy index,
 * makes the attachment column non-nullable, rebuilds the index as unique and filtered, and re-adds
 * both keys with cascading deletes. Down restores a nullable column, a plain index and NoAction
 * keys, but cannot bring back the deleted attachments.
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
    [Migration("20220606142451_UserApplicationCascadeUpdate")]
    public partial class UserApplicationCascadeUpdate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // This must run before the AlterColumn below. Otherwise rows with a null
            // UserApplicationId would be given the default 0 instead of being removed.
            migrationBuilder.Sql("DELETE FROM UserApplicationAttachments WHERE UserApplicationId is null");

            // The foreign keys are dropped first because SQL Server will not alter a column or
            // index that a foreign key depends on. They are recreated at the end with the new
            // delete behaviour.
            migrationBuilder.DropForeignKey(
                name: "FK_ApplicationUserDeputy_UserApplications_ApplicationId",
                table: "ApplicationUserDeputy");

            migrationBuilder.DropForeignKey(
                name: "FK_UserApplicationAttachments_UserApplications_UserApplicationId",
                table: "UserApplicationAttachments");

            migrationBuilder.DropIndex(
                name: "IX_ApplicationUserDeputy_ApplicationId",
                table: "ApplicationUserDeputy");

            // After the delete above, no null values remain, so the column can be switched to NOT
            // NULL.
            migrationBuilder.AlterColumn<int>(
                name: "UserApplicationId",
                table: "UserApplicationAttachments",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // Unique with a filter allows at most one deputy row per non-null ApplicationId, while
            // any number of rows with a null value are allowed. Creating the index fails if
            // duplicates already exist.
            migrationBuilder.CreateIndex(
                name: "IX_ApplicationUserDeputy_ApplicationId",
                table: "ApplicationUserDeputy",
                column: "ApplicationId",
                unique: true,
                filter: "[ApplicationId] IS NOT NULL");

            // With Cascade, deleting a UserApplications row removes its ApplicationUserDeputy rows
            // in the same statement.
            migrationBuilder.AddForeignKey(
                name: "FK_ApplicationUserDeputy_UserApplications_ApplicationId",
                table: "ApplicationUserDeputy",
                column: "ApplicationId",
                principalTable: "UserApplications",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Attachments are now removed together with their application.
            migrationBuilder.AddForeignKey(
                name: "FK_UserApplicationAttachments_UserApplications_UserApplicationId",
                table: "UserApplicationAttachments",
                column: "UserApplicationId",
                principalTable: "UserApplications",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_ApplicationUserDeputy_UserApplications_ApplicationId",
                table: "ApplicationUserDeputy");

            migrationBuilder.DropForeignKey(
                name: "FK_UserApplicationAttachments_UserApplications_UserApplicationId",
                table: "UserApplicationAttachments");

            migrationBuilder.DropIndex(
                name: "IX_ApplicationUserDeputy_ApplicationId",
                table: "ApplicationUserDeputy");

            // The column becomes nullable again, which is safe because it holds only non-null
            // values at this point.
            migrationBuilder.AlterColumn<int>(
                name: "UserApplicationId",
                table: "UserApplicationAttachments",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // This rebuilds the earlier non-unique, unfiltered index, so duplicate ApplicationId
            // values are allowed again.
            migrationBuilder.CreateIndex(
                name: "IX_ApplicationUserDeputy_ApplicationId",
                table: "ApplicationUserDeputy",
                column: "ApplicationId");

            // With NoAction, deleting an application that still has deputy rows or attachments is
            // rejected until those rows are removed.
            migrationBuilder.AddForeignKey(
                name: "FK_ApplicationUserDeputy_UserApplications_ApplicationId",
                table: "ApplicationUserDeputy",
                column: "ApplicationId",
                principalTable: "UserApplications",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_UserApplicationAttachments_UserApplications_UserApplicationId",
                table: "UserApplicationAttachments",
                column: "UserApplicationId",
                principalTable: "UserApplications",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);
        }
    }
}
