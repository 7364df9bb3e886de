namespace SelbeTro.Common.License
{
    /// <summary>
    /// The product editions a product code's type letter stands for (see ProductCode.MapFrom).
    /// </summary>
    public enum ProductTypeEnum
    {
        Unknown,
        Trial,
        Professional,
        Enterprise,
        Test,
        Free,
        NoLimitProduct
    }
}
