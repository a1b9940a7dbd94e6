using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [Migration("20220901141934_WorkTimeImportConfiguration")]
    [DbContext(typeof(AppDbContext))]
    public partial class WorkTimeImportConfiguration : Migration
    {

    }
}
