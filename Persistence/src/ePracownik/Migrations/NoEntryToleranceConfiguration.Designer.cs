using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20211126115735_NoEntryToleranceConfiguration")]
    public partial class NoEntryToleranceConfiguration : Migration
    {
    }
}
