/*
 * Models toast notifications sent as JSON, with company, translation key and recipients left out
 * of the serialized form. Title and Message are filled either by Translate, which looks them up by
 * key, or by the broker subclass's write-only setters. Color is derived from Type.
 */
using System.Text.Json.Serialization;
using Domain.Helpers;

namespace Application.Core.Models;

public class ToastNotification
{
    [JsonIgnore]
    public Guid CompanyId { get; init; }

    [JsonIgnore]
    public StaticTranslations.ToastKeys TranslationKey { get; init; }

    public ToastNotificationType Type { get; init; } = ToastNotificationType.Info;
    public string Title { get; protected set; } = string.Empty;
    public string Message { get; protected set; } = string.Empty;
    public string? Url { get; init; }
    /// <summary>
    /// Stamped with local time when the object is constructed, and never changes afterwards.
    /// </summary>
    public DateTime CreatedAt { get; } = DateTime.Now;

    public string? DetailsContent { get; init; }

    /// <summary>
    /// Color is serialized, so a Type outside the four listed values throws
    /// ArgumentOutOfRangeException when the toast is written as JSON.
    /// </summary>
    public string Color =>
        Type switch
        {
            ToastNotificationType.Error   => "#EF5350",
            ToastNotificationType.Warning => "#F59D2E",
            ToastNotificationType.Info    => "#2CAAFF",
            ToastNotificationType.Success => "#1EB366",
            _                             => throw new ArgumentOutOfRangeException()
        };

    public void Translate(string language = "pl")
    {
        // With the None key there is nothing to look up, so the Title and Message set earlier stay
        // as they are.
        if (TranslationKey is StaticTranslations.ToastKeys.None)
        {
            return;
        }

        var translation = StaticTranslations.TranslateToast(TranslationKey, language);
        Title = translation.Title;
        Message = translation.Message;
    }
}

public class ToastNotificationTargeted : ToastNotification
{
    [JsonIgnore]
    public List<string> Recipients { get; init; } = new();
}

public class ToastNotificationBroker : ToastNotificationTargeted
{
    /// <summary>
    /// Using None makes a later Translate call leave the broker-set title and message untouched.
    /// </summary>
    public ToastNotificationBroker()
    {
        TranslationKey = StaticTranslations.ToastKeys.None;
        Type = ToastNotificationType.Info;
    }

    public string BrokerMessage
    {
        set => Message = value;
    }

    public string BrokerTitle
    {
        set => Title = value;
    }
}
