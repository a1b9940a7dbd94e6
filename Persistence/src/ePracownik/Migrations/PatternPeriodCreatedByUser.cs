using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210709140809_PatternPeriodCreatedByUser")]
    public partial class PatternPeriodCreatedByUser : Migration
    {
    }
}
