/*
 * Carries one Anbargardani header together with its item list: number, date, a separate time
 * string, user, Shenaseh and FewRadif. The items are AnbargardaniItemFromAndroidDATA objects held
 * in a list property that is created lazily, so reading it never yields null. Nothing here ties
 * FewRadif to the list's Count or copies the header id into the items, so callers have to keep
 * those in step.
 */
using System;
using System.Collections.Generic;
namespace IxleMex.MODEL.DATA
{
    public class AnbargardaniFromAndroidDATA
    {
        private int _AnbargardaniFromAndroidId;
        private int _AnbargardaniNumber;
        /// <summary>
        /// The date and the time are held apart: AnbargadaniDate is a DateTime, while
        /// AnbargardaniTime is a string with no format check.
        /// </summary>
        private DateTime _AnbargadaniDate;
        private string _AnbargardaniTime;
        private int _UserId;
        private int _Shenaseh;
        private int _FewRadif;




        public int AnbargardaniFromAndroidId
        {
            get { return _AnbargardaniFromAndroidId; }
            set { _AnbargardaniFromAndroidId = value; }
        }

        public int AnbargardaniNumber
        {
            get { return _AnbargardaniNumber; }
            set { _AnbargardaniNumber = value; }
        }

        public DateTime AnbargadaniDate
        {
            get { return _AnbargadaniDate; }
            set { _AnbargadaniDate = value; }
        }

        public string AnbargardaniTime
        {
            get { return _AnbargardaniTime; }
            set { _AnbargardaniTime = value; }
        }

        public int UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }
        public int Shenaseh
        {
            get { return _Shenaseh; }
            set { _Shenaseh = value; }
        }
        public int FewRadif
        {
            get { return _FewRadif; }
            set { _FewRadif = value; }
        }


        /// <summary>
        /// The backing list starts null and is created only by the first read of the property
        /// below.
        /// </summary>
        private List<AnbargardaniItemFromAndroidDATA> _theAnbargardaniItemFromAndroid;
        /// <summary>
        /// The getter swaps a null backing list for a new empty one, so even after null is set, the
        /// next read returns an empty list rather than null. The setter stores the given list
        /// reference itself, so later Add calls on that list show up here.
        /// </summary>
        public List<AnbargardaniItemFromAndroidDATA> TheAnbargardaniItemFromAndroid {
            get {
                if (_theAnbargardaniItemFromAndroid==null) {
                    _theAnbargardaniItemFromAndroid=new List<AnbargardaniItemFromAndroidDATA>();
                };
                return _theAnbargardaniItemFromAndroid;
            }
            set {
                _theAnbargardaniItemFromAndroid=value;
            }

        }
    }
}
