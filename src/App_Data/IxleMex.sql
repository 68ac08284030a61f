-- IxleMex database schema (SQL Server). Tables, columns and procedures named by the SQL in src/.
-- Money: decimal(18, 2); quantities and percents: decimal(18, 3); DeskNumber: decimal(18, 0).
CREATE TABLE dbo.AdjustmentType (
    AdjustmentTypeId int NOT NULL PRIMARY KEY,
    AdjustmentTypeName nvarchar(250) NULL
)
GO
CREATE TABLE dbo.Adjustment (
    AdjustmentId int NOT NULL PRIMARY KEY,
    AdjustmentTypeId int NOT NULL DEFAULT (0),
    SarfaslId int NOT NULL DEFAULT (0),
    AdjustmentName nvarchar(250) NULL,
    AdjustmentAliasName nvarchar(250) NULL,
    IsPercent bit NOT NULL DEFAULT (0),
    BaseValue decimal(18, 3) NOT NULL DEFAULT (0),
    myTimeStamp timestamp NOT NULL
)
GO
CREATE TABLE dbo.Anbar (
    AnbarId int NOT NULL PRIMARY KEY,
    AnbarName nvarchar(250) NULL,
    Description nvarchar(max) NULL
)
GO
CREATE TABLE dbo.AnbargardaniFromAndroid (
    AnbargardaniFromAndroidId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AnbargardaniNumber int NOT NULL DEFAULT (0),
    AnbargadaniDate datetime NULL,
    AnbargardaniTime nvarchar(50) NULL,
    UserId int NOT NULL DEFAULT (0),
    Shenaseh int NOT NULL DEFAULT (0),
    FewRadif int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.AnbargardaniItemFromAndroid (
    AnbargardaniItemFromAndroidId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AnbargardaniFromAndroidId int NOT NULL DEFAULT (0),
    ProductId int NOT NULL DEFAULT (0),
    ProductCode nvarchar(50) NULL,
    ProductFanniCode nvarchar(50) NULL,
    ProductName nvarchar(250) NULL,
    Shomaresh decimal(18, 3) NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.BankAccounts (
    AccountId int NOT NULL PRIMARY KEY,
    BankId int NOT NULL DEFAULT (0),
    CustomerId int NOT NULL DEFAULT (0),
    BranchName nvarchar(250) NULL,
    BranchNumber nvarchar(50) NULL,
    AccountNumber nvarchar(50) NULL,
    Col_Code nvarchar(50) NULL,
    Moien_Code nvarchar(50) NULL,
    Tafzili_Code nvarchar(50) NULL,
    Jari_Hasaneh bit NOT NULL DEFAULT (0),
    Description nvarchar(max) NULL,
    Pos_Connected bit NOT NULL DEFAULT (0),
    IsActive bit NOT NULL DEFAULT (1),
    CartNumber nvarchar(50) NULL,
    SahebHesab nvarchar(250) NULL,
    HasShaba bit NOT NULL DEFAULT (0),
    Shaba nvarchar(50) NULL
)
GO
CREATE TABLE dbo.Banks (
    BankId int NOT NULL PRIMARY KEY,
    BankName nvarchar(250) NULL
)
GO
CREATE TABLE dbo.City (
    CityCode int NOT NULL PRIMARY KEY,
    CityName nvarchar(250) NULL,
    StateCode int NOT NULL DEFAULT (0),
    StateName nvarchar(250) NULL
)
GO
CREATE TABLE dbo.Customer (
    CustomerId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CustomerCode nvarchar(50) NULL,
    FirstName nvarchar(250) NULL,
    LastName nvarchar(250) NULL,
    FullName nvarchar(250) NULL,
    Col_Code_Bed nvarchar(50) NULL,
    Moien_Code_Bed nvarchar(50) NULL,
    Tafzili_Code_Bed nvarchar(50) NULL,
    Col_Code_Bes nvarchar(50) NULL,
    Moien_Code_Bes nvarchar(50) NULL,
    Tafzili_Code_Bes nvarchar(50) NULL,
    Address nvarchar(max) NULL,
    OfficeTel nvarchar(50) NULL,
    OfficeMobile nvarchar(50) NULL,
    Description nvarchar(max) NULL,
    AliasName nvarchar(250) NULL,
    EconomicCode nvarchar(50) NULL,
    ContactDate datetime NULL,
    NationCode nvarchar(50) NULL,
    FaxNo nvarchar(50) NULL,
    Email nvarchar(250) NULL,
    WebSite nvarchar(250) NULL,
    ConnectCustName nvarchar(250) NULL,
    ConnectCustTel nvarchar(50) NULL,
    ConnectCustMobile nvarchar(50) NULL,
    TakhfifPersent decimal(18, 3) NOT NULL DEFAULT (0),
    MohlatTasviyeh int NOT NULL DEFAULT (0),
    Etebar decimal(18, 2) NOT NULL DEFAULT (0),
    FactOutOfEtebar bit NOT NULL DEFAULT (0),
    SumTakhfif decimal(18, 2) NOT NULL DEFAULT (0),
    FirstBedBes decimal(18, 2) NOT NULL DEFAULT (0),
    IsActive bit NOT NULL DEFAULT (1),
    Kharid bit NOT NULL DEFAULT (0),
    Foroosh bit NOT NULL DEFAULT (0),
    Personel bit NOT NULL DEFAULT (0),
    Vaseteh bit NOT NULL DEFAULT (0),
    Porsant decimal(18, 3) NOT NULL DEFAULT (0),
    VasetehCode int NOT NULL DEFAULT (0),
    VasetehPorsant decimal(18, 3) NOT NULL DEFAULT (0),
    InBlackList bit NOT NULL DEFAULT (0),
    SellTypeId int NOT NULL DEFAULT (0),
    NoNesieh bit NOT NULL DEFAULT (0),
    SendSms bit NOT NULL DEFAULT (0),
    ActiveRamz bit NOT NULL DEFAULT (0),
    CustomerRamz nvarchar(50) NULL,
    UseSMSTankYou bit NOT NULL DEFAULT (0),
    PrintCode bit NOT NULL DEFAULT (0),
    PrintAddress bit NOT NULL DEFAULT (0),
    SmsToMobileJanebi bit NOT NULL DEFAULT (0),
    RemoteOrderRamz nvarchar(250) NULL,
    IsMalek bit NOT NULL DEFAULT (0),
    IsSaken bit NOT NULL DEFAULT (0),
    MalekId int NOT NULL DEFAULT (0),
    CodePosti nvarchar(50) NULL,
    PriceByLastKharid bit NOT NULL DEFAULT (0),
    Job nvarchar(250) NULL,
    MasirId int NOT NULL DEFAULT (0),
    RegionId int NOT NULL DEFAULT (0),
    Reserve1 nvarchar(250) NULL,
    Reserve2 nvarchar(250) NULL,
    Reserve3 nvarchar(250) NULL,
    Reserve4 nvarchar(250) NULL,
    Melliyat bit NOT NULL DEFAULT (0),
    CityCode int NOT NULL DEFAULT (0),
    ShakhsType int NOT NULL DEFAULT (0),
    KharidarType int NOT NULL DEFAULT (0),
    ForoshandehType int NOT NULL DEFAULT (0),
    Col_Code_BesInMarkaz nvarchar(50) NULL,
    Moien_Code_BesInMarkaz nvarchar(50) NULL,
    Tafzili_Code_BesInMarkaz nvarchar(50) NULL,
    CustomerGroupId int NOT NULL DEFAULT (0),
    CustomerWorkTypeId int NOT NULL DEFAULT (0),
    CustomerWorkId int NOT NULL DEFAULT (0),
    PakhshCenterId int NOT NULL DEFAULT (0),
    PakhshZoneId int NOT NULL DEFAULT (0),
    Mobile2 nvarchar(50) NULL,
    Mobile3 nvarchar(50) NULL,
    VasetehGroupId int NOT NULL DEFAULT (0),
    CreateByUserId int NOT NULL DEFAULT (0),
    Latitude decimal(18, 8) NULL,
    Longitude decimal(18, 8) NULL
)
GO
CREATE TABLE dbo.CustomerMandeh (
    CustomerId int NOT NULL PRIMARY KEY,
    Mandeh decimal(18, 2) NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.InvoiceArm (
    InvoiceArm varbinary(max) NULL
)
GO
CREATE TABLE dbo.Kalam (
    NUM int NOT NULL PRIMARY KEY,
    Kalam nvarchar(max) NULL,
    SahabKalam nvarchar(250) NULL
)
GO
CREATE TABLE dbo.Kitchen (
    KitchenId int NOT NULL PRIMARY KEY,
    KitchenName nvarchar(250) NULL,
    Description nvarchar(max) NULL,
    PrinterName nvarchar(250) NULL,
    PaperName nvarchar(250) NULL,
    FewPrint int NOT NULL DEFAULT (0),
    myTimeStamp timestamp NOT NULL,
    PrintOtherOrder bit NOT NULL DEFAULT (0),
    OrderPrint int NOT NULL DEFAULT (0),
    JustPrintInvoiceNumber bit NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.Kitchen_Product (
    KitchenId int NOT NULL DEFAULT (0),
    ProductId int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.LocationNumbers (
    Status int NOT NULL DEFAULT (0),
    SpeedInvoiceId int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.MyPcDefault (
    PcName nvarchar(250) NOT NULL,
    Name nvarchar(250) NOT NULL,
    StringValue nvarchar(max) NOT NULL DEFAULT (N''),
    IntegerValue int NOT NULL DEFAULT (0),
    BooleanValue bit NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.PPC_ProductMenuCategory (
    PPC_ProductMenuCategoryId int NOT NULL PRIMARY KEY,
    CategoryName nvarchar(250) NULL,
    CategoryOrder int NOT NULL DEFAULT (0),
    IsActive bit NOT NULL DEFAULT (1)
)
GO
CREATE TABLE dbo.PPC_ProductMenu (
    PPC_ProductMenuId int NOT NULL PRIMARY KEY,
    PPC_ProductMenuCategoryId int NOT NULL DEFAULT (0),
    TabName nvarchar(250) NULL,
    TabOrder int NOT NULL DEFAULT (0),
    IsActive bit NOT NULL DEFAULT (1),
    Shenaseh int NULL,
    myTimeStamp timestamp NOT NULL
)
GO
CREATE TABLE dbo.PPC_ProductMenuItem (
    PPC_ProductMenuItemId int NOT NULL PRIMARY KEY,
    PPC_ProductMenuId int NOT NULL DEFAULT (0),
    ButtonNo int NOT NULL DEFAULT (0),
    Product_AnbarID int NOT NULL DEFAULT (0),
    ProductCode nvarchar(50) NULL,
    ProductMinName nvarchar(250) NULL,
    IsActive bit NOT NULL DEFAULT (1),
    HasOtherKitchen bit NOT NULL DEFAULT (0),
    myTimeStamp timestamp NOT NULL
)
GO
CREATE TABLE dbo.Pro_SellType (
    Pro_SellTypeId int NOT NULL PRIMARY KEY,
    ProductId int NOT NULL DEFAULT (0),
    SellTypeId int NOT NULL DEFAULT (0),
    Price decimal(18, 2) NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.Pro_UOM (
    Pro_UOMId int NOT NULL PRIMARY KEY,
    ProductId int NOT NULL DEFAULT (0),
    UOMId int NOT NULL DEFAULT (0),
    ConvertionFactor decimal(18, 3) NOT NULL DEFAULT (1),
    SalePrice decimal(18, 2) NOT NULL DEFAULT (0),
    ProductCode nvarchar(50) NULL,
    MasrafkonandehPrice decimal(18, 2) NOT NULL DEFAULT (0),
    PercentDiscount decimal(18, 3) NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.Product (
    ProductId int NOT NULL PRIMARY KEY,
    AnbarId int NOT NULL DEFAULT (0),
    ProductSubGroupId int NOT NULL DEFAULT (0),
    UOMId int NOT NULL DEFAULT (0),
    ProductCode nvarchar(50) NULL,
    ProductFanniCode nvarchar(50) NULL,
    ProductName nvarchar(250) NULL,
    AvePurchasePrice decimal(18, 2) NOT NULL DEFAULT (0),
    PurchasePrice decimal(18, 2) NOT NULL DEFAULT (0),
    SalePrice decimal(18, 2) NOT NULL DEFAULT (0),
    LastSalePrice decimal(18, 2) NOT NULL DEFAULT (0),
    IsActive bit NOT NULL DEFAULT (1),
    Model nvarchar(250) NULL,
    PlaceId int NOT NULL DEFAULT (0),
    KitchenId int NOT NULL DEFAULT (0),
    P_Country nvarchar(250) NULL,
    Description nvarchar(max) NULL,
    myTimeStamp timestamp NOT NULL,
    PercentDiscount decimal(18, 3) NOT NULL DEFAULT (0),
    Include_MaliatAvarez bit NOT NULL DEFAULT (0),
    Maliat decimal(18, 3) NOT NULL DEFAULT (0),
    Avarez decimal(18, 3) NOT NULL DEFAULT (0),
    WeightUnit int NOT NULL DEFAULT (0),
    ForceDiscountByValue bit NOT NULL DEFAULT (0),
    DiscountValue decimal(18, 2) NOT NULL DEFAULT (0),
    Personeli bit NOT NULL DEFAULT (0),
    HasOtherKitchen bit NOT NULL DEFAULT (0),
    OtherKitchenId int NOT NULL DEFAULT (0),
    MasrafkonandehPrice decimal(18, 2) NOT NULL DEFAULT (0),
    PhiTamamShodehAfterMaliatAvarez decimal(18, 2) NOT NULL DEFAULT (0),
    Vazn decimal(18, 3) NOT NULL DEFAULT (0),
    Picture varbinary(max) NULL
)
GO
CREATE TABLE dbo.Product_Anbar (
    Product_AnbarId int NOT NULL PRIMARY KEY,
    ProductId int NOT NULL DEFAULT (0),
    AnbarId int NOT NULL DEFAULT (0),
    Exist decimal(18, 3) NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.ProductCodes (
    ProductCodeId int NOT NULL PRIMARY KEY,
    AnbarId int NOT NULL DEFAULT (0),
    ProductId int NOT NULL DEFAULT (0),
    ProductCode nvarchar(50) NULL,
    OriginalProductCode nvarchar(50) NULL
)
GO
CREATE TABLE dbo.ProductFromAndroidApp (
    RowId bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AnbarId int NOT NULL DEFAULT (0),
    ProductId int NOT NULL DEFAULT (0),
    ProductCode nvarchar(50) NULL,
    InsertDate datetime NULL,
    InsertTime nvarchar(50) NULL,
    UserId int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.ProductMainGroup (
    ProductMainGroupId int NOT NULL PRIMARY KEY,
    ProductMainGroupName nvarchar(250) NULL
)
GO
CREATE TABLE dbo.ProductSubGroup (
    ProductSubGroupId int NOT NULL PRIMARY KEY,
    ProductMainGroupId int NOT NULL DEFAULT (0),
    ProductSubGroupName nvarchar(250) NULL
)
GO
CREATE TABLE dbo.ProductOrder (
    ProductOrderId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    OrderNumber int NOT NULL DEFAULT (0),
    OrderDate datetime NULL,
    OrderTime nvarchar(50) NULL,
    OrderType nchar(1) NULL,
    CustomerId int NOT NULL DEFAULT (0),
    UserId int NOT NULL DEFAULT (0),
    Description nvarchar(max) NULL,
    VasetehId int NOT NULL DEFAULT (0),
    SumMaliat decimal(18, 2) NOT NULL DEFAULT (0),
    SumAvarez decimal(18, 2) NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.ProductOrderItem (
    ProductOrderItemId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ProductOrderId int NOT NULL DEFAULT (0),
    AnbarId int NOT NULL DEFAULT (0),
    ProductId int NOT NULL DEFAULT (0),
    ProductCode nvarchar(50) NULL,
    ProductFanniCode nvarchar(50) NULL,
    Few decimal(18, 3) NOT NULL DEFAULT (0),
    BaseUOMId int NOT NULL DEFAULT (0),
    UOMId int NOT NULL DEFAULT (0),
    FewInUOM decimal(18, 3) NOT NULL DEFAULT (1),
    Price decimal(18, 2) NOT NULL DEFAULT (0),
    SubTotalPrice decimal(18, 2) NOT NULL DEFAULT (0),
    DiscountPercent decimal(18, 3) NOT NULL DEFAULT (0),
    DiscountValue decimal(18, 2) NOT NULL DEFAULT (0),
    Maliat decimal(18, 2) NOT NULL DEFAULT (0),
    Avarez decimal(18, 2) NOT NULL DEFAULT (0),
    TotalPrice decimal(18, 2) NOT NULL DEFAULT (0),
    Description nvarchar(max) NULL,
    FewBox int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.PublicRestPrinter (
    PublicRestPrinterId int NOT NULL PRIMARY KEY,
    PublicRestPrinterName nvarchar(250) NULL,
    PrinterName nvarchar(250) NULL,
    PaperName nvarchar(250) NULL,
    FewPrint int NOT NULL DEFAULT (0),
    PrintTypeInPublicRestPrinter int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.PublicRestPrinterItem (
    PublicRestPrinterId int NOT NULL DEFAULT (0),
    KitchenId int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.Region (
    RegionId int NOT NULL PRIMARY KEY,
    HazinehPeik decimal(18, 2) NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.RemotePrinter (
    RemotePrinterId int NOT NULL PRIMARY KEY,
    RemotePrinterName nvarchar(250) NULL,
    PrinterName nvarchar(250) NULL,
    PaperName nvarchar(250) NULL,
    FewPrint int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.RestEditedTMP (
    SpeedInvoiceId int NOT NULL DEFAULT (0),
    TitleId int NOT NULL DEFAULT (0),
    TitleName nvarchar(250) NULL,
    ProductId int NOT NULL DEFAULT (0),
    ProductName nvarchar(250) NULL,
    Few decimal(18, 3) NOT NULL DEFAULT (0),
    Description nvarchar(max) NULL,
    LocationName nvarchar(250) NULL,
    FewGuest int NOT NULL DEFAULT (0),
    StartDate datetime NULL,
    StartTime nvarchar(50) NULL,
    CustomerName nvarchar(250) NULL,
    UserName nvarchar(250) NULL,
    ItemDescription nvarchar(max) NULL,
    DeskNumber decimal(18, 0) NOT NULL DEFAULT (0),
    PlaceId int NOT NULL DEFAULT (0),
    Outer_Order bit NOT NULL DEFAULT (0),
    KitchenId int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.RestInvoiceComment (
    RestInvoiceCommentId int NOT NULL PRIMARY KEY,
    RestInvoiceComment nvarchar(250) NULL,
    PriceAddedValue decimal(18, 2) NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.RestInvoiceCommentMenu (
    RestInvoiceCommentMenuId int NOT NULL PRIMARY KEY,
    TabName nvarchar(250) NULL,
    TabOrder int NOT NULL DEFAULT (0),
    IsActive bit NOT NULL DEFAULT (1),
    Shenaseh int NULL
)
GO
CREATE TABLE dbo.RestInvoiceCommentMenuItem (
    RestInvoiceCommentMenuItemId int NOT NULL PRIMARY KEY,
    RestInvoiceCommentMenuId int NOT NULL DEFAULT (0),
    ButtonNo int NOT NULL DEFAULT (0),
    RestInvoiceCommentId int NOT NULL DEFAULT (0),
    CommentMinName nvarchar(250) NULL,
    IsActive bit NOT NULL DEFAULT (1)
)
GO
CREATE TABLE dbo.RestInvoiceLocation (
    LocationId int NOT NULL PRIMARY KEY,
    LocationName nvarchar(250) NULL,
    myTimeStamp timestamp NOT NULL,
    FewButton int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.Room (
    RoomNumber nvarchar(50) NOT NULL PRIMARY KEY,
    Room_CustomerId int NOT NULL DEFAULT (0),
    RoomStatus int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.Room_Customer (
    Room_CustomerId int NOT NULL PRIMARY KEY,
    CustomerId int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.Sanad (
    SanadId int NOT NULL PRIMARY KEY,
    StatusId int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.SanadDetail (
    SanadId int NOT NULL DEFAULT (0),
    Col_Code nvarchar(50) NULL,
    Moien_Code nvarchar(50) NULL,
    Tafzili_Code nvarchar(50) NULL,
    Bed decimal(18, 2) NOT NULL DEFAULT (0),
    Bes decimal(18, 2) NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.Sarfasl (
    SarfaslId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SarfaslName nvarchar(250) NULL,
    SarfaslCode nvarchar(50) NULL,
    Col_Code nvarchar(50) NOT NULL DEFAULT (N''),
    Moien_Code nvarchar(50) NOT NULL DEFAULT (N''),
    Tafzili_Code nvarchar(50) NOT NULL DEFAULT (N''),
    Description nvarchar(max) NOT NULL DEFAULT (N''),
    Eccense_GroupId int NOT NULL DEFAULT (0),
    GroupsId int NOT NULL DEFAULT (0),
    CanDelete bit NOT NULL DEFAULT (0),
    Mandeh decimal(18, 2) NOT NULL DEFAULT (0),
    ExpenseCenterId int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.SellType (
    SellTypeId int NOT NULL PRIMARY KEY,
    SellTypeName nvarchar(250) NULL
)
GO
CREATE TABLE dbo.Setup1 (
    Name nvarchar(250) NOT NULL PRIMARY KEY,
    IntegerValue int NOT NULL DEFAULT (0),
    DecimalValue decimal(18, 4) NOT NULL DEFAULT (0),
    BooleanValue bit NOT NULL DEFAULT (0),
    DateValue datetime NOT NULL DEFAULT (getdate()),
    StringValue nvarchar(max) NOT NULL DEFAULT (N'')
)
GO
CREATE TABLE dbo.SetupNet (
    UserId int NOT NULL,
    Name nvarchar(250) NOT NULL,
    StringValue nvarchar(max) NOT NULL DEFAULT (N''),
    IntegerValue int NOT NULL DEFAULT (0),
    BooleanValue bit NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.SpeedInvoice (
    SpeedInvoiceId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CustomerId int NOT NULL DEFAULT (0),
    InvoiceVasetehId int NOT NULL DEFAULT (0),
    UserId int NOT NULL DEFAULT (0),
    StatusId int NOT NULL DEFAULT (0),
    StartDate datetime NULL,
    StartTime nvarchar(50) NULL,
    LocationId int NOT NULL DEFAULT (0),
    DeskNumber decimal(18, 0) NOT NULL DEFAULT (0),
    Outer_Order bit NOT NULL DEFAULT (0),
    FNaghd decimal(18, 2) NOT NULL DEFAULT (0),
    FNesieh decimal(18, 2) NOT NULL DEFAULT (0),
    SubTotalPrice decimal(18, 2) NOT NULL DEFAULT (0),
    TotalDiscount decimal(18, 2) NOT NULL DEFAULT (0),
    TotalCharge decimal(18, 2) NOT NULL DEFAULT (0),
    TotalPrice decimal(18, 2) NOT NULL DEFAULT (0),
    Description nvarchar(max) NULL,
    TotalProduct decimal(18, 3) NOT NULL DEFAULT (0),
    SaveFlag bit NOT NULL DEFAULT (0),
    InvoiceType nchar(1) NULL,
    ShiftId int NOT NULL DEFAULT (0),
    Fcart decimal(18, 2) NOT NULL DEFAULT (0),
    BankAccountIdForCart int NOT NULL DEFAULT (0),
    Bon decimal(18, 2) NOT NULL DEFAULT (0),
    BonBes decimal(18, 2) NOT NULL DEFAULT (0),
    SarfaslIdForBon int NOT NULL DEFAULT (0),
    FewGuest int NOT NULL DEFAULT (0),
    Personeli bit NOT NULL DEFAULT (0),
    GerdShodeh decimal(18, 2) NOT NULL DEFAULT (0),
    RFID nvarchar(50) NULL,
    SumMaliat decimal(18, 2) NOT NULL DEFAULT (0),
    SumAvarez decimal(18, 2) NOT NULL DEFAULT (0),
    Editting bit NOT NULL DEFAULT (0),
    myTimeStamp timestamp NOT NULL
)
GO
CREATE TABLE dbo.SpeedInvoiceAdjustment (
    SpeedInvoiceAdjustmentId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SpeedInvoiceId int NOT NULL DEFAULT (0),
    AdjustmentId int NOT NULL DEFAULT (0),
    IsPercent bit NOT NULL DEFAULT (0),
    BaseValue decimal(18, 3) NOT NULL DEFAULT (0),
    Amount decimal(18, 2) NOT NULL DEFAULT (0),
    CommentLine nvarchar(max) NULL,
    SpeedInvoiceAdjustmentModel int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.SpeedInvoiceItem (
    SpeedInvoiceItemId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SpeedInvoiceId int NOT NULL DEFAULT (0),
    AnbarId int NOT NULL DEFAULT (0),
    ProductId int NOT NULL DEFAULT (0),
    ProductCode nvarchar(50) NULL,
    BaseUOMId int NOT NULL DEFAULT (0),
    UOMId int NOT NULL DEFAULT (0),
    FewInUOM decimal(18, 3) NOT NULL DEFAULT (1),
    Few decimal(18, 3) NOT NULL DEFAULT (0),
    Price decimal(18, 2) NOT NULL DEFAULT (0),
    TotalPrice decimal(18, 2) NOT NULL DEFAULT (0),
    Description nvarchar(max) NULL,
    PurchasePrice decimal(18, 2) NOT NULL DEFAULT (0),
    AvePurchasePrice decimal(18, 2) NOT NULL DEFAULT (0),
    IsSaleWithDiscount bit NOT NULL DEFAULT (0),
    SubTotalPrice decimal(18, 2) NOT NULL DEFAULT (0),
    DiscountPercent decimal(18, 3) NOT NULL DEFAULT (0),
    DiscountValue decimal(18, 2) NOT NULL DEFAULT (0),
    FirstTime nvarchar(50) NULL,
    EndTime nvarchar(50) NULL,
    KitchenId int NOT NULL DEFAULT (0),
    OtherKitchen int NOT NULL DEFAULT (0),
    Maliat decimal(18, 2) NOT NULL DEFAULT (0),
    Avarez decimal(18, 2) NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.SpeedInvoiceVaseteh (
    SpeedInvoiceVasetehId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SpeedInvoiceId int NOT NULL DEFAULT (0),
    SanadId int NOT NULL DEFAULT (0),
    VasetehId int NOT NULL DEFAULT (0),
    Darsad_Porsant decimal(18, 3) NOT NULL DEFAULT (0),
    Price decimal(18, 2) NOT NULL DEFAULT (0),
    Value_Porsant decimal(18, 2) NOT NULL DEFAULT (0)
)
GO
CREATE TABLE dbo.Status (
    StatusId int NOT NULL PRIMARY KEY,
    StatusName nvarchar(250) NULL
)
GO
CREATE TABLE dbo.StiUserReport (
    ReportKey nvarchar(50) NOT NULL,
    ReportName nvarchar(250) NOT NULL,
    UserId int NOT NULL DEFAULT (0),
    CreateDate datetime NULL,
    CreateTime nvarchar(50) NULL,
    Description nvarchar(max) NULL,
    myTimeStamp timestamp NOT NULL,
    StiReportFileStream varbinary(max) NULL
)
GO
CREATE TABLE dbo.UOM (
    UOMId int NOT NULL PRIMARY KEY,
    UOMName nvarchar(250) NULL
)
GO
CREATE TABLE dbo.Users (
    UserId int NOT NULL PRIMARY KEY,
    UserName nvarchar(250) NULL,
    UserPassword nvarchar(250) NULL,
    SuperVisor bit NOT NULL DEFAULT (0),
    IsActive bit NOT NULL DEFAULT (1),
    FewGuest bit NOT NULL DEFAULT (0),
    NoLessInEdit bit NOT NULL DEFAULT (0),
    NoDelInEdit bit NOT NULL DEFAULT (0),
    DeleteRestForiInvoice bit NOT NULL DEFAULT (0),
    CanResendAnbargardaniFromAndroid bit NOT NULL DEFAULT (0)
)
GO
-- Next order number of the given type; NULL when none (ProductOrderDA.MaxOrderNumber turns that into 1).
CREATE PROCEDURE dbo.RETURN_MAX_OrderNumber @OrderType nvarchar(1) AS
SELECT MAX(OrderNumber) + 1 AS OrderNumber FROM dbo.ProductOrder WHERE OrderType = @OrderType
GO
-- Next free four-digit tafzili code (1000-9999) under a col/moien code, as a string; '1000' when none is used, NULL when 9999 is taken.
CREATE PROCEDURE dbo.RETURN_MAX_TAFZILICODE @ColCode nvarchar(50), @MoienCode nvarchar(50) AS
SELECT CASE WHEN MAX(CAST(Tafzili_Code AS int)) IS NULL THEN N'1000' WHEN MAX(CAST(Tafzili_Code AS int)) >= 9999 THEN NULL ELSE CAST(MAX(CAST(Tafzili_Code AS int)) + 1 AS nvarchar(4)) END AS Tafzili_Code FROM dbo.Sarfasl WHERE Col_Code = @ColCode AND Moien_Code = @MoienCode AND Tafzili_Code <> N'' AND CAST(Tafzili_Code AS int) BETWEEN 1000 AND 9999
GO
