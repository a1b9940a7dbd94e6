using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20220119114530_ExtendDictionaryValuesByShortcut")]
    public partial class ExtendDictionaryValuesByShortcut : Migration
    {
    }
}
