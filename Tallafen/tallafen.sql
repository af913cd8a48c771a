--Tables of the handheld's local database, one statement a line.
--ver:1.1
create table tRecordList (iID bigint identity(1,1) primary key, sFuncID nvarchar(2), sOrderNo nvarchar(25), sProTypeID nvarchar(20), sReasonID nvarchar(20), sStationID nvarchar(20), sScanStationID nvarchar(20), sTrafficID nvarchar(20), sSellerID nvarchar(20), sOperator nvarchar(20), dOperatDate datetime, sRemark nvarchar(200), nWeight numeric(18,2), sBagNo nvarchar(20), iUped int default 0, sClass nvarchar(20), sCarID nvarchar(20), sPayTypeID nvarchar(20), nBillMoney numeric(18,2), sSignName nvarchar(50), sSignStatus nvarchar(20))
create table tUser (sUserID nvarchar(20) primary key, sUserName nvarchar(50), sPassword nvarchar(50), sStation nvarchar(20), sAreaCode nvarchar(20), sSiteType nvarchar(20), ddate datetime)
create table tStation (sStationID nvarchar(20) primary key, sStationName nvarchar(50), ddate datetime)
create table tClass (DICT_CODE nvarchar(20) primary key, DICT_NAME nvarchar(50))
create table tProblem (iID int primary key, sProblemRemark nvarchar(100))
create table tTraffic (sTrafficID nvarchar(20) primary key, sTrafficName nvarchar(50))
create table tReserve (sID nvarchar(20) primary key, sName nvarchar(50))
create table tStayType (DICT_CODE nvarchar(20) primary key, DICT_NAME nvarchar(50))
