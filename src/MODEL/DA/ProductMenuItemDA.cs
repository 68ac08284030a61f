/*
 * Reads the buttons of a product menu tab, either as data objects with their Product_Anbar row
 * attached or as flat DTOs joined to product details. It also deletes a tab's buttons through a
 * command that the caller supplies. The LoadProductPicture setting is read once in the constructor
 * and decides whether the DTO query returns the product picture or NULL in its place.
 * FillInvoiceListByDapper relies on Product_AnbarDA, which in turn loads the product. Delete uses
 * the caller's SqlCommand, so the connection and any transaction around it belong to the caller.
 */
using Dapper;
using IxleMex.MODEL.DATA;
using IxleMex.MODEL.DTO;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace IxleMex.MODEL.DA
{
    public class ProductMenuItemDA
    {
        string _ConSTR;
        /// <summary>
        /// Set in the constructor. When true, FindDTOByDapper selects dbo.Product.Picture;
        /// otherwise it returns NULL as Picture.
        /// </summary>
        bool LoadProductPicture;
        public ProductMenuItemDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
            try
            {
                // Convert.ToBoolean treats a null setting as false and accepts text such as "true"
                // or "False". Any other text throws, lands in the catch and leaves pictures off.
                LoadProductPicture = Convert.ToBoolean(ConfigurationManager.AppSettings["LoadProductPicture"]);
            }
            catch (Exception ex1)
            {
                LoadProductPicture = false;
            }
        }
        //================================

        //***********************************************************
        public List<PPC_ProductMenuItemDATA> FillInvoiceListByDapper(int PPC_ProductMenuId)
        {
            // One instance serves every per-item lookup in the loop below.
            Product_AnbarDA Product_Anbar_DA = new Product_AnbarDA();
            List<PPC_ProductMenuItemDATA> myItems = new List<PPC_ProductMenuItemDATA>();
            try
            {
                using (IDbConnection cnn = new SqlConnection(_ConSTR))
                {
                    string q = "SELECT    PPC_ProductMenuId, PPC_ProductMenuItemId, ButtonNo, Product_AnbarID, ProductMinName, ProductCode, ProductMinName, IsActive, HasOtherKitchen " +
                    " FROM dbo.PPC_ProductMenuItem " +
                    " WHERE PPC_ProductMenuId = @PPC_ProductMenuId ";
                    // The menu id is bound as a parameter, so only this tab's rows come back. An
                    // id with no rows gives an empty list.
                    myItems = cnn.Query<PPC_ProductMenuItemDATA>(q, new { PPC_ProductMenuId }, null, true, null, CommandType.Text).ToList();
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            // Each item runs its own Product_AnbarDA lookup after the connection above has closed.
            // An item whose lookup finds no row, or fails, gets a null TheProduct_Anbar instead of
            // an exception.
            for (int i = 0; i < myItems.Count; i++)
            {
                myItems[i].TheProduct_Anbar = Product_Anbar_DA.GetByIdByDapper(myItems[i].Product_AnbarID);
            }
            return myItems;
        }
        //========================================================
        public void Delete(int PPC_ProductMenuId, SqlCommand theCommand)
        {
            // Overwrites the command's type, text and parameters. ExecuteNonQuery runs at once, so
            // the caller must already have opened the command's connection. The command removes
            // every item of the given menu id, and a menu with no items simply affects zero rows.
            theCommand.CommandType = CommandType.Text;
            theCommand.CommandText = "delete from PPC_ProductMenuItem where PPC_ProductMenuId=@PPC_ProductMenuId";
            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@PPC_ProductMenuId", PPC_ProductMenuId);
            theCommand.ExecuteNonQuery();
        }
        //-----------------------------
        public List<ProductMenuItemDTO> FindDTOByDapper(string Criteria)
        {
            List<ProductMenuItemDTO> TitleItemsRetrived = new List<ProductMenuItemDTO>();
            try
            {
                using (IDbConnection cnn = new SqlConnection(_ConSTR))
                {
                    // Both branches share the same joins and columns and differ only in Picture. A
                    // change to one query must be repeated in the other, or the DTO mapping will
                    // differ depending on the setting.
                    if (LoadProductPicture)
                    {
                        // The inner joins drop menu items whose Product_AnbarID or product has no
                        // match. A null HasOtherKitchen or OtherKitchenId comes back as 0.
                        // Criteria comes after the joins, so it must qualify columns such as
                        // ProductId that exist in more than one of the joined tables.
                        string q = "SELECT     dbo.PPC_ProductMenuItem.PPC_ProductMenuItemId AS ProductMenuItemId, dbo.PPC_ProductMenuItem.PPC_ProductMenuId AS ProductMenuId," +
                    " dbo.PPC_ProductMenuItem.ButtonNo, dbo.Product.AnbarId, dbo.Product.ProductId,dbo.Product.PlaceId,dbo.Product.KitchenId, dbo.PPC_ProductMenuItem.ProductCode, dbo.PPC_ProductMenuItem.ProductMinName, " +
                    " dbo.PPC_ProductMenuItem.IsActive, dbo.Product.Description, dbo.Product.Picture, dbo.Product.ProductName, dbo.Product.SalePrice, " +
                    " ISNULL(dbo.PPC_ProductMenuItem.HasOtherKitchen,0) AS HasOtherKitchen, " +
                    " ISNULL(dbo.Product.OtherKitchenId,0) AS OtherKitchenId " +
                    " FROM         dbo.PPC_ProductMenuItem INNER JOIN " +
                    "      dbo.Product_Anbar ON dbo.PPC_ProductMenuItem.Product_AnbarID = dbo.Product_Anbar.Product_AnbarID INNER JOIN" +
                    "      dbo.Product ON dbo.Product_Anbar.ProductId = dbo.Product.ProductId  " + Criteria;
                        TitleItemsRetrived = cnn.Query<ProductMenuItemDTO>(q, null, null, true, null, CommandType.Text).ToList();
                    }
                    else
                    {
                        string q = "SELECT     dbo.PPC_ProductMenuItem.PPC_ProductMenuItemId AS ProductMenuItemId, dbo.PPC_ProductMenuItem.PPC_ProductMenuId AS ProductMenuId," +
                    " dbo.PPC_ProductMenuItem.ButtonNo, dbo.Product.AnbarId, dbo.Product.ProductId,dbo.Product.PlaceId,dbo.Product.KitchenId, dbo.PPC_ProductMenuItem.ProductCode, dbo.PPC_ProductMenuItem.ProductMinName, " +
                    " dbo.PPC_ProductMenuItem.IsActive, dbo.Product.Description, NULL AS Picture, dbo.Product.ProductName, dbo.Product.SalePrice, " +
                    " ISNULL(dbo.PPC_ProductMenuItem.HasOtherKitchen,0) AS HasOtherKitchen, " +
                    " ISNULL(dbo.Product.OtherKitchenId,0) AS OtherKitchenId " +
                    " FROM         dbo.PPC_ProductMenuItem INNER JOIN " +
                    "      dbo.Product_Anbar ON dbo.PPC_ProductMenuItem.Product_AnbarID = dbo.Product_Anbar.Product_AnbarID INNER JOIN" +
                    "      dbo.Product ON dbo.Product_Anbar.ProductId = dbo.Product.ProductId  " + Criteria;
                        TitleItemsRetrived = cnn.Query<ProductMenuItemDTO>(q, null, null, true, null, CommandType.Text).ToList();
                    }
                }
            }
            catch (Exception myException)
            {
                // Errors are rethrown, so an empty list means that no item matched.
                throw;
            }
            return TitleItemsRetrived;
        }
    }
}
