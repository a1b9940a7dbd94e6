using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20230619181235_ApplicationRelatedBalanceMigration")]
    public partial class ApplicationRelatedBalanceMigration : Migration
    {
    }
}
