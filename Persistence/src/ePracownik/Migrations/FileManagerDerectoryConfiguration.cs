namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Persistence.Database;

    [DbContext(typeof(AppDbContext))]
    [Migration("20210220093754_FileManagerDerectoryConfiguration")]
    public partial class FileManagerDerectoryConfiguration : Migration
    {
    }
}
