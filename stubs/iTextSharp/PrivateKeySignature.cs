// Replaces the part of iTextSharp 5 that iTextSharp.LGPLv2.Core lacks: PrivateKeySignature, an
// IExternalSignature that signs with a private key through BouncyCastle.
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace iTextSharp.text.pdf.security
{
    public class PrivateKeySignature : IExternalSignature
    {
        private readonly ICipherParameters privateKey;
        private readonly string hashAlgorithm;
        private readonly string encryptionAlgorithm;

        public PrivateKeySignature(ICipherParameters privateKey, string hashAlgorithm)
        {
            this.privateKey = privateKey;
            // Normalises the name, e.g. "SHA256" to "SHA-256".
            this.hashAlgorithm = DigestAlgorithms.GetDigest(DigestAlgorithms.GetAllowedDigests(hashAlgorithm));
            if (privateKey is RsaKeyParameters) encryptionAlgorithm = "RSA";
            else if (privateKey is DsaKeyParameters) encryptionAlgorithm = "DSA";
            else if (privateKey is ECKeyParameters) encryptionAlgorithm = "ECDSA";
            else throw new System.ArgumentException("Unknown key algorithm " + privateKey);
        }

        public string GetHashAlgorithm() => hashAlgorithm;

        public string GetEncryptionAlgorithm() => encryptionAlgorithm;

        public byte[] Sign(byte[] message)
        {
            ISigner signer = SignerUtilities.GetSigner(hashAlgorithm + "with" + encryptionAlgorithm);
            signer.Init(true, privateKey);
            signer.BlockUpdate(message, 0, message.Length);
            return signer.GenerateSignature();
        }
    }
}
