/*
 * Signals a closed month for a company; Message is built from the stored year, month and company
 * id rather than passed to the base.
 */
namespace Application.Core.Repositories.Calendar;

public class MonthAlreadyClosedException : Exception
{
    private readonly int _year;
    private readonly int _month;
    private readonly Guid _companyId;

    public MonthAlreadyClosedException(int year, int month, Guid companyId)
    {
        _year = year;
        _month = month;
        _companyId = companyId;
    }

    public override string Message => $"{_year}/{_month} ({_companyId}) already closed.";
}
