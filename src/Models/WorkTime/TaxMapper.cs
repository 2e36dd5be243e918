/*
 * An extension method that copies a vTaxCompute row into a new Tax, one property at a time. A null
 * source yields null rather than throwing, so callers can map possibly missing rows and check the
 * result.
 */
namespace Salary.Models.WorkTime
{
    public static class TaxMapper
    {
        public static Tax ToTax(this vTaxCompute source)
        {
            if (source == null)
            {
                return null;
            }

            // Only the properties listed here are set. A column added to both types must also be
            // added here, or the Tax keeps that property's default value.
            return new Tax
            {
                Year = source.Year,
                Month = source.Month,
                PersonId = source.PersonId,
                Pardakht = source.Pardakht,
                VaziatMahalKhedmat = source.VaziatMahalKhedmat,
                Estesna = source.Estesna,
                Arz = source.Arz,
                ArzTasir = source.ArzTasir,
                Salary = source.Salary,
                Moavagh = source.Moavagh,
                IsUseHouse = source.IsUseHouse,
                UseHouse = source.UseHouse,
                IsUseCar = source.IsUseCar,
                UseCar = source.UseCar,
                SayerMostamar = source.SayerMostamar,
                SayerMostamar2 = source.SayerMostamar2,
                Hagh = source.Hagh,
                GharardadPazhooheshi = source.GharardadPazhooheshi,
                Azefekar = source.Azefekar,
                MissionCost = source.MissionCost,
                Mission = source.Mission,
                Karaneh = source.Karaneh,
                Reward = source.Reward,
                PadashAkarSal = source.PadashAkarSal,
                Eidy = source.Eidy,
                PadashAkarKhedmat = source.PadashAkarKhedmat,
                KhesaratEkhraj = source.KhesaratEkhraj,
                BazkharidKhedmat = source.BazkharidKhedmat,
                Sanavat = source.Sanavat,
                BuyLeaves = source.BuyLeaves,
                OtherAdds = source.OtherAdds,
                GhairMashmoolMoavagh = source.GhairMashmoolMoavagh,
                GhairMostamarGhairNaghdi1 = source.GhairMostamarGhairNaghdi1,
                GhairMostamarGhairNaghdi2 = source.GhairMostamarGhairNaghdi2,
                Insurance = source.Insurance,
                BimehOmr = source.BimehOmr,
                Total = source.Total,


                HaghAlTadrish = source.HaghAlTadrish,
                HaghKeshik = source.HaghKeshik,
                Refahi = source.Refahi,
                HaghAlSay = source.HaghAlSay

            };
        }
    }
}
