/*
 * Collects push envelope settings through chained calls and turns them into a validated
 * PushDispatchEnvelope. The constructor fixes the type and action, and the message id and version
 * start with defaults. Tokens, text, deep link, data and expiry build up in mutable fields. Build
 * copies those fields into a new envelope stamped with the provider's current time and runs the
 * injected validator. When validation fails, Build throws PushEnvelopeValidationException instead
 * of returning the envelope.
 */
using Application.CaApplication.Notifications.Dto;
using Domain.Abstractions;
using FluentValidation;
using System;
using System.Collections.Generic;

namespace Application.CaApplication.PushTokens.Factory
{
    /// <summary>
    /// Fluent builder for push envelopes. Silent by default (Title/Body = null).
    /// </summary>
    public sealed class PushEnvelopeBuilder
    {
        private readonly IDateTime _dateTimeProvider;
        private readonly IValidator<PushDispatchEnvelope> _validator;

        /// <summary>
        /// Generated once per builder, so calling Build twice gives envelopes with the same id
        /// unless WithMessageId changes it in between.
        /// </summary>
        private Guid _pushMessageId = Guid.NewGuid();
        private int _version = 1;
        private readonly List<string> _tokens = new();

        private readonly string _type;
        private readonly string _action;

        private string? _title;
        private string? _body;
        private string? _deepLink;
        private readonly Dictionary<string, string> _data = new(StringComparer.Ordinal);

        private DateTime? _expiresAtUtc;

        public PushEnvelopeBuilder(
            IDateTime dateTimeProvider,
            IValidator<PushDispatchEnvelope> validator,
            string type,
            string action)
        {
            _dateTimeProvider = dateTimeProvider;
            _validator = validator;
            _type = type;
            _action = action;
        }

        public PushEnvelopeBuilder WithMessageId(Guid id)
        {
            _pushMessageId = id;
            return this;
        }

        public PushEnvelopeBuilder WithVersion(int version)
        {
            _version = version;
            return this;
        }

        /// <summary>
        /// Blank or whitespace tokens are dropped without error, but duplicates are kept and later
        /// make Build throw, because the validator requires unique tokens.
        /// </summary>
        public PushEnvelopeBuilder ToToken(string token)
        {
            if (!string.IsNullOrWhiteSpace(token))
                _tokens.Add(token);
            return this;
        }

        public PushEnvelopeBuilder ToTokens(IEnumerable<string?> tokens)
        {
            foreach (var t in tokens)
                if (!string.IsNullOrWhiteSpace(t))
                    _tokens.Add(t!);
            return this;
        }

        public PushEnvelopeBuilder Title(string? title)
        {
            _title = title;
            return this;
        }

        public PushEnvelopeBuilder Body(string? body)
        {
            _body = body;
            return this;
        }

        public PushEnvelopeBuilder DeepLink(string? deepLink)
        {
            _deepLink = deepLink;
            return this;
        }

        /// <summary>
        /// Setting an existing key overwrites its value; keys are compared ordinally, so "id" and
        /// "Id" stay separate entries.
        /// </summary>
        public PushEnvelopeBuilder Data(string key, string value)
        {
            _data[key] = value;
            return this;
        }

        /// <summary>
        /// The expiry is fixed from the time of this call, while CreatedAtUtc is taken later in
        /// Build; with a zero or tiny ttl the expiry can end up no later than creation, and Build
        /// then fails validation.
        /// </summary>
        public PushEnvelopeBuilder ExpiresIn(TimeSpan ttl)
        {
            _expiresAtUtc = _dateTimeProvider.Now.Add(ttl);
            return this;
        }

        public PushEnvelopeBuilder ExpiresAt(DateTime expiresAtUtc)
        {
            _expiresAtUtc = expiresAtUtc;
            return this;
        }

        public PushDispatchEnvelope Build()
        {
            var now = _dateTimeProvider.Now;
            // Tokens and Data are copied into the envelope, so builder calls made after Build
            // don't change an envelope already returned.
            var envelope = new PushDispatchEnvelope
            {
                PushMessageId = _pushMessageId,
                Version = _version,
                Tokens = _tokens.ToArray(),
                Content = new PushContent
                {
                    Type = _type,
                    Action = _action,
                    Title = _title,                  // silent by default ⇒ null
                    Body = _body,                    // silent by default ⇒ null
                    DeepLink = _deepLink,
                    Data = new Dictionary<string, string>(_data, StringComparer.Ordinal)
                },
                CreatedAtUtc = now,
                ExpiresAtUtc = _expiresAtUtc
            };

            var validation = _validator.Validate(envelope);
            if (!validation.IsValid)
                throw new PushEnvelopeValidationException(validation);

            return envelope;
        }
    }

    public sealed partial class PushEnvelopeValidationException : Exception
    {
        public FluentValidation.Results.ValidationResult Result { get; }
    }
}
