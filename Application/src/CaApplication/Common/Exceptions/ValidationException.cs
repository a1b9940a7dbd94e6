/*
 * Exception that gathers FluentValidation failures into a map of messages keyed by property, plus
 * a list of their custom states.
 */
using FluentValidation.Results;
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.Helpers;
using FluentValidation;

namespace Application.CaApplication.Common.Exceptions
{
    public class ValidationException : Exception
    {
        public ValidationException() : base("One or more validation failures have occurred.")
        {
            Errors = new Dictionary<string, string[]>();
            States = new List<object>();
        }

        /// <summary>
        /// Failures with an empty property name go under "_general", and each key passes through
        /// ToLowerFirstLetter. ToDictionary throws if two keys end up equal.
        /// </summary>
        public ValidationException(IEnumerable<ValidationFailure> failures) : this()
        {
            // The list is built once because it is read twice, for Errors and for States.
            var failureList = failures.ToList();

            Errors = failureList
                .GroupBy(e => string.IsNullOrEmpty(e.PropertyName) ? "_general" : e.PropertyName, e => e.ErrorMessage)
                .ToDictionary(failureGroup => failureGroup.Key.ToLowerFirstLetter(),
                    failureGroup => failureGroup.ToArray());

            // Only non-null custom states are kept, in failure order.
            States = failureList.Where(f => f.CustomState != null).Select(f => f.CustomState).ToList();
        }

        public IDictionary<string, string[]> Errors { get; }
        public IList<object> States { get; }
    }    
}
