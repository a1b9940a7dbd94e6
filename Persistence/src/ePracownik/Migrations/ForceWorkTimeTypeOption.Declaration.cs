#nullable disable

namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore.Metadata;

    using Microsoft.EntityFrameworkCore.Infrastructure;

    using Microsoft.EntityFrameworkCore.Migrations;

    using Persistence.Database;

    public partial class ForceWorkTimeTypeOption : Migration
    {
    }
}
