/*
 * Maps the domain synchronization status onto the view enum, matching three states by name.
 */
using Application.Core.Models.Enums;

using Domain;

namespace Application.Extensions;

public static class EnumExtensions
{
    extension(ErpSynchronizationStatus erpSynchronizationStatus)
    {
        public ErpSynchronizationStatusView ConvertToViewEnum()
        {
            // Any other status, including an undefined value, falls back to
            // WithoutSynchronization. A new domain status therefore shows that way until it gets
            // its own arm.
            return erpSynchronizationStatus switch
            {
                ErpSynchronizationStatus.NothingToSend => ErpSynchronizationStatusView.NothingToSend,
                ErpSynchronizationStatus.NeedToBePostedToErp => ErpSynchronizationStatusView.NeedToBePostedToErp,
                ErpSynchronizationStatus.PostError => ErpSynchronizationStatusView.PostError,
                _ => ErpSynchronizationStatusView.WithoutSynchronization,
            };
        }
    }
}
