/*
 * Encrypts text with AES (Rijndael with a 128-bit block, CBC and PKCS7) into Base64, and decrypts
 * it back. The key and IV are MD5 hashes of fixed strings. UpDateUser wraps every saved value in
 * Encrypt and reads it back through Decrypt. Both methods turn empty input, and any failure, into
 * an empty string instead of throwing.
 */
using easy;
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace easy {
    /// <summary>
    /// 쿠폰 번호 제작용 함수.
    /// </summary>
    public class Crypto {
        /// <summary>
        /// Shared by every call; each call makes its own transform from it and disposes it.
        /// </summary>
        private static RijndaelManaged _rManaged = new RijndaelManaged();
        private static UTF8Encoding _utf8Encoder = new UTF8Encoding();

        static Crypto() {
            MD5 md5Hasher = new MD5CryptoServiceProvider();
            _rManaged.KeySize = 256; //암호화가 필요할때마다 new RijndaelManaged()를 해야 하지만 static으로 RijndaelManaged 객체와 MD5 객체를 초기화 시켰습니다.
            _rManaged.BlockSize = 128;
            _rManaged.Mode = CipherMode.CBC;
            _rManaged.Padding = PaddingMode.PKCS7;
            // MD5 gives 16 bytes, which become the key.
            _rManaged.Key = md5Hasher.ComputeHash(_utf8Encoder.GetBytes("CRYPTO_KEY_PLACEHOLDER"));//md5해서 얻은 결과값을 배열로 반환함
            _rManaged.IV = md5Hasher.ComputeHash(_utf8Encoder.GetBytes("CRYPTO_IV_PLACEHOLDER")); //IV값도 class멤버
        }


        public static string Encrypt(string val) {
            string _ret = string.Empty;
            byte[] _encrypted = null;
            byte[] _buffer = null;
            ICryptoTransform _encryptor = _rManaged.CreateEncryptor();
            try {
                // Null or empty input gives an empty string and skips the cipher.
                if (string.IsNullOrEmpty(val) == false) {
                    _buffer = _utf8Encoder.GetBytes(val);
                    _encrypted = _encryptor.TransformFinalBlock(_buffer, 0, _buffer.Length);
                    _ret = Convert.ToBase64String(_encrypted);
                }
                else {
                    _ret = string.Empty;
                }
            }
            catch {
                // Any failure yields an empty string, not an exception, so callers cannot tell it
                // from an empty input.
                _ret = string.Empty;
            }
            finally {
                _encryptor.Dispose();
            }
            return _ret;
        }

        public static string Decrypt(string val) {
            string _ret = string.Empty;
            byte[] _decrypted = null;
            byte[] _cipherString = null;
            ICryptoTransform _decryptor = _rManaged.CreateDecryptor();
            try {
                if (string.IsNullOrEmpty(val) == false) {
                    // Input that is not Base64, or was made with another key, fails and falls to
                    // the catch.
                    _cipherString = Convert.FromBase64String(val);
                    _decrypted = _decryptor.TransformFinalBlock(_cipherString, 0, _cipherString.Length);
                    _ret = _utf8Encoder.GetString(_decrypted);
                }
                else {
                    _ret = string.Empty;
                }
            }
            catch {
                // A failed decrypt gives an empty string. UpDateUser's int.Parse then throws on
                // it, and LoadXML reports that as a failed load.
                _ret = string.Empty;
            }
            finally {
                _decryptor.Dispose();
            }
            return _ret;
        }
    }
}
