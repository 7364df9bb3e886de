/*
 * Keeps one shared license state per process: the license, product code and public key read from
 * license.xml in the application base directory, which are handed to an RsaLicenseValidator that
 * checks them and caches the decoded product code. Validate(out) loads the file on first use and
 * then asks the validator. The product-type, trial and expiry properties only read that cached
 * code, so they report Unknown, false or DateTime.MinValue until a load or validation has filled
 * it. The Update methods rewrite the file on disk, and RefreshLicenseInfo clears the fields and
 * the cache and then validates again, so the new file is read.
 */
using System;
 using System.Xml;
 using System.IO;
 using SelbeTro.Common.Helpers;
 
 namespace SelbeTro.Common.License
 {
    public class AppLicense
    {
        public const string LICENSE_FILE_XML = "license.xml";
        /// <summary>
        /// Backup name pattern; {0} receives a yyyyMMdd_HHmmss timestamp from
        /// GenerateLicenseFileBk.
        /// </summary>
        public const string LICENSE_FILE_XML_BK = "license{0}.xml.bk";

        private AppLicense() {
            _validator = new RsaLicenseValidator();
        }

        private static AppLicense _default;
        /// <summary>
        /// Created on first read of Default and reused afterwards; the constructor is private, so
        /// this is the only instance this class hands out.
        /// </summary>
        public static AppLicense Default
        {
            get
            {
                if (_default == null)
                    _default = new AppLicense();
                return _default;
            }
        }

        private RsaLicenseValidator _validator;

        private string _license;

        private string _productcode;

        private string _pubKey;
        /// <summary>
        /// True once both license and product code hold text, either from the file or from
        /// Validate(license, productcode); the public key is not part of this check.
        /// </summary>
        private bool IsLoaded
        {
            get
            {
                return !string.IsNullOrEmpty(_license) && !string.IsNullOrEmpty(_productcode);
            }
        }

        public bool IsInited { get { return _validator.IsInitialized; } }

        /// <summary>
        /// Returns the enum name of the cached product type as text, or "Unknown" when the
        /// validator holds no product code.
        /// </summary>
        public string ProductType
        {
            get
            {
                if (!_validator.HasCachedProductCode)
                    return ProductTypeEnum.Unknown.ToString();
                
                return _validator.CachedProductCode.BuiltInProductType.ToString();
            }
        }
        public bool IsTrial
        {
            get
            {
                if (_validator.HasCachedProductCode)
                    return ProductTypeEnum.Trial == _validator.CachedProductCode.BuiltInProductType;
                return false;
            }
        }

        public bool IsProfessional
        {
            get
            {
                if (_validator.HasCachedProductCode)
                    return ProductTypeEnum.Professional == _validator.CachedProductCode.BuiltInProductType;
                return false;
            }
        }

        public bool IsEnterprise
        {
            get
            {
                if (_validator.HasCachedProductCode)
                    return ProductTypeEnum.Enterprise == _validator.CachedProductCode.BuiltInProductType;
                return false;
            }
        }

        /// <summary>
        /// Reports the Test product type.
        /// </summary>
        public bool IsDevelope
        {
            get
            {
                if (_validator.HasCachedProductCode)
                    return ProductTypeEnum.Test == _validator.CachedProductCode.BuiltInProductType;
                return false;
            }
        }

        public DateTime ExpiredDate
        {
            get
            {
                if (!_validator.HasCachedProductCode)
                    return DateTime.MinValue;
                return _validator.CachedProductCode.ExpiredDate;
            }
        }

        public string LicenseFileFullPath
        {
            get
            {
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LICENSE_FILE_XML);
            }
        }

        public string License
        {
            get { return _license; }
        }

        public string ProductCode
        {
            get { return _productcode; }
        }

        public string PublicKey
        {
            get { return _pubKey; }
        }

        /// <summary>
        /// Calls the two-argument Init before validating and stores both values whatever the
        /// result, so afterwards IsLoaded is true and Validate(out) reuses them instead of reading
        /// the file.
        /// </summary>
        public bool Validate(string license, string productcode, out string message)
        {
            _validator.Init(license, productcode);
            bool result = _validator.Validate(license, productcode, out message);
            _license = license;
            _productcode = productcode;
            return result;
        }

        public bool Validate(out string message)
        {
            message = string.Empty;
            // The file is read only when nothing is held yet; a failed load sets the fixed message
            // and returns false without calling the validator.
            if (!IsLoaded)
            {
                if(!LoadLicenseInfo())
                {
                    message = "读取许可证文件出现异常，请更换许可证文件后重试！";
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(_license) && !string.IsNullOrEmpty(_productcode))
                return _validator.Validate(_license, _productcode, out message);
            return true;
        }

        private bool LoadLicenseInfo()
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external resources such as a DTD referenced by
            // the file.
            doc.XmlResolver = null;
            try
            {
                // LicenseFileFullPath is already rooted at the base directory, so Path.Combine
                // returns it unchanged; any read or parse error is reported as false.
                doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LicenseFileFullPath));
            }
            catch
            {
                return false;
            }
            string license = null;
            string productcode = null;            
            XmlNode node = doc.SelectSingleNode("/LicenseAndProduct/License");
            if (node != null)
                license = node.InnerText;
            else
                return false;
            node = doc.SelectSingleNode("/LicenseAndProduct/ProductCode");
            if (node != null)
                productcode = node.InnerText;
            else
                return false;
            string pubKey = null;
            node = doc.SelectSingleNode("/LicenseAndProduct/PublicKey");
            // PublicKey is taken as InnerXml so its child elements survive as markup, while
            // License and ProductCode use plain InnerText.
            if (node != null)
                pubKey = node.InnerXml;
            else
                return false;
            // All three elements must exist and be non-empty, so a file written without a public
            // key fails to load.
            if (string.IsNullOrEmpty(license)
                || string.IsNullOrEmpty(productcode)
                || string.IsNullOrEmpty(pubKey))
                return false;
            
            // The fields are set before Init runs, so if Init throws they still hold the file's
            // values and IsLoaded stays true for the next call.
            _license = license;
            _productcode = productcode;
            _pubKey = pubKey;

            try
            {
                _validator.Init(pubKey, _license, _productcode);
            }
            catch
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Returns the file text as it is; a missing file makes File.OpenRead throw, and the
        /// exception is not caught here.
        /// </summary>
        public string ReadLicenseRawContent()
        {
            using(FileStream fs = File.OpenRead(LicenseFileFullPath))
            {
                using (StreamReader sr = new StreamReader(fs))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Writes a new document with ProductCode, then License, then an optional PublicKey under
        /// LicenseAndProduct; the order does not matter to LoadLicenseInfo, which looks each
        /// element up by path.
        /// </summary>
        public void UpdateLicenseRawContent(string productCode,string license, string pubKey)
        {
            if (productCode == null || license == null)
                throw new LicenseUpdateFailedException("授权码和产品码不能为空.");
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.AppendChild(doc.CreateProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\""));
                XmlNode nLAP = doc.AppendChild(doc.CreateElement("LicenseAndProduct"));
                XmlNode nPC = nLAP.AppendChild(doc.CreateElement("ProductCode"));
                nPC.AppendChild(doc.CreateTextNode(productCode));
                XmlNode nLicense = nLAP.AppendChild(doc.CreateElement("License"));
                nLicense.AppendChild(doc.CreateTextNode(license));
                if (!string.IsNullOrEmpty(pubKey))
                {
                    XmlNode nPubKey = nLAP.AppendChild(doc.CreateElement("PublicKey"));
                    // InnerXml parses pubKey as markup, so a key that is not well-formed XML
                    // throws here and is wrapped in LicenseUpdateFailedException.
                    nPubKey.InnerXml = pubKey;
                }
             }
            catch (Exception ex1)
            {
                throw new LicenseUpdateFailedException("生成许可证文档时出错.", ex1);
            }
            try
            {
                // File.Create replaces an existing file, so the previous content is lost unless
                // BackupLicenseFile ran first.
                using (FileStream fs = File.Create(LicenseFileFullPath))
                {
                    doc.Save(fs);
                }
            }
            catch (Exception ex2)
            {
                throw new LicenseUpdateFailedException("生成许可证文件失败.", ex2);
            }
         }

        /// <summary>
        /// Writes content without checking it; FileMode.Truncate requires the file to exist, and a
        /// missing file surfaces as a wrapped LicenseUpdateFailedException.
        /// </summary>
        public void UpdateLicenseRawContent(string content)
        {
            try
            {
                using (FileStream fs = File.Open(LicenseFileFullPath, FileMode.Truncate))
                {
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        sw.Write(content);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new LicenseUpdateFailedException("生成许可证文件失败.", ex);
            }
        }

        public void BackupLicenseFile()
        {
            // Overwrite is allowed, so two backups made within the same second share a name and
            // the later one replaces the earlier.
            File.Copy(LicenseFileFullPath, GenerateLicenseFileBk(), true);
        }

        private string GenerateLicenseFileBk()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.Format(LICENSE_FILE_XML_BK, DateTime.Now.ToString("yyyyMMdd_HHmmss")));
        }

        /// <summary>
        /// Clearing the three fields makes IsLoaded false, so the following Validate call reloads
        /// license.xml from disk; the validation message is discarded.
        /// </summary>
        public void RefreshLicenseInfo()
        {
            _license = null;
            _productcode = null;
            _pubKey = null;
            _validator.ClearCachedProductCode();
            string msg;
            Validate(out msg);
        }
            
    }
 
    #region License Exceptions

    /// <summary>
    /// The message is the fixed prefix, the product code, a separator and the reason; the
    /// one-argument form supplies a default reason about the code's format.
    /// </summary>
    public class BadProductCodeException : ApplicationException
    {
        public BadProductCodeException(string pc)
            : this(pc, "产品码格式错误，请核查！")
        {

        }
        public BadProductCodeException(string pc, string message)
            : base("产品代码：" + pc + "。" + message)
        {

        }
    }

    #endregion
}
