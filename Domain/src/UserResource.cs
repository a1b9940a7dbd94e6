/*
 * Tracks how many units of a resource a transferor has handed to an owner. Create sets the links
 * and dates, and the transfer methods change Quantity in steps of at least one.
 */
using Domain.Common;
using Domain.Abstractions;

namespace Domain;

public class UserResource : BaseEntity
{
	private UserResource() { }

	public Resource Resource { get; private init; }
	public required int ResourceId { get; init; }
	public int Quantity { get; private set; }
	public ApplicationUser Transferor { get; init; }
	public required string TransferorId { get; init; }
	public ApplicationUser Owner { get; init; }
	public required string OwnerId { get; init; }
	public required DateTime TransferDate { get; set; }
	public DateTime? ReturnDate { get; set; }

	/// <summary>
	/// Reads resource.Id and Irreclaimable, so resource must not be null. Quantity starts at 0
	/// until TransferToWorker adds to it.
	/// </summary>
	public static UserResource Create(
		Resource resource,
		string transferorId,
		string ownerId,
		DateTime transferDate,
		DateTime? returnDate = null) 
	{
		var userResource = new UserResource
		{
			Resource = resource,
			ResourceId = resource.Id,
			TransferorId = transferorId,
			OwnerId = ownerId,
			TransferDate = transferDate
		};

		userResource.SetReturnDate(returnDate);

		return userResource;
	}

	private void SetReturnDate(DateTime? returnDate)
	{
		// An irreclaimable resource never gets a return date, even when one is passed.
		if(!Resource.Irreclaimable)
		{
			ReturnDate = returnDate;
		}
	}

	public Result TransferToWorker(in int quantity)
	{
        if (quantity < 1)
        {
            throw new Exception("Quantity cannot be less than 1.");
        }

        Quantity += quantity;
		
		return Result.Success();
	}

	/// <summary>
	/// A quantity below 1 throws. A quantity larger than the one held returns a failure and leaves
	/// the state unchanged. A successful return also sets TransferDate to the local current time.
	/// </summary>
	public Result TransferFromWorker(in int quantity)
	{
        if (quantity < 1)
        {
            throw new Exception("Quantity cannot be less than 1.");
        }

        if (Quantity < quantity)
		{
			return 
				Result.Failure(new [] 
					{ "User resource quantity cannot be less than transferred quantity." });
		}

		Quantity -= quantity;

		TransferDate = DateTime.Now;

		return Result.Success();
	}
}
