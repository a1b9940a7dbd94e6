/*
 * HR component notification kinds: Element 0, Date 1, Application 2.
 */
namespace Domain.Enums;

public enum HrComponentNotificationType
{
    Element, Date, Application
}
