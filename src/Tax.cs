/*
 * A tax record with Id, Year, Month and PersonId, mostly integer amounts and codes, a byte-array
 * RowVersion and a virtual tbl_Persons navigation. The parameterless constructor leaves every
 * field at its default. The bool constructor, given true, presets a fixed group of codes and
 * writes zero to a list of allowance fields. Fields it does not list, such as Salary, Eidy, Reward
 * or Insurance, keep their defaults either way.
 */
using System;

namespace Salary
{
    public class Tax
    {
        public Tax()
        {

        }
        /// <summary>
        /// Passing false gives the same object as the parameterless constructor. With true,
        /// Pardakht, Estesna, ArzTasir, IsUseHouse and IsUseCar become 1, VaziatMahalKhedmat
        /// becomes 3 and Arz becomes 84. Every other assignment writes 0, which an int field
        /// already holds, so those lines do not change any value.
        /// </summary>
        public Tax(bool fillData)
        {
            if (fillData)
            {
                Pardakht = 1;
                VaziatMahalKhedmat = 3;
                Estesna = 1;
                // Convert.ToInt32 on an int literal returns the same number, so Arz is simply 84.
                Arz = Convert.ToInt32(84);
                ArzTasir = 1;
                Moavagh = 0;
                IsUseHouse = 1;
                UseHouse = 0;
                IsUseCar = 1;
                UseCar = 0;
                SayerMostamar = 0;
                SayerMostamar2 = 0;
                Hagh = 0;
                GharardadPazhooheshi = 0;
                PadashAkarSal = 0;
                PadashAkarKhedmat = 0;
                KhesaratEkhraj = 0;
                BazkharidKhedmat = 0;
                GhairMashmoolMoavagh = 0;
                GhairMostamarGhairNaghdi1 = 0;
                GhairMostamarGhairNaghdi2 = 0;
                BimehOmr=0;
                HaghAlTadrish = 0;
                HaghKeshik = 0;
            }

        }



        public int Id { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public int PersonId { get; set; }
        public int Pardakht { get; set; }
        public int VaziatMahalKhedmat { get; set; }
        public int Estesna { get; set; }
        public int Arz { get; set; }
        public int ArzTasir { get; set; }
        public decimal Salary { get; set; }
        public int Moavagh { get; set; }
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
        /// <summary>
        /// Sanavat is the only nullable member here, so null stays distinct from zero, and the bool
        /// constructor leaves it null.
        /// </summary>
        public int? Sanavat { get; set; }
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




        /// <summary>
        /// Neither constructor sets RowVersion, so it stays null until assigned.
        /// </summary>
        public byte[] RowVersion { get; set; }

        /// <summary>
        /// Virtual, so a derived class can override it. Nothing in this class keeps it consistent
        /// with PersonId.
        /// </summary>
        public virtual tbl_Persons tbl_Persons { get; set; }
    }
}
