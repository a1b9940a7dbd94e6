/*
 * Holds a password for a user and company in encrypted form. Create runs the plaintext through
 * Crypto.Aes.Encrypt and stores the returned ciphertext, key and IV on the entity. DecryptPassword
 * hands those same three arrays back to Crypto.Aes.Decrypt. Password, Key and IV must therefore be
 * kept together and unchanged for decryption to give back the original text.
 */
using Crypto = ePracownik_crypto.Crypto;
using System.ComponentModel.DataAnnotations;

namespace Domain
{
    public class ApplicationUserPasswordNotification
    {
        public int Id { get; set; }

        [Required]
        public string ApplicationUserId { get; set; }
        public ApplicationUser ApplicationUser { get; set; }

        public Guid CompanyId { get; set; }
        public Company Company { get; set; }

        public NotificationType NotificationType { get; set; }

        public bool Deleted { get; set; }

        public byte[] Password { get; set; }
        public byte[] Key { get; set; }
        public byte[] IV { get; set; }

        public DateTime CreatedDate { get; set; }

        public static ApplicationUserPasswordNotification Create(string userId, Guid companyId, string password)
        {
            // Only key, IV, ciphertext, creation time and the two ids are set here.
            // NotificationType and Deleted keep their default values, and CreatedDate uses local
            // time.
            var encryptedPasswordResponse = Crypto.Aes.Encrypt(password);
            var notification = new ApplicationUserPasswordNotification
            {
                Key = encryptedPasswordResponse.Key,
                IV = encryptedPasswordResponse.IV,
                Password = encryptedPasswordResponse.EncryptedPassword,
                CreatedDate = DateTime.Now,
                ApplicationUserId = userId,
                CompanyId = companyId
            };
            return notification;
        }

        public string DecryptPassword()
        {
            return Crypto.Aes.Decrypt(Password, Key, IV);
        }
    }
}
