/*
 * Extends the chat schema and links user applications to chat conversations as an Entity Framework
 * Core migration. Up renames one conversation column, adds columns to four tables, then indexes
 * UserApplications.ConversationId and makes it a foreign key to ChatConversations.Id. Down undoes
 * each step in the reverse order, so the constraint goes before its index and column, and the
 * rename is reverted last.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201025122840_UserApplicationConverstionId")]
    public partial class UserApplicationConverstionId : Migration
    {
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Renaming rather than dropping and re-adding keeps the existing title values in
            // place.
            migrationBuilder.RenameColumn(
                name: "AdditionalTitle",
                table: "ChatConversations",
                newName: "Title");

            // Nullable, so existing application rows get NULL and need no conversation.
            migrationBuilder.AddColumn<int>(
                name: "ConversationId",
                table: "UserApplications",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "SystemMessageArgument",
                table: "ChatMessages",
                maxLength: 4096,
                nullable: true);

            // A non-nullable column added to a populated table needs a default; existing
            // conversations become false.
            migrationBuilder.AddColumn<bool>(
                name: "AllowAnonymous",
                table: "ChatConversations",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "Subtitle",
                table: "ChatConversations",
                maxLength: 255,
                nullable: true);

            // No maxLength is given, so the provider's default string type is used for links.
            migrationBuilder.AddColumn<string>(
                name: "SubtitleLink",
                table: "ChatConversations",
                nullable: true);

            // Existing participants get 0 here, just as AllowAnonymous rows get false.
            migrationBuilder.AddColumn<int>(
                name: "Access",
                table: "ChatConversationParticipants",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.CreateIndex(
                name: "IX_UserApplications_ConversationId",
                table: "UserApplications",
                column: "ConversationId");

            // Restrict makes the database refuse to delete a conversation that an application
            // still references, instead of cascading or nulling.
            migrationBuilder.AddForeignKey(
                name: "FK_UserApplications_ChatConversations_ConversationId",
                table: "UserApplications",
                column: "ConversationId",
                principalTable: "ChatConversations",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }

        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // The constraint is dropped first because the index and column it relies on cannot go
            // while it exists.
            migrationBuilder.DropForeignKey(
                name: "FK_UserApplications_ChatConversations_ConversationId",
                table: "UserApplications");

            migrationBuilder.DropIndex(
                name: "IX_UserApplications_ConversationId",
                table: "UserApplications");

            migrationBuilder.DropColumn(
                name: "ConversationId",
                table: "UserApplications");

            // Dropping these columns discards whatever data they held; running Up again recreates
            // them empty or defaulted.
            migrationBuilder.DropColumn(
                name: "SystemMessageArgument",
                table: "ChatMessages");

            migrationBuilder.DropColumn(
                name: "AllowAnonymous",
                table: "ChatConversations");

            migrationBuilder.DropColumn(
                name: "Subtitle",
                table: "ChatConversations");

            migrationBuilder.DropColumn(
                name: "SubtitleLink",
                table: "ChatConversations");

            migrationBuilder.DropColumn(
                name: "Access",
                table: "ChatConversationParticipants");

            migrationBuilder.RenameColumn(
                name: "Title",
                table: "ChatConversations",
                newName: "AdditionalTitle");
        }
    }
}
