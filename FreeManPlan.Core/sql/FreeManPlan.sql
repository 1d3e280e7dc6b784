-- FreeManPlan database schema (SQL Server, T-SQL), run once on a new database.
-- This is the state before clDbHandler.updateDB: the columns, tables and the procedure
-- getNextUserId that updateDB adds are left out here, and updateDB brings the database up to
-- the client's version at the program's start.

CREATE TABLE Organisation (
    OrgId int PRIMARY KEY NOT NULL,
    Name varchar(255) NULL,
    OrgLogo varchar(255) NULL
)
GO

CREATE TABLE Company (
    CompanyId int PRIMARY KEY NOT NULL,
    OrgId int NULL,
    Company varchar(255) NULL,
    Street varchar(255) NULL,
    PostalCode varchar(255) NULL,
    PostalAddress varchar(255) NULL,
    TelNo varchar(255) NULL,
    MobilNo varchar(255) NULL,
    Fax varchar(255) NULL,
    Pg varchar(255) NULL,
    BG varchar(255) NULL,
    OrgNo varchar(255) NULL,
    RegDate datetime NULL,
    ManPlanLogin varchar(255) NULL,
    ManPlanPwd varchar(255) NULL,
    ManPlanCustomerNo int NULL,
    ChemeColor varchar(255) NULL,
    -- Number of employees the company may have; NULL means no limit (see newEmployee).
    Licens int NULL
)
GO

CREATE TABLE Cooperatives (
    OrgId int NULL,
    CompanyId int NULL,
    cooperativeCompanyId int NULL
)
GO

CREATE TABLE ManPlanUser (
    UserId int PRIMARY KEY NOT NULL,
    OrgId int NULL,
    CompanyId int NULL,
    FirstName varchar(255) NULL,
    LastName varchar(255) NULL,
    PersonalId varchar(255) NULL,
    Street varchar(255) NULL,
    PostalAddress varchar(255) NULL,
    PostalCode varchar(255) NULL,
    TelNo varchar(255) NULL,
    MobilNo varchar(255) NULL,
    Email varchar(255) NULL,
    PersonalDesc text NULL,
    Login varchar(255) NULL,
    Pwd varchar(255) NULL,
    LastLogin datetime NULL,
    NrOfLogins int NULL,
    HourSallary float NULL,
    ShareEmp bit NULL,
    ChemeColor varchar(255) NULL,
    Created datetime NULL,
    Updated datetime NULL
)
GO

CREATE TABLE Resourses (
    ResId int PRIMARY KEY NOT NULL,
    CompanyId int NULL,
    ResName varchar(255) NULL,
    ResDesc varchar(255) NULL,
    ChemeColor varchar(255) NULL
)
GO

CREATE TABLE Customers (
    CustId int PRIMARY KEY NOT NULL,
    OrgId int NULL,
    CompanyId int NULL,
    CustomerNo varchar(255) NULL,
    PersonalId varchar(255) NULL,
    CompanyName varchar(255) NULL,
    Street varchar(255) NULL,
    PostalAddress varchar(255) NULL,
    PostalCode varchar(255) NULL,
    TelNo varchar(255) NULL,
    MobilNo varchar(255) NULL,
    Email varchar(255) NULL,
    [Desc] text NULL,
    Created datetime NULL,
    Updated datetime NULL
)
GO

-- Spell templates of a company (times as text, e.g. '8:00').
CREATE TABLE Period (
    PeriodId int PRIMARY KEY NOT NULL,
    CompanyId int NULL,
    Name varchar(255) NULL,
    FromTime varchar(20) NULL,
    ToTime varchar(20) NULL,
    Break1FromTime varchar(20) NULL,
    Break1ToTime varchar(20) NULL,
    Break2FromTime varchar(20) NULL,
    Break2ToTime varchar(20) NULL,
    Break3FromTime varchar(20) NULL,
    Break3ToTime varchar(20) NULL,
    Break4FromTime varchar(20) NULL,
    Break4ToTime varchar(20) NULL
)
GO

CREATE TABLE TypeOfReq (
    TypeOfReqId int PRIMARY KEY NOT NULL,
    CompanyId int NULL,
    Description varchar(255) NULL
)
GO

CREATE TABLE UserToTypeOfReq (
    UserId int NULL,
    CompanyId int NULL,
    TypeOfReqId int NULL
)
GO

CREATE TABLE Requirement (
    ReqId int PRIMARY KEY NOT NULL,
    CompanyId int NULL,
    TypeOfReqId int NULL,
    Created datetime NULL
)
GO

CREATE TABLE Spells (
    SpellId int PRIMARY KEY NOT NULL,
    ComId int NULL,
    ResId int NULL,
    EmpId int NULL,
    CustId int NULL,
    FromTime datetime NULL,
    ToTime datetime NULL,
    Break1FromTime varchar(20) NULL,
    Break1ToTime varchar(20) NULL,
    Break2FromTime varchar(20) NULL,
    Break2ToTime varchar(20) NULL,
    Break3FromTime varchar(20) NULL,
    Break3ToTime varchar(20) NULL,
    Break4FromTime varchar(20) NULL,
    Break4ToTime varchar(20) NULL,
    Comment varchar(255) NULL,
    Created datetime NULL,
    Updated datetime NULL
)
GO

CREATE TABLE RepeatableSpell (
    RepeatId int PRIMARY KEY NOT NULL,
    SpellId int NULL,
    ComId int NULL,
    ResId int NULL,
    EmpId int NULL,
    FromTime datetime NULL,
    ToTime datetime NULL,
    Break1FromTime varchar(20) NULL,
    Break1ToTime varchar(20) NULL,
    Break2FromTime varchar(20) NULL,
    Break2ToTime varchar(20) NULL,
    Break3FromTime varchar(20) NULL,
    Break3ToTime varchar(20) NULL,
    Break4FromTime varchar(20) NULL,
    Break4ToTime varchar(20) NULL,
    RepeatEvery int NULL,
    RepeatEveryNoWeek int NULL,
    WeekDay1 bit NULL,
    WeekDay2 bit NULL,
    WeekDay3 bit NULL,
    WeekDay4 bit NULL,
    WeekDay5 bit NULL,
    WeekDay6 bit NULL,
    WeekDay7 bit NULL,
    StartFromDate datetime NULL,
    StopRule int NULL,
    StopAfter int NULL,
    StopDate datetime NULL,
    Comment varchar(255) NULL,
    Created datetime NULL,
    Updated datetime NULL
)
GO

-- HideRepetableId is the kind of row: 1 = occurrence hidden, 2 = comment for the occurrence.
CREATE TABLE HiddenRepeatableSpells (
    HideRepetableId int NULL,
    RepeatableId int NULL,
    RepeatableSpellDate datetime NULL
)
GO

-- A saved schedule template: one row per spell, the rows of one template share TemplateId and
-- Name. FromMinute/ToMinute are minutes from midnight of the spell's day (ToMinute > 1440 when
-- the spell ends the next day). updateDB drops the key so that ManPlanUserId may be left empty
-- (it has no NULL/NOT NULL of its own: the key keeps it NOT NULL until then).
CREATE TABLE Templates (
    TemplateId int NULL,
    Name varchar(255) NULL,
    ComId int NULL,
    ManPlanUserId int,
    ResId int NULL,
    CustId int NULL,
    FromMinute int NULL,
    ToMinute int NULL,
    Comment varchar(255) NULL,
    CONSTRAINT PK_Templates PRIMARY KEY (ManPlanUserId)
)
GO

CREATE TABLE EventLog (
    EventTime datetime NULL,
    ReqId int NULL,
    ActivityId int NULL,
    CompanyId int NULL,
    ManPlanUserId int NULL,
    Event text NULL
)
GO

-- Only CompanyId is used by the code (a company's rows are deleted with it).
CREATE TABLE MessageQue (
    MessageId int NULL,
    CompanyId int NULL,
    MessageText text NULL
)
GO

-- Messages and answers fetched from the ManPlan web (Messages.getMessage replaces all rows).
CREATE TABLE Messages (
    MessageId int NULL,
    SentDate datetime NULL,
    ReqId int NULL,
    ActivityId int NULL,
    UserId int NULL,
    CompanyId int NULL,
    MobileNo varchar(255) NULL,
    AnswerFromMobileNo varchar(255) NULL,
    Email varchar(255) NULL,
    EmailSubject varchar(255) NULL,
    MessageText text NULL,
    RecivedAnswer bit NULL,
    RecivedDate datetime NULL,
    Answer varchar(255) NULL,
    MessageType int NULL,
    SentBy int NULL,
    MessageSuccess bit NULL,
    ErrorMsg varchar(255) NULL,
    MessageSent int NULL,
    SmsReceipt varchar(255) NULL
)
GO

-- One row: the program's settings (clSettings) and the database version (updateDB).
CREATE TABLE Settings (
    DbVersion varchar(50) NULL,
    ClientVersion varchar(50) NULL,
    Company varchar(255) NULL,
    CustomerId varchar(255) NULL,
    Lic varchar(255) NULL,
    Login varchar(255) NULL,
    Pwd varchar(255) NULL,
    Language int NULL,
    NormalSpellTimeFrom varchar(20) NULL,
    NormalSpellTimeTo varchar(20) NULL,
    ShowNormalSpellTimeInCalendar bit NULL,
    ShowInfoBoxInCalendar bit NULL,
    SnapToGrid bit NULL
)
GO

INSERT INTO Organisation (OrgId, Name, OrgLogo) VALUES (1, 'Organisation', '')
GO

INSERT INTO Settings (DbVersion, ClientVersion, Company, CustomerId, Lic, Login, Pwd, Language, NormalSpellTimeFrom, NormalSpellTimeTo, ShowNormalSpellTimeInCalendar, ShowInfoBoxInCalendar, SnapToGrid)
VALUES ('1.0.0.0', '1.0.0.0', '', '', '', '', '', 0, '08:00', '17:00', 1, 1, 1)
GO

-- @ValidUser = 1 when a user has this login and password.
CREATE PROCEDURE CheckIfValidUser @Alias varchar(255), @Pwd varchar(255), @ValidUser bit OUTPUT
AS
BEGIN
    DECLARE @Cnt int
    SELECT @Cnt = COUNT(*) FROM ManPlanUser WHERE Login = @Alias AND Pwd = @Pwd AND Login <> ''
    SET @ValidUser = 0
    IF @Cnt > 0
    BEGIN
        SET @ValidUser = 1
    END
END
GO

CREATE PROCEDURE getUserInfo @UserId int
AS
BEGIN
    SELECT ManPlanUser.*, Company.Company, Organisation.OrgLogo
    FROM ManPlanUser LEFT OUTER JOIN
    Company ON ManPlanUser.CompanyId = Company.CompanyId LEFT OUTER JOIN
    Organisation ON Company.OrgId = Organisation.OrgId
    WHERE ManPlanUser.UserId = @UserId
END
GO

CREATE PROCEDURE getUsersTypeOfReq @CompanyId int, @UserId int
AS
BEGIN
    SELECT TypeOfReq.TypeOfReqId, TypeOfReq.Description
    FROM UserToTypeOfReq INNER JOIN
    TypeOfReq ON UserToTypeOfReq.TypeOfReqId = TypeOfReq.TypeOfReqId
    WHERE UserToTypeOfReq.CompanyId = @CompanyId AND UserToTypeOfReq.UserId = @UserId
    ORDER BY TypeOfReq.Description
END
GO

-- Returns 99 when the company's Licens count is reached. updateDB replaces this procedure
-- (ALTER PROCEDURE) with one that takes the newer columns and uses getNextUserId.
CREATE PROCEDURE newEmployee @fistName varchar(255), @lastName varchar(255), @companyId int, @personalId varchar(11), @postalAddress varchar(255), @street varchar(255), @email varchar(255), @postalCode varchar(255), @telNo varchar(12), @mobilNo varchar(12), @personalDesc text, @Login varchar(255), @Pwd varchar(10), @HourSallary float, @UserId int OUTPUT, @ShareEmp bit
AS
BEGIN
    DECLARE @Lic int
    DECLARE @Emp int
    DECLARE @OrgId int
    SELECT @OrgId = OrgId, @Lic = Licens FROM Company WHERE CompanyId = @companyId
    SELECT @Emp = COUNT(*) FROM ManPlanUser WHERE CompanyId = @companyId
    IF @Lic < (@Emp + 1)
    BEGIN
        RETURN 99
    END
    SELECT @UserId = MAX(UserId) FROM ManPlanUser
    IF @UserId IS NULL
    BEGIN
        SET @UserId = 0
    END
    SET @UserId = @UserId + 1
    INSERT INTO ManPlanUser (UserId, FirstName, LastName, CompanyId, PersonalId, PostalAddress, Street, Email, PostalCode, TelNo, MobilNo, PersonalDesc, Login, Pwd, OrgId, LastLogin, HourSallary, ShareEmp, NrOfLogins)
    VALUES (@UserId, @fistName, @lastName, @companyId, @personalId, @postalAddress, @street, @email, @postalCode, @telNo, @mobilNo, @personalDesc, @Login, @Pwd, @OrgId, getdate(), @HourSallary, @ShareEmp, 0)
    RETURN 0
END
GO

-- Login and password are left as they are (ChangeUserLogin sets them). The columns from
-- IsSynchronized on are added by updateDB, so this runs once the database is upgraded.
CREATE PROCEDURE updateEmployee @fistName varchar(255), @lastName varchar(255), @companyId int, @personalId varchar(11), @postalAddress varchar(255), @street varchar(255), @email varchar(255), @postalCode varchar(255), @telNo varchar(12), @mobilNo varchar(12), @personalDesc text, @Login varchar(255), @Pwd varchar(10), @HourSallary float, @ShareEmp bit, @IsSyncronized bit, @ActiveUser bit, @InaccessibleCode int, @InaccessibleFrom datetime, @InaccessibleTo datetime, @LatestSpellsPublishedFrom datetime, @LatestSpellsPublishedTo datetime, @TimePublished datetime, @UserId int
AS
BEGIN
    UPDATE ManPlanUser SET FirstName = @fistName, LastName = @lastName, CompanyId = @companyId, PersonalId = @personalId,
    PostalAddress = @postalAddress, Street = @street, Email = @email, PostalCode = @postalCode, TelNo = @telNo,
    MobilNo = @mobilNo, PersonalDesc = @personalDesc, HourSallary = @HourSallary, ShareEmp = @ShareEmp,
    IsSynchronized = @IsSyncronized, ActiveUser = @ActiveUser, InaccessibleCode = @InaccessibleCode,
    InaccessibleFrom = @InaccessibleFrom, InaccessibleTo = @InaccessibleTo,
    LatestSpellsPublishedFrom = @LatestSpellsPublishedFrom, LatestSpellsPublishedTo = @LatestSpellsPublishedTo,
    TimePublished = @TimePublished, Updated = getdate()
    WHERE UserId = @UserId
END
GO

-- Removes the employee with the spells, rules and competences that belong to him (as ucEmployee
-- does); spells bound to a resource stay.
CREATE PROCEDURE delEmployee @UserId int
AS
BEGIN
    DELETE FROM Spells WHERE EmpId = @UserId AND ResId = 0
    DELETE FROM RepeatableSpell WHERE EmpId = @UserId
    DELETE FROM UserToTypeOfReq WHERE UserId = @UserId
    DELETE FROM ManPlanUser WHERE UserId = @UserId
END
GO

-- Returns 0 when the login is changed, 1 when another user has this login, 2 for an unknown user.
CREATE PROCEDURE ChangeUserLogin @UserId int, @Login varchar(255), @Pwd varchar(255)
AS
BEGIN
    DECLARE @Cnt int
    SELECT @Cnt = COUNT(*) FROM ManPlanUser WHERE UserId = @UserId
    IF @Cnt = 0
    BEGIN
        RETURN 2
    END
    SELECT @Cnt = COUNT(*) FROM ManPlanUser WHERE Login = @Login AND Login <> '' AND UserId <> @UserId
    IF @Cnt > 0
    BEGIN
        RETURN 1
    END
    UPDATE ManPlanUser SET Login = @Login, Pwd = @Pwd WHERE UserId = @UserId
    RETURN 0
END
GO
