namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using Persistence.Database;

    [DbContext(typeof(AppDbContext))]
    [Migration("20210311124948_RenameDayColumn")]
    public partial class RenameDayColumn : Migration
    {
    }

}
