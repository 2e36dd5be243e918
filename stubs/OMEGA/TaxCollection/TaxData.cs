// Stand-in for the OMEGA library: OMEGA.TaxCollection.TaxData, written from the project's callers.
// Tax numbers are issued for real from the memory id, the invoice date and a serial (no server is
// needed for them). Sending and inquiry talk to the tax office's taxpayer system (TTMS), a server
// that can't be had here, so this stand-in sends and asks nothing: sending fails with
// NotSupportedException (the send window shows its message), and an inquiry reports false (shown
// as "inquiry not possible").
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace OMEGA.TaxCollection
{
    public class TaxData
    {
        private const string NoTaxOffice = "ارتباط با سامانه مودیان در این نسخه از برنامه ممکن نیست";

        private static readonly int[,] VerhoeffMultiply =
        {
            { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, { 1, 2, 3, 4, 0, 6, 7, 8, 9, 5 }, { 2, 3, 4, 0, 1, 7, 8, 9, 5, 6 },
            { 3, 4, 0, 1, 2, 8, 9, 5, 6, 7 }, { 4, 0, 1, 2, 3, 9, 5, 6, 7, 8 }, { 5, 9, 8, 7, 6, 0, 4, 3, 2, 1 },
            { 6, 5, 9, 8, 7, 1, 0, 4, 3, 2 }, { 7, 6, 5, 9, 8, 2, 1, 0, 4, 3 }, { 8, 7, 6, 5, 9, 3, 2, 1, 0, 4 },
            { 9, 8, 7, 6, 5, 4, 3, 2, 1, 0 }
        };

        private static readonly int[,] VerhoeffPermute =
        {
            { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, { 1, 5, 7, 6, 2, 8, 3, 0, 9, 4 }, { 5, 8, 0, 3, 7, 9, 6, 1, 4, 2 },
            { 8, 9, 1, 6, 0, 4, 3, 5, 7, 2 }, { 9, 4, 5, 3, 1, 2, 6, 8, 7, 0 }, { 4, 2, 8, 6, 5, 7, 3, 9, 0, 1 },
            { 2, 7, 9, 3, 8, 0, 6, 4, 1, 5 }, { 7, 0, 4, 6, 9, 1, 3, 2, 5, 8 }
        };

        private static readonly int[] VerhoeffInverse = { 0, 4, 3, 2, 1, 5, 6, 7, 8, 9 };

        private static long lastSerial;

        private readonly string memoryId;

        /// <summary>
        /// Takes the company's tax memory id, private key and certificate (base64); with no tax
        /// office to talk to, only the memory id is used.
        /// </summary>
        public TaxData(string memoryId, string privateKeyBase64, string certificateBase64)
        {
            this.memoryId = memoryId?.ToUpperInvariant();
        }

        /// <summary>
        /// Issues the internal number and the tax id of an invoice of the given date. The serial
        /// is the clock in hundredths of a second, raised past the last one issued so that no two
        /// invoices share it; the internal number is the serial in 10 hexadecimal digits. The tax
        /// id is the memory id, the days since 1970-01-01 (5 hexadecimal digits), the internal
        /// number and a Verhoeff check digit over the memory id (each non-digit as its character
        /// code), the days (6 digits) and the serial (12 digits), all in decimal.
        /// </summary>
        public (string, string) GetInvoiceNumber(DateTime date)
        {
            long serial, last;
            do
            {
                last = Interlocked.Read(ref lastSerial);
                serial = Math.Max((DateTime.UtcNow - new DateTime(1970, 1, 1)).Ticks / 100000, last + 1);
            }
            while (Interlocked.CompareExchange(ref lastSerial, serial, last) != last);

            var days = (date.Date - new DateTime(1970, 1, 1)).Days;
            var internalNumber = serial.ToString("X10");
            var digits = string.Concat(memoryId.Select(x => x >= '0' && x <= '9' ? x.ToString() : ((int)x).ToString()))
                + days.ToString("D6") + serial.ToString("D12");
            var check = 0;
            for (var i = 0; i < digits.Length; i++)
                check = VerhoeffMultiply[check, VerhoeffPermute[(i + 1) % 8, digits[digits.Length - 1 - i] - '0']];
            return (internalNumber, memoryId + days.ToString("X5") + internalNumber + VerhoeffInverse[check]);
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
