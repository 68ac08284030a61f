/*
 * Serves remote clients over ASMX SOAP: lookups of reference data and settings, creating and
 * updating restaurant ('D') and shop ('S') invoices with their items, adjustments and
 * intermediaries, stock-count and product-order records, text encryption, and server-side printing
 * of tickets, invoices and kitchen slips. Most operations create fresh data-access objects, copy
 * their parameters into a DATA object and pass it on, so nothing is kept on the service between
 * calls. Money arrives as text and is parsed with the invariant culture, so text that does not
 * parse is stored as zero. A header insert returns the id that later item, adjustment and
 * intermediary calls must carry. Print paths switch the thread culture, pick a report design per
 * host and split orders by PlaceId and KitchenId.
 */
using System;
 using System.Collections.Generic;
 using System.Linq;
 using System.Web;
 using System.Web.Services;
 using System.IO;
 using System.Security.Cryptography;
 using System.Text;
 using System.Data;
 using System.Globalization;
 using System.Configuration;
 using IxleMex.MODEL;
 using IxleMex.MODEL.DA;
 using IxleMex.MODEL.DATA;
 using IxleMex.MODEL.DTO;
 using IxleMex.DataSet;


 namespace IxleMex
{
    /// <summary>
    /// Each [WebMethod] in this class becomes a SOAP operation of a WS-I Basic Profile 1.1 service;
    /// ASMX builds a new instance for every request, and the class declares no fields, so calls
    /// share nothing through this object. Public methods without the attribute (EncryptArray,
    /// DecryptArray, SetPrintEdited) can be called from inside the class but are not published as
    /// operations.
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class IxleMex : System.Web.Services.WebService
    {

        /// <summary>
        /// Returns a constant and never touches a data-access class, so a successful call shows
        /// only that the service itself answers, not that the database behind it can be reached.
        /// </summary>
        [WebMethod]
        public string HelloWorld()
        {
            return "Hello World 3";
        }

        #region Customer Table

        /// <summary>
        /// Criteria is handed to CustomerDA unchanged; its syntax and what it filters are defined
        /// there, and this wrapper adds no checks, paging or defaults of its own.
        /// </summary>
        [WebMethod]
        public List<CustomerDATA> FindAllCustomer(string Criteria)
        {
            CustomerDA myCustomerDa=new CustomerDA();
            return myCustomerDa.FindAllCustomer(Criteria);
        }

        /// <summary>
        /// Same pass-through shape as FindAllCustomer but routed to a separate CustomerDA query, so
        /// the same Criteria can return a different set of customers; any difference lives entirely
        /// in the data layer.
        /// </summary>
        [WebMethod]
        public List<CustomerDATA> FindAllCustomerForRestoran(string Criteria)
        {
            CustomerDA myCustomerDa = new CustomerDA();
            return myCustomerDa.FindAllCustomerForRestoran(Criteria);
        }
        #endregion

        #region Status Table

        /// <summary>
        /// Takes no filter. The StatusId values that InsertInvoiceRest, UpdateRestInvoice and the
        /// market variants receive are stored exactly as the client sends them, so a list like this
        /// one is where a client can find ids to send.
        /// </summary>
        [WebMethod]
        public List<StatusDATA> FindAllStatus()
        {
            StatusDA myStatusDa = new StatusDA();
            return myStatusDa.FindAllStatus();
        }
        #endregion

        #region Operation for Android

        /// <summary>
        /// Unfiltered list. AdjustmentId values posted later to InsertInvoiceAdjustment are stored
        /// without being checked against this list in this class; GetAdjustmentById returns one
        /// entry by id.
        /// </summary>
        [WebMethod]
        public List<AdjustmentDATA> FindAllAdjustment()
        {
            AdjustmentDA myAdjustmentDa =new AdjustmentDA();
            return myAdjustmentDa.FindAllAdjustment();
        }

        /// <summary>
        /// Unfiltered list of adjustment types, returned exactly as AdjustmentTypeDA builds it.
        /// </summary>
        [WebMethod]
        public List<AdjustmentTypeDATA> FindAllAdjustmentType()
        {
            AdjustmentTypeDA myAdjustmentTypeDa =new AdjustmentTypeDA();
            return myAdjustmentTypeDa.FindAllAdjustmentType();
        }

        /// <summary>
        /// First of three PPC_ProductMenu finders (category, menu, item); each passes its Criteria
        /// through to its own data-access class, so a client drills down by building the next
        /// Criteria from ids it received in the previous list.
        /// </summary>
        [WebMethod]
        public List<PPC_ProductMenuCategoryDATA> FindAllPPC_ProductMenuCategory(string Criteria)
        {
            PPC_ProductMenuCategoryDA myPPC_ProductMenuCategoryDa = new PPC_ProductMenuCategoryDA();
            return myPPC_ProductMenuCategoryDa.FindAllPPC_ProductMenuCategory(Criteria);
        }

        /// <summary>
        /// Same pass-through pattern as the category finder; the filter text is interpreted only by
        /// PPC_ProductMenuDA.
        /// </summary>
        [WebMethod]
        public List<PPC_ProductMenuDATA> FindAllPPC_ProductMenu(string Criteria)
        {
            PPC_ProductMenuDA myPpcProductMenuDa = new PPC_ProductMenuDA();
            return myPpcProductMenuDa.FindAllPPC_ProductMenu(Criteria);
        }

        /// <summary>
        /// Item-level finder of the PPC menu group; Criteria goes straight to
        /// PPC_ProductMenuItemDA.
        /// </summary>
        [WebMethod]
        public List<PPC_ProductMenuItemDATA> FindAllPPC_ProductMenuItem(string Criteria)
        {
            PPC_ProductMenuItemDA myPpcProductMenuItemDa=new PPC_ProductMenuItemDA();
            return myPpcProductMenuItemDa.FindAllPPC_ProductMenuItem(Criteria);
        }

        /// <summary>
        /// The three RestInvoiceComment finders take no arguments and return whole lists; the
        /// Criteria-based variants RestInvoiceCommentMenuFindDTO and
        /// RestInvoiceCommentMenuItemFindDTO further down return DTO shapes instead of DATA
        /// objects.
        /// </summary>
        [WebMethod]
        public List<RestInvoiceCommentDATA> FindAllRestInvoiceComment()
        {
            RestInvoiceCommentDA myRestInvoiceCommentDa = new RestInvoiceCommentDA();
            return myRestInvoiceCommentDa.FindAllRestInvoiceComment();
        }

        /// <summary>
        /// Whole comment-menu list, with no filter applied here.
        /// </summary>
        [WebMethod]
        public List<RestInvoiceCommentMenuDATA> FindAllRestInvoiceCommentMenu()
        {
            RestInvoiceCommentMenuDA myRestInvoiceCommentMenuDa = new RestInvoiceCommentMenuDA();
            return myRestInvoiceCommentMenuDa.FindAllRestInvoiceCommentMenu();
        }

        /// <summary>
        /// Whole comment-menu-item list, with no filter applied here.
        /// </summary>
        [WebMethod]
        public List<RestInvoiceCommentMenuItemDATA> FindAllRestInvoiceCommentMenuItem()
        {
            RestInvoiceCommentMenuItemDA myRestInvoiceCommentMenuItemDa = new RestInvoiceCommentMenuItemDA();
            return myRestInvoiceCommentMenuItemDa.FindAllRestInvoiceCommentMenuItem();
        }

        /// <summary>
        /// Creates a customer from the client's fields and returns the data layer's result from
        /// Insert, or -1 when no customer ledger code is configured; the customer code and the
        /// contact date are produced on the server, not taken from the client.
        /// </summary>
        [WebMethod]
        public int InsertCustomerFromTabletPakhsh(string firstName, string lastName, string officeTel, string officeMobile, string nationCode, string address, int masirId, string description)
        {
            // -1 is what the caller receives whenever the insert is skipped, so clients must read
            // -1 as "not created", separate from any value Insert itself can return.
            int Return = -1;



            CustomerDA customerDa = new CustomerDA();
            CommonDA commonDa = new CommonDA();
            CustomerDATA customerData = new CustomerDATA();

            // The client never supplies CustomerCode; it is whatever RetMaxCustomerCode returns at
            // the moment this line runs, before the row exists.
            customerData.CustomerCode = customerDa.RetMaxCustomerCode();
            customerData.FirstName = firstName;
            customerData.LastName = lastName;
            // FullName is first name, one space, last name; "A" and "B" give "A B". A null
            // lastName is treated as empty by string concatenation, so "A" and null give "A " with
            // a trailing space.
            customerData.FullName = firstName + " " + lastName;
            customerData.OfficeTel = officeTel;
            customerData.OfficeMobile = officeMobile;
            customerData.NationCode = nationCode;
            customerData.Address = address;
            customerData.MasirId = masirId;
            customerData.Description = description;
            // The current moment is converted to a Shamsi date string and then back to a Miladi
            // DateTime, so ContactDate holds only what that string carries rather than
            // DateTime.Now directly.
            string contactDateShamsi = commonDa.MiladiToShamsi(DateTime.Now);
            customerData.ContactDate = commonDa.ShamsiToMiladi(contactDateShamsi);

            // The "-1" sentinel means no ledger code is available; then nothing is inserted and
            // the method returns -1.
            string CustomerBedCode = customerDa.GetCustomerBedCode();
            if (CustomerBedCode != "-1")
            {
                // The code is cut at fixed positions, 3 + 4 + 4 characters, so it must be at least
                // 11 characters long or Substring throws ArgumentOutOfRangeException;
                // "12345678901" gives "123", "4567" and "8901".
                customerData.Col_Code_Bed = CustomerBedCode.Substring(0, 3);
                customerData.Moien_Code_Bed = CustomerBedCode.Substring(3, 4);
                customerData.Tafzili_Code_Bed = CustomerBedCode.Substring(7, 4);
                // Only the Bed side of the ledger codes is filled; the three Bes codes are set to
                // empty strings rather than left null.
                customerData.Col_Code_Bes = "";
                customerData.Moien_Code_Bes = "";
                customerData.Tafzili_Code_Bes = "";
                // Return becomes whatever Insert reports, which replaces the -1 default only on
                // this path.
                Return = customerDa.Insert(customerData);
            }

            return Return;
        }

        #endregion

        #region PRO_SellType Table


        /// <summary>
        /// Criteria passes through to Pro_SellTypeDA unchanged.
        /// </summary>
        [WebMethod]
        public List<Pro_SellTypeDATA> FindAllPro_SellType(string Criteria)
        {
            Pro_SellTypeDA myPro_SellTypeDa=new Pro_SellTypeDA();
            return myPro_SellTypeDa.FindAllPro_SellType(Criteria);
        }
        #endregion

        #region PRO_UOM Table

        /// <summary>
        /// No filter; returns the full list from Pro_UOMDA. ProUOMGetByCode further down fetches
        /// one entry by code.
        /// </summary>
        [WebMethod]
        public List<Pro_UOMDATA> FindAllPro_UOM()
        {
            Pro_UOMDA myPro_UomDa=new Pro_UOMDA();
            return myPro_UomDa.FindAllPro_UOM();
        }
        #endregion

        #region Product_Anbar Table
        /// <summary>
        /// Criteria passes through to Product_AnbarDA unchanged; GetmyProductAnbar and
        /// GetmyProductByAnbarIdProductId fetch single rows.
        /// </summary>
        [WebMethod]
        public List<Product_AnbarDATA> FindAllProduct_Anbar(string Criteria)
        {
            Product_AnbarDA myProduct_AnbarDa = new Product_AnbarDA();
            return myProduct_AnbarDa.FindAllProduct_Anbar(Criteria);
        }
        #endregion
        #region ProductCodes Table

        /// <summary>
        /// Criteria passes through to ProductCodesDA; GetProductByOtherCode uses a separate
        /// ProductCodeDA to resolve a single code.
        /// </summary>
        [WebMethod]
        public List<ProductCodesDATA> FindAllProductCodes(string Criteria)
        {
            ProductCodesDA myProductCodesDa=new ProductCodesDA();
            return myProductCodesDa.FindAllProductCodes(Criteria);
        }
        #endregion


        #region Product Table
        /// <summary>
        /// Looks up a product by code within one store (AnbarId); both arguments go straight to
        /// ProductDA, so what counts as a match and what comes back when nothing matches is decided
        /// there.
        /// </summary>
        [WebMethod]
        public ProductData GetProductByCodeInAnbar(int AnbarId,string ProductCode)
        {
            ProductDA productDa=new ProductDA();
            return productDa.GetProductByCodeInAnbar(AnbarId, ProductCode);
        }

        /// <summary>
        /// Criteria passes through to ProductDA unchanged; the partial-name searches
        /// GetmyProductListByPartioalName* take a different query path.
        /// </summary>
        [WebMethod]
        public List<ProductData> FindAllProduct(string Criteria)
        {
            ProductDA myProductDa=new ProductDA();
            return myProductDa.FindAllProduct(Criteria);
        }

        /// <summary>
        /// Main product groups filtered by Criteria in ProductMainGroupDA.
        /// </summary>
        [WebMethod]
        public List<ProductMainGroupDATA> FindAllProductMainGroup(string Criteria)
        {
            ProductMainGroupDA myProductMainGroupDa = new ProductMainGroupDA();
            return myProductMainGroupDa.FindAllProductMainGroup(Criteria);
        }

        /// <summary>
        /// Subgroups filtered by Criteria in ProductSubGroupDA; any link to a main group is
        /// expressed only through the Criteria text.
        /// </summary>
        [WebMethod]
        public List<ProductSubGroupDATA> FindAllProductSubGroup(string Criteria)
        {
            ProductSubGroupDA myProductSubGroupDa = new ProductSubGroupDA();
            return myProductSubGroupDa.FindAllProductSubGroup(Criteria);
        }
        #endregion


        #region UOM Table

        /// <summary>
        /// Whole UOM list; UOMGetById further down fetches one unit by id.
        /// </summary>
        [WebMethod]
        public List<UOMDATA> FindAllUOM()
        {
            UOMDA myUOMDa=new UOMDA();
            return myUOMDa.FindAllUOM();
        }
        #endregion

       
        #region AnbargardaniFromAndroid

        /// <summary>
        /// Stores the header of a stock count and returns the id from InsertByDapper; items are
        /// posted afterwards, one call each, to InsertAnbargardaniItemFromAndroid with that id.
        /// </summary>
        [WebMethod]
        public int InsertAnbargardaniFromAndroid(int AnbargardaniNumber, string AnbargadaniShamsiDate, string AnbargardaniTime, int UserId,int Shenaseh,int FewRadif)
        {
            int lastId = 0;
            AnbargardaniFromAndroidDA myanbargardaniFromAndroidDa= new AnbargardaniFromAndroidDA();
            CommonDA myCommonDa=new CommonDA();
            AnbargardaniFromAndroidDATA anbargardaniData = new AnbargardaniFromAndroidDATA();
            anbargardaniData.AnbargardaniNumber = AnbargardaniNumber;
            // The Shamsi date text must be in the format ShamsiToMiladi accepts; no validation is
            // done here before conversion.
            anbargardaniData.AnbargadaniDate = myCommonDa.ShamsiToMiladi(AnbargadaniShamsiDate);
            anbargardaniData.AnbargardaniTime = AnbargardaniTime;
            anbargardaniData.UserId = UserId;
            anbargardaniData.Shenaseh = Shenaseh;
            anbargardaniData.FewRadif = FewRadif;
            // lastId keeps its initial 0 only if InsertByDapper itself returns 0.
            lastId = myanbargardaniFromAndroidDa.InsertByDapper(anbargardaniData);
            return lastId;
        }

        /// <summary>
        /// Writes one counted product line under a stock-count header. Unlike the invoice item
        /// calls, no positive-id check is made on AnbargardaniFromAndroidId, so the value is passed
        /// to the insert whatever it is.
        /// </summary>
        [WebMethod]
        public void InsertAnbargardaniItemFromAndroid(int AnbargardaniFromAndroidId, int ProductId, string ProductCode, string ProductFanniCode, string ProductName, decimal Shomaresh)
        {
            AnbargardaniItemFromAndroidDA anbargardaniItemFromAndroidDa=new AnbargardaniItemFromAndroidDA();
            AnbargardaniItemFromAndroidDATA data=new AnbargardaniItemFromAndroidDATA();
            data.AnbargardaniFromAndroidId = AnbargardaniFromAndroidId;
            data.ProductId = ProductId;
            data.ProductCode = ProductCode;
            data.ProductFanniCode = ProductFanniCode;
            data.ProductName = ProductName;
            data.Shomaresh = Shomaresh;
            anbargardaniItemFromAndroidDa.InsertByDapper(data);
        }

        #endregion
        #region Insert ProductOrder

        /// <summary>
        /// Creates a product-order header and returns its new id; items then go to
        /// InsertProductOrderItem and the header totals are refreshed with
        /// UpdateProductOrderSumMaliatAvarez.
        /// </summary>
        [WebMethod]
        public int InsertProductOrder(int OrderNumber, string OrderShamsiDate, string OrderTime, int CustomerId, int UserId, string OrderType,int VasetehId)
        {
            int lastId = 0;
            ProductOrderDA myproductOrderDa = new ProductOrderDA();
            CommonDA myCommonDa = new CommonDA();
            ProductOrderDATA productOrderData = new ProductOrderDATA();
            // The stored order number comes from MaxOrderNumber, keyed by the first character of
            // OrderType. Convert.ToChar(string) needs exactly one character: "S" works, while ""
            // or "SS" throws FormatException and null throws ArgumentNullException.
            productOrderData.OrderNumber = myproductOrderDa.MaxOrderNumber(Convert.ToChar(OrderType));
            // The Shamsi text is converted with ShamsiToMiladi, so it must follow that method's
            // expected format.
            productOrderData.OrderDate = myCommonDa.ShamsiToMiladi(OrderShamsiDate);
            productOrderData.OrderTime = OrderTime;
            productOrderData.CustomerId = CustomerId;
            productOrderData.UserId = UserId;
            productOrderData.OrderType = OrderType;
            // Every tablet order gets the same fixed Persian description text; nothing from the
            // client ends up in Description.
            productOrderData.Description = "ثبت سفارش از طریق تبلت";
            productOrderData.VasetehId = VasetehId;
            lastId = myproductOrderDa.InsertByDapper(productOrderData);
            return lastId;
        }

        /// <summary>
        /// Prices one order line on the server: quantity and unit price come in as
        /// invariant-culture text, discount, tax and levy rates come from the product record, and
        /// the computed line is written by InsertByDapper.
        /// </summary>
        [WebMethod]
        public void InsertProductOrderItem(int ProductOrderId, int AnbarId, int ProductId, string ProductCode, string ProductFanniCode, string Few,int FewBox, string Price)
        {
            ProductDA productDa=new ProductDA();
            // All later steps read productData (UOM, discount and tax settings), so the product id
            // must resolve to a product; the code does not check for a missing one.
            ProductData productData = productDa.GetByIdByDapper(ProductId);


            ProductOrderItemDA ProductOrderItemDa=new ProductOrderItemDA();
            ProductOrderItemDATA data=new ProductOrderItemDATA();

            data.ProductOrderId = ProductOrderId;
            data.AnbarId = AnbarId;
            data.ProductId = ProductId;
            data.ProductCode = ProductCode;
            data.ProductFanniCode = ProductFanniCode;
            decimal Few1 = new decimal();
            // With NumberStyles.Any and the invariant culture "2.5" parses as 2.5 and "1,000" as
            // 1000; text that does not parse leaves Few1 at zero, so the line is stored with
            // quantity 0.
            Decimal.TryParse(Few, NumberStyles.Any, CultureInfo.InvariantCulture, out Few1);
            data.Few = Few1;
            // Base unit and sale unit are both the product's own UOM and FewInUOM is 1, so the
            // quantity is always recorded in the product's base unit.
            data.BaseUOMId = productData.UOMId;
            data.UOMId = productData.UOMId;
            // One unit equals one base unit, since the sale unit was set to the base unit just
            // above.
            data.FewInUOM = 1;
            Few1 = new decimal();
            // Few1 is reset and reused for the price; the same parsing rules apply, so unparseable
            // price text gives a price of 0.
            Decimal.TryParse(Price, NumberStyles.Any, CultureInfo.InvariantCulture, out Few1);
            data.Price = Few1;

            // Math.Round without a mode rounds halves to the even neighbour: 2 × 15000 = 30000
            // stays 30000, while a product of 2.5 becomes 2 and 3.5 becomes 4.
            data.SubTotalPrice = Math.Round(data.Few * data.Price);
            data.DiscountPercent = productData.PercentDiscount;


            // ForceDiscountByValue switches from a percentage to a fixed amount per unit. With 2
            // units and a per-unit DiscountValue of 500 the discount is 1000; otherwise 10 percent
            // of a 30000 subtotal gives 3000.
            if (productData.ForceDiscountByValue)
            {
                data.DiscountValue = data.Few * productData.DiscountValue;                                
            }
            else
            {
                // DiscountPercent was copied from the product above, so the percentage used here
                // always matches what is stored on the line.
                data.DiscountValue = data.SubTotalPrice*data.DiscountPercent/100;
            }
            // Tax and levy start at zero so products without Include_MaliatAvarez store 0 for
            // both.
            data.Maliat = 0;
            data.Avarez = 0;
            // Both are charged on the discounted amount: subtotal 30000 minus discount 3000 leaves
            // 27000, and rates of 6 and 3 give Maliat 1620 and Avarez 810.
            if (productData.Include_MaliatAvarez)
            {
                data.Maliat = (data.SubTotalPrice - data.DiscountValue) * productData.Maliat / 100;
                data.Avarez = (data.SubTotalPrice - data.DiscountValue) * productData.Avarez / 100;

            }

            // Formatting with N0 and parsing back rounds each amount to a whole number through the
            // current thread culture; 1620.4 would become 1620.
            data.Maliat = Convert.ToDecimal(string.Format("{0:N0}",data.Maliat));
            data.Avarez = Convert.ToDecimal(string.Format("{0:N0}",data.Avarez));

            // Total = subtotal − discount + tax + levy: 30000 − 3000 + 1620 + 810 = 29430.
            data.TotalPrice = data.SubTotalPrice - data.DiscountValue + data.Maliat + data.Avarez;
            data.Description = "";
            data.FewBox = FewBox;
            // Description is always empty and FewBox is copied straight from the client.
            ProductOrderItemDa.InsertByDapper(data);

        }

        /// <summary>
        /// Recomputes the order header's tax and levy sums in the data layer; it should run after
        /// all of the order's items have been inserted, since it only sees rows that already exist.
        /// </summary>
        [WebMethod]
        public void UpdateProductOrderSumMaliatAvarez(int ProductOrderId)
        {
            ProductOrderDA productOrderDa=new ProductOrderDA();
            productOrderDa.UpdateProductOrderSumMaliatAvarezByDapper(ProductOrderId);
        }
        #endregion

        #region Restoran
        /// <summary>
        /// Gives clients the server's current date as a Shamsi string from CommonDA, so devices can
        /// show the same date the server uses when it stamps new rows.
        /// </summary>
        [WebMethod]
        public string GetCurrentShamsiDateFromServer()
        {
            CommonDA myCommonDa = new CommonDA();
            return myCommonDa.MiladiToShamsi(DateTime.Now);
        }

        /// <summary>
        /// Returns the invoice's StatusId as read by SpeedInvoiceDA.
        /// </summary>
        [WebMethod]
        public int GetStatusId(int SpeedInvoiceId)
        {
            SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
            return mySpeedInvoiceDa.GetStatusIdByDapper(SpeedInvoiceId);
        }

        /// <summary>
        /// Returns the editing flag for one invoice as SpeedInvoiceDA reports it.
        /// </summary>
        [WebMethod]
        public bool GetStatuOfEditting(int SpeedInvoiceId)
        {
            SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
            return mySpeedInvoiceDa.GetStatuOfEdittingByDapper(SpeedInvoiceId);
        }

        /// <summary>
        /// The empty list created first is replaced by the data layer's result, so what the client
        /// receives is exactly what FillSpeedInvoiceListAndroidByDapper returns.
        /// </summary>
        [WebMethod]
        public List<SpeedInvoiceItemDATA> GetSpeedInvoiceItemById(int SpeedInvoiceId)
        {
            List<SpeedInvoiceItemDATA> list=new List<SpeedInvoiceItemDATA>();
            SpeedInvoiceItemDA mySpeedInvoiceItemDa = new SpeedInvoiceItemDA();
            list = mySpeedInvoiceItemDa.FillSpeedInvoiceListAndroidByDapper(SpeedInvoiceId);
            return list;
        }

        /// <summary>
        /// The new CustomerDATA is overwritten by GetByIdByDapper's result, so an unknown id gives
        /// whatever that method returns for no match.
        /// </summary>
        [WebMethod]
        public CustomerDATA GetCustomerById(int CustomerId)
        {
            CustomerDATA customerData=new CustomerDATA();
            CustomerDA customerDa=new CustomerDA();
            customerData=customerDa.GetByIdByDapper(CustomerId);
            return customerData;
        }

        /// <summary>
        /// Returns the Android-shaped invoice record; the freshly created object is replaced by the
        /// lookup result.
        /// </summary>
        [WebMethod]
        public SpeedInvoiceAndroidDATA GetSpeedInvoiceById(int SpeedInvoiceId)
        {
            SpeedInvoiceAndroidDATA data = new SpeedInvoiceAndroidDATA();
            SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
            data=mySpeedInvoiceDa.GetByIdAndroidByDapper(SpeedInvoiceId);
            return data;
        }

        /// <summary>
        /// The picture bytes go out as the SOAP response; ASMX encodes a byte array as base64 text
        /// in the message.
        /// </summary>
        [WebMethod]
        public byte[] GetProductPictureById(int ProductId)
        {
            ProductDA myProductDa=new ProductDA();
            byte[] data;
            data = myProductDa.GetProductPictureById(ProductId);
            return data;
        }

        /// <summary>
        /// Passes location and desk to the data layer and returns its int; what the value means is
        /// defined by GetRepeatedDeskNumberByDapper.
        /// </summary>
        [WebMethod]
        public int GetRepeatedDeskNumber(int LocationId,int DeskNumber)
        {
            int lastId = 0;
            SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
            lastId = mySpeedInvoiceDa.GetRepeatedDeskNumberByDapper(LocationId,DeskNumber);
            return lastId;
        }

        /// <summary>
        /// Lists invoices for one user in the SpeedInvoiceDTO shape, built entirely by
        /// SpeedInvoiceDA.
        /// </summary>
        [WebMethod]
        public List<SpeedInvoiceDTO> FindSpeedInvoiceForUserId(int UserId)
        {
            SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
            List<SpeedInvoiceDTO> list = mySpeedInvoiceDa.FindSpeedInvoiceForUserId(UserId);
            return list;
        }

        /// <summary>
        /// Item list for one invoice from the SZZT query of SpeedInvoiceItemDA.
        /// </summary>
        [WebMethod]
        public List<SpeedInvoiceItemDATA> GetSpeedInvoiceItemByIdSZZT(int SpeedInvoiceId)
        {
            SpeedInvoiceItemDA mySpeedInvoiceItemDa = new SpeedInvoiceItemDA();
            List<SpeedInvoiceItemDATA> list = mySpeedInvoiceItemDa.GetSpeedInvoiceItemByIdSZZT(SpeedInvoiceId);
            return list;
        }

        /// <summary>
        /// Builds the DTO list itself: it fetches the matching invoice ids, then loads every
        /// invoice in full, one query per id, and keeps only id, total price and customer name.
        /// </summary>
        [WebMethod]
        public List<SpeedInvoiceDTO> FindMarketSpeedInvoiceForUserId(int UserId)
        {
            List<SpeedInvoiceDTO> list = new List<SpeedInvoiceDTO>();
            SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
            // For N invoices the method runs N + 1 lookups: one for the ids and one per id in the
            // loop.
            List<int> idlist = mySpeedInvoiceDa.FindMarketSpeedInvoiceIdForUserIdAndroidByDapper(UserId);
            for (int i = 0; i < idlist.Count; i++)
            {
                SpeedInvoiceDATA myData=new SpeedInvoiceDATA();
                // Each id must still resolve to an invoice; a null result makes the next line
                // throw and the whole call fails instead of skipping that invoice.
                myData = mySpeedInvoiceDa.GetByIdByDapper(idlist[i]);
                SpeedInvoiceDTO data=new SpeedInvoiceDTO();
                data.SpeedInvoiceId = myData.SpeedInvoiceId;
                data.TotalPrice = myData.TotalPrice;
                // TheCustomer must be loaded on the fetched invoice, since its FullName becomes
                // CustomerName.
                data.CustomerName = myData.TheCustomer.FullName;
                list.Add(data);
            }
            return list;
        }

        #region Insert InvoiceRest

        /// <summary>
        /// Creates a restaurant invoice header ('D') from client totals and returns the new id, or
        /// 0 when UserId is not positive; items, adjustments and intermediaries are posted
        /// afterwards with that id.
        /// </summary>
        [WebMethod]
        public int InsertInvoiceRest(int CustomerId,int UserId,int StatusId
            ,int LocationId,decimal DeskNumber,bool Outer_Order
            ,string SubTotalPrice,string TotalCharge,string TotalDiscount,string TotalPrice,string Description,decimal TotalProduct,
            int FewGuest,string GerdShodeh)
        {
            int lastId = 0;
            // A zero or negative UserId skips everything and the caller receives 0, which the
            // later item calls treat as "no invoice" because they require an id above 0.
            if (UserId > 0)
            {
                CommonDA myCommonDa = new CommonDA();
                SoftwareSettingDA mySoftwareSettingDa = new SoftwareSettingDA();
                SpeedInvoiceAndroidDATA speedInvoiceData = new SpeedInvoiceAndroidDATA();

                // Start date is the server's today, converted to a Shamsi string and back; the
                // client sends no date.
                string startDateShamsi = myCommonDa.MiladiToShamsi(DateTime.Now);
                speedInvoiceData.CustomerId = CustomerId;
                speedInvoiceData.InvoiceVasetehId = 0;
                speedInvoiceData.UserId = UserId;
                speedInvoiceData.StatusId = StatusId;
                speedInvoiceData.StartDate = myCommonDa.ShamsiToMiladi(startDateShamsi);
                // StartTime comes from CommonDA.CurrentTimeLong on the server, not from the
                // client.
                speedInvoiceData.StartTime = myCommonDa.CurrentTimeLong();
                speedInvoiceData.LocationId = LocationId;
                speedInvoiceData.DeskNumber = DeskNumber;
                speedInvoiceData.Outer_Order = Outer_Order;
                Decimal Result;
                Result = new decimal();
                // Each money string is parsed with the invariant culture and NumberStyles.Any;
                // TryParse writes zero when the text does not parse, so "" or "abc" is stored as 0
                // rather than rejected.
                Decimal.TryParse(SubTotalPrice, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceData.SubTotalPrice = Result;

                Result = new decimal();
                Decimal.TryParse(TotalCharge, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceData.TotalCharge = Result;

                Result = new decimal();
                Decimal.TryParse(TotalDiscount, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceData.TotalDiscount = Result;

                Result = new decimal();
                Decimal.TryParse(GerdShodeh, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceData.GerdShodeh = Result;

                Result = new decimal();
                Decimal.TryParse(TotalPrice, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceData.TotalPrice = Result;

                // The AfterForoshOk setting decides which payment field receives the whole
                // TotalPrice: 0 fills FNaghd, 1 fills FNesieh, 2 fills Fcart, and any other value
                // fills none of them.
                int AfterForoshOk = mySoftwareSettingDa.GetIdByNameByDapper("AfterForoshOk");
                switch (AfterForoshOk)
                {
                    case 0:
                        speedInvoiceData.FNaghd = speedInvoiceData.TotalPrice;
                        break;
                    case 1:
                        speedInvoiceData.FNesieh = speedInvoiceData.TotalPrice;
                        break;
                    case 2:
                        speedInvoiceData.Fcart = speedInvoiceData.TotalPrice;
                        break;
                }


                speedInvoiceData.Description = Description;
                speedInvoiceData.TotalProduct = TotalProduct;
                // New invoices start with SaveFlag false and ShiftId 0; InvoiceType 'D' separates
                // them from the 'S' invoices created by InsertInvoiceMarket.
                speedInvoiceData.SaveFlag = false;
                speedInvoiceData.InvoiceType = 'D';
                speedInvoiceData.ShiftId = 0;
                speedInvoiceData.FewGuest = FewGuest;
                SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
                // lastId becomes the id returned by InsertForAndroidByDapper.
                lastId = mySpeedInvoiceDa.InsertForAndroidByDapper(speedInvoiceData);

            }

            // 0 when the UserId guard skipped the insert, otherwise the new invoice id.
            return lastId;
        }
        #endregion

        #region Update RestInvoice

        /// <summary>
        /// Rewrites a restaurant invoice header from client values. Unlike the insert, the payment
        /// field gets subtotal + charge − discount instead of TotalPrice, and StartDate and
        /// StartTime are reset to the time of this call.
        /// </summary>
        [WebMethod]
        public void UpdateRestInvoice(int SpeedInvoiceId,int CustomerId, int UserId, int StatusId
            , int LocationId, decimal DeskNumber, bool Outer_Order
            , string SubTotalPrice, string TotalCharge, string TotalDiscount, string TotalPrice, string Description, string TotalProduct,int FewGuest)
        {
            CommonDA myCommonDa = new CommonDA();
            SoftwareSettingDA mySoftwareSettingDa = new SoftwareSettingDA();
            SpeedInvoiceAndroidDATA speedInvoiceData = new SpeedInvoiceAndroidDATA();

            // The start date and time are restamped on every update, so after an update they show
            // the last edit, not the first opening.
            string startDateShamsi = myCommonDa.MiladiToShamsi(DateTime.Now);
            speedInvoiceData.SpeedInvoiceId = SpeedInvoiceId;
            speedInvoiceData.CustomerId = CustomerId;
            speedInvoiceData.InvoiceVasetehId = 0;
            speedInvoiceData.UserId = UserId;
            speedInvoiceData.StatusId = StatusId;
            speedInvoiceData.StartDate = myCommonDa.ShamsiToMiladi(startDateShamsi);
            speedInvoiceData.StartTime = myCommonDa.CurrentTimeLong();
            speedInvoiceData.LocationId = LocationId;
            speedInvoiceData.DeskNumber = DeskNumber;
            speedInvoiceData.Outer_Order = Outer_Order;
            Decimal Result;
            Result = new decimal();
            Decimal.TryParse(SubTotalPrice, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
            decimal SubTotalPrice1 = Result;

            Result = new decimal();
            Decimal.TryParse(TotalCharge, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
            decimal TotalCharge1 = Result;

            Result = new decimal();
            Decimal.TryParse(TotalDiscount, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
            decimal TotalDiscount1 = Result;


            // Same AfterForoshOk selection as the insert, but with a computed amount: subtotal
            // 100000 + charge 10000 − discount 5000 puts 105000 into the chosen field, whatever
            // TotalPrice says.
            int AfterForoshOk = mySoftwareSettingDa.GetIdByNameByDapper("AfterForoshOk");
            switch (AfterForoshOk)
            {
                case 0:
                    speedInvoiceData.FNaghd = SubTotalPrice1 + TotalCharge1 - TotalDiscount1;
                    break;
                case 1:
                    speedInvoiceData.FNesieh = SubTotalPrice1 + TotalCharge1 - TotalDiscount1;
                    break;
                case 2:
                    speedInvoiceData.Fcart = SubTotalPrice1 + TotalCharge1 - TotalDiscount1;
                    break;
            }

            // The parsed parts are stored as well, so the stored totals match the amount placed in
            // the payment field.
            speedInvoiceData.SubTotalPrice = SubTotalPrice1;
            speedInvoiceData.TotalCharge = TotalCharge1;
            speedInvoiceData.TotalDiscount = TotalDiscount1;


            // TotalPrice is stored as sent and is not recomputed from the parts.
            Result = new decimal();
            Decimal.TryParse(TotalPrice, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
            speedInvoiceData.TotalPrice = Result;

            speedInvoiceData.Description = Description;
            Result = new decimal();
            // Here TotalProduct comes as text and is parsed, whereas InsertInvoiceRest receives it
            // as a decimal.
            Decimal.TryParse(TotalProduct, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
            speedInvoiceData.TotalProduct = Result;
            speedInvoiceData.SaveFlag = false;
            speedInvoiceData.InvoiceType = 'D';
            speedInvoiceData.ShiftId = 0;
            speedInvoiceData.FewGuest = FewGuest;
            SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
            mySpeedInvoiceDa.UpdateForAndroidByDapper(speedInvoiceData);


        }
        #endregion

        #region Update MarketInvoice
        /// <summary>
        /// Rewrites a shop invoice ('S'). Location and desk are cleared, and the whole computed
        /// amount goes to FNaghd with no setting lookup.
        /// </summary>
        [WebMethod]
        public void UpdateMarketInvoice(int SpeedInvoiceId, int CustomerId, int UserId, int StatusId
            , string SubTotalPrice, string TotalCharge, string TotalDiscount, string TotalPrice, string Description, string TotalProduct)
        {
            CommonDA myCommonDa = new CommonDA();
            SpeedInvoiceAndroidDATA speedInvoiceData = new SpeedInvoiceAndroidDATA();

            string startDateShamsi = myCommonDa.MiladiToShamsi(DateTime.Now);
            speedInvoiceData.SpeedInvoiceId = SpeedInvoiceId;
            speedInvoiceData.CustomerId = CustomerId;
            speedInvoiceData.InvoiceVasetehId = 0;
            speedInvoiceData.UserId = UserId;
            speedInvoiceData.StatusId = StatusId;
            speedInvoiceData.StartDate = myCommonDa.ShamsiToMiladi(startDateShamsi);
            speedInvoiceData.StartTime = myCommonDa.CurrentTimeLong();
            // Shop invoices carry no location, desk or outside-order flag, so these are fixed to
            // 0, 0 and false.
            speedInvoiceData.LocationId = 0;
            speedInvoiceData.DeskNumber = 0;
            speedInvoiceData.Outer_Order = false;
            Decimal Result;
            Result = new decimal();
            Decimal.TryParse(SubTotalPrice, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
            decimal SubTotalPrice1 = Result;

            Result = new decimal();
            Decimal.TryParse(TotalCharge, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
            decimal TotalCharge1 = Result;

            Result = new decimal();
            Decimal.TryParse(TotalDiscount, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
            decimal TotalDiscount1 = Result;

            // FNaghd = subtotal + charge − discount, e.g. 50000 + 0 − 2000 = 48000; the other
            // payment fields and the card bank account are zeroed.
            speedInvoiceData.FNaghd = SubTotalPrice1 + TotalCharge1 - TotalDiscount1;
            speedInvoiceData.FNesieh = 0;
            speedInvoiceData.Fcart = 0;
            speedInvoiceData.BankAccountIdForCart = 0;

            speedInvoiceData.SubTotalPrice = SubTotalPrice1;
            speedInvoiceData.TotalCharge = TotalCharge1;
            speedInvoiceData.TotalDiscount = TotalDiscount1;


            Result = new decimal();
            Decimal.TryParse(TotalPrice, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
            speedInvoiceData.TotalPrice = Result;

            speedInvoiceData.Description = Description;
            Result = new decimal();
            Decimal.TryParse(TotalProduct, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
            speedInvoiceData.TotalProduct = Result;
            speedInvoiceData.SaveFlag = false;
            // Type 'S' and SaveFlag false, as in InsertInvoiceMarket.
            speedInvoiceData.InvoiceType = 'S';
            speedInvoiceData.ShiftId = 0;
            SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
            mySpeedInvoiceDa.UpdateForAndroidByDapper(speedInvoiceData);


        }
        #endregion
        #region RestEdited


        /// <summary>
        /// Stores one edited line of an invoice in the temporary edit table, together with copies
        /// of header details (customer, user, location, desk), so an edit slip can be printed from
        /// these rows alone.
        /// </summary>
        [WebMethod]
        public void InsertRestEditedTMP(int SpeedInvoiceId,int TitleId,
           string TitleName,
           int ProductId,
           string ProductName,
           decimal Few,
           string Description,
           string LocationName,
           int FewGuest,
           string CustomerName,
           string UserName,
           string ItemDescription,
           decimal DeskNumber,
           int PlaceId,
           bool Outer_Order,int KitchenId)
        {
            // Non-positive invoice ids are ignored without error, so a failed header insert that
            // returned 0 writes no temporary rows.
            if (SpeedInvoiceId > 0)
            {
                
                    CommonDA myCommonDa = new CommonDA();
                    RestEditedTMPDATA data = new RestEditedTMPDATA();

                    // The edit time is the server's current date and time, taken the same way as
                    // for invoice headers.
                    string startDateShamsi = myCommonDa.MiladiToShamsi(DateTime.Now);
                    data.SpeedInvoiceId = SpeedInvoiceId;
                    data.TitleId = TitleId;
                    data.TitleName = TitleName;
                    data.ProductId = ProductId;
                    data.ProductName = ProductName;
                    data.Few = Few;
                    data.Description = Description;
                    data.LocationName = LocationName;
                    data.FewGuest = FewGuest;
                    data.StartDate = myCommonDa.ShamsiToMiladi(startDateShamsi);
                    data.StartTime = myCommonDa.CurrentTimeLong();
                    data.CustomerName = CustomerName;
                    data.UserName = UserName;
                    data.ItemDescription = ItemDescription;
                    data.DeskNumber = DeskNumber;
                    data.PlaceId = PlaceId;
                    data.Outer_Order = Outer_Order;
                    data.KitchenId = KitchenId;

                    RestEditedTMPDA myRestEditedTmpDa = new RestEditedTMPDA();
                    myRestEditedTmpDa.InsertByDapper(data);

                
            }

        }

        /// <summary>
        /// Removes the temporary edit rows stored under this invoice id; nothing else is touched in
        /// this class.
        /// </summary>
        [WebMethod]
        public void DeleteRestEditedTMP(int SpeedInvoiceId)
        {
            RestEditedTMPDA myRestEditedTmpDa = new RestEditedTMPDA();
            myRestEditedTmpDa.DeleteByDapper(SpeedInvoiceId);
        }
        #endregion


        #region Insert InvoiceMarket

        /// <summary>
        /// Creates a shop invoice ('S') and returns its id, or 0 when UserId is not positive; all
        /// payment goes to FNaghd, and location and desk are not set.
        /// </summary>
        [WebMethod]
        public int InsertInvoiceMarket(int CustomerId,int UserId,int StatusId
            ,string SubTotalPrice,string TotalCharge,string TotalDiscount,string TotalPrice,string Description,string TotalProduct)
        {
            int lastId = 0;
            // Same UserId guard as InsertInvoiceRest: non-positive ids return 0 and write nothing.
            if (UserId > 0)
            {
                CommonDA myCommonDa = new CommonDA();
                SpeedInvoiceAndroidDATA speedInvoiceData = new SpeedInvoiceAndroidDATA();

                string startDateShamsi = myCommonDa.MiladiToShamsi(DateTime.Now);
                speedInvoiceData.CustomerId = CustomerId;
                speedInvoiceData.InvoiceVasetehId = 0;
                speedInvoiceData.UserId = UserId;
                speedInvoiceData.StatusId = StatusId;
                speedInvoiceData.StartDate = myCommonDa.ShamsiToMiladi(startDateShamsi);
                speedInvoiceData.StartTime = myCommonDa.CurrentTimeLong();
                

                Decimal Result;
                Result = new decimal();
                Decimal.TryParse(SubTotalPrice, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceData.SubTotalPrice = Result;

                Result = new decimal();
                Decimal.TryParse(TotalCharge, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceData.TotalCharge = Result;

                Result = new decimal();
                Decimal.TryParse(TotalDiscount, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceData.TotalDiscount = Result;


                Result = new decimal();
                Decimal.TryParse(TotalPrice, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceData.TotalPrice = Result;

                Result = new decimal();
                Decimal.TryParse(TotalProduct, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceData.TotalProduct = Result;

                // The cash amount is built as subtotal + charge − discount, turned into text with
                // the current culture and read back with the invariant culture before being
                // stored; 40000 + 5000 − 1000 gives 44000.
                string TempSubTotalPrice = Convert.ToString(speedInvoiceData.SubTotalPrice + speedInvoiceData.TotalCharge - speedInvoiceData.TotalDiscount);
                Result = new decimal();
                Decimal.TryParse(TempSubTotalPrice, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);

                // FNaghd takes the whole amount; FNesieh, Fcart and the card bank account are
                // zeroed.
                speedInvoiceData.FNaghd = Result;
                speedInvoiceData.FNesieh = 0;
                speedInvoiceData.Fcart = 0;
                speedInvoiceData.BankAccountIdForCart = 0;



                speedInvoiceData.Description = Description;
                speedInvoiceData.SaveFlag = false;
                speedInvoiceData.InvoiceType = 'S';
                speedInvoiceData.ShiftId = 0;
                SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
                lastId = mySpeedInvoiceDa.InsertForAndroidByDapper(speedInvoiceData);

            }

            return lastId;
        }

        #endregion


        #region Delete SpeedInvoice

        /// <summary>
        /// Returns the data layer's result string unchanged.
        /// </summary>
        [WebMethod]
        public string DeleteSpeedInvoice(int SpeedInvoiceId)
        {
            string result = "";
            SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
            result = mySpeedInvoiceDa.Delete(SpeedInvoiceId);
            return result;
        }
        #endregion

        #region Change Location of SpeedInvoice

        /// <summary>
        /// Moves an invoice to another location and desk and returns the data layer's message;
        /// DeskNumber is an int here, while invoice inserts and updates take a decimal.
        /// </summary>
        [WebMethod]
        public string ChangeLocationOfSpeedInvoice(int SpeedInvoiceId, int LocationId,int DeskNumber)
        {
            string result = "";
            SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
            result = mySpeedInvoiceDa.ChangeLocationOfSpeedInvoice(SpeedInvoiceId, LocationId,DeskNumber);
            return result;
        }



        #endregion

        #endregion

        #region SpeedInvoiceAdjustment

        /// <summary>
        /// Removes the adjustments stored for this invoice id through
        /// SpeedInvoiceAdjustmentDA.Delete.
        /// </summary>
        [WebMethod]
        public void DeleteInvoiceAdjustment(int SpeedInvoiceId)
        {
            SpeedInvoiceAdjustmentDA mySpeedInvoiceAdjustmentDa = new SpeedInvoiceAdjustmentDA();
            mySpeedInvoiceAdjustmentDa.Delete(SpeedInvoiceId);
        }
        #endregion

        #region SpeedInvoiceItem


        /// <summary>
        /// Removes the items stored for this invoice id through SpeedInvoiceItemDA.Delete.
        /// </summary>
        [WebMethod]
        public void DeleteInvoiceItem(int SpeedInvoiceId)
        {
            SpeedInvoiceItemDA mySpeedInvoiceItemDa = new SpeedInvoiceItemDA();
            mySpeedInvoiceItemDa.Delete(SpeedInvoiceId);
        }

        /// <summary>
        /// Adds one restaurant item with quantity, kitchen routing and description only; no price
        /// fields are set here, unlike InsertInvoiceItemSZZT.
        /// </summary>
        [WebMethod]
        public void InsertInvoiceItem(int SpeedInvoiceId, int AnbarId, int ProductId,decimal Few, string Description,int KitchenId,int OtherKitchen)
        {
            // Calls with a non-positive invoice id are ignored, so items are not written for a
            // header whose insert returned 0.
            if(SpeedInvoiceId>0)
            {
                SpeedInvoiceItemAndroidDATA speedInvoiceItemData=new SpeedInvoiceItemAndroidDATA();
                speedInvoiceItemData.SpeedInvoiceId = SpeedInvoiceId;
                speedInvoiceItemData.AnbarId = AnbarId;
                speedInvoiceItemData.ProductId = ProductId;
                speedInvoiceItemData.Few = Few;
                speedInvoiceItemData.Description = Description;
                speedInvoiceItemData.KitchenId = KitchenId;
                speedInvoiceItemData.OtherKitchen = OtherKitchen;
                

                SpeedInvoiceItemDA mySpeedInvoiceItemDa = new SpeedInvoiceItemDA();
                mySpeedInvoiceItemDa.InsertForAndroidByDapper(speedInvoiceItemData);
            }
        }

        #endregion






        #region SpeedInvoiceAdjustment

        /// <summary>
        /// Adds one adjustment line to an invoice from client values; BaseValue and Amount arrive
        /// as invariant-culture text.
        /// </summary>
        [WebMethod]
        public void InsertInvoiceAdjustment(int SpeedInvoiceId, int AdjustmentId, bool IsPercent, string BaseValue, string Amount, string CommentLine)
        {
            if(SpeedInvoiceId>0)
            {
                SpeedInvoiceAdjustmentDATA speedInvoiceAdjustmentData = new SpeedInvoiceAdjustmentDATA();
                speedInvoiceAdjustmentData.SpeedInvoiceId = SpeedInvoiceId;
                speedInvoiceAdjustmentData.AdjustmentId = AdjustmentId;
                speedInvoiceAdjustmentData.Ispercent = IsPercent;

                // TryParse sets Result to zero on failure, so reusing the variable for Amount
                // below cannot carry over BaseValue's number.
                decimal Result = new decimal();
                Decimal.TryParse(BaseValue, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceAdjustmentData.BaseValue = Result;
                // Amount is stored as sent and is not recomputed from BaseValue and IsPercent.
                Decimal.TryParse(Amount, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceAdjustmentData.Amount = Result;
                speedInvoiceAdjustmentData.CommentLine = CommentLine;

                SpeedInvoiceAdjustmentDA mySpeedInvoiceAdjustmentDa = new SpeedInvoiceAdjustmentDA();
                mySpeedInvoiceAdjustmentDa.InsertForAndroidByDapper(speedInvoiceAdjustmentData);
            }
        }
        #endregion

        #region SpeedInvoiceVasetehCs
        /// <summary>
        /// Adds one intermediary row to an invoice; the percentage, price and commission value all
        /// come from the client as text.
        /// </summary>
        [WebMethod]
        public void InsertSpeedInvoiceVaseteh(int SpeedInvoiceId, int SanadId, int VasetehId, string Darsad_Porsant, string Price, string Value_Porsant)
        {
            if (SpeedInvoiceId > 0)
            {
                SpeedInvoiceVasetehDATA speedInvoiceVasetehData = new SpeedInvoiceVasetehDATA();
                speedInvoiceVasetehData.SpeedInvoiceId = SpeedInvoiceId;
                speedInvoiceVasetehData.SanadId = SanadId;
                speedInvoiceVasetehData.VasetehId = VasetehId;

                // The three numbers are parsed one after another into the same variable; each
                // failed parse writes 0, so "10", "" and "5000" give 10, 0 and 5000.
                decimal Result = new decimal();
                Decimal.TryParse(Darsad_Porsant, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceVasetehData.Darsad_Porsant = Result;
                Decimal.TryParse(Price, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceVasetehData.Price = Result;
                Decimal.TryParse(Value_Porsant, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceVasetehData.Value_Porsant = Result;

                SpeedInvoiceVasetehDA speedInvoiceVasetehDA = new SpeedInvoiceVasetehDA();
                speedInvoiceVasetehDA.InsertSpeedInvoiceVaseteh(speedInvoiceVasetehData);
            }
        }

        #endregion

        #region Kitchen

        /// <summary>
        /// Whole kitchen list; printing looks kitchens up one by one through
        /// KitchenDA.GetByIdByDapper.
        /// </summary>
        [WebMethod]
        public List<KitchenDATA> FindAllKitchen()
        {
            KitchenDA myKitchenDa = new KitchenDA();
            return myKitchenDa.FindAllKitchenByDapper();
        }
        #endregion

        #region RestInvoiceLocation

        /// <summary>
        /// Whole location list; FindLocationById returns one location.
        /// </summary>
        [WebMethod]
        public List<RestInvoiceLocationDATA> FindAllLocation()
        {
            RestInvoiceLocationDA myRestInvoiceLocationDa = new RestInvoiceLocationDA();
            return myRestInvoiceLocationDa.FindAllLocationByDapper();
        }
        #endregion

        #region Anbar

        /// <summary>
        /// Whole store list.
        /// </summary>
        [WebMethod]
        public List<AnbarDATA> FindAllAnbar()
        {
            AnbarDA myAnbarDa = new AnbarDA();
            return myAnbarDa.FindAllAnbarByDapper();
        }
        #endregion

        #region BankAccounts

        /// <summary>
        /// Criteria passes through to BankAccountsDA unchanged.
        /// </summary>
        [WebMethod]
        public List<BankAccountsDATA> FindAllBankAccounts(string Criteria)
        {
            BankAccountsDA myBankAccountsDa=new BankAccountsDA();
            return myBankAccountsDa.FindAllBankAccounts(Criteria);
        }
        #endregion

        #region Banks

        /// <summary>
        /// Whole bank list.
        /// </summary>
        [WebMethod]
        public List<BanksDATA> FindAllBanks()
        {
            BanksDA myBanksDa=new BanksDA();
            return myBanksDa.FindAllBanks();
        }
        #endregion

        #region SellType

        /// <summary>
        /// Whole sell-type list, separate from the Criteria-based FindAllPro_SellType.
        /// </summary>
        [WebMethod]
        public List<SellTypeDATA> FindAllSellType()
        {
            SellTypeDA mySellTypeDa=new SellTypeDA();
            return mySellTypeDa.FindAllSellType();
        }
        #endregion

        #region SpeedInvoiceItemSZZT

        /// <summary>
        /// Adds one invoice item with every money value calculated by the client; nothing is
        /// recomputed here, so the stored line is exactly the parsed input.
        /// </summary>
        [WebMethod]
        public void InsertInvoiceItemSZZT(int SpeedInvoiceId, int AnbarId, int ProductId,
            string Few, string Price, string Description, int KitchenId,
            int OtherKitchen, string Maliat, string Avarez, string DiscountPercent, string DiscountValue,
            string SubTotalPrice, string TotalPrice)
        {
            if (SpeedInvoiceId > 0)
            {
                SpeedInvoiceItemAndroidDATA speedInvoiceItemData = new SpeedInvoiceItemAndroidDATA();
                speedInvoiceItemData.SpeedInvoiceId = SpeedInvoiceId;
                speedInvoiceItemData.AnbarId = AnbarId;
                speedInvoiceItemData.ProductId = ProductId;
                // Each text field is parsed with the invariant culture; an unparseable field is
                // stored as 0, so a missing TotalPrice makes the line total 0 even when the other
                // fields are filled.
                Decimal Result = new decimal();
                Decimal.TryParse(Few, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceItemData.Few = Result;

                Result = new decimal();
                Decimal.TryParse(Price, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceItemData.Price = Result;
                speedInvoiceItemData.Description = Description;
                speedInvoiceItemData.KitchenId = KitchenId;
                speedInvoiceItemData.OtherKitchen = OtherKitchen;
                Result = new decimal();
                Decimal.TryParse(Maliat, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceItemData.Maliat = Result;

                Result = new decimal();
                Decimal.TryParse(Avarez, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceItemData.Avarez = Result;

                Result = new decimal();
                Decimal.TryParse(DiscountPercent, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceItemData.DiscountPercent = Result;

                Result = new decimal();
                Decimal.TryParse(DiscountValue, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceItemData.DiscountValue = Result;

                Result = new decimal();
                Decimal.TryParse(SubTotalPrice, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceItemData.SubTotalPrice = Result;

                Result = new decimal();
                Decimal.TryParse(TotalPrice, NumberStyles.Any, CultureInfo.InvariantCulture, out Result);
                speedInvoiceItemData.TotalPrice = Result;

                // Same insert call as InsertInvoiceItem, with the price, tax and discount fields
                // now filled in.
                SpeedInvoiceItemDA mySpeedInvoiceItemDa = new SpeedInvoiceItemDA();
                mySpeedInvoiceItemDa.InsertForAndroidByDapper(speedInvoiceItemData);
            }
        }
        #endregion

        #region Software Setting
        /// <summary>
        /// Returns one location by id.
        /// </summary>
        [WebMethod]
        public RestInvoiceLocationDATA FindLocationById(int Location_Id)
        {
            RestInvoiceLocationDA myRestInvoiceLocationDa = new RestInvoiceLocationDA();
            return myRestInvoiceLocationDa.GetByIdByDapper(Location_Id);
        }

        /// <summary>
        /// Settings are read from three stores: SoftwareSettingDA by name alone, MyPcDefaultDA by
        /// name with a per-machine key decided in the data layer, and SetupNetDA by user and name;
        /// this reads an int from the first.
        /// </summary>
        [WebMethod]
        public int GetSettingIdByName(string Setup1Name)
        {
            SoftwareSettingDA mySoftwareSettingDa = new SoftwareSettingDA();
            return mySoftwareSettingDa.GetIdByNameByDapper(Setup1Name);
        }

        /// <summary>
        /// Int from the MyPcDefault store.
        /// </summary>
        [WebMethod]
        public int GetIdFromServerByName(string Name)
        {
            MyPcDefaultDA myPcDefaultDa = new MyPcDefaultDA();
            return myPcDefaultDa.GetIdFromServerByNameByDapper(Name);
        }

        /// <summary>
        /// Bool from the SoftwareSetting store.
        /// </summary>
        [WebMethod]
        public bool GetSettingBoolByName(string Setup1Name)
        {
            SoftwareSettingDA mySoftwareSettingDa = new SoftwareSettingDA();
            return mySoftwareSettingDa.GetBoolByNameByDapper(Setup1Name);
        }

        /// <summary>
        /// Bool from the MyPcDefault store.
        /// </summary>
        [WebMethod]
        public bool GetBoolFromServerByName(string Name)
        {
            MyPcDefaultDA myPcDefaultDa = new MyPcDefaultDA();
            return myPcDefaultDa.GetBoolFromServerByNameByDapper(Name);
        }

        /// <summary>
        /// String from the SoftwareSetting store.
        /// </summary>
        [WebMethod]
        public string GetSettingByName(string Setup1Name)
        {
            SoftwareSettingDA mySoftwareSettingDa = new SoftwareSettingDA();
            return mySoftwareSettingDa.GetStringByNameByDapper(Setup1Name);
        }

        /// <summary>
        /// Per-user string from the SetupNet store.
        /// </summary>
        [WebMethod]
        public string GetSettingByNameSetupNet(int UserId, string Setup1Name)
        {
            SetupNetDA mySetupNetDa = new SetupNetDA();
            return mySetupNetDa.GetStringByNameByDapper(UserId, Setup1Name);
        }

        /// <summary>
        /// String from the MyPcDefault store.
        /// </summary>
        [WebMethod]
        public string GetStringFromServerByName(string Name)
        {
            MyPcDefaultDA myPcDefaultDa = new MyPcDefaultDA();
            return myPcDefaultDa.GetStringFromServerByNameByDapper(Name);
        }


        #endregion

        #region Adjustment
        /// <summary>
        /// One adjustment by id.
        /// </summary>
        [WebMethod]
        public AdjustmentDATA GetAdjustmentById(int Adjustment_Id)
        {
            AdjustmentDA myAdjustmentDa = new AdjustmentDA();
            return myAdjustmentDa.GetByIdByDapper(Adjustment_Id);
        }
       
        #endregion

        #region Products

        /// <summary>
        /// GetmyProduct and GetmyProductById make the same call; both exist as separate SOAP
        /// operations.
        /// </summary>
        [WebMethod]
        public ProductData GetmyProduct(int Product_ID)
        {
            ProductDA myProductDa = new ProductDA();
            return myProductDa.GetByIdByDapper(Product_ID);
        }

        /// <summary>
        /// Same lookup as GetmyProduct under a different parameter name.
        /// </summary>
        [WebMethod]
        public ProductData GetmyProductById(int ProductId)
        {
            ProductDA myProductDa = new ProductDA();
            return myProductDa.GetByIdByDapper(ProductId);
        }
        /// <summary>
        /// Returns the quantity on hand for one product in one store, as the data layer computes
        /// it.
        /// </summary>
        [WebMethod]
        public decimal GetRealExistOfProductInAnbar(int AnbarId,int ProductId)
        {
            decimal RealExist = 0;
            Product_AnbarDA myProduct_AnbarDa = new Product_AnbarDA();
            RealExist = myProduct_AnbarDa.GetRealExistOfProductInAnbarByDapper(AnbarId, ProductId);
            return RealExist;
        }

        /// <summary>
        /// Lookup by the main product code.
        /// </summary>
        [WebMethod]
        public ProductData GetmyProductByCode(string ProductCode)
        {
            ProductDA myProductDa = new ProductDA();
            return myProductDa.GetByCodeByDapper(ProductCode);
        }

        /// <summary>
        /// Lookup by the product's technical code.
        /// </summary>
        [WebMethod]
        public ProductData GetmyProductByFanniCode(string ProductFanniCode)
        {
            ProductDA myProductDa=new ProductDA();
            return myProductDa.GetByFanniCodeByDapper(ProductFanniCode);
        }

        /// <summary>
        /// Partial-name search; Criteria is the partial text handed to the data layer.
        /// </summary>
        [WebMethod]
        public List<ProductData> GetmyProductListByPartioalName(string Criteria)
        {
            ProductDA myProductDa = new ProductDA();
            return myProductDa.GetmyProductListByPartioalNameByDapper(Criteria);
        }
        
        /// <summary>
        /// Partial-name search through a separate query used for stock counts.
        /// </summary>
        [WebMethod]
        public List<ProductData> GetmyProductListByPartioalNameForAnbargardani(string Criteria)
        {
            ProductDA myProductDa = new ProductDA();
            return myProductDa.GetmyProductListByPartioalNameForAnbargardaniByDapper(Criteria);
        }

        /// <summary>
        /// Resolves a code through ProductCodeDA, which is separate from the main product code
        /// lookup.
        /// </summary>
        [WebMethod]
        public ProductCodeDATA GetProductByOtherCode(string ProductCode)
        {
            ProductCodeDA myProductCodeDa = new ProductCodeDA();
            return myProductCodeDa.GetByCodeByDapper(ProductCode);
        }

        #endregion

        #region Room
        /// <summary>
        /// Whole room list.
        /// </summary>
        [WebMethod]
        public List<RoomDATA> GetAllRoom()
        {
            RoomDA myRoomDa=new RoomDA();
            return myRoomDa.GetAllRoomByDapper();
        }
        #endregion

        #region UOM

        /// <summary>
        /// One unit of measure by id.
        /// </summary>
        [WebMethod]
        public UOMDATA UOMGetById(int UOM_Id)
        {
            UOMDA myUOMDa=new UOMDA();
            return myUOMDa.GetByIdByDapper(UOM_Id);
        }
        #endregion

        #region Pro_UOM

        /// <summary>
        /// One product-unit row by code.
        /// </summary>
        [WebMethod]
        public Pro_UOMDATA ProUOMGetByCode(string ProCode)
        {
            Pro_UOMDA myPro_UomDa = new Pro_UOMDA();
            return myPro_UomDa.GetByCodeByDapper(ProCode);
        }
        #endregion

        #region Product_Anbar

        /// <summary>
        /// One product-in-store row by its own id.
        /// </summary>
        [WebMethod]
        public Product_AnbarDATA GetmyProductAnbar(int Product_AnbarID)
        {
            Product_AnbarDA myProduct_AnbarDa = new Product_AnbarDA();
            return myProduct_AnbarDa.GetByIdByDapper(Product_AnbarID);
        }

        /// <summary>
        /// One product-in-store row by the store and product pair.
        /// </summary>
        [WebMethod]
        public Product_AnbarDATA GetmyProductByAnbarIdProductId(int AnbarId, int ProductId)
        {
            Product_AnbarDA myProduct_AnbarDa = new Product_AnbarDA();
            return myProduct_AnbarDa.GetByAnbarIdProductIdByDapper(AnbarId, ProductId);
        }
        #endregion

        #region User
        /// <summary>
        /// GetAllUser and FindAllUser both take Criteria but go through different UserDA queries.
        /// </summary>
        [WebMethod]
        public List<UserDATA> GetAllUser(string Criteria)
        {
            UserDA myUserDa=new UserDA();
            return myUserDa.GetAllUserByDapper(Criteria);
        }

       
        #endregion

        #region RemotePrinter
        /// <summary>
        /// Remote printers matching Criteria; the print operations look one up by id with
        /// GetRemotePrinterByIdByDapper.
        /// </summary>
        [WebMethod]
        public List<RemotePrinterDATA> GetAllRemotePrinter(string Criteria)
        {
            RemotePrinterDA myRemotePrinterDa = new RemotePrinterDA();
            return myRemotePrinterDa.GetAllRemotePrinterByDapper(Criteria);
        }
        #endregion

        #region Room

        /// <summary>
        /// One room by its number text.
        /// </summary>
        [WebMethod]
        public RoomDATA GetRoomByRoomNumber(string RoomNumber)
        {
            RoomDA myRoomDa = new RoomDA();
            return myRoomDa.GetRoomByRoomNumberByDapper(RoomNumber);
        }
        #endregion

        #region Room_Customer
        /// <summary>
        /// One room-customer row by id.
        /// </summary>
        [WebMethod]
        public Room_CustomerDATA GetRoom_CustomerByRoom_CustomerId(int Room_CustomerId)
        {
            Room_CustomerDA myRoom_CustomerDa=new Room_CustomerDA();
            return myRoom_CustomerDa.GetRoom_CustomerByRoom_CustomerIdByDapper(Room_CustomerId);
        }
        #endregion

        #region User
        /// <summary>
        /// One user by id.
        /// </summary>
        [WebMethod]
        public UserDATA GetUserById(int UserId)
        {
            UserDA myUserDa = new UserDA();
            return myUserDa.GetUserByIdByDapper(UserId);
        }

        /// <summary>
        /// See GetAllUser; this is the other query path.
        /// </summary>
        [WebMethod]
        public List<UserDATA> FindAllUser(string Criteria)
        {
            UserDA myUserDa = new UserDA();
            return myUserDa.FindAllUser(Criteria);
        }
        #endregion

        #region RemotePrinter

        /// <summary>
        /// One remote printer by id; the print operations make the same call to learn the printer
        /// name and copy count.
        /// </summary>
        [WebMethod]
        public RemotePrinterDATA GetRemotePrinterById(int RemotePrinterId)
        {
            RemotePrinterDA myRemotePrinterDa = new RemotePrinterDA();
            return myRemotePrinterDa.GetRemotePrinterByIdByDapper(RemotePrinterId);
        }
        #endregion

        #region RestInvoiceCommentMenu

        /// <summary>
        /// Comment menus as DTOs, filtered by Criteria.
        /// </summary>
        [WebMethod]
        public List<RestInvoiceCommentMenuDTO> RestInvoiceCommentMenuFindDTO(string Criteria)
        {
            RestInvoiceCommentMenuDA myRestInvoiceCommentMenuDa = new RestInvoiceCommentMenuDA();
            return myRestInvoiceCommentMenuDa.FindDTOByDapper(Criteria);
        }
        #endregion

        #region RestInvoiceCommentMenuItem

        /// <summary>
        /// Comment menu items as DTOs, filtered by Criteria.
        /// </summary>
        [WebMethod]
        public List<RestInvoiceCommentMenuItemDTO> RestInvoiceCommentMenuItemFindDTO(string Criteria)
        {
            RestInvoiceCommentMenuItemDA myRestInvoiceCommentMenuItemDa = new RestInvoiceCommentMenuItemDA();
            return myRestInvoiceCommentMenuItemDa.FindDTOByDapper(Criteria);
        }
        #endregion







        #region ProductMenu

        /// <summary>
        /// Product menus as DTOs, filtered by Criteria.
        /// </summary>
        [WebMethod]
        public List<ProductMenuDTO> ProductMenuFindDTO(string Criteria)
        {
            ProductMenuDA myProductMenuDa = new ProductMenuDA();
            return myProductMenuDa.FindDTOByDapper(Criteria);
        }
        #endregion

        #region Product_Menu_Item

        /// <summary>
        /// Product menu items as DTOs, filtered by Criteria.
        /// </summary>
        [WebMethod]
        public List<ProductMenuItemDTO> ProductMenuItemFindDTO(string Criteria)
        {
            ProductMenuItemDA myProductMenuItemDa = new ProductMenuItemDA();
            return myProductMenuItemDa.FindDTOByDapper(Criteria);
        }



        #endregion











        #region Encryption

        /// <summary>
        /// Symmetric block encryption of a byte array with the given key and IV; the output length
        /// is the input length rounded up to the next whole 16-byte block, with a full extra block
        /// when the input is already a multiple of 16.
        /// </summary>
        public byte[] EncryptArray(byte[] clearData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            // Rijndael.Create uses a 128-bit block, CBC mode and PKCS7 padding by default, so the
            // IV must be 16 bytes and the key 16, 24 or 32 bytes.
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            // The CryptoStream writes ciphertext into the MemoryStream as plaintext is written
            // into it.
            CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(clearData, 0, clearData.Length);
            // Closing flushes the final padded block; reading the MemoryStream before Close would
            // return the ciphertext without its last block.
            cs.Close();
            byte[] encryptedData = ms.ToArray();

            return encryptedData;
        }


        /// <summary>
        /// Encrypts text with a key and IV derived from Password and returns base64; Decrypt
        /// reverses it only with the same password.
        /// </summary>
        [WebMethod]
        public string Encrypt(string clearText, string Password)
        {
            // Encoding.Unicode is UTF-16 little-endian, two bytes per basic character: "ab"
            // becomes 4 bytes, one padded 16-byte block, and 24 base64 characters.
            byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);
            // The deriver turns the password and a fixed salt into a byte stream.
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, System.Text.Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
            // Key and IV are two consecutive GetBytes calls on the same deriver, 32 bytes then 16;
            // Decrypt repeats that order, and changing it would produce different bytes and make
            // older ciphertexts undecryptable.
            byte[] encryptedData = EncryptArray(clearBytes, pdb.GetBytes(32), pdb.GetBytes(16));
            // Base64 keeps the binary ciphertext safe to carry as SOAP text.
            return Convert.ToBase64String(encryptedData);
        }

        /// <summary>
        /// Reverse of EncryptArray; the key and IV must be the exact ones used to encrypt.
        /// </summary>
        public byte[] DecryptArray(byte[] cipherData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(cipherData, 0, cipherData.Length);
            // The padding check happens when the final block is flushed, so a wrong key or damaged
            // data usually raises CryptographicException here rather than returning garbage.
            cs.Close();
            byte[] decryptedData = ms.ToArray();

            return decryptedData;
        }

        /// <summary>
        /// Reverses Encrypt: base64 text and the same password give back the original string.
        /// </summary>
        [WebMethod]
        public string Decrypt(string cipherText, string Password)
        {
            // Text that is not valid base64 throws FormatException before any decryption.
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, System.Text.Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));

            byte[] decryptedData = DecryptArray(cipherBytes, pdb.GetBytes(32), pdb.GetBytes(16));

            // Must use the same Unicode encoding as Encrypt; reading the bytes with another
            // encoding would turn "ab" into different characters.
            return System.Text.Encoding.Unicode.GetString(decryptedData);
        }


        #endregion




        /// <summary>
        /// Prints a ticket with id, guest count, time, user and a line from KalamDA on a remote
        /// printer, using either a stored design chosen for this host or a default Belit.mrt file;
        /// an unknown printer, zero copies or a missing stored design ends the call without
        /// printing.
        /// </summary>
        [WebMethod]
        public void BelitPrint(int BelitId, int RemotePrinterId, string UserName, int Few)
        {

            MyPcDefaultDA myPcDefaultDa = new MyPcDefaultDA();
            SoftwareSettingDA mySoftwareSettingDa = new SoftwareSettingDA();
            CommonDA myCommonDa = new CommonDA();
            KalamDA myKalamDa = new KalamDA();
            StiUserReportDA myStiUserReport = new StiUserReportDA();
            RemotePrinterDA myRemotePrinterDa = new RemotePrinterDA();

            
            // Requires the ServerName app setting: if it is missing, ToLower throws before any
            // print work.
            string ServerName = ConfigurationManager.AppSettings["ServerName"].ToLower();
            
            // The printer record provides both the target name and the copy count.
            RemotePrinterDATA myRemotePrinter = myRemotePrinterDa.GetRemotePrinterByIdByDapper(RemotePrinterId);
            if (myRemotePrinter == null)
            {
                return;
            }
            
            // A copy count of 0 turns printing off for this printer; the call returns without
            // error.
            if (myRemotePrinter.FewPrint == 0)
            {
                return;
            }
            // From here on the request thread uses fa-IR with the changes below; this affects
            // every later culture-sensitive format and parse on the thread, including the report's
            // own formatting.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fa-IR");
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Forces '.' as the decimal separator regardless of the fa-IR default.
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator = ".";
            // Default precision 6 for the N format: 1.5 formatted with {0:N} gives "1.500000".
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalDigits = 6;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyNegativePattern = 4;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = 4;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.DigitSubstitution = System.Globalization.DigitShapes.NativeNational;
            // NumberNegativePattern is assigned twice; this later value 1 is the one in effect.
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = 1;
            // License
            Stimulsoft.Base.StiLicense.Key = "STIMULSOFT_LICENSE_KEY_PLACEHOLDER";
            // PagePainting is a static event, so removing the handler before adding it keeps
            // exactly one subscription no matter how many print calls ran before.
            Stimulsoft.Report.Components.StiPage.PagePainting -= StiPage_PagePainting;
            Stimulsoft.Report.Components.StiPage.PagePainting += StiPage_PagePainting;

            #region چاپ گزارش بر اساس دیفالت
            
            // The design name is read per machine, keyed by this server's lowercased DNS host
            // name, not by the ServerName setting.
            string ReportName = myPcDefaultDa.GetStringByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "Belit_RepDefaultName");
            // Stops the report designer from asking to save, so no prompt can block the server
            // thread.
            Stimulsoft.Report.Design.StiDesigner.DontAskSaveReport = true;
            // SafeFarsiStr normalises the default-design label so it can be compared with the
            // stored name.
            string DefaultRepName = myCommonDa.SafeFarsiStr("طرح پیش فرض");
            // An empty name or the default label chooses the file-based default design; any other
            // name is looked up among stored designs in the "Belit" group.
            if (ReportName != "" && ReportName != DefaultRepName)
            {
                StiUserReportDATA sti = myStiUserReport.GetByReportNameByDapper("Belit", ReportName);
                // A named design that no longer exists ends the call silently rather than falling
                // back to the default file.
                if (sti == null)
                {
                    return;
                }
                Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
                
                report.Load(sti.StiReportFileStream);
                // The ticket id is appended to the fixed Persian report name.
                report.ReportName = " بلیط شماره " + BelitId;

                report.PrinterSettings.PrinterName = myRemotePrinter.PrinterName;
                // Compiling comes before the variable assignments because the report[name] indexer
                // sets variables on the compiled report.
                report.Compile();

                string Date = myCommonDa.MiladiToShamsi(DateTime.Now);
                // These names must match variables defined in the report design; a name the design
                // lacks is not filled.
                report["BelitDate"] = Date;
                report["FewGuest"] = Few;
                report["BelitTime"] = myCommonDa.CurrentTimeLong();
                report["BelitId"] = BelitId;
                string Kalam = myKalamDa.GetKalam();
                report["Kalam"] = Kalam;
                report["UserName"] = UserName;


                // Rendering happens in memory without a progress window before printing.
                report.Render(false);
                report.Dictionary.Synchronize();

                // Print(false, copies) prints without a dialog using the printer's FewPrint as the
                // copy count.
                report.Print(false, (Int16)myRemotePrinter.FewPrint);
            }
            #endregion
            #region چاپ گزارش پیش فرض
            else
            {
                // Default-design branch: the file path is the ReportNullPath setting plus
                // "Belit.mrt", so the setting needs a trailing path separator.
                try
                {
                    Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
                    string ReportNullPath = ConfigurationManager.AppSettings["ReportNullPath"];
                    // Missing or unreadable files throw here, and the catch below rethrows.
                    report.Load(ReportNullPath + "Belit.mrt");
                    report.ReportName = " بلیط شماره " + BelitId;

                    report.PrinterSettings.PrinterName = myRemotePrinter.PrinterName;
                    report.Compile();
                    string Date = myCommonDa.MiladiToShamsi(DateTime.Now);
                    report["BelitDate"] = Date;
                    report["FewGuest"] = Few;
                    report["BelitTime"] = myCommonDa.CurrentTimeLong();
                    report["BelitId"] = BelitId;
                    string Kalam = myKalamDa.GetKalam();
                    report["Kalam"] = Kalam;
                    report["UserName"] = UserName;
                    report.Render(false);
                    report.Dictionary.Synchronize();
                    report.Print(false, (Int16)myRemotePrinter.FewPrint);
                }
                catch (Exception exp)
                {

                    // The exception is rethrown unchanged, so a failure reaches the SOAP caller as
                    // a fault.
                    throw;
                }
            }
            #endregion
        }

        /// <summary>
        /// Draws a fixed caption on every page of every report in this process, since it is
        /// attached to a static event.
        /// </summary>
        static void StiPage_PagePainting(object sender, Stimulsoft.Report.Events.StiPagePaintEventArgs e)
        {
            // Font size scales with the page zoom: 8 points at zoom 1, 16 at zoom 2, so the
            // caption keeps its place in previews and prints.
            System.Drawing.Font myFont = new System.Drawing.Font("Tahoma", 8 * (float)((Stimulsoft.Report.Components.StiPage)sender).Zoom);
            System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat();
            // Far line alignment and near alignment, with vertical right-to-left direction, put
            // the caption along one edge of the client rectangle.
            stringFormat.LineAlignment = System.Drawing.StringAlignment.Far;
            stringFormat.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat.FormatFlags =
            System.Drawing.StringFormatFlags.DirectionRightToLeft | System.Drawing.StringFormatFlags.DirectionVertical |
            System.Drawing.StringFormatFlags.NoWrap;
            e.Graphics.DrawString(" نرم افزار کهکشان پلاس ", myFont, System.Drawing.Brushes.Black, e.ClientRectangle, stringFormat);
            // The font is created for each page and disposed after drawing.
            myFont.Dispose();

        }


        #region RestInvoicePrint

        /// <summary>
        /// Prints a restaurant invoice ('D' design) on a remote printer using the invoice grid
        /// dataset; columns for optional features are removed first when the _Kit setting lacks
        /// them.
        /// </summary>
        [WebMethod]
        public void RestSpeedInvoicePrintForCustomer(int SpeedInvoiceId, bool IsFishPrint,int RemotePrinterId)
        {
            SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
            MyPcDefaultDA myPcDefaultDa = new MyPcDefaultDA();
            SoftwareSettingDA mySoftwareSettingDa = new SoftwareSettingDA();
            CommonDA myCommonDa = new CommonDA();
            StiUserReportDA myStiUserReport = new StiUserReportDA();
            RemotePrinterDA myRemotePrinterDa = new RemotePrinterDA();
           
            // _Kit is a single string checked by substring, so a feature counts as enabled if its
            // name appears anywhere in the text.
            string _Kit = mySoftwareSettingDa.GetStringByNameByDapper("_Kit");
            // Printer lookup and zero-copy exit work as in BelitPrint.
            RemotePrinterDATA myRemotePrinter = myRemotePrinterDa.GetRemotePrinterByIdByDapper(RemotePrinterId);
            if (myRemotePrinter == null)
            {
                return;
            }
            
            if (myRemotePrinter.FewPrint == 0)
            {
                return;
            }
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fa-IR");
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalDigits = 6;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyNegativePattern = 4;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = 4;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.DigitSubstitution = System.Globalization.DigitShapes.NativeNational;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = 1;
            // License
            Stimulsoft.Base.StiLicense.Key = "STIMULSOFT_LICENSE_KEY_PLACEHOLDER";
            Stimulsoft.Report.Components.StiPage.PagePainting -= StiPage_PagePainting;
            Stimulsoft.Report.Components.StiPage.PagePainting += StiPage_PagePainting;
            // The grid dataset is fetched before the culture switch matters for it; its item table
            // is named by a fixed Persian key used below.
            DataSet.speedInvoiceD_DataSet DS2 = mySpeedInvoiceDa.GetInvoiceDGridDtos(SpeedInvoiceId);
            // Without "ProductFanniCode" in _Kit the technical-code column is dropped from the
            // item table before binding.
            if (_Kit.IndexOf("ProductFanniCode") < 0)
            {
                DS2.Tables["اطلاعات اقلام فاکتور"].Columns.Remove("ProductFanniCode");
            }
            // Without "ShahreBazi" the three time columns are dropped; Columns.Remove throws if
            // the dataset lacks a named column, so the dataset must define all four.
            if (_Kit.IndexOf("ShahreBazi") < 0)
            {

                DS2.Tables["اطلاعات اقلام فاکتور"].Columns.Remove("FirstTime");
                DS2.Tables["اطلاعات اقلام فاکتور"].Columns.Remove("EndTime");
                DS2.Tables["اطلاعات اقلام فاکتور"].Columns.Remove("TimeWork");
            }
            #region چاپ گزارش بر اساس دیفالت

            // Design name key InvoiceD_RepDefaultName, read per host as in BelitPrint.
            string ReportName = myPcDefaultDa.GetStringByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "InvoiceD_RepDefaultName");
            Stimulsoft.Report.Design.StiDesigner.DontAskSaveReport = true;
            string DefaultRepName = myCommonDa.SafeFarsiStr("طرح پیش فرض");
            // Same choice between stored and default design; the stored designs are looked up in
            // the "InvoiceD" group.
            if (ReportName != "" && ReportName != DefaultRepName)
            {
                StiUserReportDATA sti = myStiUserReport.GetByReportNameByDapper("InvoiceD", ReportName);
                if (sti == null)
                {
                    return;
                }
                Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
                report.Load(sti.StiReportFileStream);
                report.ReportName = " فاکتور شماره " + SpeedInvoiceId;

                report.PrinterSettings.PrinterName = myRemotePrinter.PrinterName;
                report.Compile();

                // RegData registers the dataset under the data-source name that the design
                // expects; the name must match the one in the .mrt.
                report.RegData("جدول اطلاعات فاکتور", DS2);
                report.Render(false);
                report.Dictionary.Synchronize();
                report.Print(false, (Int16)myRemotePrinter.FewPrint);
            }
            #endregion
            #region چاپ گزارش پیش فرض
            else
            {
                // Falls back to ReportNullPath + "InvoiceD.mrt"; errors are rethrown as in
                // BelitPrint.
                try
                {
                    Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
                    string ReportNullPath = ConfigurationManager.AppSettings["ReportNullPath"];
                    report.Load(ReportNullPath + "InvoiceD.mrt");
                    report.ReportName = " فاکتور شماره " + SpeedInvoiceId;

                    report.PrinterSettings.PrinterName = myRemotePrinter.PrinterName;
                    report.Compile();

                    report.RegData("جدول اطلاعات فاکتور", DS2);
                    report.Render(false);
                    report.Dictionary.Synchronize();
                    report.Print(false, (Int16)myRemotePrinter.FewPrint);
                }
                catch (Exception exp)
                {

                    throw;
                }
            }
            #endregion
        }


        /// <summary>
        /// Prints the same invoice layout on a printer and copy count taken from machine defaults
        /// instead of a remote-printer record, and has no early exit for a zero count.
        /// </summary>
        [WebMethod]
        public void RestSpeedInvoicePrintForModir(int SpeedInvoiceId, bool IsFishPrint)
        {
            SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
            MyPcDefaultDA myPcDefaultDa = new MyPcDefaultDA();
            SoftwareSettingDA mySoftwareSettingDa = new SoftwareSettingDA();
            CommonDA myCommonDa = new CommonDA();
            StiUserReportDA myStiUserReport = new StiUserReportDA();
            RemotePrinterDA myRemotePrinterDa = new RemotePrinterDA();
            
            // ServerName must be present in app settings, as ToLower would throw otherwise.
            string ServerName = ConfigurationManager.AppSettings["ServerName"].ToLower();

            string _Kit = mySoftwareSettingDa.GetStringByNameByDapper("_Kit");
            // Printer name is keyed by the DNS host name, while the copy count on the next line is
            // keyed by the ServerName setting; the two keys can differ.
            string PrinterName = myPcDefaultDa.GetStringByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "DefaultRestModirPrinterName");
            // The copy count is read as an int under FewPrintModir.
            int FewPrint = myPcDefaultDa.GetIdByNameByDapper(ServerName, "FewPrintModir");
            
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fa-IR");
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalDigits = 6;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyNegativePattern = 4;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = 4;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.DigitSubstitution = System.Globalization.DigitShapes.NativeNational;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = 1;
            // License
            Stimulsoft.Base.StiLicense.Key = "STIMULSOFT_LICENSE_KEY_PLACEHOLDER";
            Stimulsoft.Report.Components.StiPage.PagePainting -= StiPage_PagePainting;
            Stimulsoft.Report.Components.StiPage.PagePainting += StiPage_PagePainting;
            // Same dataset and column pruning as the customer print.
            DataSet.speedInvoiceD_DataSet DS2 = mySpeedInvoiceDa.GetInvoiceDGridDtos(SpeedInvoiceId);
            if (_Kit.IndexOf("ProductFanniCode") < 0)
            {
                DS2.Tables["اطلاعات اقلام فاکتور"].Columns.Remove("ProductFanniCode");
            }
            if (_Kit.IndexOf("ShahreBazi") < 0)
            {

                DS2.Tables["اطلاعات اقلام فاکتور"].Columns.Remove("FirstTime");
                DS2.Tables["اطلاعات اقلام فاکتور"].Columns.Remove("EndTime");
                DS2.Tables["اطلاعات اقلام فاکتور"].Columns.Remove("TimeWork");
            }
            #region چاپ گزارش بر اساس دیفالت

            string ReportName = myPcDefaultDa.GetStringByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "InvoiceD_RepDefaultName");
            Stimulsoft.Report.Design.StiDesigner.DontAskSaveReport = true;
            string DefaultRepName = myCommonDa.SafeFarsiStr("طرح پیش فرض");
            if (ReportName != "" && ReportName != DefaultRepName)
            {
                StiUserReportDATA sti = myStiUserReport.GetByReportNameByDapper("InvoiceD", ReportName);
                if (sti == null)
                {
                    return;
                }
                Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
                report.Load(sti.StiReportFileStream);
                report.ReportName = " فاکتور شماره " + SpeedInvoiceId;

                // The target printer comes from the host default rather than a remote-printer id.
                report.PrinterSettings.PrinterName = PrinterName;
                report.Compile();

                report.RegData("جدول اطلاعات فاکتور", DS2);
                report.Render(false);
                report.Dictionary.Synchronize();
                report.Print(false, (Int16)FewPrint);
            }
            #endregion
            #region چاپ گزارش پیش فرض
            else
            {
                try
                {
                    Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
                    string ReportNullPath = ConfigurationManager.AppSettings["ReportNullPath"];
                    report.Load(ReportNullPath + "InvoiceD.mrt");
                    report.ReportName = " فاکتور شماره " + SpeedInvoiceId;

                    report.PrinterSettings.PrinterName = PrinterName;
                    report.Compile();

                    report.RegData("جدول اطلاعات فاکتور", DS2);
                    report.Render(false);
                    report.Dictionary.Synchronize();
                    report.Print(false, (Int16)FewPrint);
                }
                catch (Exception exp)
                {
                    
                    throw;
                }
            }
            #endregion
        }

        #endregion

        #region MarketInvoicePrint

        /// <summary>
        /// Prints a shop invoice with the 'S' dataset and design ("InvoiceS" group, InvoiceS.mrt);
        /// copies come from the remote printer's FewPrint, not from FewOfPrint.
        /// </summary>
        [WebMethod]
        public void SpeedInvoiceMarketPrintForCustomer(int SpeedInvoiceId, int FewOfPrint, bool IsFishPrint,int RemotePrinterId)
        {
            SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
            MyPcDefaultDA myPcDefaultDa = new MyPcDefaultDA();
            SoftwareSettingDA mySoftwareSettingDa = new SoftwareSettingDA();
            CommonDA myCommonDa = new CommonDA();
            StiUserReportDA myStiUserReport = new StiUserReportDA();
            RemotePrinterDA myRemotePrinterDa = new RemotePrinterDA();
          
            // Same feature-based column pruning rules as the restaurant invoice print.
            string _Kit = mySoftwareSettingDa.GetStringByNameByDapper("_Kit");
            RemotePrinterDATA myRemotePrinter = myRemotePrinterDa.GetRemotePrinterByIdByDapper(RemotePrinterId);
            if (myRemotePrinter == null)
            {
                return;
            }
            
            if (myRemotePrinter.FewPrint == 0)
            {
                return;
            }
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fa-IR");
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalDigits = 6;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyNegativePattern = 4;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = 4;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.DigitSubstitution = System.Globalization.DigitShapes.NativeNational;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = 1;
            // License
            Stimulsoft.Base.StiLicense.Key = "STIMULSOFT_LICENSE_KEY_PLACEHOLDER";
            Stimulsoft.Report.Components.StiPage.PagePainting -= StiPage_PagePainting;
            Stimulsoft.Report.Components.StiPage.PagePainting += StiPage_PagePainting;
            // The shop variant uses the S dataset from GetInvoiceSGridDtos.
            DataSet.SpeedInvoiceS_DataSet DS2 = mySpeedInvoiceDa.GetInvoiceSGridDtos(SpeedInvoiceId);
            if (_Kit.IndexOf("ProductFanniCode") < 0)
            {
                DS2.Tables["اطلاعات اقلام فاکتور"].Columns.Remove("ProductFanniCode");
            }
            if (_Kit.IndexOf("ShahreBazi") < 0)
            {

                DS2.Tables["اطلاعات اقلام فاکتور"].Columns.Remove("FirstTime");
                DS2.Tables["اطلاعات اقلام فاکتور"].Columns.Remove("EndTime");
                DS2.Tables["اطلاعات اقلام فاکتور"].Columns.Remove("TimeWork");
            }
            #region چاپ گزارش بر اساس دیفالت

            // Design name key InvoiceS_RepDefaultName, read per host.
            string ReportName = myPcDefaultDa.GetStringByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "InvoiceS_RepDefaultName");
            Stimulsoft.Report.Design.StiDesigner.DontAskSaveReport = true;
            string DefaultRepName = myCommonDa.SafeFarsiStr("طرح پیش فرض");
            if (ReportName != "" && ReportName != DefaultRepName)
            {
                StiUserReportDATA sti = myStiUserReport.GetByReportNameByDapper("InvoiceS", ReportName);
                if (sti == null)
                {
                    return;
                }
                Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
                report.Load(sti.StiReportFileStream);
                report.ReportName = " فاکتور شماره " + SpeedInvoiceId;

                report.PrinterSettings.PrinterName = myRemotePrinter.PrinterName;
                report.Compile();

                report.RegData("جدول اطلاعات فاکتور", DS2);
                report.Render(false);
                report.Dictionary.Synchronize();
                report.Print(false, (Int16)myRemotePrinter.FewPrint);
            }
            #endregion
            #region چاپ گزارش پیش فرض
            else
            {
                try
                {
                    Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
                    string ReportNullPath = ConfigurationManager.AppSettings["ReportNullPath"];
                    // Default file InvoiceS.mrt under ReportNullPath; errors are rethrown.
                    report.Load(ReportNullPath + "InvoiceS.mrt");
                    report.ReportName = " فاکتور شماره " + SpeedInvoiceId;

                    report.PrinterSettings.PrinterName = myRemotePrinter.PrinterName;
                    report.Compile();

                    report.RegData("جدول اطلاعات فاکتور", DS2);
                    report.Render(false);
                    report.Dictionary.Synchronize();
                    report.Print(false, (Int16)myRemotePrinter.FewPrint);
                }
                catch (Exception exp)
                {
                    
                    throw;
                }
            }
            #endregion
        }
        #endregion


        #region KitchenForAndroid

        /// <summary>
        /// Flattens an invoice into the kitchen dataset: one row per item with header fields
        /// repeated in each row, plus one customer row; the caller groups these rows by PlaceId and
        /// KitchenId.
        /// </summary>
        private Kitchen_DataSet GetGridKitchenDtos(SpeedInvoiceDATA myInvoicePrint)
        {
            Kitchen_DataSet DS = new Kitchen_DataSet();


            // An invoice without items gives an empty item table but still one customer row, which
            // is why callers test the item table's row count.
            for (int i = 0; i < myInvoicePrint.theSpeedInvoiceItem.Count; i++)
            {

                DataRow r1 = DS.Tables["اطلاعات فاکتور"].NewRow();
                r1["SpeedInvoiceId"] = myInvoicePrint.SpeedInvoiceId;
                r1["CustomerId"] = myInvoicePrint.CustomerId;
                // TheUser, TheLocation and each item's TheProduct and TheUOM must be loaded, or
                // these reads throw NullReferenceException.
                r1["UserName"] = myInvoicePrint.TheUser.UserName;
                r1["StartDate"] = myInvoicePrint.StartDate;
                r1["StartTime"] = myInvoicePrint.StartTime;
                r1["Description"] = myInvoicePrint.Description;
                r1["DeskNumber"] = myInvoicePrint.DeskNumber;
                r1["Outer_Order"] = myInvoicePrint.Outer_Order;
                r1["FewGuest"] = myInvoicePrint.FewGuest;
                r1["LocationName"] = myInvoicePrint.TheLocation.LocationName;
                r1["PlaceId"] = myInvoicePrint.theSpeedInvoiceItem[i].TheProduct.PlaceId;
                r1["KitchenId"] = myInvoicePrint.theSpeedInvoiceItem[i].TheProduct.KitchenId;
                // Columns the kitchen slip does not use are filled with empty text or 0 so the
                // typed dataset has no missing values.
                r1["PeikName"] = "";
                r1["ProductCode"] = myInvoicePrint.theSpeedInvoiceItem[i].ProductCode;
                r1["ProductName"] = myInvoicePrint.theSpeedInvoiceItem[i].TheProduct.ProductName;
                r1["Few"] = myInvoicePrint.theSpeedInvoiceItem[i].Few;
                r1["ItemDescription"] = myInvoicePrint.theSpeedInvoiceItem[i].Description;
                r1["UOMName"] = myInvoicePrint.theSpeedInvoiceItem[i].TheUOM.UOMName;
                r1["ProductId"] = myInvoicePrint.theSpeedInvoiceItem[i].ProductId;
                DS.Tables["اطلاعات فاکتور"].Rows.Add(r1);
            }


            // TheCustomer must be loaded on the invoice for this row.
            DataRow r = DS.Tables["اطلاعات طرف حساب"].NewRow();
            r["CustomerId"] = myInvoicePrint.CustomerId;
            r["CustomerName"] = myInvoicePrint.TheCustomer.FullName;
            r["CustomerCode"] = myInvoicePrint.TheCustomer.CustomerCode;
            // Only name, code, address and phone numbers come from the customer; the other fields
            // are fixed blanks and Mandeh is 0.
            r["AliasName"] = "";
            r["Address"] = myInvoicePrint.TheCustomer.Address;
            r["OfficeTel"] = myInvoicePrint.TheCustomer.OfficeTel;
            r["OfficeMobile"] = myInvoicePrint.TheCustomer.OfficeMobile;
            r["FaxNo"] = "";
            r["EconomicCode"] = "";
            r["NationCode"] = "";
            r["Email"] = "";
            r["WebSite"] = "";
            r["Mandeh"] = 0;
            r["CodePosti"] = "";
            r["StateName"] = "";
            r["CityName"] = "";
            DS.Tables["اطلاعات طرف حساب"].Rows.Add(r);
            return DS;
        }

        /// <summary>
        /// Same as GetGridKitchenDtos but keeps only items whose product belongs to KitchenId; a
        /// kitchen with no items yields an empty item table and still one customer row.
        /// </summary>
        private Kitchen_DataSet GetGridKitchenDtosByKitchenId(SpeedInvoiceDATA myInvoicePrint, int KitchenId)
        {
            Kitchen_DataSet DS = new Kitchen_DataSet();


            for (int i = 0; i < myInvoicePrint.theSpeedInvoiceItem.Count; i++)
            {
                // The filter uses the product's KitchenId, not any kitchen stored on the invoice
                // item.
                if (myInvoicePrint.theSpeedInvoiceItem[i].TheProduct.KitchenId == KitchenId)
                {
                    DataRow r1 = DS.Tables["اطلاعات فاکتور"].NewRow();
                    r1["SpeedInvoiceId"] = myInvoicePrint.SpeedInvoiceId;
                    r1["CustomerId"] = myInvoicePrint.CustomerId;
                    r1["UserName"] = myInvoicePrint.TheUser.UserName;
                    r1["StartDate"] = myInvoicePrint.StartDate;
                    r1["StartTime"] = myInvoicePrint.StartTime;
                    r1["Description"] = myInvoicePrint.Description;
                    r1["DeskNumber"] = myInvoicePrint.DeskNumber;
                    r1["Outer_Order"] = myInvoicePrint.Outer_Order;
                    r1["FewGuest"] = myInvoicePrint.FewGuest;
                    r1["LocationName"] = myInvoicePrint.TheLocation.LocationName;
                    r1["PlaceId"] = myInvoicePrint.theSpeedInvoiceItem[i].TheProduct.PlaceId;
                    r1["KitchenId"] = myInvoicePrint.theSpeedInvoiceItem[i].TheProduct.KitchenId;
                    r1["PeikName"] = "";
                    r1["ProductCode"] = myInvoicePrint.theSpeedInvoiceItem[i].ProductCode;
                    r1["ProductName"] = myInvoicePrint.theSpeedInvoiceItem[i].TheProduct.ProductName;
                    r1["Few"] = myInvoicePrint.theSpeedInvoiceItem[i].Few;
                    r1["ItemDescription"] = myInvoicePrint.theSpeedInvoiceItem[i].Description;
                    r1["UOMName"] = myInvoicePrint.theSpeedInvoiceItem[i].TheUOM.UOMName;
                    r1["ProductId"] = myInvoicePrint.theSpeedInvoiceItem[i].ProductId;
                    DS.Tables["اطلاعات فاکتور"].Rows.Add(r1);
                }
            }


            DataRow r = DS.Tables["اطلاعات طرف حساب"].NewRow();
            r["CustomerId"] = myInvoicePrint.CustomerId;
            r["CustomerName"] = myInvoicePrint.TheCustomer.FullName;
            r["CustomerCode"] = myInvoicePrint.TheCustomer.CustomerCode;
            r["AliasName"] = "";
            r["Address"] = myInvoicePrint.TheCustomer.Address;
            r["OfficeTel"] = myInvoicePrint.TheCustomer.OfficeTel;
            r["OfficeMobile"] = myInvoicePrint.TheCustomer.OfficeMobile;
            r["FaxNo"] = "";
            r["EconomicCode"] = "";
            r["NationCode"] = "";
            r["Email"] = "";
            r["WebSite"] = "";
            r["Mandeh"] = 0;
            r["CodePosti"] = "";
            r["StateName"] = "";
            r["CityName"] = "";
            DS.Tables["اطلاعات طرف حساب"].Rows.Add(r);
            return DS;
        }

        /// <summary>
        /// Prints a short slip identifying the invoice on the printer of the kitchen named by the
        /// KitchenIdOfCustomerPaper setting.
        /// </summary>
        private void JustPrintInvoiceNumber(int SpeedInvoiceId)
        {
            SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
            MyPcDefaultDA myPcDefaultDa = new MyPcDefaultDA();
            SoftwareSettingDA mySoftwareSettingDa = new SoftwareSettingDA();
            CommonDA myCommonDa = new CommonDA();
            KalamDA myKalamDa = new KalamDA();
            StiUserReportDA myStiUserReport = new StiUserReportDA();
            KitchenDA myKitchenDa = new KitchenDA();
            // A configured count of 0 is raised to 1, so this slip prints at least once whenever
            // it is called.
            int FewPrint = mySoftwareSettingDa.GetIdByNameByDapper("FewPrintOfCustomerPaper");
            if (FewPrint == 0)
            {
                FewPrint = 1;
            }

            // The culture is switched before the invoice lookup, so it stays changed even when the
            // method returns early.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fa-IR");
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalDigits = 6;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyNegativePattern = 4;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = 4;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.DigitSubstitution = System.Globalization.DigitShapes.NativeNational;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = 1;


            // An unknown invoice id ends the call without printing.
            SpeedInvoiceDATA myInvoicePrint = mySpeedInvoiceDa.GetByIdByDapper(SpeedInvoiceId);

            if (myInvoicePrint == null)
            {
                return;
            }
            // License
            Stimulsoft.Base.StiLicense.Key = "STIMULSOFT_LICENSE_KEY_PLACEHOLDER";
            Stimulsoft.Report.Components.StiPage.PagePainting -= StiPage_PagePainting;
            Stimulsoft.Report.Components.StiPage.PagePainting += StiPage_PagePainting;

            // The dataset holds every item of the invoice, not only one kitchen's.
            Kitchen_DataSet Ds = GetGridKitchenDtos(myInvoicePrint);

            #region چاپ گزارش بر اساس دیفالت

            // Design name key KitchenJustPrintInvoiceNumber_RepDefaultName, read per host.
            string RepName = myPcDefaultDa.GetStringByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "KitchenJustPrintInvoiceNumber_RepDefaultName");
            Stimulsoft.Report.Design.StiDesigner.DontAskSaveReport = true;
            string DefaultRepName = myCommonDa.SafeFarsiStr("طرح پیش فرض");
            if (RepName != "" && RepName != DefaultRepName)
            {
                StiUserReportDATA sti = myStiUserReport.GetByReportNameByDapper("KitchenJustPrintInvoiceNumber", RepName);
                if (sti == null)
                {
                    return;
                }
                Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
                report.Load(sti.StiReportFileStream);
                report.ReportName = " شماره " + myInvoicePrint.SpeedInvoiceId;
                // The target kitchen is looked up again on each call; if it cannot be found,
                // reading PrinterName throws.
                int KitchenIdOfCustomerPaper = mySoftwareSettingDa.GetIdByNameByDapper("KitchenIdOfCustomerPaper");
                KitchenDATA myKitchen = myKitchenDa.GetByIdByDapper(KitchenIdOfCustomerPaper);
                // The slip goes to that kitchen's printer, and its name becomes the KitchenName
                // variable after compile.
                report.PrinterSettings.PrinterName = myKitchen.PrinterName;
                report.Compile();
                report["KitchenName"] = myKitchen.KitchenName;
                report.RegData("جدول اطلاعات آشپزخانه", Ds);
                report.Render(false);
                report.Dictionary.Synchronize();
                report.Print(false, (Int16)FewPrint);
            }
            #endregion
            #region چاپ گزارش پیش فرض
            else
            {
                // Default-design branch; any exception is caught and discarded here, so a failed
                // slip does not stop the kitchen printing that called this method.
                try
                {
                    Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
                    string ReportNullPath = ConfigurationManager.AppSettings["ReportNullPath"];
                    report.Load(ReportNullPath + "KitchenJustPrintInvoiceNumber.mrt");
                    report.ReportName = " شماره " + myInvoicePrint.SpeedInvoiceId;
                    int KitchenIdOfCustomerPaper = mySoftwareSettingDa.GetIdByNameByDapper("KitchenIdOfCustomerPaper");
                    KitchenDATA myKitchen = myKitchenDa.GetByIdByDapper(KitchenIdOfCustomerPaper);
                    report.PrinterSettings.PrinterName = myKitchen.PrinterName;
                    report.Compile();
                    report["KitchenName"] = myKitchen.KitchenName;
                    report.RegData("جدول اطلاعات آشپزخانه", Ds);
                    report.Render(false);
                    report.Dictionary.Synchronize();
                    report.Print(false, (Int16)FewPrint);
                }
                catch (Exception exp)
                {
                    
                }
            }
            #endregion
        }

        /// <summary>
        /// Prints kitchen slips for an invoice and returns a status string from PrintMyKitchen, or
        /// a fixed message when the invoice does not exist.
        /// </summary>
        [WebMethod]
        public string RestInvoicePrintAndroid(int SpeedInvoiceId, int UserId, bool NewMode, bool RePrint)
        {
            // The initial text is overwritten by PrintMyKitchen's result on every path that
            // reaches the end.
            string result = "Return is correct";
            SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
            SoftwareSettingDA mySoftwareSettingDa = new SoftwareSettingDA();
            SpeedInvoiceDATA myInvoice = mySpeedInvoiceDa.GetByIdByDapper(SpeedInvoiceId);
            // An unknown id returns a text message rather than a SOAP fault.
            if (myInvoice == null)
            {
                return " myInvoice == null";
            }
            // Only new orders get the extra invoice-number slip, and only when
            // DoPrintOfCustomerPaper is on; reprints skip it.
            if (NewMode)
            {
                if (mySoftwareSettingDa.GetBoolByNameByDapper("DoPrintOfCustomerPaper"))
                {
                    //چاپ شماره فاکتور که مربوط به تب استیت هست
                    JustPrintInvoiceNumber(SpeedInvoiceId);
                }
            }
            // PrintMyKitchen's return value is the status of its last print call, so earlier
            // failures inside it can be hidden by a later success.
            result = PrintMyKitchen(myInvoice, NewMode);
            return result;
        }

        /// <summary>
        /// Reprints one kitchen's share of an invoice: one copy to that kitchen's printer, marked
        /// as not new.
        /// </summary>
        [WebMethod]
        public void RestInvoiceRePrintOneKitchenAndroid(int SpeedInvoiceId, int UserId, int KitchenId)
        {
            SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
            KitchenDA myKitchenDa = new KitchenDA();
            SpeedInvoiceDATA myInvoice = mySpeedInvoiceDa.GetByIdByDapper(SpeedInvoiceId);
            // The invoice and the kitchen must both exist; a null from either lookup makes the
            // following calls throw.
            Kitchen_DataSet DS = GetGridKitchenDtosByKitchenId(myInvoice, KitchenId);
            KitchenDATA myKitchen = myKitchenDa.GetByIdByDapper(KitchenId);
            // SetPrint's status string is discarded, so the caller learns of failures only through
            // exceptions from the stored-design branch.
            SetPrint(DS, myKitchen.KitchenName, 1, myKitchen.PrinterName, false);
        }

        /// <summary>
        /// Prints slips for edited lines of an invoice, split by place and kitchen like
        /// PrintMyKitchen, and then sends product-linked extra copies to other kitchens; printer
        /// settings here are keyed by ServerName.
        /// </summary>
        [WebMethod]
        public void RestEditedInvoicePrintAndroid(int SpeedInvoiceId, int UserId, bool NewMode)
        {
            SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
            MyPcDefaultDA myPcDefaultDa = new MyPcDefaultDA();
            KitchenDA myKitchenDa = new KitchenDA();
            SoftwareSettingDA mySoftwareSettingDa = new SoftwareSettingDA();
            Kitchen_ProductDA myKitchen_ProductDa = new Kitchen_ProductDA();
            // Requires the ServerName app setting; every printer default in this method is read
            // under that key.
            string ServerName = ConfigurationManager.AppSettings["ServerName"].ToLower();
            const string TableName = "اطلاعات اقلام ویرایش شده";
            // Columns lists every field copied between edited-row tables; each name must exist in
            // both the source and target tables.
            string[] Columns = { "TitleId", "TitleName", "ProductId", "ProductName", "Few", "Description", "LocationName", "FewGuest", "SpeedInvoiceId", "StartDate", "StartTime", "CustomerName", "UserName", "ItemDescription", "DeskNumber", "PlaceId", "Outer_Order", "KitchenId" };

            // With no edited rows the method returns before reading any printer setting.
            KitchenEdited_DataSet EditedDs = mySpeedInvoiceDa.FindKitchenEdited(SpeedInvoiceId);
            if (EditedDs.Tables[TableName].Rows.Count == 0)
            {
                return;
            }

            // Copy counts and printer names for the customer, PlaceId 1, manager and PlaceId 3
            // outputs are all read once up front.
            int FewPrintCustomer = myPcDefaultDa.GetIdByNameByDapper(ServerName, "FewPrintCustomer");
            string PrinterNameCustomer = myPcDefaultDa.GetStringByNameByDapper(ServerName, "DefaultRestCustPrinterName");
            int FewPrintBoofeh = myPcDefaultDa.GetIdByNameByDapper(ServerName, "FewPrintBoofeh");
            string PrinterNameBoofeh = myPcDefaultDa.GetStringByNameByDapper(ServerName, "DefaultRestBoofPrinterName");
            int FewPrintModir = myPcDefaultDa.GetIdByNameByDapper(ServerName, "FewPrintModir");
            bool PrintKitchenForModir = myPcDefaultDa.GetBoolByNameByDapper(ServerName, "PrintKitchenForModir");
            string DefaultRestModirPrinterName = myPcDefaultDa.GetStringByNameByDapper(ServerName, "DefaultRestModirPrinterName");
            int FewPrintNoBoofAndKitchen = myPcDefaultDa.GetIdByNameByDapper(ServerName, "FewPrintNoBoofAndKitchen");
            string DefaultRestNoBoofehAndKitchenPrinterName = myPcDefaultDa.GetStringByNameByDapper(ServerName, "DefaultRestNoBoofehAndKitchenPrinterName");

            // The edited rows are copied into a fresh dataset so the later grouping reads a table
            // this method owns.
            KitchenEdited_DataSet Ds = new KitchenEdited_DataSet();
            DataTable Items = Ds.Tables[TableName];
            for (int i = 0; i < EditedDs.Tables[TableName].Rows.Count; i++)
            {
                DataRow r = Items.NewRow();
                foreach (string Column in Columns)
                {
                    r[Column] = EditedDs.Tables[TableName].Rows[i][Column];
                }
                Items.Rows.Add(r);
            }

            // The full invoice is loaded only for SetPrintForBack below.
            SpeedInvoiceDATA myInvoice = mySpeedInvoiceDa.GetByIdByDapper(SpeedInvoiceId);
            bool Outer_Order = Convert.ToBoolean(Items.Rows[0]["Outer_Order"]);
            // When RestFoodTafkik is off, every edited line goes to the customer printer on one
            // slip and no per-kitchen split happens.
            if (!myPcDefaultDa.GetBoolByNameByDapper(ServerName, "RestFoodTafkik"))
            {
                SetPrintEdited(Ds, " صندوق ", FewPrintCustomer, PrinterNameCustomer, NewMode);
                return;
            }
            // PrintAllOrderInBack adds a print of the whole invoice, not only the edited lines.
            if (myPcDefaultDa.GetBoolByNameByDapper(ServerName, "PrintAllOrderInBack"))
            {
                SetPrintForBack(myInvoice);
            }

            #region بوفه
            // The scans below expect rows ordered PlaceId 1, then PlaceId 2 grouped by KitchenId,
            // then PlaceId 3; no sort is done here, and a row out of that order ends its group's
            // scan.
            KitchenEdited_DataSet DsKitchen = new KitchenEdited_DataSet();
            int a = 0;
            for (; a < Items.Rows.Count; a++)
            {
                // PlaceId is compared as text, so the column value must render exactly as "1".
                if (Items.Rows[a]["PlaceId"].ToString() != "1")
                {
                    break;
                }
                DataRow r = DsKitchen.Tables[TableName].NewRow();
                foreach (string Column in Columns)
                {
                    r[Column] = Items.Rows[a][Column];
                }
                DsKitchen.Tables[TableName].Rows.Add(r);
            }
            // The PlaceId 1 slip uses the FewPrintBoofeh count and printer; a manager copy follows
            // when PrintKitchenForModir is on and FewPrintModir is positive.
            if (DsKitchen.Tables[TableName].Rows.Count > 0)
            {
                SetPrintEdited(DsKitchen, " بوفه ", FewPrintBoofeh, PrinterNameBoofeh, NewMode);
                // The manager copy gets the same rows on the manager printer.
                if (PrintKitchenForModir && FewPrintModir > 0)
                {
                    SetPrintEdited(DsKitchen, " بوفه", FewPrintModir, DefaultRestModirPrinterName, NewMode);
                }
                DsKitchen = new KitchenEdited_DataSet();
            }
            #endregion

            #region آشپزخانه ها
            // Index a carries on from where the PlaceId 1 scan stopped, so each row is examined by
            // only one group scan.
            int b = 0;
            for (; a < Items.Rows.Count; a++)
            {
                // The first row that is not PlaceId 2 ends the kitchen scan and is left for the
                // PlaceId 3 scan.
                if (Items.Rows[a]["PlaceId"].ToString() != "2")
                {
                    break;
                }
                // Each kitchen run starts at row a and takes that row's KitchenId.
                int KitchenIdP = Convert.ToInt32(Items.Rows[a]["KitchenId"]);
                KitchenDATA myKitchen = myKitchenDa.GetByIdByDapper(KitchenIdP);
                // An unknown kitchen id ends the whole method, so the PlaceId 3 slip and the extra
                // copies are not printed either.
                if (myKitchen == null)
                {
                    return;
                }
                DataRow r = DsKitchen.Tables[TableName].NewRow();
                foreach (string Column in Columns)
                {
                    r[Column] = Items.Rows[a][Column];
                }
                DsKitchen.Tables[TableName].Rows.Add(r);

                // Extends the run while rows stay PlaceId 2 with the same kitchen; b stops at the
                // first row that differs.
                for (b = a + 1; b < Items.Rows.Count; b++)
                {
                    // Example rows [1, 1, 2/k5, 2/k5, 2/k7, 3]: the run starting at index 2
                    // collects indexes 2 and 3 and stops at b = 4.
                    if (Items.Rows[b]["PlaceId"].ToString() != "2" || Convert.ToInt32(Items.Rows[b]["KitchenId"]) != KitchenIdP)
                    {
                        break;
                    }
                    r = DsKitchen.Tables[TableName].NewRow();
                    foreach (string Column in Columns)
                    {
                        r[Column] = Items.Rows[b][Column];
                    }
                    DsKitchen.Tables[TableName].Rows.Add(r);
                }
                if (DsKitchen.Tables[TableName].Rows.Count > 0)
                {
                    // Each kitchen slip uses that kitchen's own copy count and printer name.
                    SetPrintEdited(DsKitchen, myKitchen.KitchenName, myKitchen.FewPrint, myKitchen.PrinterName, NewMode);
                    // PrintOtherOrder sends the whole edited order, not just this kitchen's lines,
                    // to the same printer with the kitchen's copy count.
                    if (myKitchen.PrintOtherOrder)
                    {
                        SetPrintEdited(Ds, myKitchen.KitchenName, myKitchen.FewPrint, myKitchen.PrinterName, NewMode);
                    }
                    if (PrintKitchenForModir && FewPrintModir > 0)
                    {
                        SetPrintEdited(DsKitchen, myKitchen.KitchenName, FewPrintModir, DefaultRestModirPrinterName, NewMode);
                    }
                    DsKitchen = new KitchenEdited_DataSet();
                }
                // Setting a to b - 1 lets the loop's a++ land on b: in the example a becomes 3,
                // then 4 for kitchen k7, then 5, where PlaceId 3 ends the scan.
                a = b - 1;
            }
            #endregion

            #region صندوق
            // The PlaceId 3 scan starts at the first row left by the kitchen scan.
            DsKitchen = new KitchenEdited_DataSet();
            for (int c = a; c < Items.Rows.Count; c++)
            {
                if (Items.Rows[c]["PlaceId"].ToString() != "3")
                {
                    break;
                }
                DataRow r = DsKitchen.Tables[TableName].NewRow();
                foreach (string Column in Columns)
                {
                    r[Column] = Items.Rows[c][Column];
                }
                DsKitchen.Tables[TableName].Rows.Add(r);
            }
            // PlaceId 3 rows use the FewPrintNoBoofAndKitchen settings, plus a manager copy under
            // the same condition as above.
            if (DsKitchen.Tables[TableName].Rows.Count > 0)
            {
                SetPrintEdited(DsKitchen, " صندوق ", FewPrintNoBoofAndKitchen, DefaultRestNoBoofehAndKitchenPrinterName, NewMode);
                if (PrintKitchenForModir && FewPrintModir > 0)
                {
                    SetPrintEdited(DsKitchen, " صندوق ", FewPrintModir, DefaultRestModirPrinterName, NewMode);
                }
                DsKitchen = new KitchenEdited_DataSet();
            }
            #endregion

            // Extra copies: for each edited row, Kitchen_ProductDA names other kitchens that
            // should also see that product, and a copy of the row is queued for each of them.
            KitchenEdited_DataSet ReprintDs = new KitchenEdited_DataSet();
            // When ReprintInKitchenIfOtherExist is on, a target kitchen gets the copy only if that
            // kitchen already has its own row in this edit.
            bool ReprintInKitchenIfOtherExist = mySoftwareSettingDa.GetBoolByNameByDapper("ReprintInKitchenIfOtherExist");
            string EndTextInReprintingKitchen = mySoftwareSettingDa.GetStringByNameByDapper("EndTextInReprintingKitchen");
            for (int i = 0; i < Items.Rows.Count; i++)
            {
                int KitchenId = Convert.ToInt32(Items.Rows[i]["KitchenId"]);
                int ProductId = Convert.ToInt32(Items.Rows[i]["ProductId"]);
                // The list depends on both the product and the row's own kitchen.
                List<int> KitchenIdList = myKitchen_ProductDa.GetKitchenIdListForReprinting(ProductId, KitchenId);
                for (int k = 0; k < KitchenIdList.Count; k++)
                {
                    // Tracks whether a copy was queued for this target kitchen.
                    bool ProductIdIsRepeated = false;
                    for (int m = 0; m < Items.Rows.Count; m++)
                    {
                        // The copied row is the first row in the table with this ProductId, which
                        // need not be row i.
                        if (Convert.ToInt32(Items.Rows[m]["ProductId"]) != ProductId)
                        {
                            continue;
                        }
                        // With the setting off every target qualifies; with it on, the target must
                        // appear as the KitchenId of some row.
                        bool OtherKitchenExist = true;
                        if (ReprintInKitchenIfOtherExist)
                        {
                            OtherKitchenExist = false;
                            for (int n = 0; n < Items.Rows.Count; n++)
                            {
                                if (KitchenIdList[k] == Convert.ToInt32(Items.Rows[n]["KitchenId"]))
                                {
                                    OtherKitchenExist = true;
                                    break;
                                }
                            }
                        }
                        // The check does not depend on m, so once it fails it fails for every m
                        // and no copy is queued for this target.
                        if (!OtherKitchenExist)
                        {
                            continue;
                        }
                        ProductIdIsRepeated = true;
                        DataRow r = ReprintDs.Tables[TableName].NewRow();
                        foreach (string Column in Columns)
                        {
                            r[Column] = Items.Rows[m][Column];
                        }
                        // The copy's description gets the EndTextInReprintingKitchen text appended
                        // after a space.
                        r["Description"] = Items.Rows[m]["Description"] + " " + EndTextInReprintingKitchen;
                        // The copy is retyped as a kitchen row for the target kitchen so the
                        // grouping below treats it as such.
                        r["PlaceId"] = 2;
                        r["KitchenId"] = KitchenIdList[k];
                        ReprintDs.Tables[TableName].Rows.Add(r);
                        // Only one copy per target kitchen per outer row is queued.
                        break;
                    }
                    // Targets that received no copy are removed, and k is stepped back so the next
                    // target is not skipped.
                    if (!ProductIdIsRepeated)
                    {
                        KitchenIdList.RemoveAt(k);
                        k--;
                    }
                }
            }

            // Sorting by KitchenId puts each target kitchen's copies next to each other so they
            // can be printed as consecutive runs.
            if (ReprintDs.Tables[TableName].Rows.Count > 0)
            {
                DataView DV = new DataView(ReprintDs.Tables[TableName]);
                DV.Sort = " KitchenId ASC ";
                // DataView.ToTable keeps the source table's name, so removing the old table and
                // adding the sorted one makes Tables[TableName] return the sorted rows.
                DataTable DT = DV.ToTable().Copy();
                if (ReprintDs.Tables.Contains(TableName))
                {
                    ReprintDs.Tables.Remove(TableName);
                }
                ReprintDs.Tables.Add(DT);

                // Sorted now refers to the replacement table added just above.
                DataTable Sorted = ReprintDs.Tables[TableName];
                KitchenEdited_DataSet DsReprint = new KitchenEdited_DataSet();
                for (int i = 0; i < Sorted.Rows.Count; i++)
                {
                    int KitchenIdP = Convert.ToInt32(Sorted.Rows[i]["KitchenId"]);
                    KitchenDATA myKitchen = myKitchenDa.GetByIdByDapper(KitchenIdP);
                    // An unknown kitchen stops the remaining copy printing.
                    if (myKitchen == null)
                    {
                        return;
                    }
                    int j = i;
                    // Collects the run of rows with this KitchenId; sorted kitchens [3, 3, 8] give
                    // runs at indexes 0–1 and 2.
                    for (; j < Sorted.Rows.Count && Convert.ToInt32(Sorted.Rows[j]["KitchenId"]) == KitchenIdP; j++)
                    {
                        DataRow r = DsReprint.Tables[TableName].NewRow();
                        foreach (string Column in Columns)
                        {
                            r[Column] = Sorted.Rows[j][Column];
                        }
                        DsReprint.Tables[TableName].Rows.Add(r);
                    }
                    // Each run prints with its kitchen's copy count and printer.
                    SetPrintEdited(DsReprint, myKitchen.KitchenName, myKitchen.FewPrint, myKitchen.PrinterName, NewMode);
                    DsReprint = new KitchenEdited_DataSet();
                    // i = j - 1 plus the loop's i++ starts the next run at j.
                    i = j - 1;
                }
            }
        }
       
        /// <summary>
        /// Prints the whole invoice, sorted by place and kitchen, on the PlaceId 1 printer when a
        /// copy count is configured; the default-design branch swallows errors.
        /// </summary>
        private void SetPrintForBack(SpeedInvoiceDATA myInvoice)
        {
            SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
            MyPcDefaultDA myPcDefaultDa = new MyPcDefaultDA();
            SoftwareSettingDA mySoftwareSettingDa = new SoftwareSettingDA();
            CommonDA myCommonDa = new CommonDA();
            KalamDA myKalamDa = new KalamDA();
            StiUserReportDA myStiUserReport = new StiUserReportDA();
            KitchenDA myKitchenDa = new KitchenDA();
            // Requires the ServerName app setting.
            string ServerName = ConfigurationManager.AppSettings["ServerName"].ToLower();
            
            // The copy count is keyed by ServerName, while the printer name below is keyed by the
            // DNS host name.
            int FewPrint = myPcDefaultDa.GetIdByNameByDapper(ServerName, "FewPrintBoofeh");
            if (FewPrint == 0)
            {
                return;
            }

            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fa-IR");
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalDigits = 6;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyNegativePattern = 4;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = 4;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.DigitSubstitution = System.Globalization.DigitShapes.NativeNational;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = 1;
            // The null check comes after the culture change, so the culture changes even when
            // nothing prints.
            if (myInvoice == null)
            {
                return;
            }
            // License
            Stimulsoft.Base.StiLicense.Key = "STIMULSOFT_LICENSE_KEY_PLACEHOLDER";
            Stimulsoft.Report.Components.StiPage.PagePainting -= StiPage_PagePainting;
            Stimulsoft.Report.Components.StiPage.PagePainting += StiPage_PagePainting;
           
            // An invoice with no items prints nothing.
            Kitchen_DataSet Ds = GetGridKitchenDtos(myInvoice);
            if (Ds.Tables["اطلاعات فاکتور"].Rows.Count == 0)
            {
                return;
            }
            // Sorting by PlaceId then KitchenId puts each place's and kitchen's lines together on
            // the printed sheet.
            DataView dv = new DataView(Ds.Tables["اطلاعات فاکتور"]);
            DataTable dt = new DataTable("اطلاعات فاکتور");
            dv.Sort = " PlaceId  ASC , KitchenId ASC ";
            dt = dv.ToTable().Copy();
            if (Ds.Tables.Contains("اطلاعات فاکتور"))
            {
                Ds.Tables.Remove("اطلاعات فاکتور");
            }
            Ds.Tables.Add(dt);
            #region چاپ گزارش بر اساس دیفالت

            // Design name key PrintForBack_RepDefaultName, read per host.
            string RepName = myPcDefaultDa.GetStringByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "PrintForBack_RepDefaultName");
            Stimulsoft.Report.Design.StiDesigner.DontAskSaveReport = true;
            string DefaultRepName = myCommonDa.SafeFarsiStr("طرح پیش فرض");
            if (RepName != "" && RepName != DefaultRepName)
            {
                StiUserReportDATA sti = myStiUserReport.GetByReportNameByDapper("PrintForBack", RepName);
                if (sti == null)
                {
                    return;
                }
                Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
                report.Load(sti.StiReportFileStream);
                report.ReportName = " شماره " + myInvoice.SpeedInvoiceId;
                // The printer is the host's DefaultRestBoofPrinterName.
                string PrinterName = myPcDefaultDa.GetStringByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "DefaultRestBoofPrinterName");
                report.PrinterSettings.PrinterName = PrinterName;
                report.Compile();
                report.RegData("جدول اطلاعات آشپزخانه", Ds);
                report.Render(false);
                report.Dictionary.Synchronize();
                report.Print(false, (Int16)FewPrint);
            }
            #endregion
            #region چاپ گزارش پیش فرض
            else
            {
                // Default-design branch; any exception is caught and discarded, so a failed back
                // print does not stop kitchen printing.
                try
                {

                    Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
                    string ReportNullPath = ConfigurationManager.AppSettings["ReportNullPath"];
                    report.Load(ReportNullPath + "PrintForBack.mrt");
                    report.ReportName = " شماره " + myInvoice.SpeedInvoiceId;
                    string PrinterName = myPcDefaultDa.GetStringByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "DefaultRestBoofPrinterName");
                    report.PrinterSettings.PrinterName = PrinterName;
                    report.Compile();
                    report.RegData("جدول اطلاعات آشپزخانه", Ds);
                    report.Render(false);
                    report.Dictionary.Synchronize();
                    report.Print(false, (Int16)FewPrint);
                }
                catch (Exception exp)
                {
                    
                }
            }
            #endregion
        }

        /// <summary>
        /// Splits a whole invoice into printouts: PlaceId 1 lines, one slip per PlaceId 2 kitchen
        /// with its extra printers, PlaceId 3 lines, and then product-linked copies to other
        /// kitchens; settings are keyed by the DNS host name, and it returns the last print status.
        /// </summary>
        private string PrintMyKitchen(SpeedInvoiceDATA myInvoicePrint, bool newmode)
        {
            // Each SetPrint result overwrites Return, so the caller sees only the last print's
            // status or an early-exit message.
            string Return = "Return is Correct";
            MyPcDefaultDA myPcDefaultDa = new MyPcDefaultDA();
            KitchenDA myKitchenDa = new KitchenDA();
            PublicRestPrinterItemDA myPublicRestPrinterItemDa = new PublicRestPrinterItemDA();
            SoftwareSettingDA mySoftwareSettingDa = new SoftwareSettingDA();
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fa-IR");
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalDigits = 6;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyNegativePattern = 4;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = 4;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.DigitSubstitution = System.Globalization.DigitShapes.NativeNational;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = 1;

            Stimulsoft.Base.StiLicense.Key = "STIMULSOFT_LICENSE_KEY_PLACEHOLDER";
            Stimulsoft.Report.Components.StiPage.PagePainting -= StiPage_PagePainting;
            Stimulsoft.Report.Components.StiPage.PagePainting += StiPage_PagePainting;
            // An invoice without items returns "Dataset is Empty" before any printer setting is
            // read.
            Kitchen_DataSet Ds = GetGridKitchenDtos(myInvoicePrint);
            if (Ds.Tables["اطلاعات فاکتور"].Rows.Count == 0)
            {
                return "Dataset is Empty";
            }

            // The explicit sort gives the grouping loops the order they rely on: PlaceId 1, then 2
            // grouped by KitchenId, then 3.
            DataView dv = new DataView(Ds.Tables["اطلاعات فاکتور"]);
            DataTable dt = new DataTable("اطلاعات فاکتور");
            dv.Sort = " PlaceId  ASC , KitchenId ASC ";
            dt = dv.ToTable().Copy();
            if (Ds.Tables.Contains("اطلاعات فاکتور"))
            {
                Ds.Tables.Remove("اطلاعات فاکتور");
            }
            Ds.Tables.Add(dt);



            // All copy counts and printer names are read once, keyed by the host name.
            int FewPrintBoofeh = myPcDefaultDa.GetIdByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "FewPrintBoofeh");
            string PrinterNameBoofeh = myPcDefaultDa.GetStringByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "DefaultRestBoofPrinterName");

            int FewPrintCustomer = myPcDefaultDa.GetIdByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "FewPrintCustomer");
            string PrinterNameCustomer = myPcDefaultDa.GetStringByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "DefaultRestCustPrinterName");
            
            
            // Same key as PrinterNameBoofeh, read a second time.
            string DefaultRestBoofPrinterName = myPcDefaultDa.GetStringByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "DefaultRestBoofPrinterName");
            
            int FewPrintModir = myPcDefaultDa.GetIdByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "FewPrintModir");
            bool PrintKitchenForModir = myPcDefaultDa.GetBoolByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "PrintKitchenForModir");
            string DefaultRestModirPrinterName = myPcDefaultDa.GetStringByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "DefaultRestModirPrinterName");

            int FewPrintNoBoofAndKitchen = myPcDefaultDa.GetIdByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "FewPrintNoBoofAndKitchen");
            string DefaultRestNoBoofehAndKitchenPrinterName = myPcDefaultDa.GetStringByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "DefaultRestNoBoofehAndKitchenPrinterName");

            // PrintAllOrderInBack adds the whole-invoice print before any split printing.
            if (myPcDefaultDa.GetBoolByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "PrintAllOrderInBack"))
            {
                SetPrintForBack(myInvoicePrint);  
            }
            

            // The single customer slip replaces splitting only when RestFoodTafkik is off and
            // FewPrintCustomer is positive; with a zero count the method goes on to split printing
            // even when RestFoodTafkik is off.
            if (!myPcDefaultDa.GetBoolByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "RestFoodTafkik") && FewPrintCustomer > 0)
            {
                Return= SetPrint(Ds, "صندوق", FewPrintCustomer, PrinterNameCustomer, newmode);
                return Return;
            }

            // DsKitchen collects one group at a time and is replaced with a fresh dataset after
            // each group prints.
            Kitchen_DataSet DsKitchen = new Kitchen_DataSet();
            int i = 0;
            // The public-printer list is reloaded for each kitchen below.
            IList<PublicRestPrinterItemKitchenDATA> ItemPublic;
            {
                for (i = 0; i < Ds.Tables["اطلاعات فاکتور"].Rows.Count; i++)
                {

                    // PlaceId is compared as text; the first non-"1" row ends this group, and i
                    // keeps its index for the kitchen scan.
                    if (Ds.Tables["اطلاعات فاکتور"].Rows[i]["PlaceId"].ToString() != "1")
                    {
                        break;
                    }
                    DataRow r = DsKitchen.Tables["اطلاعات فاکتور"].NewRow();

                    r["SpeedInvoiceId"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["SpeedInvoiceId"];
                    r["CustomerId"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["CustomerId"];
                    r["UserName"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["UserName"];
                    r["StartDate"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["StartDate"];
                    r["StartTime"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["StartTime"];
                    r["Description"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["Description"];
                    r["DeskNumber"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["DeskNumber"];
                    r["Outer_Order"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["Outer_Order"];
                    r["FewGuest"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["FewGuest"];
                    r["LocationName"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["LocationName"];
                    r["PlaceId"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["PlaceId"];
                    r["KitchenId"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["KitchenId"];
                    r["PeikName"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["PeikName"];
                    r["ProductCode"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["ProductCode"];
                    r["ProductName"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["ProductName"];
                    r["Few"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["Few"];
                    r["ItemDescription"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["ItemDescription"];
                    r["UOMName"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["UOMName"];
                    r["ProductId"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["ProductId"];
                    DsKitchen.Tables["اطلاعات فاکتور"].Rows.Add(r);
                }
                if (DsKitchen.Tables["اطلاعات فاکتور"].Rows.Count > 0)
                {
                    // The PlaceId 1 group prints with the FewPrintBoofeh count and printer.
                    Return = SetPrint(DsKitchen, " بوفه", FewPrintBoofeh, PrinterNameBoofeh, newmode);

                }
            }

            // The manager copy of the PlaceId 1 group is decided outside the block above but uses
            // the same rows.
            if (PrintKitchenForModir && FewPrintModir>0 && DsKitchen.Tables["اطلاعات فاکتور"].Rows.Count > 0)
            {
                Return = SetPrint(DsKitchen, " بوفه", FewPrintModir, DefaultRestModirPrinterName, newmode);
            }

            // Cleared so the kitchen groups start empty.
            DsKitchen = new Kitchen_DataSet();
            ItemPublic = new List<PublicRestPrinterItemKitchenDATA>();
            int a = 0;
            int b = 0;
            a = i;
            // i starts where the PlaceId 1 scan stopped; each pass handles one run of same-kitchen
            // PlaceId 2 rows.
            for (i = a; i < Ds.Tables["اطلاعات فاکتور"].Rows.Count; i++)
            {


                if (Ds.Tables["اطلاعات فاکتور"].Rows[i]["PlaceId"].ToString() != "2")
                {
                    break;
                }
                // The kitchen of the run's first row is fetched once per run.
                int Id = Convert.ToInt32(Ds.Tables["اطلاعات فاکتور"].Rows[i]["KitchenId"]);
                KitchenDATA myKitchen = myKitchenDa.GetByIdByDapper(Id);


                // An unknown kitchen ends printing and returns this message; later groups and
                // extra copies are not printed.
                if (myKitchen == null)
                {
                    return "myKitchen == null";
                }
                DataRow r = DsKitchen.Tables["اطلاعات فاکتور"].NewRow();
                r["SpeedInvoiceId"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["SpeedInvoiceId"];
                r["CustomerId"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["CustomerId"];
                r["UserName"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["UserName"];
                r["StartDate"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["StartDate"];
                r["StartTime"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["StartTime"];
                r["Description"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["Description"];
                r["DeskNumber"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["DeskNumber"];
                r["Outer_Order"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["Outer_Order"];
                r["FewGuest"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["FewGuest"];
                r["LocationName"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["LocationName"];
                r["PlaceId"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["PlaceId"];
                r["KitchenId"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["KitchenId"];
                r["PeikName"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["PeikName"];
                r["ProductCode"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["ProductCode"];
                r["ProductName"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["ProductName"];
                r["Few"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["Few"];
                r["ItemDescription"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["ItemDescription"];
                r["UOMName"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["UOMName"];
                r["ProductId"] = Ds.Tables["اطلاعات فاکتور"].Rows[i]["ProductId"];
                DsKitchen.Tables["اطلاعات فاکتور"].Rows.Add(r);

                // b scans forward from the row after the run's first row.
                b = i + 1;
                for (; b < Ds.Tables["اطلاعات فاکتور"].Rows.Count; b++)
                {
                    // A PlaceId 2 row with the same kitchen joins the run; a different kitchen or
                    // a non-kitchen row closes it, prints it and breaks.
                    int j = b;
                    //اگر معاون آشپز باشد که باید در فاکتور چند آشپز مشترک باشند.این شرط در ردیف پایین بررسی می شود
                    if (Ds.Tables["اطلاعات فاکتور"].Rows[j]["PlaceId"].ToString() == "2")
                    {
                        int Id1 = Convert.ToInt32(Ds.Tables["اطلاعات فاکتور"].Rows[j]["KitchenId"]);
                        // Same kitchen: copy the row and keep scanning.
                        if (Id1 == Id)
                        {
                            r = DsKitchen.Tables["اطلاعات فاکتور"].NewRow();
                            r["SpeedInvoiceId"] = Ds.Tables["اطلاعات فاکتور"].Rows[j]["SpeedInvoiceId"];
                            r["CustomerId"] = Ds.Tables["اطلاعات فاکتور"].Rows[j]["CustomerId"];
                            r["UserName"] = Ds.Tables["اطلاعات فاکتور"].Rows[j]["UserName"];
                            r["StartDate"] = Ds.Tables["اطلاعات فاکتور"].Rows[j]["StartDate"];
                            r["StartTime"] = Ds.Tables["اطلاعات فاکتور"].Rows[j]["StartTime"];
                            r["Description"] = Ds.Tables["اطلاعات فاکتور"].Rows[j]["Description"];
                            r["DeskNumber"] = Ds.Tables["اطلاعات فاکتور"].Rows[j]["DeskNumber"];
                            r["Outer_Order"] = Ds.Tables["اطلاعات فاکتور"].Rows[j]["Outer_Order"];
                            r["FewGuest"] = Ds.Tables["اطلاعات فاکتور"].Rows[j]["FewGuest"];
                            r["LocationName"] = Ds.Tables["اطلاعات فاکتور"].Rows[j]["LocationName"];
                            r["PlaceId"] = Ds.Tables["اطلاعات فاکتور"].Rows[j]["PlaceId"];
                            r["KitchenId"] = Ds.Tables["اطلاعات فاکتور"].Rows[j]["KitchenId"];
                            r["PeikName"] = Ds.Tables["اطلاعات فاکتور"].Rows[j]["PeikName"];
                            r["ProductCode"] = Ds.Tables["اطلاعات فاکتور"].Rows[j]["ProductCode"];
                            r["ProductName"] = Ds.Tables["اطلاعات فاکتور"].Rows[j]["ProductName"];
                            r["Few"] = Ds.Tables["اطلاعات فاکتور"].Rows[j]["Few"];
                            r["ItemDescription"] = Ds.Tables["اطلاعات فاکتور"].Rows[j]["ItemDescription"];
                            r["UOMName"] = Ds.Tables["اطلاعات فاکتور"].Rows[j]["UOMName"];
                            r["ProductId"] = Ds.Tables["اطلاعات فاکتور"].Rows[j]["ProductId"];
                            DsKitchen.Tables["اطلاعات فاکتور"].Rows.Add(r);
                        }
                        else
                        {
                            // Different kitchen: the run ends here, and its prints are issued
                            // before breaking.
                            if (DsKitchen.Tables["اطلاعات فاکتور"].Rows.Count > 0)
                            {
                                // Public printers attached to this kitchen each get a print first.
                                ItemPublic = myPublicRestPrinterItemDa.FindAllPublicRestPrinterItemByKitchenIdByDapper(myKitchen.KitchenId);
                                for (int c = 0; c < ItemPublic.Count; c++)
                                {
                                    // Print type 0 sends only this kitchen's lines; any other
                                    // value sends the whole invoice to that public printer.
                                    if (ItemPublic[c].PrintTypeInPublicRestPrinter == 0)
                                    {
                                        Return = SetPrint(DsKitchen, ItemPublic[c].PublicRestPrinterName, ItemPublic[c].FewPrint, ItemPublic[c].PrinterName, newmode);
                                    }
                                    else
                                    {
                                        Return = SetPrint(Ds, ItemPublic[c].PublicRestPrinterName, ItemPublic[c].FewPrint, ItemPublic[c].PrinterName, newmode);
                                    }
                                }
                                // Then the kitchen's own printer gets the run with its own copy
                                // count.
                                Return = SetPrint(DsKitchen, myKitchen.KitchenName, myKitchen.FewPrint, myKitchen.PrinterName, newmode);
                                // A kitchen flagged JustPrintInvoiceNumber also triggers the
                                // invoice-number slip, once per run of that kitchen.
                                if (myKitchen.JustPrintInvoiceNumber)
                                {
                                    //چاپ شماره فاکتور که مربوط به تب استیت هست
                                    JustPrintInvoiceNumber(myInvoicePrint.SpeedInvoiceId);
                                }
                                // PrintOtherOrder sends the whole invoice as one copy to the
                                // kitchen's printer.
                                if (myKitchen.PrintOtherOrder)
                                {
                                    Return = SetPrint(Ds, myKitchen.KitchenName, 1, myKitchen.PrinterName, newmode);
                                }
                                // Manager copy of this kitchen's lines when enabled.
                                if (PrintKitchenForModir && FewPrintModir > 0)
                                {
                                    Return = SetPrint(DsKitchen, myKitchen.KitchenName, FewPrintModir, DefaultRestModirPrinterName, newmode);
                                }
                                DsKitchen = new Kitchen_DataSet();
                            }
                            // Breaking with DsKitchen already reset keeps the after-loop block
                            // from printing the same run a second time.
                            break;
                        }
                    }
                    else
                    {
                        // A non-kitchen row ends the run and triggers the same set of prints.
                        if (DsKitchen.Tables["اطلاعات فاکتور"].Rows.Count > 0)
                        {
                            ItemPublic = myPublicRestPrinterItemDa.FindAllPublicRestPrinterItemByKitchenIdByDapper(myKitchen.KitchenId);
                            for (int c = 0; c < ItemPublic.Count; c++)
                            {
                                if (ItemPublic[c].PrintTypeInPublicRestPrinter == 0)
                                {
                                    Return = SetPrint(DsKitchen, ItemPublic[c].PublicRestPrinterName, ItemPublic[c].FewPrint, ItemPublic[c].PrinterName, newmode);
                                }
                                else
                                {
                                    Return = SetPrint(Ds, ItemPublic[c].PublicRestPrinterName, ItemPublic[c].FewPrint, ItemPublic[c].PrinterName, newmode);
                                }
                            }
                            Return = SetPrint(DsKitchen, myKitchen.KitchenName, myKitchen.FewPrint, myKitchen.PrinterName, newmode);
                            if (myKitchen.JustPrintInvoiceNumber)
                            {
                                //چاپ شماره فاکتور که مربوط به تب استیت هست
                                JustPrintInvoiceNumber(myInvoicePrint.SpeedInvoiceId);
                            }
                            if (myKitchen.PrintOtherOrder)
                            {
                                Return = SetPrint(Ds, myKitchen.KitchenName, 1, myKitchen.PrinterName, newmode);
                            }

                            if (PrintKitchenForModir && FewPrintModir > 0)
                            {
                                Return = SetPrint(DsKitchen, myKitchen.KitchenName, FewPrintModir, DefaultRestModirPrinterName, newmode);
                            }
                            DsKitchen = new Kitchen_DataSet();
                        }
                        // This break leaves b at the first row that is not PlaceId 2.
                        break;
                    }

                }
                // Rows remain only when the b scan reached the table's end without a break, as
                // with a run that is the last row: for a last row at i, b starts at Count, the
                // inner loop does not run, and the single row prints here.
                if (DsKitchen.Tables["اطلاعات فاکتور"].Rows.Count > 0)
                {
                    ItemPublic = myPublicRestPrinterItemDa.FindAllPublicRestPrinterItemByKitchenIdByDapper(myKitchen.KitchenId);
                    for (int c = 0; c < ItemPublic.Count; c++)
                    {
                        if (ItemPublic[c].PrintTypeInPublicRestPrinter == 0)
                        {
                            Return = SetPrint(DsKitchen, ItemPublic[c].PublicRestPrinterName, ItemPublic[c].FewPrint, ItemPublic[c].PrinterName, newmode);
                        }
                        else
                        {
                            Return = SetPrint(Ds, ItemPublic[c].PublicRestPrinterName, ItemPublic[c].FewPrint, ItemPublic[c].PrinterName, newmode);
                        }
                    }
                    Return = SetPrint(DsKitchen, myKitchen.KitchenName, myKitchen.FewPrint, myKitchen.PrinterName, newmode);
                    if (myKitchen.JustPrintInvoiceNumber)
                    {
                        //چاپ شماره فاکتور که مربوط به تب استیت هست
                        JustPrintInvoiceNumber(myInvoicePrint.SpeedInvoiceId);
                    }
                    if (myKitchen.PrintOtherOrder)
                    {
                        Return = SetPrint(Ds, myKitchen.KitchenName, 1, myKitchen.PrinterName, newmode);
                    }
                    if (PrintKitchenForModir && FewPrintModir > 0)
                    {
                        Return = SetPrint(DsKitchen, myKitchen.KitchenName, FewPrintModir, DefaultRestModirPrinterName, newmode);
                    }
                    DsKitchen = new Kitchen_DataSet();
                }
                // i = b - 1 plus the loop's i++ moves to b, the first row not yet printed; when b
                // equals Count the loop ends.
                i = b - 1;

            }



            // The PlaceId 3 scan starts at i, which both earlier scans left at the first unhandled
            // row.
            DsKitchen = new Kitchen_DataSet();
            for (int i1 = i; i1 < Ds.Tables["اطلاعات فاکتور"].Rows.Count; i1++)
            {
                // Rows other than PlaceId 3 end the scan; after the sort none should remain beyond
                // this group.
                if (Ds.Tables["اطلاعات فاکتور"].Rows[i1]["PlaceId"].ToString() != "3")
                {
                    break;
                }
                DataRow r = DsKitchen.Tables["اطلاعات فاکتور"].NewRow();

                r["SpeedInvoiceId"] = Ds.Tables["اطلاعات فاکتور"].Rows[i1]["SpeedInvoiceId"];
                r["CustomerId"] = Ds.Tables["اطلاعات فاکتور"].Rows[i1]["CustomerId"];
                r["UserName"] = Ds.Tables["اطلاعات فاکتور"].Rows[i1]["UserName"];
                r["StartDate"] = Ds.Tables["اطلاعات فاکتور"].Rows[i1]["StartDate"];
                r["StartTime"] = Ds.Tables["اطلاعات فاکتور"].Rows[i1]["StartTime"];
                r["Description"] = Ds.Tables["اطلاعات فاکتور"].Rows[i1]["Description"];
                r["DeskNumber"] = Ds.Tables["اطلاعات فاکتور"].Rows[i1]["DeskNumber"];
                r["Outer_Order"] = Ds.Tables["اطلاعات فاکتور"].Rows[i1]["Outer_Order"];
                r["FewGuest"] = Ds.Tables["اطلاعات فاکتور"].Rows[i1]["FewGuest"];
                r["LocationName"] = Ds.Tables["اطلاعات فاکتور"].Rows[i1]["LocationName"];
                r["PlaceId"] = Ds.Tables["اطلاعات فاکتور"].Rows[i1]["PlaceId"];
                r["KitchenId"] = Ds.Tables["اطلاعات فاکتور"].Rows[i1]["KitchenId"];
                r["PeikName"] = Ds.Tables["اطلاعات فاکتور"].Rows[i1]["PeikName"];
                r["ProductCode"] = Ds.Tables["اطلاعات فاکتور"].Rows[i1]["ProductCode"];
                r["ProductName"] = Ds.Tables["اطلاعات فاکتور"].Rows[i1]["ProductName"];
                r["Few"] = Ds.Tables["اطلاعات فاکتور"].Rows[i1]["Few"];
                r["ItemDescription"] = Ds.Tables["اطلاعات فاکتور"].Rows[i1]["ItemDescription"];
                r["UOMName"] = Ds.Tables["اطلاعات فاکتور"].Rows[i1]["UOMName"];
                r["ProductId"] = Ds.Tables["اطلاعات فاکتور"].Rows[i1]["ProductId"];
                DsKitchen.Tables["اطلاعات فاکتور"].Rows.Add(r);
            }
            if (DsKitchen.Tables["اطلاعات فاکتور"].Rows.Count > 0)
            {
                // The PlaceId 3 group uses the FewPrintNoBoofAndKitchen settings, with a manager
                // copy when enabled.
                Return = SetPrint(DsKitchen, "صندوق", FewPrintNoBoofAndKitchen, DefaultRestNoBoofehAndKitchenPrinterName, newmode);

                if (PrintKitchenForModir && FewPrintModir > 0)
                {
                    Return = SetPrint(DsKitchen, "صندوق", FewPrintModir, DefaultRestModirPrinterName, newmode);
                }
                DsKitchen = new Kitchen_DataSet();
            }

            // Extra copies follow the same rules as in RestEditedInvoicePrintAndroid, applied to
            // the full invoice rows.
            Kitchen_ProductDA myKitchen_ProductDa = new Kitchen_ProductDA();
            Kitchen_DataSet ReprintDs = new Kitchen_DataSet();




            // Both settings are global, not per host.
            bool ReprintInKitchenIfOtherExist =mySoftwareSettingDa.GetBoolByNameByDapper("ReprintInKitchenIfOtherExist");
            // This text is appended to each copy's description.
            string EndTextInReprintingKitchen = mySoftwareSettingDa.GetStringByNameByDapper("EndTextInReprintingKitchen");
            for (int i9 = 0; i9 < Ds.Tables["اطلاعات فاکتور"].Rows.Count; i9++)
            {
                int KitchenId = Convert.ToInt32(Ds.Tables["اطلاعات فاکتور"].Rows[i9]["KitchenId"]);
                int ProductId = Convert.ToInt32(Ds.Tables["اطلاعات فاکتور"].Rows[i9]["ProductId"]);
                // Target kitchens for this product and its own kitchen, as Kitchen_ProductDA lists
                // them.
                List<int> KitchenIdList = myKitchen_ProductDa.GetKitchenIdListForReprinting(ProductId, KitchenId);//لیست آشپزهای که باید اقلام باید برای آن ها در نظر گرفته شود
                // An empty list skips the target loop entirely.
                if (KitchenIdList.Count!=0)
                {
                    for (int i10 = 0; i10 < KitchenIdList.Count; i10++)
                    {
                        bool ProductIdIsRepeated = false;
                        // Finds the first row of the invoice with the same ProductId and copies
                        // it; a product listed on two rows therefore gets one copy per outer row
                        // that names it.
                        for (int i11 = 0; i11 < Ds.Tables["اطلاعات فاکتور"].Rows.Count; i11++)
                        {
                            int KitchenIdExist = Convert.ToInt32(Ds.Tables["اطلاعات فاکتور"].Rows[i11]["KitchenId"]);
                            int ProductIdExist = Convert.ToInt32(Ds.Tables["اطلاعات فاکتور"].Rows[i11]["ProductId"]);
                            //اگر محصول دو بار تکراری باشد
                            if (ProductIdExist == ProductId)
                            {
                                bool OtherKitchenExist = true;
                                //حالت 1 اگر آشپز دوم را خود آشپز سفارش داده باشد
                                //حالت2 اگر آشپز دوم را مشتری سفارش داده باشد
                                //اگر آشپزخانه دیگر جز اقلام سفارش باشد برود در حالت 2 ادامه را چاپ کند
                                if (ReprintInKitchenIfOtherExist)
                                {
                                    // The target kitchen must appear as the kitchen of some
                                    // invoice row for the copy to be queued.
                                    OtherKitchenExist = false;
                                    for (int i12 = 0; i12 < Ds.Tables["اطلاعات فاکتور"].Rows.Count; i12++)
                                    {
                                        int KitchenIdExist1 = Convert.ToInt32(Ds.Tables["اطلاعات فاکتور"].Rows[i12]["KitchenId"]);
                                        if (KitchenIdList[i10] == KitchenIdExist1)
                                        {
                                            OtherKitchenExist = true;
                                            break;
                                        }
                                    }
                                }
                                // With the setting off, OtherKitchenExist stays true, so every
                                // listed kitchen gets a copy.
                                if (OtherKitchenExist)
                                {
                                    ProductIdIsRepeated = true;

                                    DataRow r = ReprintDs.Tables["اطلاعات فاکتور"].NewRow();

                                    r["SpeedInvoiceId"] = Ds.Tables["اطلاعات فاکتور"].Rows[i11]["SpeedInvoiceId"];
                                    r["CustomerId"] = Ds.Tables["اطلاعات فاکتور"].Rows[i11]["CustomerId"];
                                    r["UserName"] = Ds.Tables["اطلاعات فاکتور"].Rows[i11]["UserName"];
                                    r["StartDate"] = Ds.Tables["اطلاعات فاکتور"].Rows[i11]["StartDate"];
                                    r["StartTime"] = Ds.Tables["اطلاعات فاکتور"].Rows[i11]["StartTime"];
                                    // The description carries the appended reprint text so the
                                    // kitchen can tell the copy from an original line.
                                    r["Description"] = Ds.Tables["اطلاعات فاکتور"].Rows[i11]["Description"] + " " + EndTextInReprintingKitchen;
                                    r["DeskNumber"] = Ds.Tables["اطلاعات فاکتور"].Rows[i11]["DeskNumber"];
                                    r["Outer_Order"] = Ds.Tables["اطلاعات فاکتور"].Rows[i11]["Outer_Order"];
                                    r["FewGuest"] = Ds.Tables["اطلاعات فاکتور"].Rows[i11]["FewGuest"];
                                    r["LocationName"] = Ds.Tables["اطلاعات فاکتور"].Rows[i11]["LocationName"];
                                    // The copy becomes a PlaceId 2 row for the target kitchen.
                                    r["PlaceId"] = 2;
                                    r["KitchenId"] = KitchenIdList[i10];
                                    r["PeikName"] = Ds.Tables["اطلاعات فاکتور"].Rows[i11]["PeikName"];
                                    r["ProductCode"] = Ds.Tables["اطلاعات فاکتور"].Rows[i11]["ProductCode"];
                                    r["ProductName"] = Ds.Tables["اطلاعات فاکتور"].Rows[i11]["ProductName"];
                                    r["Few"] = Ds.Tables["اطلاعات فاکتور"].Rows[i11]["Few"];
                                    r["ItemDescription"] = Ds.Tables["اطلاعات فاکتور"].Rows[i11]["ItemDescription"];
                                    r["UOMName"] = Ds.Tables["اطلاعات فاکتور"].Rows[i11]["UOMName"];
                                    r["ProductId"] = Ds.Tables["اطلاعات فاکتور"].Rows[i11]["ProductId"];
                                    ReprintDs.Tables["اطلاعات فاکتور"].Rows.Add(r);
                                    // One copy per target per outer row.
                                    break;
                                }
                            }
                        }
                        // Unused targets are dropped and i10 stepped back to stay on the next
                        // entry.
                        if (!ProductIdIsRepeated)
                        {
                            KitchenIdList.RemoveAt(i10);
                            i10--;
                        }
                    }
                }
            }
            // Copies are sorted by KitchenId and printed as runs, one slip per target kitchen.
            if (ReprintDs.Tables["اطلاعات فاکتور"].Rows.Count > 0)
            {
                DataView DV = new DataView(ReprintDs.Tables["اطلاعات فاکتور"]);

                DataTable DT = new DataTable("اطلاعات فاکتور");
                DV.Sort = " KitchenId ASC ";
                // ToTable keeps the source name, so the swap below makes the sorted table the one
                // found by name.
                DT = DV.ToTable().Copy();
                if (ReprintDs.Tables.Contains("اطلاعات فاکتور"))
                {
                    ReprintDs.Tables.Remove("اطلاعات فاکتور");
                }
                ReprintDs.Tables.Add(DT);


                // DsReprint gathers one kitchen's run at a time.
                Kitchen_DataSet DsReprint = new Kitchen_DataSet();
                // i13 is also advanced inside the run loop, so the outer i13++ lands on the first
                // row of the next kitchen.
                for (int i13 = 0; i13 < ReprintDs.Tables["اطلاعات فاکتور"].Rows.Count; i13++)
                {
                    int KitchenIdP = Convert.ToInt32(ReprintDs.Tables["اطلاعات فاکتور"].Rows[i13]["KitchenId"]);


                    KitchenDATA myKitchen = myKitchenDa.GetByIdByDapper(KitchenIdP);

                    if (myKitchen == null)
                    {
                        return "myKitchen == null";
                    }

                    DataRow r = DsReprint.Tables["اطلاعات فاکتور"].NewRow();

                    r["SpeedInvoiceId"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[i13]["SpeedInvoiceId"];
                    r["CustomerId"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[i13]["CustomerId"];
                    r["UserName"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[i13]["UserName"];
                    r["StartDate"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[i13]["StartDate"];
                    r["StartTime"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[i13]["StartTime"];
                    r["Description"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[i13]["Description"];
                    r["DeskNumber"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[i13]["DeskNumber"];
                    r["Outer_Order"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[i13]["Outer_Order"];
                    r["FewGuest"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[i13]["FewGuest"];
                    r["LocationName"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[i13]["LocationName"];
                    r["PlaceId"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[i13]["PlaceId"];
                    r["KitchenId"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[i13]["KitchenId"];
                    r["PeikName"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[i13]["PeikName"];
                    r["ProductCode"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[i13]["ProductCode"];
                    r["ProductName"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[i13]["ProductName"];
                    r["Few"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[i13]["Few"];
                    r["ItemDescription"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[i13]["ItemDescription"];
                    r["UOMName"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[i13]["UOMName"];
                    r["ProductId"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[i13]["ProductId"];
                    DsReprint.Tables["اطلاعات فاکتور"].Rows.Add(r);
                    // Sorted kitchens [3, 3, 8]: starting at i13 = 0, j = 1 matches and i13
                    // becomes 1; j = 2 differs, so kitchen 3 prints and the outer loop moves to 2.
                    for (int j = i13 + 1; j < ReprintDs.Tables["اطلاعات فاکتور"].Rows.Count; j++)
                    {
                        int Id1 =Convert.ToInt32(ReprintDs.Tables["اطلاعات فاکتور"].Rows[j]["KitchenId"]);
                        if (Id1 == KitchenIdP)
                        {
                            r = DsReprint.Tables["اطلاعات فاکتور"].NewRow();
                            r["SpeedInvoiceId"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[j]["SpeedInvoiceId"];
                            r["CustomerId"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[j]["CustomerId"];
                            r["UserName"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[j]["UserName"];
                            r["StartDate"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[j]["StartDate"];
                            r["StartTime"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[j]["StartTime"];
                            r["Description"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[j]["Description"];
                            r["DeskNumber"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[j]["DeskNumber"];
                            r["Outer_Order"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[j]["Outer_Order"];
                            r["FewGuest"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[j]["FewGuest"];
                            r["LocationName"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[j]["LocationName"];
                            r["PlaceId"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[j]["PlaceId"];
                            r["KitchenId"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[j]["KitchenId"];
                            r["PeikName"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[j]["PeikName"];
                            r["ProductCode"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[j]["ProductCode"];
                            r["ProductName"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[j]["ProductName"];
                            r["Few"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[j]["Few"];
                            r["ItemDescription"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[j]["ItemDescription"];
                            r["UOMName"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[j]["UOMName"];
                            r["ProductId"] = ReprintDs.Tables["اطلاعات فاکتور"].Rows[j]["ProductId"];
                            DsReprint.Tables["اطلاعات فاکتور"].Rows.Add(r);
                            // Counting consumed rows through i13 keeps the outer loop from
                            // starting a new run on a row already printed.
                            i13++;
                        }
                        else
                        {
                            // A different kitchen closes the run: it prints and the dataset is
                            // cleared.
                            if (DsReprint.Tables["اطلاعات فاکتور"].Rows.Count > 0)
                            {
                                Return = SetPrint(DsReprint, myKitchen.KitchenName, myKitchen.FewPrint, myKitchen.PrinterName, newmode);
                                DsReprint = new Kitchen_DataSet();
                            }
                            break;
                        }
                    }
                    // Prints the run that reached the table's end without a mismatch, such as
                    // kitchen 8 in the example.
                    if (DsReprint.Tables["اطلاعات فاکتور"].Rows.Count > 0)
                    {
                        Return = SetPrint(DsReprint, myKitchen.KitchenName, myKitchen.FewPrint, myKitchen.PrinterName, newmode);
                        DsReprint = new Kitchen_DataSet();
                    }
                }

            }

            // Status of the last SetPrint call, or the initial text if no print ran.
            return Return;

        }

        /// <summary>
        /// Prints one kitchen dataset with either the host's stored design or PrintForKitchen.mrt
        /// and returns a status text; only the stored-design branch lets exceptions escape.
        /// </summary>
        private string SetPrint(Kitchen_DataSet ds, string kitchenName, int fewPrint, string printerName, bool newmode)
        {
            string Return = "Return is Correct";
            MyPcDefaultDA myPcDefaultDa = new MyPcDefaultDA();
            StiUserReportDA myStiUserReport = new StiUserReportDA();
            SoftwareSettingDA mySoftwareSettingDa = new SoftwareSettingDA();
            SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
            CommonDA myCommonDa = new CommonDA();
            // A zero copy count skips printing and reports "fewPrint == 0" to the caller.
            if (fewPrint == 0)
            {
                return "fewPrint == 0";
            }
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fa-IR");
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalDigits = 6;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyNegativePattern = 4;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = 4;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.DigitSubstitution = System.Globalization.DigitShapes.NativeNational;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = 1;

            // License
            Stimulsoft.Base.StiLicense.Key = "STIMULSOFT_LICENSE_KEY_PLACEHOLDER";
            Stimulsoft.Report.Components.StiPage.PagePainting -= StiPage_PagePainting;
            Stimulsoft.Report.Components.StiPage.PagePainting += StiPage_PagePainting;
            // Design name key PrintForKitchen_RepDefaultName, read per host.
            string ReportName = myPcDefaultDa.GetStringByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "PrintForKitchen_RepDefaultName");
            Stimulsoft.Report.Design.StiDesigner.DontAskSaveReport = true;
            string DefaultRepName = myCommonDa.SafeFarsiStr("طرح پیش فرض");
            if (ReportName != "" && ReportName != DefaultRepName)
            {

                // Stored designs are looked up in the "PrintForKitchen" group.
                StiUserReportDATA sti = myStiUserReport.GetByReportNameByDapper("PrintForKitchen", ReportName);
                if (sti == null)
                {
                    // A missing stored design is reported as text instead of falling back to the
                    // default file.
                    return "stiData == null";
                }
                Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
                
                
               
                report.Load(sti.StiReportFileStream);
                report.ReportName = "چاپ " + kitchenName;
                report.PrinterSettings.PrinterName = printerName;
                // Compile must come before the variables are set.
                report.Compile();
                // NewPrint lets the design tell a new order from a reprint; KitchenName labels the
                // slip.
                report["NewPrint"] = newmode;
                report["KitchenName"] = kitchenName;
                // The data-source name must match the design's.
                report.RegData("جدول اطلاعات آشپزخانه", ds);
                
                report.Render(false);
                report.Dictionary.Synchronize();
                // fewPrint is cast to Int16, so counts above 32767 wrap around.
                report.Print(false, (Int16)fewPrint);
            }
            #region چاپ گزارش پیش فرض
            else
            {
                // Default-design branch: ReportNullPath + "PrintForKitchen.mrt".
                try
                {
                    Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
                    string ReportNullPath = ConfigurationManager.AppSettings["ReportNullPath"];
                    report.Load(ReportNullPath + "PrintForKitchen.mrt");
                    report.ReportName = "چاپ " + kitchenName;
                    report.PrinterSettings.PrinterName = printerName;
                    report.Compile();
                    report["NewPrint"] = newmode;
                    report["KitchenName"] = kitchenName;
                    report.RegData("جدول اطلاعات آشپزخانه", ds);
                    
                    report.Render(false);
                    report.Dictionary.Synchronize();
                    report.Print(false, (Int16)fewPrint);
                }
                catch (Exception exp)
                {
                    // The exception message becomes the return value instead of a fault.
                    Return = exp.Message;
                }
            }
            #endregion
            // "Return is Correct" unless the default branch caught an error.
            return Return;
        }

        /// <summary>
        /// Edited-line counterpart of SetPrint: it uses the PrintForKitchenEdited designs and the
        /// edited-items data source, returns nothing, and ignores errors in the default-design
        /// branch.
        /// </summary>
        public void SetPrintEdited(KitchenEdited_DataSet ds, string kitchenName, int fewPrint, string printerName, bool newmode)
        {
            MyPcDefaultDA myPcDefaultDa = new MyPcDefaultDA();
            StiUserReportDA myStiUserReport = new StiUserReportDA();
            SoftwareSettingDA mySoftwareSettingDa = new SoftwareSettingDA();
            SpeedInvoiceDA mySpeedInvoiceDa = new SpeedInvoiceDA();
            CommonDA myCommonDa = new CommonDA();
            // Zero copies return without printing.
            if (fewPrint == 0)
            {
                return;
            }
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fa-IR");
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalDigits = 6;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyNegativePattern = 4;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = 4;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.DigitSubstitution = System.Globalization.DigitShapes.NativeNational;
            System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberNegativePattern = 1;

            // License
            Stimulsoft.Base.StiLicense.Key = "STIMULSOFT_LICENSE_KEY_PLACEHOLDER";
            Stimulsoft.Report.Components.StiPage.PagePainting -= StiPage_PagePainting;
            Stimulsoft.Report.Components.StiPage.PagePainting += StiPage_PagePainting;
            // Design name key PrintForKitchenEdited_RepDefaultName, read per host.
            string ReportName = myPcDefaultDa.GetStringByNameByDapper(System.Net.Dns.GetHostName().Trim().ToLower(), "PrintForKitchenEdited_RepDefaultName");
            Stimulsoft.Report.Design.StiDesigner.DontAskSaveReport = true;
            string DefaultRepName = myCommonDa.SafeFarsiStr("طرح پیش فرض");
            if (ReportName != "" && ReportName != DefaultRepName)
            {

                StiUserReportDATA sti = myStiUserReport.GetByReportNameByDapper("PrintForKitchenEdited", ReportName);
                if (sti == null)
                {
                    return;
                }
                Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
                report.Load(sti.StiReportFileStream);
                report.ReportName = "چاپ " + kitchenName;

                report.PrinterSettings.PrinterName = printerName;
                report.Compile();
                report["NewPrint"] = newmode;
                report["KitchenName"] = kitchenName;
                // Data-source name for edited items; the design must use this name.
                report.RegData("جدول اقلام ویرایش شده", ds);

                report.Render(false);
                report.Dictionary.Synchronize();
                report.Print(false, (Int16)fewPrint);
            }
            #region چاپ گزارش پیش فرض
            else
            {
                // Default file PrintForKitchenEdited.mrt; exceptions are swallowed.
                try
                {
                    Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
                    string ReportNullPath = ConfigurationManager.AppSettings["ReportNullPath"];
                    report.Load(ReportNullPath + "PrintForKitchenEdited.mrt");
                    report.ReportName = "چاپ " + kitchenName;
                    report.PrinterSettings.PrinterName = printerName;
                    report.Compile();
                    report["NewPrint"] = newmode;
                    report["KitchenName"] = kitchenName;
                    report.RegData("جدول اقلام ویرایش شده", ds);

                    report.Render(false);
                    report.Dictionary.Synchronize();
                    report.Print(false, (Int16)fewPrint);
                }
                catch (Exception exp)
                {

                }
            }
            #endregion
        }
        #endregion


        #region ProductFromAndroidAppTable
        /// <summary>
        /// Records a product reported by the app for a store and user, stamped with the server's
        /// current date and time, and returns the long id from the insert.
        /// </summary>
        [WebMethod]
        public long InsertProductFromAndroidApp(int AnbarId, int ProductId, string ProductCode, int UserId)
        {
            long Return = 0;
            ProductFromAndroidAppDA myProductFromAndroidAppDa=new ProductFromAndroidAppDA();
            CommonDA myCommonDa = new CommonDA();
            ProductFromAndroidAppDATA productFromAndroidData=new ProductFromAndroidAppDATA();
            productFromAndroidData.AnbarId = AnbarId;
            productFromAndroidData.ProductId = ProductId;
            productFromAndroidData.ProductCode = ProductCode;
            string insertDateShamsi = myCommonDa.MiladiToShamsi(DateTime.Now);
            // Date goes through the Shamsi round trip like the other server-stamped dates in this
            // class.
            productFromAndroidData.InsertDate = myCommonDa.ShamsiToMiladi(insertDateShamsi);
            productFromAndroidData.InsertTime = myCommonDa.CurrentTimeLong();
            productFromAndroidData.UserId = UserId;
            // The returned long is whatever InsertForAndroidByDapper gives back.
            Return = myProductFromAndroidAppDa.InsertForAndroidByDapper(productFromAndroidData);
            return Return;
        }



        #endregion
    }
}
