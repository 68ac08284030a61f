/*
 * Releases the LocationNumbers rows tied to a speed invoice through a command that the caller
 * supplies.
 */
using System.Configuration;
using Dapper;
using IxleMex.MODEL.DATA;
using System.Data;
using System.Data.SqlClient;
using System.Web;


namespace IxleMex.MODEL.DA
{
    //بعد از حذف سند سریع-صندوق شماره باطل می شود
    public class LocationNumbersDA
    {
        private string _ConSTR;
        public LocationNumbersDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }
        /// <summary>
        /// Runs on the caller's command, so it uses that command's connection and transaction and
        /// needs the connection already open. It overwrites CommandText and the parameters. Every
        /// row linked to the invoice gets Status 0 and SpeedInvoiceId 0, and having no linked rows
        /// is not an error.
        /// </summary>
        public void DeleteSpeedInvoice(int SpeedInvoiceId, SqlCommand theCommand)
        {
            theCommand.CommandType = CommandType.Text;
            theCommand.CommandText = "update LocationNumbers set Status=0, SpeedInvoiceId=0  where SpeedInvoiceId=@SpeedInvoiceId";
            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@SpeedInvoiceId", SpeedInvoiceId);
            theCommand.ExecuteNonQuery();
        }

    }//End Class
}//End NameSpace
