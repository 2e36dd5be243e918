// Stand-in for the OMEGA library: OMEGA.TaxCollection.TaxData, written from the project's callers.
// The real class talks to the tax office's taxpayer system (TTMS), a server that can't be had
// here, so this stand-in sends and asks nothing: sending fails with NotSupportedException (the
// send window shows its message), an inquiry reports false (shown as "inquiry not possible"), and
// no tax number is issued (GetInvoiceNumber gives nulls, as the project's code does not show how
// a number is made).
using System;
using System.Threading.Tasks;

namespace OMEGA.TaxCollection
{
    public class TaxData
    {
        private const string NoTaxOffice = "ارتباط با سامانه مودیان در این نسخه از برنامه ممکن نیست";

        /// <summary>
        /// Takes the company's tax memory id, private key and certificate (base64); with no tax
        /// office to talk to, they are not used.
        /// </summary>
        public TaxData(string memoryId, string privateKeyBase64, string certificateBase64)
        {
        }

        /// <summary>
        /// Would issue the internal number and the tax id of an invoice of the given date; without
        /// the tax office's numbering this stand-in returns (null, null).
        /// </summary>
        public (string, string) GetInvoiceNumber(DateTime date)
        {
            return (null, null);
        }

        /// <summary>
        /// Would send the invoice and return its reference number, tax id and UID; fails here.
        /// </summary>
        public Task<InquiryResult> SendInvoiceAsync(TaxInvoiceHeader invoice)
        {
            return Task.FromException<InquiryResult>(new NotSupportedException(NoTaxOffice));
        }

        /// <summary>
        /// Would fill Status and Errors of the given sent invoice and return true; returns false
        /// here, as no inquiry can be made.
        /// </summary>
        public Task<bool> InquiryInvoiceAsync(InquiryResult invoice)
        {
            return Task.FromResult(false);
        }
    }
}
