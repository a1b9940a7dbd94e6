using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations;

public partial class DefaultWithoutWorkPatterCompanyFixRel : Migration
{
}
