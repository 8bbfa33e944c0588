-- Tables and stored procedures of the BMS database that the service uses, in MariaDB's dialect.
-- A procedure parameter is named p_ + the caller's name without '@' (the SQL Server stand-in maps
-- @Name to p_Name), so that no parameter shadows a column.

CREATE TABLE Languages (
    LanguageID INT PRIMARY KEY,
    LanguageName VARCHAR(100) NOT NULL
);

CREATE TABLE Companies (
    CompanyID INT AUTO_INCREMENT PRIMARY KEY,
    CompanyName VARCHAR(200) NOT NULL,
    FullServiceStandardID INT NOT NULL DEFAULT 0,
    Trados_TM INT NOT NULL DEFAULT 0,
    Trados_Multiterm INT NOT NULL DEFAULT 0,
    EnableAT INT NOT NULL DEFAULT 0,
    EnforceAT INT NOT NULL DEFAULT 0,
    PrimaryCustomerId INT NOT NULL DEFAULT 0
);

-- Website users; UserType: 1 customer, 2 supplier, 3 validator.
CREATE TABLE Users (
    UserID INT AUTO_INCREMENT PRIMARY KEY,
    UserName VARCHAR(100) NOT NULL UNIQUE,
    Password VARCHAR(100) NOT NULL,
    UserType INT NOT NULL DEFAULT 1,
    CompanyID INT NOT NULL DEFAULT 0,
    Email VARCHAR(200),
    TranslationAgentAccess BOOLEAN NOT NULL DEFAULT FALSE,
    AgitoTranslateAccess BOOLEAN NOT NULL DEFAULT FALSE
);

CREATE TABLE BMSUsers (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    Login VARCHAR(100) NOT NULL UNIQUE,
    Email VARCHAR(200)
);

-- Sessions that the website and the back office write.
CREATE TABLE FrontendSessions (
    SessionID VARCHAR(100) PRIMARY KEY,
    UserID INT NOT NULL,
    LCID INT,
    UserType INT,
    LastAccess DATETIME NOT NULL
);

CREATE TABLE BMSSessions (
    SessionID VARCHAR(100) PRIMARY KEY,
    UserID VARCHAR(100) NOT NULL,
    LCID INT,
    LastAccess DATETIME NOT NULL
);

CREATE TABLE APICustomers (
    APICustomerID INT AUTO_INCREMENT PRIMARY KEY,
    APICustomerGUID CHAR(36) NOT NULL UNIQUE
);

CREATE TABLE JobStatuses (
    StatusID INT PRIMARY KEY,
    Name VARCHAR(50) NOT NULL
);

CREATE TABLE Projects (
    ProjectID INT AUTO_INCREMENT PRIMARY KEY,
    CustomerID INT NOT NULL,
    AdminContactID INT,
    AdminComment TEXT,
    SendFiles BOOLEAN NOT NULL DEFAULT FALSE,
    Description VARCHAR(350),
    Done BOOLEAN NOT NULL DEFAULT FALSE
);

-- Jobs: an order (assignment) and the follow-up jobs of a full-service order (FSJobID = the order).
CREATE TABLE CustomerJobs (
    JobID INT AUTO_INCREMENT PRIMARY KEY,
    ProjectId INT,
    FSJobID INT,
    SubTypeId INT NOT NULL DEFAULT 0,
    PrimaryWorkAreaId INT NOT NULL DEFAULT 0,
    Economy_ProductID INT,
    CompanyID INT NOT NULL,
    CustomerID INT NOT NULL,
    AccountID INT NOT NULL DEFAULT 0,
    NumberOfWords INT NOT NULL DEFAULT 0,
    SourceLanguageID INT NOT NULL,
    TargetLanguageID INT NOT NULL,
    TextTypeID INT,
    Description VARCHAR(350) NOT NULL DEFAULT '',
    Comment TEXT,
    Note TEXT,
    Reference VARCHAR(50),
    SendOffer BOOLEAN NOT NULL DEFAULT FALSE,
    Advertising BOOLEAN NOT NULL DEFAULT FALSE,
    `Offset` BOOLEAN NOT NULL DEFAULT FALSE,
    LWFullService BOOLEAN NOT NULL DEFAULT FALSE,
    DeliverDate DATETIME NOT NULL,
    FeePercent DOUBLE,
    ClientGuid CHAR(36),
    EnableAgitoTranslate INT NOT NULL DEFAULT 0,
    EnforceAgitoTranslate INT NOT NULL DEFAULT 0,
    FullServiceCompanyID INT,
    Status INT NOT NULL DEFAULT 1,
    Price DECIMAL(12, 2),
    Currency VARCHAR(3) NOT NULL DEFAULT 'EUR',
    CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- The follow-up jobs of a full-service template; the language columns name the order's column to take.
CREATE TABLE FullServiceStandardJobs (
    FullServiceStandardID INT NOT NULL,
    Position INT NOT NULL,
    SubTypeID INT NOT NULL,
    Trados_TM VARCHAR(10) NOT NULL DEFAULT '0',
    Trados_MultiTerm VARCHAR(10) NOT NULL DEFAULT '0',
    SourceLanguageId VARCHAR(50) NOT NULL DEFAULT 'SourceLanguageID',
    TargetLanguageId VARCHAR(50) NOT NULL DEFAULT 'TargetLanguageID'
);

-- Fee percent of an order: mode 1 from 5000 words up, mode 2 below.
CREATE TABLE FeePercents (
    Mode INT PRIMARY KEY,
    FeePercent DOUBLE NOT NULL
);

CREATE TABLE Files (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Guid CHAR(36) NOT NULL UNIQUE,
    Name VARCHAR(255),
    FileName VARCHAR(255) NOT NULL,
    FileSize BIGINT NOT NULL
);

-- Type: 0 source, 1 delivery.
CREATE TABLE JobFiles (
    JobID INT NOT NULL,
    FileID INT NOT NULL,
    Type INT NOT NULL DEFAULT 0
);

CREATE TABLE TermFamilies (
    GroupID INT AUTO_INCREMENT PRIMARY KEY,
    CompanyID INT NOT NULL
);

CREATE TABLE Terms (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    GroupID INT NOT NULL,
    LanguageID INT NOT NULL,
    Term VARCHAR(500) NOT NULL,
    Note TEXT,
    IsValid BOOLEAN NOT NULL DEFAULT TRUE,
    Approved BOOLEAN NOT NULL DEFAULT FALSE,
    DateCreated DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE TMDatabases (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    TUCount INT NOT NULL,
    TMXGuid CHAR(36),
    SourceLanguageID INT NOT NULL,
    TargetLanguageID INT NOT NULL,
    CompanyID INT NOT NULL
);

CREATE TABLE TMXFiles (
    FileID INT NOT NULL,
    DatabaseID INT NOT NULL
);

INSERT INTO Languages (LanguageID, LanguageName) VALUES
    (1, 'English'), (2, 'German'), (3, 'French'), (4, 'Spanish'),
    (5, 'Italian'), (6, 'Dutch'), (7, 'Russian'), (8, 'Hebrew');

INSERT INTO JobStatuses (StatusID, Name) VALUES
    (1, 'New'), (2, 'In progress'), (3, 'Finished'), (4, 'Cancelled');

INSERT INTO FeePercents (Mode, FeePercent) VALUES (1, 10), (2, 15);

DELIMITER //

-- Users and sessions

CREATE PROCEDURE bms_API_spLoginUser(p_UserName VARCHAR(100), p_Password VARCHAR(100))
BEGIN
    SELECT UserID, UserType FROM Users WHERE UserName = p_UserName AND Password = p_Password;
END //

CREATE PROCEDURE bms_API_smGetUserByID(p_UserID INT)
BEGIN
    SELECT UserID, UserName, Email, CompanyID, TranslationAgentAccess, AgitoTranslateAccess FROM Users WHERE UserID = p_UserID;
END //

CREATE PROCEDURE bms_API_spGetUserByName(p_UserName VARCHAR(100))
BEGIN
    SELECT UserID, UserName, Email, CompanyID, TranslationAgentAccess, AgitoTranslateAccess FROM Users WHERE UserName = p_UserName;
END //

CREATE PROCEDURE bms_spGetBMSUserByID(p_id VARCHAR(100))
BEGIN
    SELECT ID, Login, Email FROM BMSUsers WHERE Login = p_id;
END //

CREATE PROCEDURE bms_spLoadFrontendSession(p_SessionID VARCHAR(100), p_Timeout INT)
BEGIN
    SELECT UserID, LCID, UserType FROM FrontendSessions
    WHERE SessionID = p_SessionID AND LastAccess > NOW() - INTERVAL p_Timeout MINUTE;
END //

CREATE PROCEDURE bms_spLoadBMSSession(p_SessionID VARCHAR(100), p_Timeout INT)
BEGIN
    SELECT UserID, LCID FROM BMSSessions
    WHERE SessionID = p_SessionID AND LastAccess > NOW() - INTERVAL p_Timeout MINUTE;
END //

-- Languages and companies

CREATE PROCEDURE bms_API_spGetLanguages(p_LanguageId INT)
BEGIN
    SELECT LanguageID, LanguageName FROM Languages
    WHERE p_LanguageId IS NULL OR LanguageID = p_LanguageId ORDER BY LanguageID;
END //

CREATE PROCEDURE bms_API_GetSourceLanguages(p_companyId INT)
BEGIN
    SELECT DISTINCT SourceLanguageID FROM CustomerJobs WHERE CompanyID = p_companyId ORDER BY SourceLanguageID;
END //

CREATE PROCEDURE bms_API_GetTargetLanguages(p_companyId INT)
BEGIN
    SELECT DISTINCT TargetLanguageID FROM CustomerJobs WHERE CompanyID = p_companyId ORDER BY TargetLanguageID;
END //

CREATE PROCEDURE bms_API_spGetCompanyByID(p_companyId INT)
BEGIN
    SELECT CompanyID, CompanyName, FullServiceStandardID, Trados_Multiterm, Trados_TM, EnableAT, EnforceAT, PrimaryCustomerId
    FROM Companies WHERE CompanyID = p_companyId;
END //

-- Orders and jobs

CREATE PROCEDURE bms_API_spGetOrderFeePercent(OUT p_feePercent DOUBLE, p_mode INT)
BEGIN
    SELECT FeePercent INTO p_feePercent FROM FeePercents WHERE Mode = p_mode;
END //

CREATE PROCEDURE bms_API_spSaveOrder(OUT p_orderId INT, p_SubTypeId INT, p_AccountId INT, p_PrimaryWorkAreaId INT,
    p_Reference VARCHAR(50), p_EconomyProductId INT, p_CompanyId INT, p_CustomerId INT, p_description VARCHAR(350),
    p_Comment TEXT, p_SendOffer BOOLEAN, p_Advertising BOOLEAN, p_Offset BOOLEAN, p_wordCount INT, p_sourceLanguageId INT,
    p_TextTypeId INT, p_deliveryDate DATETIME, p_LWFullService BOOLEAN, p_feePercent DOUBLE, p_targetLanguageId INT,
    p_ClientGuid CHAR(36), p_Note TEXT, p_EnableAT BOOLEAN, p_EnforceAT BOOLEAN)
BEGIN
    INSERT INTO CustomerJobs (SubTypeId, AccountID, PrimaryWorkAreaId, Reference, Economy_ProductID, CompanyID, CustomerID,
        Description, Comment, SendOffer, Advertising, `Offset`, NumberOfWords, SourceLanguageID, TextTypeID, DeliverDate,
        LWFullService, FeePercent, TargetLanguageID, ClientGuid, Note, EnableAgitoTranslate, EnforceAgitoTranslate)
    VALUES (p_SubTypeId, p_AccountId, p_PrimaryWorkAreaId, p_Reference, p_EconomyProductId, p_CompanyId, p_CustomerId,
        p_description, p_Comment, p_SendOffer, p_Advertising, p_Offset, p_wordCount, p_sourceLanguageId, p_TextTypeId, p_deliveryDate,
        p_LWFullService, p_feePercent, p_targetLanguageId, p_ClientGuid, p_Note, p_EnableAT, p_EnforceAT);
    SET p_orderId = LAST_INSERT_ID();
END //

-- A follow-up job of a full-service order: the order's data with its own type and languages.
CREATE PROCEDURE bms_API_spSaveJob(p_OrderId INT, p_SubTypeId INT, p_SourceLanguageId INT, p_TargetLanguageId INT)
BEGIN
    INSERT INTO CustomerJobs (FSJobID, SubTypeId, SourceLanguageID, TargetLanguageID, PrimaryWorkAreaId, CompanyID, CustomerID,
        AccountID, Description, Comment, Reference, DeliverDate, LWFullService, ClientGuid, EnableAgitoTranslate, EnforceAgitoTranslate)
    SELECT JobID, p_SubTypeId, p_SourceLanguageId, p_TargetLanguageId, PrimaryWorkAreaId, CompanyID, CustomerID,
        AccountID, Description, Comment, Reference, DeliverDate, LWFullService, ClientGuid, EnableAgitoTranslate, EnforceAgitoTranslate
    FROM CustomerJobs WHERE JobID = p_OrderId;
END //

CREATE PROCEDURE bms_API_spGetFullServiceStandardJobs(p_FullServiceStandardId INT)
BEGIN
    SELECT SubTypeID, Trados_TM, Trados_MultiTerm, SourceLanguageId, TargetLanguageId
    FROM FullServiceStandardJobs WHERE FullServiceStandardID = p_FullServiceStandardId ORDER BY Position;
END //

CREATE PROCEDURE bms_API_spGetOrder(p_OrderID INT)
BEGIN
    SELECT JobID AS JobId, SubTypeId, PrimaryWorkAreaId, Economy_ProductID, CompanyID, CustomerID,
        AccountID, NumberOfWords, SourceLanguageID, TargetLanguageID, TextTypeID, Description, Comment, IFNULL(Note, '') AS Note,
        Reference, SendOffer, Advertising, `Offset`, LWFullService, DeliverDate, EnableAgitoTranslate, EnforceAgitoTranslate,
        FullServiceCompanyID, FSJobID AS ParentJobID, Status
    FROM CustomerJobs WHERE JobID = p_OrderID;
END //

CREATE PROCEDURE bms_API_GetAssignmentPrice(p_AssignmentId INT)
BEGIN
    SELECT Currency, IFNULL(Price, 0) AS Price FROM CustomerJobs WHERE JobID = p_AssignmentId;
END //

CREATE PROCEDURE bms_API_spGetJobStatus(p_JobID INT)
BEGIN
    SELECT s.Name FROM CustomerJobs j JOIN JobStatuses s ON s.StatusID = j.Status WHERE j.JobID = p_JobID;
END //

-- One XML element for each job of the API customer created in the period.
CREATE PROCEDURE bms_API_spGetStatuses(p_APICustomerGUID CHAR(36), p_StartDate DATETIME, p_EndDate DATETIME)
BEGIN
    SELECT CONCAT('<assignment id="', j.JobID, '" status="', s.Name, '"/>')
    FROM CustomerJobs j JOIN JobStatuses s ON s.StatusID = j.Status
    WHERE j.ClientGuid = p_APICustomerGUID AND j.CreatedDate BETWEEN p_StartDate AND p_EndDate
    ORDER BY j.JobID;
END //

-- Projects

CREATE PROCEDURE bms_API_spSaveProject(p_CustomerID INT, p_AdminContactID INT, p_AdminComment TEXT, p_SendFiles BOOLEAN,
    p_Description VARCHAR(350), p_JobIDs TEXT)
BEGIN
    DECLARE v_ProjectID INT;
    INSERT INTO Projects (CustomerID, AdminContactID, AdminComment, SendFiles, Description)
    VALUES (p_CustomerID, p_AdminContactID, p_AdminComment, p_SendFiles, p_Description);
    SET v_ProjectID = LAST_INSERT_ID();
    UPDATE CustomerJobs SET ProjectId = v_ProjectID WHERE FIND_IN_SET(JobID, p_JobIDs) > 0 AND CustomerID = p_CustomerID;
    SELECT v_ProjectID AS ProjectID;
END //

-- One XML element for each project of the user whose jobs are all finished and that is not yet synchronized.
CREATE PROCEDURE bms_API_spGetFinishedProjectsByUSerID(p_UserID INT)
BEGIN
    SELECT CONCAT('<project id="', p.ProjectID, '">',
        GROUP_CONCAT(CONCAT('<assignment id="', j.JobID, '"/>') ORDER BY j.JobID SEPARATOR ''), '</project>')
    FROM Projects p JOIN CustomerJobs j ON j.ProjectId = p.ProjectID
    WHERE p.CustomerID = p_UserID AND p.Done = FALSE
    GROUP BY p.ProjectID
    HAVING MIN(j.Status = 3) = 1
    ORDER BY p.ProjectID;
END //

CREATE PROCEDURE bms_API_spUpdateProjectStatus(p_ProjectID INT, p_UserId INT)
BEGIN
    UPDATE Projects SET Done = TRUE WHERE ProjectID = p_ProjectID AND CustomerID = p_UserId;
END //

-- Files

CREATE PROCEDURE bms_API_spFileAdd(p_Name VARCHAR(255), p_FileName VARCHAR(255), p_FileSize BIGINT, p_FileGuid CHAR(36), OUT p_FileId INT)
BEGIN
    INSERT INTO Files (Guid, Name, FileName, FileSize) VALUES (p_FileGuid, p_Name, p_FileName, p_FileSize);
    SET p_FileId = LAST_INSERT_ID();
END //

CREATE PROCEDURE bms_spGetFileByGuid(p_Guid CHAR(36))
BEGIN
    SELECT Id, FileName FROM Files WHERE Guid = p_Guid;
END //

CREATE PROCEDURE bms_API_spSaveFile(p_fileId INT, p_orderId INT, p_Type INT)
BEGIN
    INSERT INTO JobFiles (JobID, FileID, Type) VALUES (p_orderId, p_fileId, IFNULL(p_Type, 0));
END //

-- The files of a job of one type; p_UserID, when given, must be the job's customer.
CREATE PROCEDURE bms_API_spGetJobFiles(p_JobID INT, p_Type INT, p_UserID INT)
BEGIN
    SELECT f.Id, f.Guid, f.FileName
    FROM JobFiles jf JOIN Files f ON f.Id = jf.FileID JOIN CustomerJobs j ON j.JobID = jf.JobID
    WHERE jf.JobID = p_JobID AND jf.Type = p_Type AND (p_UserID IS NULL OR j.CustomerID = p_UserID)
    ORDER BY f.Id;
END //

CREATE PROCEDURE bms_API_spDeleteDeliveryFiles(p_JobID INT, p_FileName VARCHAR(255))
BEGIN
    DELETE jf FROM JobFiles jf JOIN Files f ON f.Id = jf.FileID
    WHERE jf.JobID = p_JobID AND jf.Type = 1 AND f.FileName = p_FileName;
END //

-- Terms

CREATE PROCEDURE bms_API_spAddTermFamily(OUT p_GroupId INT, p_CompanyId INT)
BEGIN
    INSERT INTO TermFamilies (CompanyID) VALUES (p_CompanyId);
    SET p_GroupId = LAST_INSERT_ID();
END //

CREATE PROCEDURE bms_API_spGetTermByID(p_ID INT)
BEGIN
    SELECT t.ID, t.GroupID, t.IsValid, t.Approved, t.Term, t.Note, t.DateCreated, t.LanguageID, l.LanguageName
    FROM Terms t LEFT JOIN Languages l ON l.LanguageID = t.LanguageID WHERE t.ID = p_ID;
END //

CREATE PROCEDURE bms_API_spGetTermIDsByGroupID(p_GroupID INT)
BEGIN
    SELECT ID FROM Terms WHERE GroupID = p_GroupID ORDER BY ID;
END //

-- A NULL p_TermId adds the term to the family, else the term is updated.
CREATE PROCEDURE bms_API_spSaveTerm(p_TermId INT, p_GroupId INT, p_Value VARCHAR(500), p_Description TEXT, p_LanguageId INT, p_IsValid BOOLEAN)
BEGIN
    IF p_TermId IS NULL THEN
        INSERT INTO Terms (GroupID, LanguageID, Term, Note, IsValid) VALUES (p_GroupId, p_LanguageId, p_Value, p_Description, p_IsValid);
    ELSE
        UPDATE Terms SET GroupID = p_GroupId, LanguageID = p_LanguageId, Term = p_Value, Note = p_Description, IsValid = p_IsValid
        WHERE ID = p_TermId;
    END IF;
END //

CREATE PROCEDURE bms_API_spDeleteTerm(p_TermId INT)
BEGIN
    DELETE FROM Terms WHERE ID = p_TermId;
END //

-- Pairs of terms of one family of the company, in the source and the target language.
CREATE PROCEDURE bms_API_spGetTermTranslations(p_CompanyID INT, p_SourceLanguageID INT, p_TargetLanguageID INT)
BEGIN
    SELECT s.ID AS SourceID, s.Term AS SourceTerm, s.IsValid AS SourceIsValid, s.Approved AS SourceApproved,
        s.Note AS SourceNote, s.DateCreated AS SourceDateCreated, s.LanguageID AS SourceLanguageID, sl.LanguageName AS SourceLanguageName,
        t.ID AS TargetID, t.Term AS TargetTerm, t.IsValid AS TargetIsValid, t.Approved AS TargetApproved,
        t.Note AS TargetNote, t.DateCreated AS TargetDateCreated, t.LanguageID AS TargetLanguageID, tl.LanguageName AS TargetLanguageName,
        f.GroupID
    FROM TermFamilies f
    JOIN Terms s ON s.GroupID = f.GroupID AND s.LanguageID = p_SourceLanguageID
    JOIN Terms t ON t.GroupID = f.GroupID AND t.LanguageID = p_TargetLanguageID
    LEFT JOIN Languages sl ON sl.LanguageID = s.LanguageID
    LEFT JOIN Languages tl ON tl.LanguageID = t.LanguageID
    WHERE f.CompanyID = p_CompanyID
    ORDER BY s.ID, t.ID;
END //

-- Translation memories

CREATE PROCEDURE bms_spAddTMDatabase(OUT p_id INT, p_TUcount INT, p_TMXGuid CHAR(36), p_sourcelanguageid INT,
    p_targetlanguageid INT, p_companyid INT)
BEGIN
    INSERT INTO TMDatabases (TUCount, TMXGuid, SourceLanguageID, TargetLanguageID, CompanyID)
    VALUES (p_TUcount, p_TMXGuid, p_sourcelanguageid, p_targetlanguageid, p_companyid);
    SET p_id = LAST_INSERT_ID();
END //

CREATE PROCEDURE bms_spAddTMX(p_FileID INT, p_DatabaseID INT)
BEGIN
    INSERT INTO TMXFiles (FileID, DatabaseID) VALUES (p_FileID, p_DatabaseID);
END //

DELIMITER ;
