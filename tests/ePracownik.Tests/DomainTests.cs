/*
 * Exercises the domain layer without a host. Reading a licence string through LicenseHelper must
 * always end in LicenseException. Two PatternPeriod aggregates built by the local Pattern helper
 * must get equal hashes and compare equal with == only when their days' time spans match.
 */
using Domain;
using Domain.Helpers;
using Xunit;

namespace ePracownik.Tests;

public class DomainTests
{
    [Fact]
    public void A_licence_file_never_validates()
    {
        // Whatever is stored, reading it ends in the refusal, so no licence check can pass.
        Assert.Throws<LicenseException>(() => LicenseHelper.DecryptAndDeserialize("PExpY2Vuc2VYbWw+"));
        // An empty string is refused in the same way, so the refusal does not depend on the input
        // having content.
        Assert.Throws<LicenseException>(() => LicenseHelper.DecryptAndDeserialize(""));
    }

    /// <summary>
    /// Builds a period with one day at index 0 holding one time span, where only start and end vary
    /// between calls. Each day gets a fresh Guid, so the equal hashes asserted below require the
    /// hash to ignore that Guid.
    /// </summary>
    private static PatternPeriod Pattern(Guid companyId, TimeSpan start, TimeSpan end) => new()
    {
        CompanyId = companyId,
        Name = "P",
        Days =
        [
            new PatternPeriodPatternDay
            {
                Index = 0,
                Guid = Guid.NewGuid(),
                PatternDay = new PatternDay(companyId)
                {
                    Name = "D",
                    Color = "#000000",
                    BackgroundColor = "#ffffff",
                    TimeDefinitions = [new PatternDayTimeDefinition { Index = 0, StartTime = start, EndTime = end }]
                }
            }
        ]
    };

    [Fact]
    public void Schedule_patterns_with_the_same_days_are_found_by_hash_and_equality()
    {
        var companyId = Guid.NewGuid();
        var stored = Pattern(companyId, TimeSpan.FromHours(8), TimeSpan.FromHours(16));
        var candidate = Pattern(companyId, TimeSpan.FromHours(8), TimeSpan.FromHours(16));
        var other = Pattern(companyId, TimeSpan.FromHours(9), TimeSpan.FromHours(17));
        // Each pattern is hashed before any comparison, because the assertions read Hash and
        // expect it to be set.
        stored.CalculateHashFromAggregate();
        candidate.CalculateHashFromAggregate();
        other.CalculateHashFromAggregate();

        Assert.True(stored.Hash.HasValue);
        Assert.Equal(stored.Hash, candidate.Hash);
        Assert.True(stored == candidate);
        Assert.NotEqual(stored.Hash, other.Hash);
        Assert.False(stored == other);
    }
}
