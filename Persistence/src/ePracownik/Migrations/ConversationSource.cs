/*
 * An EF Core migration that adds a required integer Source column to the ChatConversations table
 * and removes it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201026200401_ConversationSource")]
    public partial class ConversationSource : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so the default of 0 fills it for rows that already
            // exist.
            migrationBuilder.AddColumn<int>("Source", "ChatConversations", nullable: false, defaultValue: 0);
        }

        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every stored Source value.
            migrationBuilder.DropColumn("Source", "ChatConversations");
        }
    }
}
