/*
 * Contract for anything identified by a string user id.
 */
namespace Domain
{
    public interface IUser
    {
        public string UserId { get; set; } 
    }
}
