namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;

    [DbContext(typeof(global::Persistence.Database.AppDbContext))]
    [Migration("20230707073237_hiddenProp_hrData")]
    public partial class hiddenProp_hrData : Migration
    {
    }
}
