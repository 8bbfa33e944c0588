-- Test data: what the back office and the website would have written.
INSERT INTO Companies (CompanyID, CompanyName, FullServiceStandardID, EnableAT, EnforceAT) VALUES
    (1, 'Acme', 1, 1, 0), (2, 'Globex', 0, 0, 0);

INSERT INTO Users (UserID, UserName, Password, UserType, CompanyID, Email, TranslationAgentAccess, AgitoTranslateAccess) VALUES
    (1, 'alice', 'secret', 1, 1, 'alice@acme.test', TRUE, FALSE),
    (2, 'bob', 'secret', 2, 2, 'bob@globex.test', TRUE, FALSE),
    (3, 'carol', 'secret', 1, 2, 'carol@globex.test', FALSE, TRUE);

INSERT INTO BMSUsers (ID, Login, Email) VALUES (7, 'jdoe', 'jdoe@bms.test');

INSERT INTO FrontendSessions (SessionID, UserID, LCID, UserType, LastAccess) VALUES
    ('fe-customer', 1, 1031, 1, NOW()),
    ('fe-supplier', 2, NULL, 2, NOW()),
    ('fe-expired', 1, 1031, 1, NOW() - INTERVAL 1 DAY);
INSERT INTO BMSSessions (SessionID, UserID, LCID, LastAccess) VALUES ('bms-staff', 'CORP\\jdoe', 1036, NOW());

INSERT INTO APICustomers (APICustomerID, APICustomerGUID) VALUES (1, '6f1c1d2e-0000-4000-8000-000000000001');

-- Template 1: a proofreading job in the order's direction, then a review job in the other direction.
INSERT INTO FullServiceStandardJobs (FullServiceStandardID, Position, SubTypeID, Trados_TM, Trados_MultiTerm, SourceLanguageId, TargetLanguageId) VALUES
    (1, 1, 2, '1', '0', 'SourceLanguageID', 'TargetLanguageID'),
    (1, 2, 3, '0', '0', 'TargetLanguageID', 'SourceLanguageID');

INSERT INTO Projects (ProjectID, CustomerID, Description, Done) VALUES (10, 1, 'finished', FALSE), (11, 1, 'running', FALSE), (12, 1, 'to sync', FALSE);

INSERT INTO CustomerJobs (JobID, ProjectId, CompanyID, CustomerID, SourceLanguageID, TargetLanguageID, Description, DeliverDate, Status, Price, Currency, ClientGuid, CreatedDate) VALUES
    (100, NULL, 1, 1, 1, 2, 'manual', '2026-02-01', 3, 120.50, 'USD', '6f1c1d2e-0000-4000-8000-000000000001', '2026-01-15'),
    (101, 10, 1, 1, 1, 2, 'leaflet', '2026-02-01', 3, NULL, 'EUR', NULL, '2026-01-15'),
    (102, 11, 1, 1, 3, 4, 'website', '2026-02-01', 2, NULL, 'EUR', NULL, '2026-01-15'),
    (103, NULL, 1, 1, 1, 2, 'brochure', '2026-02-01', 1, NULL, 'EUR', NULL, '2026-01-15'),
    (104, 12, 1, 1, 1, 2, 'poster', '2026-02-01', 3, NULL, 'EUR', NULL, '2026-01-15'),
    (105, NULL, 2, 3, 3, 4, 'menu', '2026-02-01', 1, NULL, 'EUR', NULL, '2026-01-15'),
    (106, NULL, 2, 3, 5, 6, 'label', '2026-02-01', 1, NULL, 'EUR', NULL, '2026-01-15');

INSERT INTO Files (Id, Guid, Name, FileName, FileSize) VALUES
    (500, 'aaaaaaaa-0000-4000-8000-000000000500', 'manual.docx', 'manual.docx', 10),
    (501, 'aaaaaaaa-0000-4000-8000-000000000501', 'manual_de.docx', 'manual_de.docx', 10);
INSERT INTO JobFiles (JobID, FileID, Type) VALUES (100, 500, 0), (100, 501, 1);

INSERT INTO TermFamilies (GroupID, CompanyID) VALUES (1, 1), (2, 1), (3, 2), (4, 1), (5, 2);
INSERT INTO Terms (ID, GroupID, LanguageID, Term, Note, IsValid, Approved) VALUES
    (1, 1, 1, 'contract', 'legal', TRUE, TRUE), (2, 1, 2, 'Vertrag', NULL, TRUE, FALSE),
    (3, 2, 1, 'invoice', NULL, TRUE, FALSE), (4, 2, 2, 'Rechnung', NULL, TRUE, FALSE),
    (5, 3, 1, 'contract', NULL, TRUE, FALSE), (6, 3, 2, 'Kontrakt', NULL, TRUE, FALSE),
    (7, 4, 1, 'delivery', NULL, TRUE, FALSE), (8, 4, 2, 'Lieferung', NULL, FALSE, FALSE),
    (9, 5, 1, 'delivery', NULL, TRUE, FALSE), (10, 5, 2, 'Lieferung', NULL, TRUE, FALSE);
