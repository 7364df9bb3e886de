/*
 * Models a fixed-width product code string and converts between it and typed fields. Parse cuts a
 * 32, 40 or 56 character string into a type letter, a two-digit year, a four-digit copy sequence,
 * a seven-character version, a seven-character function list, an eight-digit expiry date and a
 * three-character special code, followed by an optional eight-character verify string and a
 * sixteen-character MAC field. GetProductCodeString joins the same fields back in that order.
 * Setters quietly turn bad input into defaults, while Validate reports the first rule broken.
 * MapFrom and MapTo translate the type letter to ProductTypeEnum and back.
 */
using System;
 using System.Security.Cryptography;
 using SelbeTro.Common.Helpers;
 
 namespace SelbeTro.Common.License
 {
     public class ProductCode
     {
        public const string EMPTY_FUNCION_LIST = "0000000";
        public const string EMPTY_SPECIAL_CODE = "000";
        public const string DEFAULT_PROD_TYPE = "N";
 
        private string _prodtype;
        /// <summary>
        /// The setter accepts only a single character and upper-cases it; anything else is ignored
        /// and the old value stays. The getter returns "N" while nothing is set.
        /// </summary>
        public string ProductType
        {
            get
            {
                if (_prodtype == null)
                    return DEFAULT_PROD_TYPE;
                return _prodtype;
            }
            set
            {
                if (value != null
                    && value.Length == 1)
                    _prodtype = value.ToUpper();
            }
        }

        /// <summary>
        /// Reads the raw field, not ProductType, so a fresh instance reports Unknown here even
        /// though ProductType shows "N".
        /// </summary>
        public ProductTypeEnum BuiltInProductType
        {
            get
            {
                return MapFrom(_prodtype);
            }
            set
            {
                _prodtype = MapTo(value);
            }
        }

         private int _prodyear = 2000;
         public int ProductYear
         {
             get { return _prodyear; }
             // Values from 2008 to 2099 are kept and anything else becomes 2008; the initial 2000
             // survives only if the setter never runs, and Validate rejects it.
             set { _prodyear = value > 2007 && value < 2100 ? value : 2008; }
         }

         private int _clientseq;
         public int CopySequence 
        {
             get { return _clientseq; }
             // Values from 1 to 9999 are kept and anything else becomes 0, which Validate then
             // rejects.
             set { _clientseq = value > 0 && value < 10000 ? value : 0; }
         }
         public string CopySequenceString
         {
             get
             {
                 // Two-digit year plus four-digit sequence, e.g. year 2015 and sequence 42 give
                 // "150042".
                 return (_prodyear % 100).ToString("00") + string.Format("{0:0000}", _clientseq);
             }
         }

        private string _functionstr;
        public string FunctionString
        {
            get
            {
                if (_functionstr == null)
                    return EMPTY_FUNCION_LIST;
                // Left-pads to seven characters, e.g. "101" becomes "0000101"; a stored value
                // longer than seven makes the count negative, and the string constructor throws.
                return new string('0', 7-_functionstr.Length) + _functionstr;
            }
            set
            {
                _functionstr = value;
            }
        }

        private ProductVersion _version;
        public ProductVersion Version
        {
            get { return _version; }
            set { _version = value; }
        }
        public string VersionString
        {
            get
            {
                // With no version, the seven zeros keep the output at its fixed width.
                if (_version == null)
                    return EMPTY_FUNCION_LIST;
                return _version.GetVersionString();
            }
            set
            {
                _version = ProductVersion.Parse(value);
            }
        }

        private DateTime _expireddate;
        public DateTime ExpiredDate
        {
            get { return _expireddate; }
            set { _expireddate = value; }
        }
        public string ExpiredDateString
        {
            // Uses GetDateString, whose year is not zero-padded, so only four-digit years fill the
            // eight positions.
            get { return GetDateString(_expireddate); }
            set { _expireddate = ParseFromDateString(value); }
        }

        private string _specialcode;
        public string SpecialCode
        {
            get
            {
                if (_specialcode == null)
                    return EMPTY_SPECIAL_CODE;
                return _specialcode;
            }
            set
            {
                // Only a three-character value is kept; anything else, including null, becomes
                // "000".
                _specialcode = value != null
                    && value.Length == 3
                    ? value : EMPTY_SPECIAL_CODE;
            }
        }

        private string _verifyString;
        public string VerifyString
        {
            get
            {
                if (_verifyString == null)
                    return new string('0', 8);
                return _verifyString;
            }
            set
            {
                // Pads on the right with '0' up to eight characters or cuts to the first eight,
                // e.g. "AB12" becomes "AB120000"; null becomes eight zeros.
                if (value != null)
                    _verifyString = value.Length < 8
                        ? value = value + new string('0', 8 - value.Length)
                        : value.Substring(0, 8);
                else
                    _verifyString = new string('0', 8);
            }
        }

        private string _macAddress;
        public string MacAddress
        {
            get { return _macAddress; }
            set
            {
                // Same rule with width sixteen; the getter returns null until this setter has run,
                // which leaves the MAC field out of GetProductCodeString.
                _macAddress = value != null
                    ? value.Length < 16
                        ? value + new string('0', 16 - value.Length)
                        : value.Substring(0, 16)
                    : new string('0', 16);
            }
        }

        public ProductCode()
        {
        }

        public string GetProductCodeString()
        {
            // Concatenates the fields in the order Parse reads them; with MacAddress null, the
            // result ends after the verify string.
            return ProductType + CopySequenceString
                + VersionString + FunctionString
                + ExpiredDateString + SpecialCode
                + VerifyString + MacAddress;
        }

        /// <summary>
        /// Checks run in this order and stop at the first failure, leaving its message; expiry,
        /// function list and special code are not checked here, and expiry is left to IsExpired.
        /// </summary>
        public bool Validate(out string message)
        {
            message = null;
            if (!ValidateProductType())
            {
                message = "未知的类型码！";
                return false;
            }
            if (_prodyear < 2008 || _prodyear > 2099)
            {
                message = "年份码必须为2008-2099 之间！";
                return false;
            }
            if (_clientseq < 1 || _clientseq > 9999)
            {
                message = "用户序号必须为0001-9999 之间！";
                return false;
            }
            if (_version == null || !_version.IsValid)
            {
                message = "版本码格式错误";
                return false;
            }
            if (!string.IsNullOrEmpty(_macAddress)
                && !ValidateMacAddress(_macAddress))
            {
                message = "产品码中MAC 地址设置错误";
                return false;
            }
            return true;
         }
        private bool ValidateProductType()
        {
            // Accepts exactly the six letters MapFrom recognises; the check is on the raw field,
            // so an unset type fails.
            return _prodtype == "N"
                || _prodtype == "P"
                || _prodtype == "F"
                || _prodtype == "T"
                || _prodtype == "C"
                || _prodtype == "Y";
        }

        public bool IsExpired
        {
            get
            {
                // Expired only when the date is before today; a date equal to today still passes,
                // and DateTime.MinValue always counts as expired.
                return _expireddate.CompareTo(DateTime.Today) < 0;
            }
        }

        private bool ValidateMacAddress(string macAddress)
        {
            // Sixteen zeros, the padding the setter gives to null, means the code is not bound to
            // a machine.
            if (macAddress == null
                || macAddress == new string('0', 16))
                return true;
            if (macAddress.Length < 12)
                return false;
            // Only the first twelve characters are compared, ignoring case, with the address
            // WindowsHelper reports; the last four are not compared.
            return string.Equals(macAddress.Substring(0, 12),
                WindowsHelper.GetMacAddress(), StringComparison.CurrentCultureIgnoreCase);
        }

        public override string ToString()
        {
            return GetProductCodeString();
        }
        
        #region Static parse methods

        public static ProductCode Parse(string licensestring)
        {
            if (licensestring == null
                || (licensestring.Length != 40
                && licensestring.Length != 32
                && licensestring.Length != 56))
                throw new ArgumentException("非法的产品码！");
            // The whole string is upper-cased first, so letters in every field match in either
            // case.
            licensestring = licensestring.ToUpper();
            ProductCode pc = new ProductCode();
            pc.ProductType = licensestring.Substring(0, 1);
            // Year and sequence go through int.Parse, so non-digits throw FormatException; a year
            // of "07" gives 2007, which the setter turns into 2008.
            pc.ProductYear = 2000 + int.Parse(licensestring.Substring(1, 2));
            pc.CopySequence = int.Parse(licensestring.Substring(3, 4));
            pc.VersionString = licensestring.Substring(7, 7);
            pc.FunctionString = licensestring.Substring(14, 7);
            // An impossible date, e.g. month 13, becomes DateTime.MinValue rather than an error.
            pc.ExpiredDate = ParseFromDateString(licensestring.Substring(21, 8));
            pc.SpecialCode = licensestring.Substring(29, 3);
            // For a 32-character code, VerifyString reads back as eight zeros and MacAddress stays
            // null.
            if (licensestring.Length >= 40)
                pc.VerifyString = licensestring.Substring(32, 8);
            if (licensestring.Length == 56)
                pc.MacAddress = licensestring.Substring(40, 16);
            return pc;
        }
        public static string GetDateString(DateTime date)
        {
            // Month and day are padded to two digits but the year is not, so DateTime.MinValue
            // yields "10101".
            return date.Year.ToString() + string.Format("{0:00}", date.Month) +  string.Format("{0:00}", date.Day);
        }
        public static DateTime ParseFromDateString(string str)
        {
            // Returns DateTime.MinValue for null, a length other than eight, non-digits, or an
            // out-of-range month or day.
            if (str == null
                || str.Length != 8)
                return DateTime.MinValue;
            try
            {
                return new DateTime(int.Parse(str.Substring(0,4)), int.Parse(str.Substring(4,2)), int.Parse(str.Substring(6,2)));
            }
            catch
            {
                return DateTime.MinValue;
            }
        }


        #endregion

        /// <summary>
        /// Case-insensitive; null or any other letter gives Unknown.
        /// </summary>
        public static ProductTypeEnum MapFrom(string str)
        {
            if (str != null)
            {
                string key = str.ToUpper();
                switch (key)
                {
                    case "N":
                        return ProductTypeEnum.Enterprise;
                    case "P":
                        return ProductTypeEnum.Professional;
                    case "F":
                        return ProductTypeEnum.Trial;
                    case "T":
                        return ProductTypeEnum.Test;
                    case "C":
                        return ProductTypeEnum.Free;
                    case "Y":
                        return ProductTypeEnum.NoLimitProduct;
                    default:
                        return ProductTypeEnum.Unknown;
                }
            }
            else
            {
                return ProductTypeEnum.Unknown;
            }
        }

        public static string MapTo(ProductTypeEnum pte)
        {
            switch (pte)
            {
                case ProductTypeEnum.Enterprise:
                    return "N";
                case ProductTypeEnum.Professional:
                    return "P";
                case ProductTypeEnum.Trial:
                    return "F";
                case ProductTypeEnum.Test:
                    return "T";
                case ProductTypeEnum.Free:
                    return "C";
                case ProductTypeEnum.NoLimitProduct:
                    return "Y";
                // Unknown and any other value map to "N", so Unknown passed through MapTo and then
                // MapFrom comes back as Enterprise.
                default:
                    return "N";
            }
        }
     }
 
 }
