/*
 * Represents one order line: the product and its Anbar, its codes and name, quantities in the base
 * and the chosen unit, price, discount, Maliat, Avarez, totals, a description and a box count.
 * Every value is a stored field, so none of the money fields is derived from the others: with Few
 * 3 and Price 10, SubTotalPrice stays 0 until a caller sets it. Whatever fills this object must
 * keep its quantities, prices and totals consistent.
 */
using System;

namespace IxleMex.MODEL.DATA
{
    public class ProductOrderItemDATA
    {
        #region Fields

        private int _ProductOrderItemId;
        /// <summary>
        /// ProductOrderId is not set when the item is added to ProductOrderDATA's list; it stays 0
        /// until it is assigned.
        /// </summary>
        private int _ProductOrderId;
        private int _AnbarId;
        private int _ProductId;
        private string _ProductCode;
        private string _ProductFanniCode;
        private string _ProductName;
        /// <summary>
        /// Few and FewInUOM are separate decimals, and no conversion between BaseUOMId and UOMId is
        /// done here, so the caller must fill both.
        /// </summary>
        private decimal _Few;
        private int _BaseUOMId;
        private int _UOMId;
        private decimal _FewInUOM;
        private decimal _Price;
        private decimal _SubTotalPrice;
        /// <summary>
        /// DiscountPercent and DiscountValue are both kept, and nothing here checks that one
        /// matches the other against SubTotalPrice.
        /// </summary>
        private decimal _DiscountPercent;
        private decimal _DiscountValue;
        private decimal _Maliat;
        private decimal _Avarez;
        /// <summary>
        /// TotalPrice is not built from SubTotalPrice, the discount, Maliat or Avarez in this
        /// class.
        /// </summary>
        private decimal _TotalPrice;
        private string _Description;
        /// <summary>
        /// FewBox is a whole Int32 while Few is a decimal, so box counts cannot hold fractions.
        /// </summary>
        private Int32 _FewBox;
        
        #endregion ------------------------------------------------  fields

        #region ---------------------------------------------------  properties
        public int ProductOrderItemId {
            get { return _ProductOrderItemId; }
            set { _ProductOrderItemId = value; }
        }
        public int ProductOrderId {
            get { return _ProductOrderId; }
            set { _ProductOrderId = value; }
        }
        public int AnbarId {
            get { return _AnbarId; }
            set { _AnbarId = value; }
        }
        public int ProductId {
            get { return _ProductId; }
            set { _ProductId = value; }
        }
        public string ProductCode {
            get { return _ProductCode; }
            set { _ProductCode = value; }
        }
        public string ProductFanniCode {
            get { return _ProductFanniCode; }
            set { _ProductFanniCode = value; }
        }
        public string ProductName {
            get { return _ProductName; }
            set { _ProductName = value; }
        }
        public decimal Few {
            get { return _Few; }
            set { _Few = value; }
        }
        public int BaseUOMId {
            get { return _BaseUOMId; }
            set { _BaseUOMId = value; }
        }
        public int UOMId {
            get { return _UOMId; }
            set { _UOMId = value; }
        }
        public decimal FewInUOM {
            get { return _FewInUOM; }
            set { _FewInUOM = value; }
        }
        public decimal Price {
            get { return _Price; }
            set { _Price = value; }
        }
        public decimal SubTotalPrice {
            get { return _SubTotalPrice; }
            set { _SubTotalPrice = value; }
        }
        public decimal DiscountPercent {
            get { return _DiscountPercent; }
            set { _DiscountPercent = value; }
        }
        public decimal DiscountValue {
            get { return _DiscountValue; }
            set { _DiscountValue = value; }
        }
        public decimal Maliat {
            get { return _Maliat; }
            set { _Maliat = value; }
        }
        public decimal Avarez {
            get { return _Avarez; }
            set { _Avarez = value; }
        }
        public decimal TotalPrice {
            get { return _TotalPrice; }
            set { _TotalPrice = value; }
        }
        public string Description {
            get { return _Description; }
            set { _Description = value; }
        }
        public Int32 FewBox {
            get {
                return _FewBox;
            }
            set {
                _FewBox=value;
            }
        }

        #endregion ------------------------------------------------  properties  

    }
}
