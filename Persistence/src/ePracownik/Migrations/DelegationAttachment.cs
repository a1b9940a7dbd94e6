using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    public partial class DelegationAttachment : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so every existing attachment row gets the default of 0
            // until the size recorded on its file row is copied in below.
            migrationBuilder.AddColumn<long>(
                name: "Size",
                table: "DelegationAttachments",
                nullable: false,
                defaultValue: 0L);

            migrationBuilder.Sql("UPDATE a SET a.[Size] = f.[Size] FROM [DelegationAttachments] a INNER JOIN [DelegationAttachmentFiles] f ON f.[Id] = a.[FileId]");

            // The old column is dropped only after its values are copied to the new one.
            migrationBuilder.DropColumn(
                name: "Size",
                table: "DelegationAttachmentFiles");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Mirrors Up: the restored column on file rows takes the size of the attachment
            // pointing at it before the attachment column is dropped.
            migrationBuilder.AddColumn<long>(
                name: "Size",
                table: "DelegationAttachmentFiles",
                nullable: false,
                defaultValue: 0L);

            migrationBuilder.Sql("UPDATE f SET f.[Size] = a.[Size] FROM [DelegationAttachmentFiles] f INNER JOIN [DelegationAttachments] a ON a.[FileId] = f.[Id]");

            migrationBuilder.DropColumn(
                name: "Size",
                table: "DelegationAttachments");
        }
    }
}
