/*
 * An exception that keeps the WorkTime that caused it and builds its Message each time it is read:
 * a default text or the caller's message, followed by the work time serialized with ToJson.
 */
using Domain;
using Domain.Helpers;
using System;

namespace Application.Core.Repositories.Overtimes
{
    public class InvalidWorkTimeException : Exception
    {
        private readonly string _message;
        private readonly WorkTime _workTime;

        public InvalidWorkTimeException(WorkTime workTime)
        {
            _workTime = workTime;
        }

        public InvalidWorkTimeException(string message, WorkTime workTime) : this(workTime)
        {
            _message = message;
        }

        /// <summary>
        /// A null, empty or whitespace message falls back to the default text, so the message
        /// always starts with some explanation.
        /// </summary>
        public override string Message =>
            string.IsNullOrWhiteSpace(_message)
                ? "Invalid work time. Probably exit date smaller or equals than entrance date. WorkTime:" +
                  _workTime.ToJson()
                : _message + " WorkTime:" +
                  _workTime.ToJson();
    }
}
