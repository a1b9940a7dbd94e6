using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    public partial class DelegationAttachment : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The old column is dropped first and its values are not copied to the new one.
            migrationBuilder.DropColumn(
                name: "Size",
                table: "DelegationAttachmentFiles");

            // The column is non-nullable, so every existing attachment row gets the default of 0.
            migrationBuilder.AddColumn<long>(
                name: "Size",
                table: "DelegationAttachments",
                nullable: false,
                defaultValue: 0L);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "Size",
                table: "DelegationAttachments");

            // Mirrors Up: the restored column on file rows starts at 0 everywhere.
            migrationBuilder.AddColumn<long>(
                name: "Size",
                table: "DelegationAttachmentFiles",
                nullable: false,
                defaultValue: 0L);
        }
    }
}
