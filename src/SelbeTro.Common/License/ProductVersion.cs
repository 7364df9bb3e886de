namespace SelbeTro.Common.License
{
    using System;

    /// <summary>
    /// Represents a product version string with predefined format
    /// Version format string: 7 FIXED COMVINATIONS OF ALPHABETS AND NUMBERS
    /// [ProductName (3 Alpahbets)] + [MainPart (2 numbers)] + [SubPart (1 number)] + [BuildPart (1 number)]
    /// MainPart > 00 and MainPart < 99, SubPart >= 0 and SubPart < 10, BuildPart >= 0 and BuildPart < 10
    /// 
    /// There is no specific methodolgy how to increment version string.
    /// SubPart should be increased when categorical changes such as new features or deprecation of an ecisting function.
    /// BuildPart can be increased when maintenance releases, bug fixings.
    /// </summary>
    public class ProductVersion
    {
        /// <summary>
        /// This parses to name "000" and MainPart 0, so it is never valid.
        /// </summary>
        public const string EMPTY_VERSION_STRING = "0000000";
        string _productname;
        int _main;
        int _sub;
        int _build;

        public string ProductName
        {
            set
            {
                // Any other length is ignored and the previous name is kept.
                if(value != null && value.Length == 3)
                    _productname = value;
            }
            get
            {
                // A null name reads as "XXX".
                return _productname == null ? "XXX" : _productname;
            }
        }
        public int MainPart
        {
            set
            {
                // Out-of-range values become 0 instead of throwing.
                _main = (value > 0 && value < 100) ? value : 0;
            }
            // Negative values stored by the constructor read as 0.
            get { return _main <= 0 ? 0 : _main; }
        }
        public int SubPart
        {
            set
            {
                _sub = (value >= 0 && value < 10) ? value : 0;
            }
            get { return _sub <= 0 ? 0 : _sub; }
        }
        public int BuildPart
        {
            set
            {
                _build = (value >= 0 && value < 10) ? value : 0;
            }
            get { return _build <= 0 ? 0 : _build; }
        }
        public bool IsValid
        {
            get
            {
                // Reads the raw fields, so unchecked constructor values are caught here.
                return (_productname != null && _productname.Length == 3 && _main > 0 && _main < 99 && _sub >= 0 && _sub < 10 && _build >= 0 && _build < 10);
            }
        }

        /// <summary>
        /// Values are stored unchecked, so out-of-range parts survive until IsValid is read.
        /// </summary>
        public ProductVersion(string productname, int mainver, int subver, int buildver)
        {
            _productname = productname;
            _main = mainver;
            _sub = subver;
            _build = buildver;
        }

        public string GetVersionString()
        {
            // For example, "ABC", 5, 2, 0 gives "ABC0520" because MainPart is padded to two
            // digits.
            return ProductName + string.Format("{0:0#}", MainPart) + string.Format("{0:0}", SubPart) + string.Format("{0:0}", BuildPart);
        }

        public override string ToString()
        {
            return GetVersionString();
        }

        public static ProductVersion Parse(string str)
        {
            // Returns null instead of throwing, so callers must check the result.
            if (str == null || str.Length != 7)
                return null;
            // A non-numeric version part makes int.Parse throw, which also yields null.
            try
            {
                string name = str.Substring(0, 3);
                int part1 = int.Parse(str.Substring(3, 2));
                int part2 = int.Parse(str.Substring(5, 1));
                int part3 = int.Parse(str.Substring(6, 1));
                return new ProductVersion(name, part1, part2, part3);
            }
            catch
            {
                return null;
            }
        }
    }
}
