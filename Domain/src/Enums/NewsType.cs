/*
 * News kinds; the only member, News, is 0.
 */
namespace Domain.Enums;

public enum NewsType
{
    News = 0,
}
