using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContextAttribute(typeof(Persistence.Database.AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.MigrationAttribute("20210324115441_OvertimeUserGroup")]
    public partial class OvertimeUserGroup : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
