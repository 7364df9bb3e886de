/*
 * Checks a license string against a product code using an RSA public key, then parses the product
 * code and checks it for validity and expiry. A public key must be loaded first, through one of
 * the Init overloads or LoadPublicKey, either as an "<RSAKeyValue>" string or read from a file
 * whose name ends in DEFAULT_KEY_FILE. Validate remembers the last license and product code pair
 * whose signature verified, together with the parsed ProductCode, and skips the RSA check when the
 * same pair comes again. The parsed code is still validated and tested for expiry on every call,
 * so an expired code fails even when the cache is used.
 */
using System;
using System.IO;
using SelbeTro.Common.Security;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
namespace SelbeTro.Common.License
{
    /// <summary>
    /// 基于RSA的许可证验证器，负责许可证验证等主要功能
    /// </summary>
    internal class RsaLicenseValidator
    {

        /// <summary>
        /// When no other key is given, this is opened as a path relative to the process's current
        /// working directory; LoadPublicKey also uses it as the required file-name suffix, compared
        /// ignoring case.
        /// </summary>
        public const string DEFAULT_KEY_FILE = "public.key";

        /// <summary>
        /// 定义许可证的密钥长度，要求密钥长度大于要签名的原文的长度，否则第一次分块加密时将出错
        /// </summary>
        private const int KeySize = 1024;
        /// <summary>
        /// 公钥
        /// </summary>
        private string _pubkey;
        /// <summary>
        /// 许可证字符串
        /// </summary>
        private string _licensestr;
        /// <summary>
        /// 产品码
        /// </summary>
        private string _productcode;
        /// <summary>
        /// 缓存的产品码；
        /// 即：采用真实许可证解签后的产品码
        /// </summary>
        private ProductCode _cachedProductCode;
        /// <summary>
        /// 缓存产品码对应的许可证字符串
        /// </summary>
        private string _cachedLicensestr;
        /// <summary>
        /// 缓存产品码对应的产品码字符串
        /// </summary>
        private string _cachedProductcodestr;

        /// <summary>
        /// 是否有缓存产品码；
        /// 即：许可证验证后的产品码
        /// </summary>
        public Boolean HasCachedProductCode
        {
            get { return _cachedProductCode != null; }
        }

        /// <summary>
        /// 缓存中的产品码；
        /// 即：采用真实许可证解签后的产品码
        /// </summary>
        public ProductCode CachedProductCode
        {
            get { return _cachedProductCode; }
        }

        public Boolean IsInitialized
        {
            // Only the stored license and product code are checked; a null or empty value in
            // either makes this false, whether or not a public key has been loaded.
            get { return !(String.IsNullOrEmpty(this._licensestr) || String.IsNullOrEmpty(_productcode)); }
        }

        public RsaLicenseValidator()
        {
        }

        /// <summary>
        /// 采用默认公钥初始化，公钥是缺省存在目录的文件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
            // Throws InvalidLicenseException if the file cannot be opened or read.
            this._pubkey = LoadPubkeyFromFile(DEFAULT_KEY_FILE);
        }

        /// <summary>
        /// 采用指定公钥初始化
        /// </summary>
        /// <param name="pubkey">许可证的RSA公钥，支持以下格式：
        /// 1. 以公钥文件名结尾的绝对或相对路径
        /// 2. 以"&lt;RSAKeyValue&gt;"开头的公钥字符串</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(String pubkey)
        {
            this.LoadPublicKey(pubkey);
        }

        /// <summary>
        /// 采用给定公钥、许可证、产品码初始化
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(String pubkey, String licensestr, String productcode)
        {
            this.LoadPublicKey(pubkey);
            this._licensestr = licensestr;
            this._productcode = productcode;
        }

        /// <summary>
        /// 采用默认公钥文件DEFAULT_KEY_FILE初始化，并设置许可证和产品码
        /// </summary>
        /// <param name="licensestr">许可证字符串</param>
        /// <param name="productcode">产品码</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(String licensestr, String productcode)
        {
            // This is the same default-key load as Init(); if it throws, the license and product
            // code below are not stored.
            this._pubkey = this.LoadPubkeyFromFile(RsaLicenseValidator.DEFAULT_KEY_FILE);
            this._licensestr = licensestr;
            this._productcode = productcode;
        }

        /// <summary>
        /// 清除缓存的产品码
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearCachedProductCode()
        {
            // Only the parsed code is dropped, so the next Validate call misses the cache and
            // verifies the signature again, even for the same pair.
            this._cachedProductCode = null;
        }

        #region LicenseValidator Member
        /// <summary>
        /// 验证许可证的有效性
        /// 为加快响应，验签并解析后的产品码缓存为_cachedProductCode；
        /// 已有缓存且许可证和产品码与缓存时验签的一致时不再验签
        /// </summary>
        /// <param name="licensestr">许可证字符串</param>
        /// <param name="productcode">产品码</param>
        /// <param name="message">异常时返回异常消息（从而也可以用作日志）</param>
        /// <returns>验证是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean Validate(String licensestr, String productcode, out String message)
        {
            message = null;

            // The cache is used only when both strings match the cached ones under ordinal,
            // case-sensitive comparison. A cached pair also skips the public-key check, so loading
            // a different key has no effect on that pair until ClearCachedProductCode is called.
            if (this._cachedProductCode == null
                || !String.Equals(productcode, this._cachedProductcodestr, StringComparison.Ordinal)
                || !String.Equals(licensestr, this._cachedLicensestr, StringComparison.Ordinal))
            {
                // 尚未加载公钥
                if (this._pubkey == null)
                {
                    message = "/License/lic/val/1";
                    return false;
                }

                // 验签
                if (!RSACryptor.VerifyByPubKey(licensestr, productcode, this._pubkey))
                {
                    // A failed verification leaves any earlier cached pair untouched.
                    message = "/License/lic/val/2";
                    return false;
                }


                // 解析产品码，并缓存
                try
                {
                    // Parse runs before the two strings are stored, so if it throws, the previous
                    // cache entry stays intact and consistent.
                    this._cachedProductCode = ProductCode.Parse(productcode);
                    this._cachedLicensestr = licensestr;
                    this._cachedProductcodestr = productcode;
                }
                catch (System.Exception e)
                {
                    // The parse exception's own message is returned instead of a fixed code.
                    message = e.Message;
                    return false;
                }
            }

            // 验证缓存的产品码，并检查是否过期
            string vmsg = null;
            // Validity is checked before expiry, so an invalid code reports the product-code
            // message even if it is also expired.
            if (this._cachedProductCode != null && this._cachedProductCode.Validate(out vmsg))
            {
                if (this._cachedProductCode.IsExpired)
                {
                    message = "/License/lic/val/3";
                    return false;
                }
                else
                    return true;
            }
            else
            {
                // If vmsg was left null, the message is just the prefix text.
                message = "Product code validate fail:" + vmsg;
                return false;
            }
        }
        #endregion

        /// <summary>
        /// 加载公钥。未指定公钥时，从默认公钥文件读取。
        /// </summary>
        /// <param name="str">公钥字符串，或以公钥文件名结尾的绝对或相对路径</param>
        /// <exception cref="InvalidLicenseException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadPublicKey(String str)
        {
            // For example, null loads DEFAULT_KEY_FILE, "<RSAKeyValue>..." is used as the key text
            // itself, "keys/PUBLIC.KEY" is read as a file, and "keys/pub.pem" throws.
            if (str == null)
            {
                this._pubkey = this.LoadPubkeyFromFile(DEFAULT_KEY_FILE);
            }
            else if (str.StartsWith("<RSAKeyValue>"))
            {
                this._pubkey = str;
            }
            else if (str.EndsWith(DEFAULT_KEY_FILE, true, null))
            {
                this._pubkey = this.LoadPubkeyFromFile(str);
            }
            else
            {
                throw new InvalidLicenseException("Invalid public key : " + str);
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private String LoadPubkeyFromFile(String filename)
        {
            try
            {
                using (FileStream reader = File.OpenRead(filename))
                {
                    // The whole file content is returned as the key text, with no check that it is
                    // in RSA XML form.
                    String pubkey = new StreamReader(reader).ReadToEnd();
                    return pubkey;
                }
            }
            catch
            {
                // Any failure to open or read, such as a missing file or denied access, becomes
                // this exception, and the original exception is not kept.
                throw new InvalidLicenseException("No public key found : " + filename);
            }
        }

    }
}
