/*
 * Reads the Room table in two ways: one room by number together with its Room_CustomerId, and the
 * numbers of all rooms whose RoomStatus is 1. Neither method throws; the single lookup returns
 * null and the listing returns an empty list.
 */
using IxleMex.MODEL.DATA;
using Dapper;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace IxleMex.MODEL.DA
{
    public class RoomDA
    {
        string _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        public RoomDA()
        {
           
        }
        public RoomDATA GetRoomByRoomNumberByDapper(string RoomNumber)
        {
            RoomDATA theData = new RoomDATA();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    // Room_CustomerId links the room to a Room_Customer row, which Room_CustomerDA
                    // resolves. FirstOrDefault gives null when no room has this number.
                    string strSql = " SELECT  RoomNumber, Room_CustomerId  FROM    dbo.Room  Where RoomNumber=@RoomNumber ";
                    theData = db.Query<RoomDATA>(strSql, new { RoomNumber = RoomNumber }, null, true, null, CommandType.Text).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                theData = null;
            }
            return theData;
        }
        public List<RoomDATA> GetAllRoomByDapper()
        {
            List<RoomDATA> theList = new List<RoomDATA>();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    // Only rooms with RoomStatus = 1 are listed, and each item has only RoomNumber
                    // filled.
                    string strSql = " SELECT     TOP (100) PERCENT RoomNumber  FROM    dbo.Room  WHERE     (RoomStatus = 1) ";
                    theList = db.Query<RoomDATA>(strSql).ToList();
                }
            }
            catch (Exception ex)
            {
            }
            return theList;
        }
    }
}
