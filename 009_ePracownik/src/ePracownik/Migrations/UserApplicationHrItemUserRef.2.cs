namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using Persistence.Database;

    [DbContext(typeof(AppDbContext))]
    [Migration("20201211102357_UserApplicationHrItemUserRef")]
    /// <inheritdoc />
    public partial class UserApplicationHrItemUserRef : Migration
    {
    }
}
