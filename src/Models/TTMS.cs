/*
 * An input model for one sale line and its buyer, checked by data annotations plus the custom
 * Required and IsNUmber validators. Money fields are strings so IsNUmber and StringLength can
 * check their digits and length. The alias makes Required mean the custom attribute rather than
 * the DataAnnotations one of the same name.
 */
using Salary.Classes.Validators;
using System.ComponentModel.DataAnnotations;
using RequiredAttribute = Salary.Classes.Validators.RequiredAttribute;

namespace Salary.Models
{
    class TTMS
    {
        /// <summary>
        /// A 0/1 flag. Several Required attributes below name it as CheckProperty with 0 as
        /// CheckProptertyValue.
        /// </summary>
        [Range(0, 1)]
        public int Sarjam { get; set; }
        [Range(0, 1)]
        public int IsHagholAmalKari { get; set; }
        [Display(Name = "شرح کالا")]
        [StringLength(100, ErrorMessage = "{0} نمی تواند از {1} حرف بیشتر باشد ")]
        [Required(CheckProptertyValue = 0, CheckProperty = nameof(Sarjam))]
        public string KalaKhadamatName { get; set; }
        /// <summary>
        /// Defaults to 12, the top of its 1–12 range. Because it is nullable and RangeAttribute
        /// accepts null, clearing it still passes Range.
        /// </summary>
        [Range(1, 12)]
        public int? KalaType { get; set; } = 12;
        [Display(Name = "نوع برگشتی")]
        [Range(0, 1)]
        public int BargashtType { get; set; }
        /// <summary>
        /// In each StringLength message, {0} is filled with the Display name and {1} with the
        /// maximum length, here 23 characters.
        /// </summary>
        [Display(Name = "قیمت")]
        [Required]
        [IsNUmber]
        [StringLength(23, ErrorMessage = "{0} نمی تواند از {1} رقم بیشتر باشد ")]
        public string Price { get; set; }
        [Display(Name = "مالیات ارزش افزوده")]
        [Required]
        [IsNUmber]
        [StringLength(23, ErrorMessage = "{0} نمی تواند از {1} رقم بیشتر باشد ")]
        public string MaliatArzeshAfzoodeh { get; set; }
        [Display(Name = "عوارض ارزش افزوده")]
        [Required]
        [IsNUmber]
        [StringLength(23, ErrorMessage = "{0} نمی تواند از {1} رقم بیشتر باشد ")]
        public string AvarezArzeshAfzoodeh { get; set; }
        [Display(Name = "تخفیف")]
        [Required]
        [IsNUmber]
        [StringLength(23, ErrorMessage = "{0} نمی تواند از {1} رقم بیشتر باشد ")]
        public string TakhfifPrice { get; set; }
        /// <summary>
        /// This field and MaliatMaksoore default to "0"; MaliatMaksoore has no Required, so it may
        /// also be left empty.
        /// </summary>
        [Display(Name = "سایر عوارض")]
        [Required]
        [IsNUmber]
        [StringLength(23, ErrorMessage = "{0} نمی تواند از {1} رقم بیشتر باشد ")]
        public string SayerAvarez { get; set; } = "0";
        [Display(Name = "مالیات مکسوره")]
        [IsNUmber]
        [StringLength(23, ErrorMessage = "{0} نمی تواند از {1} رقم بیشتر باشد ")]
        public string MaliatMaksoore { get; set; } = "0";

        /// <summary>
        /// The buyer contact fields carry no Required. StringLength accepts null, so only non-empty
        /// values meet its limits.
        /// </summary>
        [Display(Name = "کدپستی")]
        [IsNUmber]

        [StringLength(10, ErrorMessage = "{0} نمی تواند از {1} رقم بیشتر باشد ")]
        public string KharidarPostCode { get; set; }
        [Display(Name = "کد شهر")]
        [IsNUmber]
        [StringLength(10, ErrorMessage = "{0} نمی تواند از {1} رقم بیشتر باشد ")]
        public string KharidarPerCityCode { get; set; }
        [Display(Name = "تلفن")]
        [IsNUmber]
        [StringLength(50, ErrorMessage = "{0} نمی تواند از {1} رقم بیشتر باشد ")]
        public string KharidarTell { get; set; }
        [Display(Name = "آدرس")]
        [StringLength(80, ErrorMessage = "{0} نمی تواند از {1} حرف بیشتر باشد ")]
        public string KharidarAddress { get; set; }
        /// <summary>
        /// Its Required names HCKharidarTypeCode with 1 as the value to check, while that property
        /// defaults to 2 within its 1–2 range.
        /// </summary>
        [Display(Name = "نام خریدار")]
        [StringLength(50, ErrorMessage = "{0} نمی تواند از {1} حرف بیشتر باشد ")]
        [Required(CheckProptertyValue = 1, CheckProperty = nameof(HCKharidarTypeCode))]
        public string KharidarName { get; set; }
        [Display(Name = "نوع خریدار یا فروشنده"), Range(1, 2, ErrorMessage = "{0} نامعتبر است")]
        public int HCKharidarTypeCode { get; set; } = 2;
        [Display(Name = "نام شرکت / نام خانوادگی")]
        [Required(CheckProperty = nameof(Sarjam), CheckProptertyValue = 0)]
        [StringLength(100, ErrorMessage = "{0} نمی تواند از {1} حرف بیشتر باشد ")]
        public string KharidarLastNameSherkatName { get; set; }
        [Display(Name = "کد اقتصادی")]
        [IsNUmber]
        [StringLength(12, ErrorMessage = "{0} نمی تواند از {1} رقم بیشتر باشد ")]
        public string KharidarEconomicNO { get; set; }
        [Display(Name = "شناسه ملی")]
        [IsNUmber]
        [StringLength(13, ErrorMessage = "{0} نمی تواند از {1} رقم بیشتر باشد ")]
        public string KharidarNationalCode { get; set; }
        /// <summary>
        /// StateCode and CityCode are nullable ints so an unset code stays null instead of 0; their
        /// Required is tied to Sarjam with 0.
        /// </summary>
        [Display(Name = "کد استان")]
        [Required(CheckProptertyValue = 0, CheckProperty = nameof(Sarjam))]
        public int? StateCode { get; set; }
        [Display(Name = "کد شهر")]
        [Required(CheckProptertyValue = 0, CheckProperty = nameof(Sarjam))]
        public int? CityCode { get; set; }
        /// <summary>
        /// Defaults to 5, the bottom of its 5–8 range.
        /// </summary>
        [Display(Name = "مصرف کننده نهایی"), Range(5, 8, ErrorMessage = "{0} نامعتبر است")]
        public int HCKharidarType1Code { get; set; } = 5;
    }
}
