/*
 * Stateless helpers for Persian-language UI and data code. They normalize Persian text, trim and
 * format numbers that use '/' as the decimal mark, and spell integers as Persian words. They also
 * render dates through PersianCalendar and HijriCalendar, build clock strings, read and write
 * string values under HKEY_LOCAL_MACHINE, and round integers according to stored settings. Most
 * methods stand alone, but ShamsiDateNoDayToString builds on GetFigures and relies on its trailing
 * space, and Gerdkardan reads two settings through SoftwareSettingDA on every call. Date-string
 * methods expect fixed yyyy/MM/dd character positions.
 */
using System;
using System.Globalization;
using Microsoft.Win32;

namespace IxleMex.MODEL.DA
{
    public class CommonDA
    {
        public enum myEnum
        {
            None = 0,
            Kol = 5
        }

        /// <summary>
        /// Registry prefix under HKEY_LOCAL_MACHINE. Within this class only CreateNewValue prepends
        /// it; ReadConfig and WriteConfig take the full subkey path from the caller. It ends with a
        /// backslash, so the SubKey passed to CreateNewValue should not start with one.
        /// </summary>
        private const string APPRegPath = @"SOFTWARE\Welvevik BeltaVio\";

        #region Ctor
        public CommonDA()
        {
        }
        #endregion

        #region func

        /// <summary>
        /// Swaps two Arabic letter forms for their Persian counterparts, so that text typed with
        /// either keyboard layout compares and searches alike. A null input throws, because Replace
        /// is called on it directly.
        /// </summary>
        public string SafeFarsiStr(string input)
        {
            return input.Replace("ي", "ی").Replace("ك", "ک");
        }

        /// <summary>
        /// Builds the reversed text by appending characters from the last index down to zero, so an
        /// empty input returns "" and a null input throws when Length is read. For example, "abc"
        /// yields "cba".
        /// </summary>
        public string ReverseString(string _Str)
        {
            string sRet = "";
            int nLen = _Str.Length;

            for (int i = nLen - 1; i >= 0; i--)
            {
                sRet += _Str[i];
            }

            return sRet;
        }

        /// <summary>
        /// Turns numeric text into a grouped string with no trailing fraction zeros and '/' as the
        /// decimal mark. Example with a culture that formats using '.' and ',': "1234/500" becomes
        /// 1234.5, then "1,234.500000", is cut back to "1,234.5" and is returned as "1,234/5".
        /// </summary>
        public string FixedMyNumber(string myZeroNumber)
        {
            //این متد در ابتدا یک عدد اعشاری را با فرمت حداکثر شش رقم تبدیل به رشته می کند و سپس اصفار سمت راست و دات آزا حذف می کند
            string _Result = "";
            // Input may arrive with '/' as the decimal mark, and decimal.Parse needs '.', so it is
            // swapped before parsing.
            myZeroNumber = myZeroNumber.Replace('/', '.');//اصلاح کاراکتر جدا کننده دهی و صدها و هزارها

            // Non-numeric or empty text makes Parse throw, and nothing in this method catches it.
            decimal _val = decimal.Parse(myZeroNumber);

            // N6 keeps at most six fraction digits, rounding any beyond them, and inserts group
            // separators; the zero-stripping loop below works on this text.
            myZeroNumber = string.Format("{0:N6}", _val); //سوم - جدا کردن اعداد صدها و هزارها
            // Some cultures' N format puts the sign after the number. A trailing '-' is moved to
            // the front, and a trailing '+' is dropped.
            if (_val < 0) //منفی کردن عدد در صورت لزوم
            {
                if (myZeroNumber.Substring(myZeroNumber.Length - 1) == "-")
                {
                    myZeroNumber = "-" + myZeroNumber.Substring(0, myZeroNumber.Length - 1);
                }
                if (myZeroNumber.Substring(myZeroNumber.Length - 1) == "+")
                {
                    myZeroNumber = myZeroNumber.Substring(0, myZeroNumber.Length - 1);
                }
            }

            // Zero returns early as plain "0", so the loops below always see a nonzero value.
            if (_val == 0)
            {
                return "0"; //اگر صفر بود همان صفر را خروجی بده
            }

            bool _boolVirgool = false;

            // Zeros are stripped only when the formatted text has a decimal mark; otherwise
            // trailing zeros would be integer digits, as in "1,000".
            for (int index = 0; index < myZeroNumber.Length; index++)
            {
                if (myZeroNumber.Substring(index, 1) == "." || myZeroNumber.Substring(index, 1) == "/")
                {
                    _boolVirgool = true;
                    break;
                }
            }


            if (_boolVirgool == true)
            {
                // Scans from the end and stops at the first character that is a non-zero digit or
                // the decimal mark. Everything up to and including it is kept, so "12.000000"
                // becomes "12." and "12.050000" becomes "12.05".
                for (int index = myZeroNumber.Length; index > 0; index--)
                {
                    if (myZeroNumber.Substring(index - 1, 1) == "." || myZeroNumber.Substring(index - 1, 1) == "/")
                    {
                        _Result = myZeroNumber.Substring(0, index);
                        break;
                    }
                    else
                    {
                        if (myZeroNumber.Substring(index - 1, 1) != "0")
                        {
                            _Result = myZeroNumber.Substring(0, index);
                            break;
                        }
                    }
                }
            }
            else
            {
                _Result = myZeroNumber;
            }
            // Drops a decimal mark left at the very end when the whole fraction was zeros, so
            // "12." ends as "12".
            if (_Result.Substring(_Result.Length - 1) == "." || _Result.Substring(_Result.Length - 1) == "/")//چهارم اگر به تصادف در آخر دات وجود دارد حذفش کن
            {
                _Result = _Result.Substring(0, _Result.Length - 1);
            }

            // The result uses '/' as the decimal mark, matching the input convention that other
            // methods here read.
            return _Result.Replace(".", "/");
        }

        /// <summary>
        /// Formats the date in PersianCalendar as year/month/day, with month and day padded to two
        /// digits; the year is not padded.
        /// </summary>
        public string MiladiToShamsi(DateTime MiladiDate)
        {
            PersianCalendar pc = new PersianCalendar();
            string mm = pc.GetYear(MiladiDate).ToString();

            string nn = pc.GetMonth(MiladiDate).ToString(); if (nn.Length == 1) { nn = "0" + nn; }

            string oo = pc.GetDayOfMonth(MiladiDate).ToString(); if (oo.Length == 1) { oo = "0" + oo; }

            return mm + "/" + nn + "/" + oo;
        }

        /// <summary>
        /// Returns true only if the text parses as yyyy/MM/dd and PersianCalendar accepts the
        /// values. Any exception, such as short text, non-digits, month 13 or a day past the
        /// month's length, yields false.
        /// </summary>
        public bool ShamsiDateIsTrue(string ShamsiDate)
        {
            bool _bRet = false;

            PersianCalendar pc = new PersianCalendar();

            try
            {
                // Fields are read by fixed position: the year from characters 0-3, the month from
                // 5-6 and the day from 8-9. The separator characters at positions 4 and 7 are
                // never checked.
                int year = Convert.ToInt32(ShamsiDate.Substring(0, 4));
                int month = Convert.ToInt32(ShamsiDate.Substring(5, 2));
                int day = Convert.ToInt32(ShamsiDate.Substring(8, 2));

                // ToDateTime does the range validation by throwing ArgumentOutOfRangeException;
                // the resulting DateTime is not used.
                DateTime dd = pc.ToDateTime(year, month, day, 0, 0, 0, 0);
                _bRet = true;
            }
            catch (Exception x)
            {
                _bRet = false;
            }

            return _bRet;
        }

        /// <summary>
        /// Parses fixed-position yyyy/MM/dd text as a PersianCalendar date and returns the matching
        /// DateTime at midnight. Unlike ShamsiDateIsTrue it has no catch, so bad text throws to the
        /// caller; validate it first with ShamsiDateIsTrue if needed.
        /// </summary>
        public DateTime ShamsiToMiladi(string ShamsiDate)
        {
            // This initial value is always overwritten or never returned, because ToDateTime
            // either succeeds or throws.
            DateTime sRet = DateTime.Now;

            PersianCalendar pc = new PersianCalendar();

            int year = Convert.ToInt32(ShamsiDate.Substring(0, 4));
            int month = Convert.ToInt32(ShamsiDate.Substring(5, 2));
            int day = Convert.ToInt32(ShamsiDate.Substring(8, 2));

            sRet = pc.ToDateTime(year, month, day, 0, 0, 0, 0);

            return sRet;
        }

        /// <summary>
        /// Spells a non-negative integer of up to 15 digits as Persian words. It splits off the
        /// low-order group for the digit count, recurses on both parts and joins them with the word
        /// for "and". Example "2345": case 4 recurses on "345" (case 3 on "45", case 2 on "5"),
        /// then prefixes the word for two plus the thousand word. The result always starts and ends
        /// with a space.
        /// </summary>
        public string GetFigures(string x)
        {
            // Round-tripping through double strips leading zeros, so a recursive call on a padded
            // slice such as "005" is treated as "5" and lands in the right case.
            x = Convert.ToString(double.Parse(x));
            string ret, YekBeSob;
            // A holds 0-9, E holds 10-19, B holds the tens from index 2 and C holds the hundreds
            // from index 1; unassigned slots stay null, and no path reads them.
            string[] A = new string[10];
            string[] E = new string[11];
            string[] B = new string[10];
            string[] C = new string[10];
            A[0] = "صفر";
            A[1] = "يك";
            A[2] = "دو";
            A[3] = "سه";
            A[4] = "چهار";
            A[5] = "پنج";
            A[6] = "شش";
            A[7] = "هفت";
            A[8] = "هشت";
            A[9] = "نه";
            E[0] = "ده";
            E[1] = "يازده";
            E[2] = "دوازده";
            E[3] = "سيزده";
            E[4] = "چهارده";
            E[5] = "پانزده";
            E[6] = "شانزده";
            E[7] = "هفده";
            E[8] = "هجده";
            E[9] = "نوزده";
            B[2] = "بيست";
            B[3] = "سي";
            B[4] = "چهل";
            B[5] = "پنجاه";
            B[6] = "شصت";
            B[7] = "هفتاد";
            B[8] = "هشتاد";
            B[9] = "نود";
            C[1] = "يكصد";
            C[2] = "دويست";
            C[3] = "سيصد";
            C[4] = "چهارصد";
            C[5] = "پانصد";
            C[6] = "ششصد";
            C[7] = "هفتصد";
            C[8] = "هشتصد";
            C[9] = "نهصد";
            string Hezar = "هزار";
            string Ezar = "هزار";
            string Milion = "ميليون";
            string Milliard = "ميليارد";
            string Milliard2 = "ميليارد";
            string Trillion = "تريليون";
            string num;
            num = x;
            ret = "";
            // Chooses the branch by digit count. A length outside 1-15 matches no case, so ret
            // stays empty and the method returns a single space.
            switch (num.Length)
            {
                case 1:
                    // After the double.Parse normalization, x can no longer be empty here, but the
                    // guard keeps A from being indexed with an empty string.
                    if (x != "")
                    {
                        ret = A[Convert.ToInt32(x)];
                    }
                    break;
                case 2:
                    // Two digits: for 20-99 with a non-zero unit, the unit word is joined after
                    // the tens word, so 45 becomes forty + " and " + five. For 20, 30 and so on
                    // only the tens word is used. For 10-19 the E table replaces everything, so 15
                    // becomes the single word at E[5].
                    if (int.Parse(num.Substring(num.Length - 1, 1)) > 0 && Convert.ToDouble(num.Substring(0, 1)) > 1)
                    {
                        YekBeSob = Convert.ToString(Convert.ToDouble(num.Substring(num.Length - 1, 1)));
                        ret = " و " + GetFigures(YekBeSob);
                    }
                    if (Convert.ToDouble(num.Substring(0, 1)) > 1)
                    {
                        ret = B[Convert.ToInt32(num.Substring(0, 1))] + ret;
                    }
                    if (Convert.ToDouble(num.Substring(0, 1)) == 1)
                    {
                        ret = E[Convert.ToInt32(num.Substring(num.Length - 1, 1))];
                    }
                    break;
                case 3:
                    // Three digits: the hundreds word from C comes first, and the last two digits
                    // are recursed and joined only if they are non-zero. So 300 gives C[3] alone
                    // and 305 gives C[3] plus " and " plus five.
                    if (Convert.ToDouble(num.Substring(num.Length - 2, 2)) > 0)
                    {
                        YekBeSob = Convert.ToString(Convert.ToDouble(num.Substring(num.Length - 2, 2)));
                        ret = " و " + GetFigures(YekBeSob);
                    }
                    ret = C[(int)System.Math.Round(Convert.ToDouble(num.Substring(0, 1)))] + ret;
                    break;
                case 4:
                    // Cases 4 and 5 split off the low three digits; the remaining one or two
                    // leading digits are spelled recursively and followed by the thousand word.
                    if (Convert.ToDouble(num.Substring(num.Length - 3, 3)) > 0)
                    {
                        YekBeSob = Convert.ToString(Convert.ToDouble(num.Substring(num.Length - 3, 3)));
                        ret = " و " + GetFigures(YekBeSob);
                    }
                    YekBeSob = Convert.ToString(Convert.ToDouble(num.Substring(0, 1)));
                    ret = GetFigures(YekBeSob) + Hezar + ret;
                    break;
                case 5:
                    if (Convert.ToDouble(num.Substring(num.Length - 3, 3)) > 0)
                    {
                        YekBeSob = Convert.ToString(Convert.ToDouble(num.Substring(num.Length - 3, 3)));
                        ret = " و " + GetFigures(YekBeSob);
                    }
                    YekBeSob = Convert.ToString(Convert.ToDouble(num.Substring(0, 2)));
                    ret = GetFigures(YekBeSob) + Hezar + ret;
                    break;
                case 6:
                    // Six digits: when the low five digits are zero (a multiple of 100000) the
                    // result is C[first digit] plus a space plus the thousand word. For example,
                    // 300000 gives C[3] and the thousand word. Otherwise the first three digits
                    // are spelled recursively before the thousand word, as in cases 4-5.
                    if (Convert.ToInt32(num.Substring(num.Length - 5, 5)) != 0)
                    {
                        if (Convert.ToInt32(num.Substring(num.Length - 3, 3)) > 0)
                        {
                            YekBeSob = Convert.ToString(Convert.ToInt32(num.Substring(num.Length - 3, 3)));
                            ret = " و " + GetFigures(YekBeSob);
                        }
                        YekBeSob = Convert.ToString(Convert.ToDouble(num.Substring(0, 3)));
                        ret = GetFigures(YekBeSob) + Hezar + ret;
                    }
                    else
                    {
                        ret = C[(int)System.Math.Round(Convert.ToDouble(num.Substring(0, 1)))] + " " + Ezar;
                    }
                    break;
                case 7:
                    // Cases 7-9 split off the low six digits, which fit in int; the leading one to
                    // three digits are followed by the million word.
                    if (Convert.ToInt32(num.Substring(num.Length - 6, 6)) > 0)
                    {
                        YekBeSob = Convert.ToString(Convert.ToInt32(num.Substring(num.Length - 6, 6)));
                        ret = " و " + GetFigures(YekBeSob);
                    }
                    YekBeSob = Convert.ToString(Convert.ToDouble(num.Substring(0, 1)));
                    ret = GetFigures(YekBeSob) + Milion + ret;
                    break;
                case 8:
                    if (Convert.ToInt32(num.Substring(num.Length - 6, 6)) > 0)
                    {
                        YekBeSob = Convert.ToString(Convert.ToInt32(num.Substring(num.Length - 6, 6)));
                        ret = " و " + GetFigures(YekBeSob);
                    }
                    YekBeSob = Convert.ToString(Convert.ToDouble(num.Substring(0, 2)));
                    ret = GetFigures(YekBeSob) + Milion + ret;
                    break;
                case 9:
                    if (Convert.ToInt32(num.Substring(num.Length - 6, 6)) > 0)
                    {
                        YekBeSob = Convert.ToString(Convert.ToInt32(num.Substring(num.Length - 6, 6)));
                        ret = " و " + GetFigures(YekBeSob);
                    }
                    YekBeSob = Convert.ToString(Convert.ToDouble(num.Substring(0, 3)));
                    ret = GetFigures(YekBeSob) + Milion + ret;
                    break;
                case 10:
                    // Cases 10-12 split off the low nine digits. At most 999,999,999, they still
                    // fit in int, so Convert.ToInt32 and int.Parse cannot overflow here.
                    if (Convert.ToInt32(num.Substring(num.Length - 9, 9)) > 0)
                    {
                        YekBeSob = Convert.ToString(Convert.ToInt32(num.Substring(num.Length - 9, 9)));
                        ret = " و " + GetFigures(YekBeSob);
                    }
                    YekBeSob = Convert.ToString(Convert.ToDouble(num.Substring(0, 1)));
                    ret = GetFigures(YekBeSob) + Milliard + ret;
                    break;
                case 11:
                    if (Convert.ToInt32(num.Substring(num.Length - 9, 9)) > 0)
                    {
                        YekBeSob = Convert.ToString(Convert.ToInt32(num.Substring(num.Length - 9, 9)));
                        ret = " و " + GetFigures(YekBeSob);
                    }
                    YekBeSob = Convert.ToString(Convert.ToDouble(num.Substring(0, 2)));
                    ret = GetFigures(YekBeSob) + Milliard + ret;
                    break;
                case 12:
                    if (int.Parse(num.Substring(num.Length - 9, 9)) > 0)
                    {
                        // The nine-digit slice is passed with any leading zeros; the normalization
                        // at the top of the recursive call removes them.
                        YekBeSob = num.Substring(num.Length - 9, 9);
                        ret = " و " + GetFigures(YekBeSob);
                    }
                    YekBeSob = Convert.ToString(Convert.ToDouble(num.Substring(0, 3)));
                    ret = GetFigures(YekBeSob) + Milliard2 + ret;
                    break;
                case 13:
                    // Cases 13-15 split off the low twelve digits, which can exceed int range, so
                    // double.Parse is used for the zero test.
                    if (double.Parse(num.Substring(num.Length - 12, 12)) > 0)
                    {
                        YekBeSob = num.Substring(num.Length - 12, 12);
                        ret = " و " + GetFigures(YekBeSob);
                    }
                    YekBeSob = Convert.ToString(Convert.ToDouble(num.Substring(0, 1)));
                    ret = GetFigures(YekBeSob) + Trillion + ret;
                    break;
                case 14:
                    if (double.Parse(num.Substring(num.Length - 12, 12)) > 0)
                    {
                        YekBeSob = num.Substring(num.Length - 12, 12);
                        ret = " و " + GetFigures(YekBeSob);
                    }
                    YekBeSob = Convert.ToString(Convert.ToDouble(num.Substring(0, 2)));
                    ret = GetFigures(YekBeSob) + Trillion + ret;
                    break;
                case 15:
                    if (double.Parse(num.Substring(num.Length - 12, 12)) > 0)
                    {
                        YekBeSob = num.Substring(num.Length - 12, 12);
                        ret = " و " + GetFigures(YekBeSob);
                    }
                    YekBeSob = Convert.ToString(Convert.ToDouble(num.Substring(0, 3)));
                    ret = GetFigures(YekBeSob) + Trillion + ret;
                    break;
            }
            // Padding with spaces and then collapsing doubled spaces keeps the words joined by
            // recursion separated. The last character is always a space, which
            // ShamsiDateNoDayToString removes.
            string _ret = " " + ret + " ";
            _ret = _ret.Replace("  ", " ");
            return _ret;
        }

        /// <summary>
        /// Chooses an N format from the characters right after the first '/': "000" gives N0, a
        /// leading "00" gives N2, a leading "0" gives N1, and anything else gives N3. For example,
        /// "5/000" gives "N0" and "5/123" gives "N3". At least three characters must follow the
        /// '/', or Substring throws.
        /// </summary>
        public string RetFormatStringOfTedad(string text1)
        {
            string _Result = "N3";

            if (text1.Substring(text1.IndexOf('/') + 1, 3) == "000")
            {
                _Result = "N0";
            }
            else if (text1.Substring(text1.IndexOf('/') + 1, 2) == "00")
            {
                _Result = "N2";
            }
            else if (text1.Substring(text1.IndexOf('/') + 1, 1) == "0")
            {
                _Result = "N1";
            }

            return _Result;
        }

        /// <summary>
        /// Picks N0-N6 from how many trailing zeros a six-digit fraction after '/' has. It tests
        /// the whole fraction first, then ever-shorter tails ending at the sixth digit. Example
        /// "5/120000": the full fraction is not all zeros and "20000" is not, but "0000" is, so the
        /// result is "N2". Six characters must follow the '/'.
        /// </summary>
        public string RetFormatStringOfValue(string text1)
        {
            string _Result = "N6";

            if (text1.Substring(text1.IndexOf('/') + 1, 6) == "000000")
            {
                _Result = "N0";
            }
            else if (text1.Substring(text1.IndexOf('/') + 2, 5) == "00000")
            {
                _Result = "N1";
            }
            else if (text1.Substring(text1.IndexOf('/') + 3, 4) == "0000")
            {
                _Result = "N2";
            }
            else if (text1.Substring(text1.IndexOf('/') + 4, 3) == "000")
            {
                _Result = "N3";
            }
            else if (text1.Substring(text1.IndexOf('/') + 5, 2) == "00")
            {
                _Result = "N4";
            }
            else if (text1.Substring(text1.IndexOf('/') + 6, 1) == "0")
            {
                _Result = "N5";
            }
            else
            {
                _Result = "N6";
            }

            return _Result;
        }

        /// <summary>
        /// Returns the value rounded to the number of fraction digits its own text shows after
        /// trailing zeros are removed, through a format-and-parse round trip. The text inspected is
        /// MyValue.ToString(), so this works only where the current culture writes '/' as the
        /// decimal mark.
        /// </summary>
        public decimal RetFormatStringOfDecimal(decimal MyValue)
        {
            decimal _Result = new decimal();
            // This N6 result is what gets returned when the fraction is longer than six digits,
            // because the switch below has no case for that length.
            string _res = string.Format("{0:N6}", MyValue);
            _Result = Convert.ToDecimal(_res);

            // Decimal ToString keeps the value's scale, so 3.1400m shows four fraction digits and
            // trailing zeros are visible to the checks below.
            string _Value = MyValue.ToString();
            // With no '/' in the text, IndexOf returns -1, and the value is formatted with N0,
            // which rounds away any fraction it may have.
            if (_Value.IndexOf('/') <= 0)
            {
                _res = string.Format("{0:N0}", MyValue);
                _Result = Convert.ToDecimal(_res);
                return _Result;
            }
            // The case number is the count of fraction digits after '/'.
            switch (_Value.Length - _Value.IndexOf('/') - 1)
            {
                case 6:
                    // Each case tests ever-shorter tails of the fraction for zeros and keeps
                    // digits up to the last non-zero one. With four digits, "3/1400" fails on
                    // "1400" and "400" but "00" matches, so N2 yields 3/14.
                    if (_Value.Substring(_Value.IndexOf('/') + 1, 6) == "000000")
                    {
                        _res = string.Format("{0:N0}", MyValue);
                    }
                    else if (_Value.Substring(_Value.IndexOf('/') + 2, 5) == "00000")
                    {
                        _res = string.Format("{0:N1}", MyValue);
                    }
                    else if (_Value.Substring(_Value.IndexOf('/') + 3, 4) == "0000")
                    {
                        _res = string.Format("{0:N2}", MyValue);
                    }
                    else if (_Value.Substring(_Value.IndexOf('/') + 4, 3) == "000")
                    {
                        _res = string.Format("{0:N3}", MyValue);
                    }
                    else if (_Value.Substring(_Value.IndexOf('/') + 5, 2) == "00")
                    {
                        _res = string.Format("{0:N4}", MyValue);
                    }
                    else if (_Value.Substring(_Value.IndexOf('/') + 6, 1) == "0")
                    {
                        _res = string.Format("{0:N5}", MyValue);
                    }
                    else
                    {
                        _res = string.Format("{0:N6}", MyValue);
                    }
                    break;
                case 5:
                    if (_Value.Substring(_Value.IndexOf('/') + 1, 5) == "00000")
                    {
                        _res = string.Format("{0:N0}", MyValue);
                    }
                    else if (_Value.Substring(_Value.IndexOf('/') + 2, 4) == "0000")
                    {
                        _res = string.Format("{0:N1}", MyValue);
                    }
                    else if (_Value.Substring(_Value.IndexOf('/') + 3, 3) == "000")
                    {
                        _res = string.Format("{0:N2}", MyValue);
                    }
                    else if (_Value.Substring(_Value.IndexOf('/') + 4, 2) == "00")
                    {
                        _res = string.Format("{0:N3}", MyValue);
                    }
                    else if (_Value.Substring(_Value.IndexOf('/') + 5, 1) == "0")
                    {
                        _res = string.Format("{0:N4}", MyValue);
                    }
                    else
                    {
                        _res = string.Format("{0:N5}", MyValue);
                    }
                    break;
                case 4:
                    if (_Value.Substring(_Value.IndexOf('/') + 1, 4) == "0000")
                    {
                        _res = string.Format("{0:N0}", MyValue);
                    }
                    else if (_Value.Substring(_Value.IndexOf('/') + 2, 3) == "000")
                    {
                        _res = string.Format("{0:N1}", MyValue);
                    }
                    else if (_Value.Substring(_Value.IndexOf('/') + 3, 2) == "00")
                    {
                        _res = string.Format("{0:N2}", MyValue);
                    }
                    else if (_Value.Substring(_Value.IndexOf('/') + 4, 1) == "0")
                    {
                        _res = string.Format("{0:N3}", MyValue);
                    }
                    else
                    {
                        _res = string.Format("{0:N4}", MyValue);
                    }
                    break;
                case 3:
                    if (_Value.Substring(_Value.IndexOf('/') + 1, 3) == "000")
                    {
                        _res = string.Format("{0:N0}", MyValue);
                    }
                    else if (_Value.Substring(_Value.IndexOf('/') + 2, 2) == "00")
                    {
                        _res = string.Format("{0:N1}", MyValue);
                    }
                    else if (_Value.Substring(_Value.IndexOf('/') + 3, 1) == "0")
                    {
                        _res = string.Format("{0:N2}", MyValue);
                    }
                    else
                    {
                        _res = string.Format("{0:N3}", MyValue);
                    }
                    break;
                case 2:
                    if (_Value.Substring(_Value.IndexOf('/') + 1, 2) == "00")
                    {
                        _res = string.Format("{0:N0}", MyValue);
                    }
                    else if (_Value.Substring(_Value.IndexOf('/') + 2, 1) == "0")
                    {
                        _res = string.Format("{0:N1}", MyValue);
                    }
                    else
                    {
                        _res = string.Format("{0:N2}", MyValue);
                    }
                    break;
                case 1:
                    if (_Value.Substring(_Value.IndexOf('/') + 1, 1) == "0")
                    {
                        _res = string.Format("{0:N0}", MyValue);
                    }
                    else
                    {
                        _res = string.Format("{0:N1}", MyValue);
                    }
                    break;
            }
            // N formats insert group separators; Convert.ToDecimal under the current culture reads
            // them back, giving the trimmed decimal.
            _Result = Convert.ToDecimal(_res);
            return _Result;
        }

        /// <summary>
        /// Builds the current local time as HH:mm:ss on a 24-hour clock; for example, 9:05:07
        /// becomes "09:05:07".
        /// </summary>
        public string CurrentTimeLong()
        {
            string ret = "";
            // Hour, minute and second come from three separate reads of DateTime.Now.
            string hour = Convert.ToString(DateTime.Now.Hour);
            string minut = Convert.ToString(DateTime.Now.Minute);
            string second = Convert.ToString(DateTime.Now.Second);

            // Padding single digits to two gives fixed-width output; the zero-length checks cannot
            // trigger, because Convert.ToString of an int is never empty.
            if (hour.Length == 1) { hour = "0" + hour; }
            if (hour.Length == 0) { hour = "00"; }

            if (minut.Length == 1) { minut = "0" + minut; }
            if (minut.Length == 0) { minut = "00"; }

            if (second.Length == 1) { second = "0" + second; }
            if (second.Length == 0) { second = "00"; }

            ret = hour + ":" + minut + ":" + second;
            return ret;
        }

        /// <summary>
        /// Same layout as CurrentTimeLong but on a 12-hour clock, followed by three spaces and a
        /// Persian before-noon or after-noon label.
        /// </summary>
        public string CurrentTimeLong_AmPm()
        {
            string ret = "";
            string AmPm = "قبل از ظهر";
            string hour = Convert.ToString(DateTime.Now.Hour);
            string minut = Convert.ToString(DateTime.Now.Minute);
            string second = Convert.ToString(DateTime.Now.Second);

            // Hours 13-23 have 12 subtracted and get the after-noon label, so 15 becomes "03".
            // Hour 12 keeps its number but also gets that label, and hour 0 stays "00" with the
            // default before-noon label.
            if (Convert.ToInt32(hour) > 12)
            {
                hour = (Convert.ToInt32(hour) - 12).ToString();
                AmPm = "بعد از ظهر";
            }
            if (Convert.ToInt32(hour) == 12) { AmPm = "بعد از ظهر"; }

            if (hour.Length == 1) { hour = "0" + hour; }
            if (hour.Length == 0) { hour = "00"; }

            if (minut.Length == 1) { minut = "0" + minut; }
            if (minut.Length == 0) { minut = "00"; }

            if (second.Length == 1) { second = "0" + second; }
            if (second.Length == 0) { second = "00"; }

            ret = hour + ":" + minut + ":" + second + "   " + AmPm;
            return ret;
        }

        /// <summary>
        /// Same yyyy/MM/dd layout as MiladiToShamsi, but computed with HijriCalendar.
        /// </summary>
        public string MiladiToGhamari(DateTime MiladiDate)
        {
            HijriCalendar pc = new HijriCalendar();
            string mm = pc.GetYear(MiladiDate).ToString();

            string nn = pc.GetMonth(MiladiDate).ToString(); if (nn.Length == 1) { nn = "0" + nn; }

            string oo = pc.GetDayOfMonth(MiladiDate).ToString(); if (oo.Length == 1) { oo = "0" + oo; }

            return mm + "/" + nn + "/" + oo;
        }

        /// <summary>
        /// Builds "weekday DD ,  month , year" with Persian weekday and month names from
        /// PersianCalendar. There are two spaces after the first comma, because each month name
        /// begins with a space.
        /// </summary>
        public string MiladiToShamsiString(DateTime MiladiDate)
        {
            string ret = "";
            PersianCalendar pc = new PersianCalendar();

            // The weekday switch covers all seven DayOfWeek values, so ret always gets a name.
            switch (pc.GetDayOfWeek(MiladiDate))
            {
                case DayOfWeek.Friday: ret = "جمعه "; break;
                case DayOfWeek.Monday: ret = "دوشنبه "; break;
                case DayOfWeek.Saturday: ret = "شنبه "; break;
                case DayOfWeek.Sunday: ret = "یکشنبه "; break;
                case DayOfWeek.Thursday: ret = "پنج شنبه "; break;
                case DayOfWeek.Tuesday: ret = "سه شنبه "; break;
                case DayOfWeek.Wednesday: ret = "چهار شنبه "; break;
            }
            string nn;
            int ii = pc.GetDayOfMonth(MiladiDate);
            nn = ii.ToString(); if (nn.Length == 1) { nn = "0" + nn; }
            // The day of month is padded to two digits; the year is appended unpadded at the end.
            ret = ret + nn + " , ";
            ii = pc.GetMonth(MiladiDate);
            switch (ii)
            {
                case 1: ret += " فروردین"; break;
                case 2: ret += " اردیبهشت"; break;
                case 3: ret += " خرداد"; break;
                case 4: ret += " تیر"; break;
                case 5: ret += " مرداد"; break;
                case 6: ret += " شهریور"; break;
                case 7: ret += " مهر"; break;
                case 8: ret += " آبان"; break;
                case 9: ret += " آذر"; break;
                case 10: ret += " دی"; break;
                case 11: ret += " بهمن"; break;
                case 12: ret += " اسفند"; break;
            }
            ret += " , ";
            ii = pc.GetYear(MiladiDate);
            nn = ii.ToString();
            ret += nn;
            return ret;
        }

        /// <summary>
        /// Spells fixed-position yyyy/MM/dd text as words: ordinal day, month name with the word
        /// for month, then the year in words. For example, a day field of "05" becomes
        /// GetFigures("05"), which is the word for five with surrounding spaces.
        /// </summary>
        public string ShamsiDateNoDayToString(string ShamsiDate)
        {
            string ret = "";
            string hh = GetFigures(ShamsiDate.Substring(8, 2));

            // GetFigures always ends in a space. Removing that last character lets the ordinal
            // suffix letter attach directly to the day word.
            string dd = hh.Substring(0, hh.Length - 1) + "م";
            ret = ret + dd + " ";

            string mm = "";
            // A month outside 1-12 leaves mm empty and adds no month name, without any error.
            int ii = Convert.ToInt32(ShamsiDate.Substring(5, 2));
            switch (ii)
            {
                case 1: mm = "فروردین ماه"; break;
                case 2: mm = "اردیبهشت ماه"; break;
                case 3: mm = "خرداد ماه"; break;
                case 4: mm = "تیر ماه"; break;
                case 5: mm = "مرداد ماه"; break;
                case 6: mm = "شهریور ماه"; break;
                case 7: mm = "مهر ماه"; break;
                case 8: mm = "آبان ماه"; break;
                case 9: mm = "آذر ماه"; break;
                case 10: mm = "دی ماه"; break;
                case 11: mm = "بهمن ماه"; break;
                case 12: mm = "اسفند ماه"; break;
            }
            ret = ret + mm + " ";

            // The year digits are spelled with GetFigures too, so a four-digit year goes through
            // its thousands branch.
            string yy = GetFigures(ShamsiDate.Substring(0, 4));
            ret += yy;
            // A single pass collapses the doubled spaces produced by GetFigures' padding and the
            // separators added here.
            ret = ret.Replace("  ", " ");
            return ret;
        }

        /// <summary>
        /// Same layout as MiladiToShamsiString, but with HijriCalendar fields and the Hijri month
        /// names.
        /// </summary>
        public string MiladiToGhamariString(DateTime MiladiDate)
        {
            string ret = "";
            HijriCalendar pc = new HijriCalendar();

            switch (pc.GetDayOfWeek(MiladiDate))
            {
                case DayOfWeek.Friday: ret = "جمعه "; break;
                case DayOfWeek.Monday: ret = "دوشنبه "; break;
                case DayOfWeek.Saturday: ret = "شنبه "; break;
                case DayOfWeek.Sunday: ret = "یکشنبه "; break;
                case DayOfWeek.Thursday: ret = "پنج شنبه "; break;
                case DayOfWeek.Tuesday: ret = "سه شنبه "; break;
                case DayOfWeek.Wednesday: ret = "چهار شنبه "; break;
            }
            string nn;
            int ii = pc.GetDayOfMonth(MiladiDate);
            nn = ii.ToString(); if (nn.Length == 1) { nn = "0" + nn; }
            ret = ret + nn + " , ";
            ii = pc.GetMonth(MiladiDate);
            switch (ii)
            {
                case 1: ret += " محرم"; break;
                case 2: ret += " صفر"; break;
                case 3: ret += " ربیع الاول"; break;
                case 4: ret += " ربیع الثانی"; break;
                case 5: ret += " جمادی الاول"; break;
                case 6: ret += " جمادی الثانی"; break;
                case 7: ret += " رجب"; break;
                case 8: ret += " شعبان"; break;
                case 9: ret += " رمضان"; break;
                case 10: ret += " شوال"; break;
                case 11: ret += " ذیقعده"; break;
                case 12: ret += " ذیحجه"; break;
            }
            ret += " , ";
            ii = pc.GetYear(MiladiDate);
            nn = ii.ToString();
            ret += nn;
            return ret;
        }

        /// <summary>
        /// Builds "Weekday , day Month  , year" in English. There are two spaces before the second
        /// comma, because each month name ends with a space.
        /// </summary>
        public string MiladidateString(DateTime MiladiDate)
        {
            string ret = "";
            // DayOfWeek.ToString gives the enum member name, which is English whatever the current
            // culture. The day is not padded.
            ret = ret + MiladiDate.DayOfWeek.ToString() + " , " + MiladiDate.Day.ToString() + " ";
            int ii = MiladiDate.Month;
            switch (ii)
            {
                case 1: ret += "January "; break;
                case 2: ret += "February "; break;
                case 3: ret += "March "; break;
                case 4: ret += "April "; break;
                case 5: ret += "May "; break;
                case 6: ret += "June "; break;
                case 7: ret += "July "; break;
                case 8: ret += "August "; break;
                case 9: ret += "September "; break;
                case 10: ret += "October "; break;
                case 11: ret += "November "; break;
                case 12: ret += "December "; break;
            }

            ret += " , " + MiladiDate.Year.ToString();
            return ret;
        }

        /// <summary>
        /// Reads a string value from HKEY_LOCAL_MACHINE under the full SubKey path. The return
        /// codes are 0 (found and non-empty, StrOut set), 1 (subkey missing), 2 (value empty), 3
        /// (value missing) and 4 (any exception, such as access denied). StrOut is "" for every
        /// non-zero result.
        /// </summary>
        public int ReadConfig(string SubKey, string KeyName, out string StrOut)
        {
            RegistryKey regKey = Registry.LocalMachine;
            StrOut = "";
            try
            {
                // The subkey is opened read-only and SubKey is not prefixed with APPRegPath.
                regKey = regKey.OpenSubKey(SubKey);

                if (regKey == null)
                    return 1;

                if (regKey.GetValue(KeyName) != null)
                {
                    // A non-string value kind is converted with ToString, so numeric registry
                    // values come back as their text form.
                    string path = regKey.GetValue(KeyName).ToString();
                    regKey.Close();

                    if (path == "")
                        return 2;

                    StrOut = path;
                    return 0;
                }
                regKey.Close();
                return 3;
            }
            catch
            {
                // Returning a code here means no exception reaches the caller; callers must check
                // the result.
                return 4;
            }
        }

        /// <summary>
        /// Sets a value under an existing HKEY_LOCAL_MACHINE subkey and returns 0 on success, 1 if
        /// the subkey does not exist, or 2 on any exception. Unlike CreateNewValue, it never
        /// creates the subkey and does not add APPRegPath.
        /// </summary>
        public int WriteConfig(string SubKey, string KeyName, string StrIn)
        {
            RegistryKey regKey = Registry.LocalMachine;
            try
            {
                // Opening for write needs rights to change HKEY_LOCAL_MACHINE; without them an
                // exception is caught and 2 is returned.
                regKey = regKey.OpenSubKey(SubKey, true);

                if (regKey == null)
                    return 1;

                regKey.SetValue(KeyName, StrIn);
                regKey.Close();
                return 0;
            }
            catch
            {
                return 2;
            }
        }

        /// <summary>
        /// Ensures APPRegPath + SubKey exists and writes val_name as a string value there,
        /// returning 0 on success, 1 if the key cannot be reopened, or 2 on any exception. An
        /// existing value of the same name is overwritten.
        /// </summary>
        public int CreateNewValue(string SubKey, string val_name, string NewValue)
        {
            RegistryKey regKey = Registry.LocalMachine;
            try
            {
                // CreateSubKey opens the key if it already exists and creates it otherwise. The
                // returned handle is closed at once because the key is reopened below.
                regKey.CreateSubKey(APPRegPath + SubKey)?.Close();

                regKey = regKey.OpenSubKey(APPRegPath + SubKey, true);

                if (regKey == null)
                {
                    return 1;
                }

                // RegistryValueKind.String stores the value as a plain string (REG_SZ), even if it
                // looks numeric.
                regKey.SetValue(val_name, NewValue, RegistryValueKind.String);
                regKey.Close();
                return 0;
            }
            catch
            {
                return 2;
            }
        }

        /// <summary>
        /// Rounds a positive integer to a multiple of 10, 100, 1000 or 10000. The settings
        /// roundingType (1 standard, 2 up, 3 down) and FewRaghamForRounding (1-4 picks the power of
        /// ten) are read through SoftwareSettingDA on every call. Example with 100: standard turns
        /// 1250 into 1300 and 1249 into 1200, up turns 1201 into 1300, and down turns 1299 into
        /// 1200.
        /// </summary>
        public int Gerdkardan(int _number)
        {
            int sRet = _number;
            //سوم  -  نوع گرد کردن - از چپ گرد میکند - از راست گرد میکند - ویا تنها یک جایگاه افزایش میدهد
            SoftwareSettingDA fSoftwareSettingDA = new SoftwareSettingDA();
            // A roundingType of 0 returns the input before the second setting is read.
            int numRoundingType = fSoftwareSettingDA.GetIdByNameByDapper("roundingType");
            if (numRoundingType == 0) { return sRet; }

            //اول - بررسی کنیم جایگاه رقم اعشارنسبت به واحد مبنا چه چیزی می باشد
            int numFewRaghamForRounding = fSoftwareSettingDA.GetIdByNameByDapper("FewRaghamForRounding");

            // d is half the step, e is the remainder below the step and f is the count of whole
            // steps. The rounded result is rebuilt as f times k1.
            int d = 0; int e = 0; int f = 0; int k1 = 10;

            // A FewRaghamForRounding value outside 1-4 matches no case and the input is returned
            // unchanged.
            switch (numFewRaghamForRounding)
            {
                case 1: k1 = 10;

                    // Numbers not above the step are left as they are; with a step of 10, both 7
                    // and 10 come back unchanged, as do zero and negatives.
                    if (_number > k1)
                    {
                        d = k1 / 2;
                        e = _number % k1;
                        f = _number / k1;

                        // A zero remainder means the number is already a multiple of the step, so
                        // no rounding is applied.
                        if (e > 0)
                        {
                            switch (numRoundingType)
                            {
                                case 0://هیچ
                                    f = _number;
                                    break;

                                case 1://استاندارد
                                    // Standard rounding goes up from half a step: with a step of
                                    // 10, 25 gives e = 5 >= d = 5, so f = 3 and the result is 30,
                                    // while 24 gives 20.
                                    if (e >= d)
                                    {
                                        f += 1;
                                        f *= k1;
                                    }
                                    else if (e < d)
                                    {
                                        f *= k1;
                                    }
                                    break;

                                case 2://شروع برای بیشتر
                                    // Rounding up adds one step whenever there is any remainder,
                                    // so 21 becomes 30.
                                    f += 1;
                                    f *= k1;
                                    break;

                                case 3://شروع برای کمتر
                                    // Rounding down drops the remainder, so 29 becomes 20.
                                    f *= k1;
                                    break;
                            }

                            sRet = f;
                        }
                        else
                        {
                            sRet = _number;
                        }
                    }
                    break;

                // Same logic with a step of 100, used when FewRaghamForRounding is 2.
                case 2: k1 = 100;

                    if (_number > k1)
                    {
                        d = k1 / 2;
                        e = _number % k1;
                        f = _number / k1;

                        if (e > 0)
                        {
                            switch (numRoundingType)
                            {
                                case 0://هیچ
                                    f = _number;
                                    break;

                                case 1://استاندارد
                                    if (e >= d)
                                    {
                                        f += 1;
                                        f *= k1;
                                    }
                                    else if (e < d)
                                    {
                                        f *= k1;
                                    }
                                    break;

                                case 2://شروع برای بیشتر
                                    f += 1;
                                    f *= k1;
                                    break;

                                case 3://شروع برای کمتر
                                    f *= k1;
                                    break;
                            }

                            sRet = f;
                        }
                        else
                        {
                            sRet = _number;
                        }
                    }
                    break;

                // Same logic with a step of 1000, for setting 3; for example, standard rounding
                // turns 12500 into 13000.
                case 3: k1 = 1000;

                    if (_number > k1)
                    {
                        d = k1 / 2;
                        e = _number % k1;
                        f = _number / k1;

                        if (e > 0)
                        {
                            switch (numRoundingType)
                            {
                                case 0://هیچ
                                    f = _number;
                                    break;

                                case 1://استاندارد
                                    if (e >= d)
                                    {
                                        f += 1;
                                        f *= k1;
                                    }
                                    else if (e < d)
                                    {
                                        f *= k1;
                                    }
                                    break;

                                case 2://شروع برای بیشتر
                                    f += 1;
                                    f *= k1;
                                    break;

                                case 3://شروع برای کمتر
                                    f *= k1;
                                    break;
                            }

                            sRet = f;
                        }
                        else
                        {
                            sRet = _number;
                        }
                    }
                    break;

                // Same logic with a step of 10000, for setting 4.
                case 4: k1 = 10000;

                    if (_number > k1)
                    {
                        d = k1 / 2;
                        e = _number % k1;
                        f = _number / k1;

                        if (e > 0)
                        {
                            switch (numRoundingType)
                            {
                                case 0://هیچ
                                    f = _number;
                                    break;

                                case 1://استاندارد
                                    if (e >= d)
                                    {
                                        f += 1;
                                        f *= k1;
                                    }
                                    else if (e < d)
                                    {
                                        f *= k1;
                                    }
                                    break;

                                case 2://شروع برای بیشتر
                                    f += 1;
                                    f *= k1;
                                    break;

                                case 3://شروع برای کمتر
                                    f *= k1;
                                    break;
                            }

                            sRet = f;
                        }
                        else
                        {
                            sRet = _number;
                        }
                    }
                    break;
            }

            // sRet still holds the input unless a branch above replaced it with the rounded value.
            return sRet;
        }
        #endregion
    }
}
