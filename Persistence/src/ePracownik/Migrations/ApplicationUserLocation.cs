#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20201019162041_ApplicationUserLocation")]
    public partial class ApplicationUserLocation : Migration
    {
    }
}
