/*
 * Checks the product lookups of the service. Most tests call SeedProducts, which builds a unit,
 * two stores, a main and sub group, three products and their stock rows. Each test then calls one
 * Find or Get method and compares chosen fields joined into strings. The Find methods take a raw
 * SQL tail of WHERE and ORDER BY text, so the expected order comes from that text.
 */
using System.Linq;
using Xunit;

namespace IxleMex.Tests
{
    public class ProductTests : ServiceTest
    {
        public ProductTests(ServiceFixture fixture) : base(fixture) { }

        /// <summary>
        /// Product 10 costs 250000 with 10% off. Product 11 costs 200000 with a forced value
        /// discount of 5000. Product 12 is inactive. Stock: row 20 is product 10 in store 1 with 8,
        /// row 21 is product 11 in store 1 with 4, row 22 is product 10 in store 2 with 3.
        /// </summary>
        private static void SeedProducts()
        {
            Db.Exec("INSERT INTO dbo.UOM (UOMId, UOMName) VALUES (1, N'عدد')");
            Db.Exec("INSERT INTO dbo.Anbar (AnbarId, AnbarName) VALUES (1, N'انبار اصلی') INSERT INTO dbo.Anbar (AnbarId, AnbarName) VALUES (2, N'انبار فروشگاه')");
            Db.Exec("INSERT INTO dbo.ProductMainGroup (ProductMainGroupId, ProductMainGroupName) VALUES (1, N'غذا')");
            Db.Exec("INSERT INTO dbo.ProductSubGroup (ProductSubGroupId, ProductMainGroupId, ProductSubGroupName) VALUES (3, 1, N'پیتزا')");
            Db.Exec("INSERT INTO dbo.Product (ProductId, AnbarId, ProductSubGroupId, UOMId, ProductCode, ProductFanniCode, ProductName, SalePrice, PercentDiscount, KitchenId) VALUES (10, 1, 3, 1, N'101', N'F-101', N'پیتزا مخصوص', 250000, 10, 2)");
            Db.Exec("INSERT INTO dbo.Product (ProductId, AnbarId, ProductSubGroupId, UOMId, ProductCode, ProductFanniCode, ProductName, SalePrice, ForceDiscountByValue, DiscountValue) VALUES (11, 1, 3, 1, N'102', N'F-102', N'پیتزا سبزیجات', 200000, 1, 5000)");
            Db.Exec("INSERT INTO dbo.Product (ProductId, AnbarId, ProductSubGroupId, UOMId, ProductCode, ProductName, SalePrice, IsActive) VALUES (12, 1, 3, 1, N'103', N'پیتزا قدیمی', 100000, 0)");
            Db.Exec("INSERT INTO dbo.Product_Anbar (Product_AnbarId, ProductId, AnbarId, Exist) VALUES (20, 10, 1, 8) INSERT INTO dbo.Product_Anbar (Product_AnbarId, ProductId, AnbarId, Exist) VALUES (21, 11, 1, 4)");
            Db.Exec("INSERT INTO dbo.Product_Anbar (Product_AnbarId, ProductId, AnbarId, Exist) VALUES (22, 10, 2, 3)");
        }

        [Fact]
        public void FindAllProductListsTheProductsMatchingTheCriteriaWithTheirPriceAfterDiscount()
        {
            SeedProducts();

            // IsActive = 1 drops product 12, and ORDER BY ProductCode puts 101 before 102.
            var list = Service.FindAllProduct(" WHERE IsActive = 1 AND ProductSubGroupId = 3 ORDER BY ProductCode");

            // SalePriceAfterDiscount is 250000 − 10% = 225000 for the percent product and 200000 −
            // 5000 = 195000 for the value-discount product.
            Assert.Equal(new[] { "101 پیتزا مخصوص 225000", "102 پیتزا سبزیجات 195000" },
                list.Select(p => p.ProductCode + " " + p.ProductName + " " + p.SalePriceAfterDiscount.ToString("0")));
        }

        [Fact]
        public void FindAllProductMainGroupAndFindAllProductSubGroupListTheGroups()
        {
            Db.Exec("INSERT INTO dbo.ProductMainGroup (ProductMainGroupId, ProductMainGroupName) VALUES (1, N'غذا') INSERT INTO dbo.ProductMainGroup (ProductMainGroupId, ProductMainGroupName) VALUES (2, N'نوشیدنی')");
            Db.Exec("INSERT INTO dbo.ProductSubGroup (ProductSubGroupId, ProductMainGroupId, ProductSubGroupName) VALUES (3, 1, N'پیتزا') INSERT INTO dbo.ProductSubGroup (ProductSubGroupId, ProductMainGroupId, ProductSubGroupName) VALUES (4, 1, N'ساندویچ')");
            Db.Exec("INSERT INTO dbo.ProductSubGroup (ProductSubGroupId, ProductMainGroupId, ProductSubGroupName) VALUES (5, 2, N'دوغ')");

            var main = Service.FindAllProductMainGroup(" ORDER BY ProductMainGroupId");
            var sub = Service.FindAllProductSubGroup(" WHERE ProductMainGroupId = 1 ORDER BY ProductSubGroupId");

            Assert.Equal(new[] { "غذا", "نوشیدنی" }, main.Select(g => g.ProductMainGroupName));
            Assert.Equal(new[] { "3 پیتزا", "4 ساندویچ" }, sub.Select(g => g.ProductSubGroupId + " " + g.ProductSubGroupName));
        }

        [Fact]
        public void FindAllProduct_AnbarListsTheStockRowsOfAStoreAndGroup()
        {
            SeedProducts();

            // The criteria name columns of dbo.Product_Anbar and dbo.ProductSubGroup, so the query
            // must join both; row 22 is in store 2 and drops out.
            var list = Service.FindAllProduct_Anbar(" WHERE dbo.Product_Anbar.AnbarId = 1 AND dbo.ProductSubGroup.ProductMainGroupId = 1 ORDER BY dbo.Product_Anbar.ProductId");

            // Exist is formatted with no decimals, so 8 stock reads as "8".
            Assert.Equal(new[] { "20 10 8", "21 11 4" }, list.Select(p => p.Product_AnbarId + " " + p.ProductId + " " + p.Exist.ToString("0")));
        }

        [Fact]
        public void FindAllProductCodesAndGetProductByOtherCodeGiveTheOtherBarcodes()
        {
            Db.Exec("INSERT INTO dbo.ProductCodes (ProductCodeId, AnbarId, ProductId, ProductCode, OriginalProductCode) VALUES (1, 1, 10, N'6260001', N'101')");
            Db.Exec("INSERT INTO dbo.ProductCodes (ProductCodeId, AnbarId, ProductId, ProductCode, OriginalProductCode) VALUES (2, 1, 10, N'6260002', N'101')");
            Db.Exec("INSERT INTO dbo.ProductCodes (ProductCodeId, AnbarId, ProductId, ProductCode, OriginalProductCode) VALUES (3, 1, 11, N'6260003', N'102')");

            // Product 10 has two other codes and product 11 one; only product 10's come back, in
            // id order.
            var codes = Service.FindAllProductCodes(" WHERE ProductId = 10 ORDER BY ProductCodeId");
            var other = Service.GetProductByOtherCode("6260003");

            Assert.Equal(new[] { "6260001", "6260002" }, codes.Select(c => c.ProductCode));
            // GetProductByOtherCode finds row 3 by its own barcode and returns its ids.
            Assert.Equal(new[] { 3, 1, 11 }, new[] { other.ProductCodeId, other.AnbarId, other.ProductId });
        }

        [Fact]
        public void GetProductByCodeInAnbarGivesTheProductOfThatStoreWithItsUnit()
        {
            SeedProducts();
            // Product 13 shares code 101 with product 10 but belongs to store 2, so a lookup in
            // store 2 must return 13.
            Db.Exec("INSERT INTO dbo.Product (ProductId, AnbarId, UOMId, ProductCode, ProductName) VALUES (13, 2, 1, N'101', N'پیتزا فروشگاه')");

            var product = Service.GetProductByCodeInAnbar(2, "101");

            Assert.Equal(new object[] { 13, "پیتزا فروشگاه", "عدد" }, new object[] { product.ProductId, product.ProductName, product.TheUOM.UOMName });
        }

        [Fact]
        public void GetmyProductAndGetmyProductByIdGiveTheProductWithItsUnit()
        {
            SeedProducts();

            // Both methods are given a product id here. Each returns the discounted price and the
            // unit name joined through UOMId.
            var byProduct_ID = Service.GetmyProduct(10);
            var byProductId = Service.GetmyProductById(11);

            Assert.Equal(new object[] { "101", "پیتزا مخصوص", 250000m, 225000m, 2, "عدد" },
                new object[] { byProduct_ID.ProductCode, byProduct_ID.ProductName, byProduct_ID.SalePrice, byProduct_ID.SalePriceAfterDiscount, byProduct_ID.KitchenId, byProduct_ID.TheUOM.UOMName });
            Assert.Equal(new object[] { "102", 195000m }, new object[] { byProductId.ProductCode, byProductId.SalePriceAfterDiscount });
        }

        [Fact]
        public void GetmyProductByCodeAndGetmyProductByFanniCodeGiveTheProductWithItsUnitName()
        {
            SeedProducts();

            var byCode = Service.GetmyProductByCode("102");
            var byFanniCode = Service.GetmyProductByFanniCode("F-101");

            // GetmyProductByCode exposes the unit name as BaseUOMName, while
            // GetmyProductByFanniCode exposes it through TheUOM.
            Assert.Equal(new object[] { 11, "F-102", "پیتزا سبزیجات", "عدد" }, new object[] { byCode.ProductId, byCode.ProductFanniCode, byCode.ProductName, byCode.BaseUOMName });
            Assert.Equal(new object[] { 10, "101", "عدد" }, new object[] { byFanniCode.ProductId, byFanniCode.ProductCode, byFanniCode.TheUOM.UOMName });
        }

        [Fact]
        public void GetmyProductListByPartioalNameAndForAnbargardaniListTheMatchingProductsWithTheirStock()
        {
            SeedProducts();
            // Matches product 11 by name and product 10 by code. Product 10 has two stock rows, so
            // three rows come back, one per Product_Anbar row, ordered 20, 21, 22.
            const string criteria = " WHERE dbo.Product.ProductName LIKE N'%سبز%' OR dbo.Product.ProductCode = N'101' ORDER BY dbo.Product_Anbar.Product_AnbarId";

            var list = Service.GetmyProductListByPartioalName(criteria);
            var forCount = Service.GetmyProductListByPartioalNameForAnbargardani(criteria);

            var expected = new[] { "10 انبار اصلی 8 F-101", "11 انبار اصلی 4 F-102", "10 انبار فروشگاه 3 F-101" };
            Assert.Equal(expected, list.Select(p => p.ProductId + " " + p.AnbarName + " " + p.Exist.ToString("0") + " " + p.ProductFanniCode));
            // For the same criteria, both methods must give the same rows and fields.
            Assert.Equal(expected, forCount.Select(p => p.ProductId + " " + p.AnbarName + " " + p.Exist.ToString("0") + " " + p.ProductFanniCode));
        }

        [Fact]
        public void GetmyProductAnbarAndGetmyProductByAnbarIdProductIdGiveTheStockRowWithItsProduct()
        {
            SeedProducts();

            var byId = Service.GetmyProductAnbar(22);
            // Store 1 and product 11 identify stock row 21.
            var byAnbarAndProduct = Service.GetmyProductByAnbarIdProductId(1, 11);

            Assert.Equal(new object[] { 2, 10, 3m, "پیتزا مخصوص" }, new object[] { byId.AnbarId, byId.ProductId, byId.Exist, byId.TheProduct.ProductName });
            Assert.Equal(new object[] { 21, 4m, "پیتزا سبزیجات" }, new object[] { byAnbarAndProduct.Product_AnbarId, byAnbarAndProduct.Exist, byAnbarAndProduct.TheProduct.ProductName });
        }

        [Fact]
        public void GetProductPictureByIdGivesThePictureBytes()
        {
            Db.Exec("INSERT INTO dbo.Product (ProductId, ProductCode, ProductName, Picture) VALUES (10, N'101', N'پیتزا', 0x89504E470D0A)");

            // The picture bytes must come back exactly as stored: six bytes in, the same six out.
            Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A }, Service.GetProductPictureById(10));
        }
    }
}
