namespace Salary.Reports.DatabaseReports
{
    /// <summary>
    /// The address label of a shipment sent by post (transfer method 2 with door-to-door service
    /// 1): the Transfers label under the post title, with the same Id and QRCode parameters.
    /// </summary>
    public partial class TransfersPost : Transfers
    {
        public TransfersPost() : this(false)
        {
        }

        public TransfersPost(bool showLastTransfer) : base(showLastTransfer, "مرسوله پستی")
        {
            this.Name = "TransfersPost";
        }
    }
}
