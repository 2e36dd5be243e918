// Stand-in for the OMEGA library: OMEGA.PdfSigner.Signer, written from the project's callers.
// Signing a PDF with a certificate needs a PDF signing engine that this stand-in does not have:
// WithPfx and WithCertificate sign nothing, leave the output empty and report NotFound, which the
// callers show as a failed signing. Choosing a certificate is done for real from the current
// user's personal certificate store.
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace OMEGA.PdfSigner
{
    public class Signer
    {
        /// <summary>
        /// Would sign the PDF in <paramref name="input"/> into <paramref name="output"/> with the
        /// certificate in the PFX stream. No signing engine here: returns NotFound and writes
        /// nothing. The meaning of <paramref name="flag"/> is not shown by the callers.
        /// </summary>
        public SignResult WithPfx(Stream input, Stream output, Stream pfx, string password, bool flag)
        {
            return SignResult.NotFound;
        }

        /// <summary>
        /// Would sign the PDF in <paramref name="input"/> into <paramref name="output"/> with the
        /// given certificate. No signing engine here: returns NotFound and writes nothing. The
        /// meaning of the two flags is not shown by the callers.
        /// </summary>
        public SignResult WithCertificate(Stream input, Stream output, X509Certificate2 certificate, bool flag1, bool flag2)
        {
            return SignResult.NotFound;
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
