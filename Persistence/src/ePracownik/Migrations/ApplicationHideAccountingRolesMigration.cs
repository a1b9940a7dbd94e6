using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230323095850_ApplicationHideAccountingRolesMigration")]
    public partial class ApplicationHideAccountingRolesMigration : Migration
    {
    }
}
