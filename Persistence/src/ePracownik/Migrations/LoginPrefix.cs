namespace ePracownik.Migrations
{
	using Microsoft.EntityFrameworkCore.Migrations;

    /// <inheritdoc />
    public partial class LoginPrefix : Migration
    {
    }
}
