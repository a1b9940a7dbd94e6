/*
 * Collects validation errors for a day in a string builder, either shared with the caller or owned
 * by this object. The accumulated text reaches ErrorMessage only when Commit is called, and Commit
 * yields an empty string when there is no builder. Adding any error sets ValidatedSuccessfully to
 * false.
 */
using System.Text;

namespace Application.Core.Repositories.Calendar;

public class DayValidation
{
    public bool ValidatedSuccessfully { get; set; }
    public string ErrorMessage { get; set; }
    private readonly string _separator;
    private readonly StringBuilder _stringBuilder;
    private bool _emptyMessage = true;

    public DayValidation()
    {
        ErrorMessage = string.Empty;
    }

    public DayValidation(string separator, StringBuilder stringBuilder) : this()
    {
        _separator = separator;
        _stringBuilder = stringBuilder;
    }

    public DayValidation(string separator) : this()
    {
        _separator = separator;
        _stringBuilder = new StringBuilder();
    }

    public void Commit()
    {
        ErrorMessage = _stringBuilder?.ToString() ?? string.Empty;
    }

    public void AppendError(string errorMessage)
    {
        ValidatedSuccessfully = false;
        _stringBuilder.AppendLine(errorMessage);
    }

    /// <summary>
    /// Places the separator only between messages, so separator ", " with messages A and B gives
    /// "A, B". AppendError instead ends each message with a newline.
    /// </summary>
    public void AddErrorMessage(string message)
    {
        ValidatedSuccessfully = false;

        if (_emptyMessage)
        {
            _emptyMessage = false;
            _stringBuilder.Append(message);
        }
        else
        {
            _stringBuilder.Append(_separator);
            _stringBuilder.Append(message);
        }
    }
}
