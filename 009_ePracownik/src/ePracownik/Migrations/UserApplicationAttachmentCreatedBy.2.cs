using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20221128211354_UserApplicationAttachmentCreatedBy")]
    public partial class UserApplicationAttachmentCreatedBy : Migration
    {
    }
}
