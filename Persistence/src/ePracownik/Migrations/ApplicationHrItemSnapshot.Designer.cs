using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20221117152650_ApplicationHrItemSnapshot")]
    public partial class ApplicationHrItemSnapshot : Migration
    {
    }
}
