/*
 * Record describing how an HR component value is displayed: value type, multivalue summing,
 * percent, currency, decimal pipe and hours-minutes flags.
 */
using Domain.Hr;

namespace Application.CaApplication.Shared
{
    public record HrComponentValueFormatDefinitionDto(
        int Id,
        string Name,
        ComponentValueType ValueType,
        bool Multivalue,
        bool Procent,
        string DecimalPipe,
        bool SumMultivalueAmounts,
        bool PresentHoursAndMinutes,
        bool Currency);
}
