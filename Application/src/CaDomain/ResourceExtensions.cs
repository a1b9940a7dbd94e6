/*
 * Takes a requested quantity back from a worker's resource records in a fixed order, changing each
 * record through its own TransferFromWorker method, and reports the outcome as a Result.
 */
using Domain;
using Domain.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Application.CaDomain
{
    public static class ResourceExtensions
    {
        public static Result TransferFromWorker(this IEnumerable<UserResource> userResources, in int quantity)
        {
            if (quantity < 1)
            {
                throw new ArgumentException("Quantity must be greater than 0", nameof(quantity));
            }
            var tempQuantity = quantity;
            // Records with the earliest ReturnDate go first, records without one go last, and ties
            // go by TransferDate. For example, quantity 5 over records holding 3 and 4: the first
            // gives all 3 and the second covers the remaining 2.
            foreach (UserResource userResource in userResources.OrderBy(x => x.ReturnDate ?? DateTime.MaxValue).ThenBy(x => x.TransferDate))
            {
                if (tempQuantity == 0)
                {
                    return Result.Success();
                }
                if (userResource.Quantity >= tempQuantity)
                {
                    userResource.TransferFromWorker(ref tempQuantity);
                    return Result.Success();

                }
                tempQuantity -= userResource.Quantity;
                var resourceQuantity = userResource.Quantity;
                userResource.TransferFromWorker(ref resourceQuantity);
            }
            // Reached only when the records hold less than requested; records visited earlier have
            // already been reduced.
            return Result.Failure(["The sum of the user's resources cannot be less than the amount transferred"]);
        }
    }
}
