using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201231132252_ApplicationHrElementDefinition")]
    public partial class ApplicationHrElementDefinition : Migration
    {
    }
}
