/*
 * Flat auto-property record for one customer. It holds a code and names, two sets of
 * Col/Moien/Tafzili codes (the _Bed and _Bes variants), contact fields, decimals such as
 * TakhfifPersent, Etebar and Mandeh, several bool flags, MasirId and coordinates. No property
 * computes anything, so FullName, for example, is not built from FirstName and LastName and must
 * be set on its own.
 */
using System;

namespace IxleMex.MODEL.DATA
{
    public class CustomerDATA
    {
        public int  CustomerId { get; set; }
        public String  CustomerCode { get; set; }
        public String  FirstName { get; set; }
        public String   LastName { get; set; }
        public String   FullName { get; set; }
        public String   Col_Code_Bed { get; set; }
        public String   Moien_Code_Bed { get; set; }
        public String   Tafzili_Code_Bed { get; set; }
        public String   Col_Code_Bes { get; set; }
        public String   Moien_Code_Bes { get; set; }
        public String   Tafzili_Code_Bes { get; set; }
        public String   Address { get; set; }
        public String   OfficeTel { get; set; }
        public String   OfficeMobile { get; set; }
        public String   Description { get; set; }
        public String   AliasName { get; set; }
        public String   EconomicCode { get; set; }
        /// <summary>
        /// ContactDate is a non-nullable DateTime, so an unset date reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime   ContactDate { get; set; }
        public String  NationCode { get; set; }
        public String   FaxNo { get; set; }
        public String   Email { get; set; }
        public String   WebSite { get; set; }
        public String   ConnectCustName { get; set; }
        public String   ConnectCustTel { get; set; }
        public String   ConnectCustMobile { get; set; }
        /// <summary>
        /// TakhfifPersent and Porsant are plain decimals; nothing here limits them to 0 through 100
        /// or fixes whether 5 means five percent or 0.05.
        /// </summary>
        public decimal  TakhfifPersent { get; set; }
        public int  MohlatTasviyeh { get; set; }
        public decimal  Etebar { get; set; }
        public bool FactOutOfEtebar { get; set; }
        public decimal FirstBedBes { get; set; }
        public bool IsActive { get; set; }
        public bool Kharid { get; set; }
        public bool Foroosh { get; set; }
        public bool Personel { get; set; }
        public bool Vaseteh { get; set; }
        public decimal Porsant { get; set; }
        public bool InBlackList { get; set; }
        public int  SellTypeId { get; set; }
        public String  CodePosti { get; set; }
        public String   Job { get; set; }
        public int MasirId { get; set; }
        public decimal  Mandeh { get; set; }

        /// <summary>
        /// Latitude and Longitude use decimal, so coordinate digits are kept exactly as set, and no
        /// range check holds them within ±90 and ±180.
        /// </summary>
        public decimal  Latitude { get; set; }
        public decimal  Longitude { get; set; }
        public decimal  HazinehPeik { get; set; }
    }
}
