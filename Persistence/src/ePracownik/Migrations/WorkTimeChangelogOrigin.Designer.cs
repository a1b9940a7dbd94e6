using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210713111040_WorkTimeChangelogOrigin")]
    public partial class WorkTimeChangelogOrigin : Migration { }
}
