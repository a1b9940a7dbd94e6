/*
 * Registers AutoMapper maps in both directions between ApplicationHrItemDefaultValueSnapshot and
 * ComponentValue<int> on the given profile; the snapshot argument itself is never read.
 */
using AutoMapper;
using Domain;
using Domain.ToRemove;

namespace Application.DomainExtensions;

public static class ApplicationHrItemDefaultValueSnapshotExtensions
{
    public static void Mapping(this ApplicationHrItemDefaultValueSnapshot snapshot, Profile profile)
    {
        profile.CreateMap<ApplicationHrItemDefaultValueSnapshot, ComponentValue<int>>();
        profile.CreateMap<ComponentValue<int>, ApplicationHrItemDefaultValueSnapshot>();
    }
}
