using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20260219210654_SetAllowCopyAttachmentDefaultTrueMigration")]
    public partial class SetAllowCopyAttachmentDefaultTrueMigration : Migration
    {
    }
}
