/*
 * Monthly tax record per person with identity fields and many amount columns; it holds data only.
 */
namespace Salary
{
    using System;
    
    public partial class vTax
    {
        public int PersonalNumber { get; set; }
        public string FullName { get; set; }
        public string NationalNo { get; set; }
        public int CompanyId { get; set; }
        /// <summary>
        /// Carries an Id alongside PersonId, Year and Month.
        /// </summary>
        public int Id { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public int PersonId { get; set; }
        public int Pardakht { get; set; }
        public int VaziatMahalKhedmat { get; set; }
        public int Estesna { get; set; }
        public int Arz { get; set; }
        public int ArzTasir { get; set; }
        /// <summary>
        /// Salary, Insurance and Total are decimal; every other amount is an int except the
        /// nullable Sanavat.
        /// </summary>
        public decimal Salary { get; set; }
        public int Moavagh { get; set; }
        /// <summary>
        /// IsUseHouse and IsUseCar are ints, not bools, each next to a matching UseHouse or UseCar
        /// amount.
        /// </summary>
        public int IsUseHouse { get; set; }
        public int UseHouse { get; set; }
        public int IsUseCar { get; set; }
        public int UseCar { get; set; }
        public int SayerMostamar { get; set; }
        public int SayerMostamar2 { get; set; }
        public int Hagh { get; set; }
        public int GharardadPazhooheshi { get; set; }
        public int Azefekar { get; set; }
        public int MissionCost { get; set; }
        public int Mission { get; set; }
        public int Karaneh { get; set; }
        public int Reward { get; set; }
        public int PadashAkarSal { get; set; }
        public int Eidy { get; set; }
        public int PadashAkarKhedmat { get; set; }
        public int KhesaratEkhraj { get; set; }
        public int BazkharidKhedmat { get; set; }
        public Nullable<int> Sanavat { get; set; }
        public int BuyLeaves { get; set; }
        public int OtherAdds { get; set; }
        public int GhairMashmoolMoavagh { get; set; }
        public int GhairMostamarGhairNaghdi1 { get; set; }
        public int GhairMostamarGhairNaghdi2 { get; set; }
        public decimal Insurance { get; set; }
        public int BimehOmr { get; set; }
        public decimal Total { get; set; }
        public int HaghAlTadrish { get; set; }
        public int HaghKeshik { get; set; }
        public int Refahi { get; set; }
        public int HaghAlSay { get; set; }
    }
}
