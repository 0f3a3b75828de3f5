/*
 * Checks the crypto helpers against fixed inputs. HashUtility hashes the same three bytes given as
 * an array, a stream and a file path, and all three must match one digest. SeedX must round-trip
 * Korean text under a 20-character key, with both hex and non-hex output. CertUtility reads X.509
 * certificates that WriteCert builds with BouncyCastle, each self-signed with a fresh RSA key and
 * carrying a chosen policy OID and expiry.
 */
using System;
using System.IO;
using System.Text;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;
using RENSANEX.Crypto.Cert;
using RENSANEX.Crypto.Customize;
using RENSANEX.Crypto.Utility;

namespace RENSANEX.Tests
{
    public class CryptoTests
    {
        /// <summary>
        /// Uppercase hex SHA-256 digest of the ASCII bytes "abc", the form HashUtility returns.
        /// </summary>
        const string AbcSha256 = "BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD";

        [Fact]
        public void HashUtility_HashesTextStreamAndFile()
        {
            byte[] abc = Encoding.ASCII.GetBytes("abc");
            Assert.Equal(AbcSha256, HashUtility.SHA256(abc));
            Assert.Equal(AbcSha256, HashUtility.SHA256(new MemoryStream(abc)));
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, abc);
            Assert.Equal(AbcSha256, HashUtility.SHA256(file));
            // A file path that does not exist yields an empty string rather than an exception.
            Assert.Equal("", HashUtility.SHA256(file + ".missing"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SeedX_RoundTripsInBothEncodings(bool hex)
        {
            SeedX sx = new SeedX();
            sx.SetKey("KEY_PART_1KEY_PART_2");
            sx.UseHexaEncoding = hex;
            string plain = "DSN=pg;UID=user;PWD=비밀";
            string cipher = sx.EncryptString(plain);
            Assert.DoesNotContain("PWD", cipher);
            // With hex encoding on, the cipher text is only uppercase hex digits; with it off, it
            // contains at least one other character. A second SeedX with a different key must give
            // a different cipher for the same plain text.
            Assert.Equal(hex, System.Text.RegularExpressions.Regex.IsMatch(cipher, "^[0-9A-F]+$"));
            Assert.Equal(plain, sx.DecryptString(cipher));
            SeedX other = new SeedX();
            other.SetKey("another key");
            other.UseHexaEncoding = hex;
            Assert.NotEqual(cipher, other.EncryptString(plain));
        }

        /// <summary>
        /// Writes a DER certificate valid from 400 days ago until notAfter, with serial 0x1A2B3C
        /// (read back as "1A2B3C") and the given OID as its only certificate policy. Each call uses
        /// a new RSA key and a new folder under the temp path, and returns the SignCert.der path.
        /// </summary>
        static string WriteCert(string oid, DateTime notAfter)
        {
            RsaKeyPairGenerator gen = new RsaKeyPairGenerator();
            gen.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            AsymmetricCipherKeyPair pair = gen.GenerateKeyPair();
            X509V3CertificateGenerator cg = new X509V3CertificateGenerator();
            cg.SetSerialNumber(BigInteger.ValueOf(0x1A2B3C));
            cg.SetIssuerDN(new X509Name("CN=yessignCA Class 2,OU=AccreditedCA,O=yessign,C=kr"));
            cg.SetSubjectDN(new X509Name("CN=홍길동()0001,OU=personal4IB,O=yessign,C=kr"));
            cg.SetNotBefore(DateTime.UtcNow.AddDays(-400));
            cg.SetNotAfter(notAfter);
            cg.SetPublicKey(pair.Public);
            cg.AddExtension(X509Extensions.CertificatePolicies, false, new DerSequence(new PolicyInformation(new DerObjectIdentifier(oid))));
            Org.BouncyCastle.X509.X509Certificate cert = cg.Generate(new Asn1SignatureFactory("SHA256WithRSA", pair.Private));
            string dir = Path.Combine(Path.GetTempPath(), "cn=test_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "SignCert.der");
            File.WriteAllBytes(file, cert.GetEncoded());
            return file;
        }

        [Fact]
        public void CertUtility_ReadsCertificateAndIssuer()
        {
            string file = WriteCert("1.2.410.200005.1.1.1", DateTime.UtcNow.AddDays(30));
            CertInfo info = CertUtility.GetCertInfo(file);
            Assert.NotNull(info);
            Assert.Equal("홍길동()0001", info.CertName);
            Assert.Equal("1A2B3C", info.SerialNo);
            // ExpDate is the expiry as an eight-digit yyyyMMdd string; the expected organization
            // and type names are those this issuer DN and policy OID map to.
            Assert.Equal(DateTime.UtcNow.AddDays(30).ToString("yyyyMMdd"), info.ExpDate);
            Assert.Equal("금융결제원(yessign)", info.RegOrganizationName);
            Assert.Equal("개인범용", info.CertTypeName);
            Assert.Equal("1.2.410.200005.1.1.1", info.OID);
            // Requesting CertType.Corporation for the same certificate returns null, so a type
            // mismatch is rejected rather than ignored.
            Assert.Null(CertUtility.GetCertInfo(file, CertType.Corporation));
        }

        [Fact]
        public void CertUtility_RefusesExpiredAndUnknownIssuer()
        {
            // An expiry two days past and an OID outside the recognised set each make GetCertInfo
            // return null.
            Assert.Null(CertUtility.GetCertInfo(WriteCert("1.2.410.200005.1.1.1", DateTime.UtcNow.AddDays(-2))));
            Assert.Null(CertUtility.GetCertInfo(WriteCert("1.2.3.4.5", DateTime.UtcNow.AddDays(30))));
        }
    }
}
