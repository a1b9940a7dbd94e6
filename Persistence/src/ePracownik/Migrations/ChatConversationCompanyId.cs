/*
 * Entity Framework Core migration that gives each chat conversation a required company reference.
 * Up adds a non-null CompanyId column to ChatConversations, indexes it, and ties it to
 * Companies.Id. Down removes these three in the reverse order.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;
using System;

namespace ePracownik.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20201026211956_ChatConversationCompanyId")]
    public partial class ChatConversationCompanyId : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Because the column is non-null, existing rows receive the supplied default value
            // when it is added.
            migrationBuilder.AddColumn<Guid>(
                name: "CompanyId",
                table: "ChatConversations",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"));

            migrationBuilder.CreateIndex(
                name: "IX_ChatConversations_CompanyId",
                table: "ChatConversations",
                column: "CompanyId");

            // Cascade delete means that removing a company row also deletes the chat conversations
            // that point to it.
            migrationBuilder.AddForeignKey(
                name: "FK_ChatConversations_Companies_CompanyId",
                table: "ChatConversations",
                column: "CompanyId",
                principalTable: "Companies",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // The constraint is dropped before the index and the column it relies on, reversing
            // the order used in Up.
            migrationBuilder.DropForeignKey(
                name: "FK_ChatConversations_Companies_CompanyId",
                table: "ChatConversations");

            migrationBuilder.DropIndex(
                name: "IX_ChatConversations_CompanyId",
                table: "ChatConversations");

            migrationBuilder.DropColumn(
                name: "CompanyId",
                table: "ChatConversations");
        }
    }
}
