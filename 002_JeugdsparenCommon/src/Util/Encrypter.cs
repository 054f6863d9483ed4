using System.Security.Cryptography;

namespace Jeugdsparen_Common.Util
{
    /// <summary>
    /// Holds the app's key, generated once and stored by KeyKeeper.
    /// </summary>
    public static class Encrypter
    {
        private const string KeyCharacters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        private static string _key;

        public static string GenerateKey(int length)
        {
            return RandomNumberGenerator.GetString(KeyCharacters, length);
        }

        public static void Init(string key)
        {
            _key = key;
        }
    }
}
