/*
 * Returns a saying and its author as one string, picked at random by NUM from the Kalam table, and
 * falls back to a built-in saying when no row can be read.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using Dapper;
using IxleMex.MODEL.DATA;
using System.Data;
using System.Data.SqlClient;

namespace IxleMex.MODEL.DA
{
    public class KalamDA
    {

        private string _ConSTR;
        public KalamDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        public string GetKalam()
        {
            string result ="";
            
            Random random = new Random();
            // The upper bound of Next is exclusive, so NUM ranges from 1 to 2015.
            int RndNumber = random.Next(1, 2016);
            KalamDATA   aKalam = new KalamDATA();
            try
            {
                using (IDbConnection dapperConnection = new SqlConnection(_ConSTR))
                {
                    string cmdText =
                       "select NUM, Kalam, SahabKalam  from " +
                       " dbo.Kalam " +
                       " where NUM=@NUM ";
                    
                    // If no row has that NUM, FirstOrDefault gives null, which is handled the same
                    // way as a failed query below.
                    aKalam = dapperConnection.Query<KalamDATA>(cmdText, new { NUM = RndNumber }, null, true, null, CommandType.Text).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                aKalam = null;
                result = "";
             
            }

            // A missing row and a failed query both fall back to the fixed saying. The result is
            // always Kalam, " - ", then SahabKalam, so it is never an empty string.
            if (aKalam == null)
            {
                aKalam = new KalamDATA ();
                aKalam.NUM = 1;
                aKalam.Kalam="لحظه پيروزي براي من از آن جهت شيرين است كه پيران ، زنان و كودكان كشورم را در آرامش و شادان ببينم .";
                aKalam.SahabKalam="نادر شاه افشار";
                result = aKalam.Kalam + " - " + aKalam.SahabKalam;
            }
            else 
            {
                result=aKalam.Kalam + " - " + aKalam.SahabKalam;              
            }
            return result;
        }


      

    }
}
