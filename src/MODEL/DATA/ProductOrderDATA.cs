/*
 * Header of one product order together with its items: number, customer, OrderType string, user,
 * date with a separate time string, description and VasetehId. The item list is created lazily, so
 * TheProductOrderItemFromAndroid never reads as null. Nothing here copies the header's id into the
 * items' ProductOrderId or totals the items, so callers have to keep those in step.
 */
using System;
using System.Collections.Generic;

namespace IxleMex.MODEL.DATA
{
    public class ProductOrderDATA
    {
        private int _ProductOrderFromAndroidId;
        private int _OrderNumber;
        private int _CustomerId;
        /// <summary>
        /// OrderType is a free string, and no fixed set of values is checked here.
        /// </summary>
        private string _OrderType;
        private int _UserId;
        private DateTime _OrderDate;
        private string _OrderTime;
        private String _Description;


        public int ProductOrderFromAndroidId
        {
            get { return _ProductOrderFromAndroidId; }
            set { _ProductOrderFromAndroidId= value; }
        }
        public int OrderNumber
        {
            get { return _OrderNumber; }
            set { _OrderNumber = value; }
        }
        public int CustomerId
        {
            get { return _CustomerId; }
            set { _CustomerId = value; }
        }
        public string OrderType
        {
            get { return _OrderType; }
            set { _OrderType = value; }
        }
        public int UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }
        public DateTime OrderDate
        {
            get { return _OrderDate; }
            set { _OrderDate = value; }
        }
        public string OrderTime
        {
            get { return _OrderTime; }
            set { _OrderTime = value; }
        }


        private List<ProductOrderItemDATA> _theProductOrderItemFromAndroid;
        /// <summary>
        /// A null backing list, whether it is the initial state or was set explicitly, is replaced
        /// by a new empty list on the next read. A list passed to the setter is kept by reference,
        /// not copied.
        /// </summary>
        public List<ProductOrderItemDATA> TheProductOrderItemFromAndroid
        {
            get
            {
                if (_theProductOrderItemFromAndroid == null)
                {
                    _theProductOrderItemFromAndroid = new List<ProductOrderItemDATA>();
                };
                return _theProductOrderItemFromAndroid;
            }
            set
            {
                _theProductOrderItemFromAndroid = value;
            }

        }
        public String Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// This auto-property sits next to the hand-written ones, behaves the same way and defaults
        /// to 0.
        /// </summary>
        public int VasetehId
        {
            get;set;
        }


    }
}
