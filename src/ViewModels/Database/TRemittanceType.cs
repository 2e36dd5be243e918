namespace Salary.ViewModels.Database
{
    /// <summary>
    /// A kind of remittance with its Persian title. Casting gives the kind or the title; the
    /// title is also what a list shows.
    /// </summary>
    public class TRemittanceType
    {
        private readonly RemittanceTypeEnum type;
        private readonly string title;

        public TRemittanceType(RemittanceTypeEnum type, string title)
        {
            this.type = type;
            this.title = title;
        }

        public static explicit operator string(TRemittanceType remittanceType)
        {
            return remittanceType.title;
        }

        public static explicit operator RemittanceTypeEnum(TRemittanceType remittanceType)
        {
            return remittanceType.type;
        }

        public override string ToString()
        {
            return title;
        }
    }
}
