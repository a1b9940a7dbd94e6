using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20220209114724_UserApplicationAttachmentDescription")]
    public partial class UserApplicationAttachmentDescription : Migration
    {
    }
}
