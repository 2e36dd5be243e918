// Stand-in for the OMEGA library: OMEGA.PdfSigner.Signer, written from the project's callers.
// WithPfx and WithCertificate sign the whole PDF for real through PDFsharp's digital signature
// handler. Choosing a certificate is done for real from the current user's personal certificate
// store.
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Signatures;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace OMEGA.PdfSigner
{
    public class Signer
    {
        /// <summary>
        /// Signs the PDF in <paramref name="input"/> into <paramref name="output"/> with the
        /// certificate in the PFX stream; NotFound when the PFX can't be opened with the password.
        /// The meaning of <paramref name="flag"/> is not shown by the callers.
        /// </summary>
        public SignResult WithPfx(Stream input, Stream output, Stream pfx, string password, bool flag)
        {
            X509Certificate2 certificate;
            try
            {
                using (var data = new MemoryStream())
                {
                    pfx.CopyTo(data);
                    certificate = new X509Certificate2(data.ToArray(), password, X509KeyStorageFlags.Exportable);
                }
            }
            catch (CryptographicException)
            {
                return SignResult.NotFound;
            }

            using (certificate)
            {
                return WithCertificate(input, output, certificate, flag, false);
            }
        }

        /// <summary>
        /// Signs the PDF in <paramref name="input"/>, read from its start, into
        /// <paramref name="output"/>, which is left at its end. NotFound when the certificate has
        /// no private key, Expired when it is no longer valid; then nothing is written. The
        /// meaning of the two flags is not shown by the callers.
        /// </summary>
        public SignResult WithCertificate(Stream input, Stream output, X509Certificate2 certificate, bool flag1, bool flag2)
        {
            if (certificate == null || !certificate.HasPrivateKey)
                return SignResult.NotFound;
            if (certificate.NotAfter < DateTime.Now)
                return SignResult.Expired;

            input.Seek(0, SeekOrigin.Begin);
            var document = PdfReader.Open(input, PdfDocumentOpenMode.Modify);
            var signerName = certificate.GetNameInfo(X509NameType.SimpleName, false);
            var options = new DigitalSignatureOptions
            {
                ContactInfo = signerName,
                Reason = signerName,
                AppName = "Salary"
            };
            DigitalSignatureHandler.ForDocument(document, new PdfSharpDefaultSigner(certificate, PdfMessageDigestType.SHA256, null), options);
            document.Save(output, false);
            return SignResult.Success;
        }

        /// <summary>
        /// Looks in the current user's personal store for certificates whose subject names the
        /// national number and lets the user pick one from Windows' certificate list. Returns
        /// (null, false) when none matches, (null, true) when the user picks none.
        /// <paramref name="validOnly"/> keeps only certificates that are currently valid.
        /// </summary>
        public static (X509Certificate2, bool) SelectCertificateFromList(bool validOnly, string nationalNo)
        {
            if (string.IsNullOrWhiteSpace(nationalNo))
            {
                return (null, false);
            }

            X509Certificate2Collection matches;
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            try
            {
                store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                matches = store.Certificates.Find(X509FindType.FindBySubjectName, nationalNo.Trim(), validOnly);
            }
            catch (CryptographicException)
            {
                return (null, false);
            }
            finally
            {
                store.Close();
            }

            if (matches.Count == 0)
            {
                return (null, false);
            }

            var chosen = X509Certificate2UI.SelectFromCollection(
                matches, "انتخاب گواهی", "گواهی امضا را انتخاب کنید", X509SelectionFlag.SingleSelection);
            return (chosen.Count == 0 ? null : chosen[0], true);
        }
    }
}
