/*
 * Builds and edits news items from API resources. Each method combines the separate publish date
 * and time fields into one DateTime, which stays null unless both parts are present. It then
 * passes the values to the News domain methods, calls UpdateStatus and handles the image.
 */
using Application.CaWebAPI.Resources;
using Domain;

namespace Application.DomainExtensions;

public static class NewsExtensions
{
    public static void ModifyFromResource(this News news, NewsResource resource, string modifierId)
    {
        // The time is rebuilt from hour and minute only, so seconds and smaller units are dropped
        // when editing.
        var publishedAt = resource.PublishedAtDate.HasValue && resource.PublishedAtTime.HasValue
            ? resource.PublishedAtDate.Value.ToDateTime(new TimeOnly(resource.PublishedAtTime.Value.Hour, resource.PublishedAtTime.Value.Minute))
            : (DateTime?)null;
        var publishedTo = resource.PublishedToDate.HasValue && resource.PublishedToTime.HasValue
            ? resource.PublishedToDate.Value.ToDateTime(new TimeOnly(resource.PublishedToTime.Value.Hour, resource.PublishedToTime.Value.Minute))
            : (DateTime?)null;

        news.Modify(
            resource.Title, 
            resource.Content, 
            resource.Type, 
            resource.Priority, 
            publishedAt, 
            publishedTo,
            modifierId, 
            resource.Image,
            resource.AccessRules.AllowedGroupIds,
            resource.AccessRules.AllowedRoleIds,
            resource.AccessRules.AllowedUserIds);
        
        // Status is recomputed after the new publish window has been set.
        news.UpdateStatus();

        // An empty image clears any existing image on edit.
        if (!string.IsNullOrEmpty(resource.Image))
        {
            news.SetImage(resource.Image);
        }
        else
        {
            news.ClearImage();
        }
    }

    public static News CreateFromResource(this NewsResource resource, string creatorId, Guid companyId)
    {
        // Here the full TimeOnly is used, so seconds are kept when creating.
        var publishedAt = resource.PublishedAtDate.HasValue && resource.PublishedAtTime.HasValue
            ? resource.PublishedAtDate.Value.ToDateTime(resource.PublishedAtTime.Value)
            : (DateTime?)null;
        var publishedTo = resource.PublishedToDate.HasValue && resource.PublishedToTime.HasValue
            ? resource.PublishedToDate.Value.ToDateTime(resource.PublishedToTime.Value)
            : (DateTime?)null;
        
        var news = News.Create(
            companyId,
            resource.Title,
            resource.Content,
            resource.Type,
            resource.Priority,
            publishedAt,
            publishedTo,
            creatorId,
            resource.Image,
            resource.AccessRules.AllowedGroupIds,
            resource.AccessRules.AllowedRoleIds,
            resource.AccessRules.AllowedUserIds);

        news.UpdateStatus();

        // Without an image nothing more is set, leaving the news as News.Create built it.
        if (!string.IsNullOrEmpty(resource.Image))
        {
            news.SetImage(resource.Image);
        }

        return news;
    }
}
