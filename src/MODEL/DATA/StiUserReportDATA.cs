/*
 * Keeps a ReportKey and ReportName with the UserId, creation date and time, a Description,
 * MyTimeStamp and the report content as a byte array.
 */
using System;

namespace IxleMex.MODEL.DATA
{
    public class StiUserReportDATA
    {
        private string _ReportKey;
        public string ReportKey
        {
            get { return _ReportKey; }
            set { _ReportKey = value; }
        }

        private string _ReportName;
        public string ReportName
        {
            get { return _ReportName; }
            set { _ReportName = value; }
        }

        private int _UserId;
        public int UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }

        /// <summary>
        /// CreateDate and CreateTime are kept apart; the time is a string that nothing here parses.
        /// </summary>
        private DateTime _CreateDate;
        public DateTime CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }

        private string _CreateTime;
        public string CreateTime
        {
            get { return _CreateTime; }
            set { _CreateTime = value; }
        }

        private string _Description;
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        private byte[] _myTimeStamp;
        public byte[] MyTimeStamp
        {
            get { return _myTimeStamp; }
            set { _myTimeStamp = value; }
        }

        /// <summary>
        /// Despite its name, this is a byte array, not a Stream. The getter returns the same array
        /// that was set, so edits to it change this object.
        /// </summary>
        private byte[] _StiReportFileStream;
        public byte[] StiReportFileStream
        {
            get { return _StiReportFileStream; }
            set { _StiReportFileStream = value; }
        }
    }
}
