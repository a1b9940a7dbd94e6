using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210722154703_DayPatternDefinitionBelong")]
    public partial class DayPatternDefinitionBelong : Migration
    {
    }
}
