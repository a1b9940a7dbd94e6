/*
 * Kinds of validators; the JsonStringEnumConverter attribute makes JSON carry member names instead
 * of numbers.
 */
using System.Text.Json.Serialization;

namespace Application.Core.Repositories;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ValidatorType
{
    None,
    FromWorkTime,
    FromUserApplication,
    ApplicationOnWorkingDay,
    FromDelegation,
    Users,
    WorkTime
}
