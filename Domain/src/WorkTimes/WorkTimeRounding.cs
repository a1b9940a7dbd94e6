/*
 * Rounding modes: None is 0, then the After, Before and plain groups. Each group runs base,
 * Forward, Backward, at 1–3, 4–6 and 7–9.
 */
namespace Domain.WorkTimes;

public enum WorkTimeRounding
{
    None =0,
    AfterRound = 1,
    AfterRoundForward = 2,
    AfterRoundBackward = 3,
    BeforeRound = 4,
    BeforeRoundForward = 5,
    BeforeRoundBackward = 6,
    Round = 7,
    RoundForward = 8,
    RoundBackward = 9
}
