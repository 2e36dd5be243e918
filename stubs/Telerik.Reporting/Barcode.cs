// Stand-in for Telerik Reporting: the Barcode item and its QR code encoder, written from the
// project's callers (the transfer labels' QR code); a plain holder of what the barcode encodes
// (drawing it is the rendering engine's work, which this stand-in does not include).
namespace Telerik.Reporting
{
    /// <summary>An item that draws its value as a barcode of the Encoder's symbology.</summary>
    public class Barcode : ReportItem
    {
        /// <summary>Literal text, or an expression starting with "=".</summary>
        public string Value { get; set; }

        public Barcodes.Encoder Encoder { get; set; }
    }
}

namespace Telerik.Reporting.Barcodes
{
    /// <summary>The symbology a Barcode is drawn in.</summary>
    public abstract class Encoder
    {
    }

    public class QRCodeEncoder : Encoder
    {
    }
}
