#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20221124094928_ApplicationHrAttachmentOrder")]
    public partial class ApplicationHrAttachmentOrder : Migration
    {
    }
}
