namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using Persistence.Database;

    /// <inheritdoc />
    public partial class UserApplicationHrItemUserRef : Migration
    {
    }
}
