/*
 * Pairs a translated display value with an optional numeric identifier.
 */
namespace Application.Core.Repositories.Calendar;

public class FilterValueDto
{
    public string TranslatedValue { get; set; }
    public int? Id { get; set; }
}
