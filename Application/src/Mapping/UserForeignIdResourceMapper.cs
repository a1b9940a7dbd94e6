/*
 * Mapperly-generated conversion of a user's foreign id record into its resource form.
 */
namespace Application.Mapping
{
    using System.Diagnostics.CodeAnalysis;
    using Application.Controllers.Resources;
    using Domain;
    using Riok.Mapperly.Abstractions;

    [Mapper]
    public static partial class UserForeignIdResourceMapper
    {
        /// <summary>
        /// Only Id, ForeignId and CompanyId are copied; the resource's UserId is not set here, and
        /// the entity's ApplicationUserId is not read.
        /// </summary>
        [MapProperty(nameof(UserForeignId.Id), nameof(UserForeignIdResource.Id))]
        [MapProperty(nameof(UserForeignId.ForeignId), nameof(UserForeignIdResource.ForeignId))]
        [MapProperty(nameof(UserForeignId.CompanyId), nameof(UserForeignIdResource.CompanyId))]
        [MapperIgnoreTarget(nameof(UserForeignIdResource.UserId))]
        [MapperIgnoreSource(nameof(UserForeignId.ApplicationUserId))]
        public static partial UserForeignIdResource ToUserForeignIdResource(this UserForeignId source);
    }
}
