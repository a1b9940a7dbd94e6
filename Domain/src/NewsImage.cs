/*
 * Holds the image bytes of a news post; Create stores the given array as is and leaves Id, NewsId
 * and News at their defaults.
 */
namespace Domain;

public class NewsImage
{
	private NewsImage() { }

	public int Id { get; private set; }	
	public byte[] Bytes { get; private set; }
	public int NewsId { get; private set; }
	public News News { get; private set; }

	public static NewsImage Create(byte[] imageByteArray) { 	
		return new NewsImage { 
            Bytes = imageByteArray
		};
    }
}
