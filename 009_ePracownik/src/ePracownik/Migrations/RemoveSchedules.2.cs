using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200908195753_RemoveSchedules")]
    public partial class RemoveSchedules : Migration
    {
    }
}
