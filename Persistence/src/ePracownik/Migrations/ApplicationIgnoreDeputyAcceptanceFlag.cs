using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    public partial class ApplicationIgnoreDeputyAcceptanceFlag : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
