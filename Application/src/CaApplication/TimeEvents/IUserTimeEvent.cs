using System;
using Domain.Abstractions;

namespace Application.CaApplication.TimeEvents
{
    /// <summary>
    /// The values mark where an event came from: WorkTime for actual attendance work time,
    /// Application for a user's request.
    /// </summary>
    public enum UserTimeEventOrigin
    {
        // Zdarzenie typu php_stb - praca rzeczywista na podstawie stawiennictw, błędów i rekordów godzin pracy
        WorkTime,
        // Zdarzenie typu wniosek, dotyczy użytkownika
        Application
    }

    /// <summary>
    /// A time event is an interval of DateTime values that also carries its origin.
    /// </summary>
    public interface IUserTimeEvent : IInterval<DateTime>
    {
        public UserTimeEventOrigin TimeEventOrigin { get; }
    }
}
