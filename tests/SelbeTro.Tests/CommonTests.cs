/*
 * Exercises the shared helpers on their own: licence validation through the licence file on disk,
 * product-code parsing with expiry and MAC checks, repository profiles round-tripping through XML,
 * link resolution, web-service client setup and decoding of length-prefixed base64 payloads. The
 * licence checks go through AppLicense.Default, one object shared by the whole process whose
 * answers follow the file at its path. Each check therefore writes that file, refreshes,
 * validates, deletes the file and refreshes again. The assembly-wide CollectionBehavior setting
 * runs test classes one after another, so no two tests touch this shared state or the static
 * client provider at once.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using SelbeTro.Common.Helpers;
using SelbeTro.Common.License;
using SelbeTro.Common.Repository;
using SelbeTro.Common.Repository.File;
using SelbeTro.WebService.Client;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelbeTro.Tests
{
    public class CommonTests
    {
        // type P, year 26, copy 0001, version ABC 01 0 0, functions, expiry, special code
        const string Code32 = "P" + "26" + "0001" + "ABC0100" + "0000000" + "20991231" + "000";

        /// <summary>
        /// Returns the licence's Validate result for the given file content. A null content writes
        /// nothing, so validation runs with no licence file present. The finally block deletes the
        /// file and refreshes even when validation throws, which puts AppLicense.Default back into
        /// its no-file state. File.Delete raises no error when the file is absent, so the null case
        /// passes through it too.
        /// </summary>
        static bool ValidateWithLicenseFile(string content, out string message)
        {
            string path = AppLicense.Default.LicenseFileFullPath;
            try
            {
                if (content != null)
                    File.WriteAllText(path, content);
                // The refresh comes after the write so the shared object reads the new content
                // rather than what it held before.
                AppLicense.Default.RefreshLicenseInfo();
                return AppLicense.Default.Validate(out message);
            }
            finally
            {
                File.Delete(path);
                AppLicense.Default.RefreshLicenseInfo();
            }
        }

        [Fact]
        public void LicenceCheckRefusesMissingMalformedAndUnverifiedLicences()
        {
            string message;
            // Both a missing file and a file whose XML breaks off partway must be refused.
            Assert.False(ValidateWithLicenseFile(null, out message));
            Assert.False(ValidateWithLicenseFile("<LicenseAndProduct><ProductCode>", out message));

            string publicKey;
            // A fresh 1024-bit key exported by ToXmlString(false), which keeps only the public
            // values, so the file is well formed but holds no key that signed the code.
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024))
                publicKey = rsa.ToXmlString(false);
            // 128 bytes is the length of a 1024-bit RSA signature, so the value has the right
            // shape but was never made from the product code and must fail verification.
            string signatureOfOtherText = Convert.ToBase64String(new byte[128]);
            Assert.False(ValidateWithLicenseFile("<LicenseAndProduct><ProductCode>" + Code32 + "</ProductCode><License>"
                + signatureOfOtherText + "</License><PublicKey>" + publicKey + "</PublicKey></LicenseAndProduct>", out message));
            // The exact message key for this failure is pinned, so changing that key breaks the
            // test.
            Assert.Equal("/License/lic/val/2", message);
            // These read the state after the helper's finally block has already removed the file
            // and refreshed, so a refused licence leaves no Professional type behind.
            Assert.False(AppLicense.Default.IsProfessional);
            Assert.Equal("Unknown", AppLicense.Default.ProductType);
        }

        [Fact]
        public void ProductCodeParsesAndValidatesTypeExpiryAndMac()
        {
            // Parsing the lower-cased code shows that case is ignored: p still maps to
            // Professional, 26 to 2026 and 0001 to copy 1.
            ProductCode pc = ProductCode.Parse(Code32.ToLower());
            string message;
            Assert.Equal(ProductTypeEnum.Professional, pc.BuiltInProductType);
            Assert.Equal(2026, pc.ProductYear);
            Assert.Equal(1, pc.CopySequence);
            Assert.Equal(new DateTime(2099, 12, 31), pc.ExpiredDate);
            Assert.True(pc.Validate(out message), message);
            // The 32-character code comes back upper-cased with eight zero characters appended, 40
            // in all.
            Assert.Equal(Code32 + "00000000", pc.GetProductCodeString());

            // An unknown type letter fails validation, an expiry field in the past sets IsExpired,
            // and a string far shorter than 32 characters makes Parse throw ArgumentException.
            Assert.False(ProductCode.Parse("X" + Code32.Substring(1)).Validate(out message));
            Assert.Equal(ProductTypeEnum.Unknown, ProductCode.MapFrom("X"));
            Assert.True(ProductCode.Parse(Code32.Replace("20991231", "20200101")).IsExpired);
            Assert.Throws<ArgumentException>(() => ProductCode.Parse("P26"));

            // Sixteen characters follow the 40; the own-MAC case below fills them with this
            // machine's 12-character MAC and four zeros, so any other value there must fail.
            string withOtherMac = Code32 + "00000000" + "0000000000010000";
            Assert.False(ProductCode.Parse(withOtherMac).Validate(out message));
            string withOwnMac = Code32 + "00000000" + WindowsHelper.GetMacAddress() + "0000";
            Assert.Equal(12, WindowsHelper.GetMacAddress().Length);
            Assert.True(ProductCode.Parse(withOwnMac).Validate(out message), message);
        }

        [Fact]
        public void RepositoryProfileRoundTripsThroughXmlAndStrings()
        {
            // The three arguments become Type, Container and Sheet, and FromString on the ToXml
            // output must rebuild all three.
            RepositoryProfile profile = new RepositoryProfile("TextFile", "/data/out", "rows.txt");
            RepositoryProfile back = RepositoryProfile.FromString(profile.ToXml());
            Assert.Equal("TextFile", back.Type);
            Assert.Equal("/data/out", back.Container);
            Assert.Equal("rows.txt", back.Sheet);

            // A plain path is split instead: the folder becomes Container, the file name Sheet,
            // and Type falls back to DEFAULT_TYPE. An empty string gives null.
            RepositoryProfile fromPath = RepositoryProfile.FromString("/data/out/rows.xml");
            Assert.Equal(RepositoryProfile.DEFAULT_TYPE, fromPath.Type);
            Assert.Equal("/data/out", fromPath.Container);
            Assert.Equal("rows.xml", fromPath.Sheet);
            Assert.Null(RepositoryProfile.FromString(""));

            // With the date inject bound, Sheet puts today's date in yyyyMMdd form before the
            // extension: rows.txt reads as rows, then the date, then .txt.
            profile.BindInject(new FileRepositoryAttributeDateInject("yyyyMMdd"));
            string dated = "rows" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
            Assert.Equal(dated, profile.Sheet);
            // The inject survives ToXml and FromXml: Sheet still gives the dated name while
            // RawSheet keeps the template. Unclosed XML raises RepositoryException.
            RepositoryProfile injected = RepositoryProfile.FromXml(profile.ToXml());
            Assert.Equal(dated, injected.Sheet);
            Assert.Equal("rows.txt", injected.RawSheet);
            Assert.Throws<RepositoryException>(() => RepositoryProfile.FromXml("<Repository"));
        }

        [Fact]
        public void UriHelperResolvesLinksAgainstThePage()
        {
            // Relative links resolve against the page's folder and drop the page's query, a
            // root-relative link replaces the whole path, and an absolute link stays as it is. A
            // null page throws ArgumentException.
            Uri page = new Uri("http://h/list/p1.html?x=1");
            Assert.Equal("http://h/list/p2.html", UriHelper.RepaireRelativeUrl(page, "p2.html").AbsoluteUri);
            Assert.Equal("http://h/other/p3.html", UriHelper.RepaireRelativeUrl(page, "/other/p3.html").AbsoluteUri);
            Assert.Equal("http://g/p4.html", UriHelper.RepaireRelativeUrl(page, "http://g/p4.html").AbsoluteUri);
            Assert.Throws<ArgumentException>(() => UriHelper.RepaireRelativeUrl((Uri)null, "p2.html"));
            // The string overload treats a base without a trailing slash as a folder and keeps its
            // port: list with p2.html gives list/p2.html, where plain Uri resolution would replace
            // list.
            Assert.Equal("http://h:8080/list/p2.html", UriHelper.RepaireRelativeUrl("http://h:8080/list", "p2.html"));
        }

        [Fact]
        public void WsClientProviderGivesTheClientSetUp()
        {
            // Before any Setup in this process there is no default client and the getter throws;
            // after Setup it returns a client with the given host and user name.
            Assert.Throws<WebServiceClientException>(() => WsClientProvider.GetDefaultWsClient());
            WsClientProvider.Setup("localhost:1906", "user", "secret");
            WsClient client = WsClientProvider.GetDefaultWsClient();
            Assert.Equal("localhost:1906", client.Host);
            Assert.Equal("user", client.UserName);
        }

        /// <summary>
        /// Builds the text Base64Object.ToObject reads: the serialized byte count, a colon, then
        /// the bytes in base64. The count is taken from the raw stream, not from the base64 text.
        /// </summary>
        static string Payload(object value)
        {
            MemoryStream buffer = new MemoryStream();
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(buffer, value);
            return buffer.Length + ":" + Convert.ToBase64String(buffer.ToArray());
        }

        [Serializable]
        public class Note { public string Text = "hi"; }

        [Fact]
        public void Base64ObjectDecodesTheServicesValues()
        {
            // A string and an int array decode back to equal values, while the test's own Note
            // type is refused with SerializationException.
            Assert.Equal("text", Base64Object.ToObject(Payload("text")));
            Assert.Equal(new[] { 1, 2 }, (int[])Base64Object.ToObject(Payload(new[] { 1, 2 })));
            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => Base64Object.ToObject(Payload(new Note())));
        }
    }
}
