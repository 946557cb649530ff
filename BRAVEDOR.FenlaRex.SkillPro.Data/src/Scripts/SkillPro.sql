-- The SkillPro database as it stood before the steps of Utilities.UpdateSkillProDatabase, which
-- add their columns, the reasons table and their rows. Statements are split on semicolons.
CREATE TABLE Analyst (AnalystId int PRIMARY KEY, FirstName nvarchar(100), LastName nvarchar(100), Email nvarchar(100), CertificationDate datetime, CertificationExpirationDate datetime, LicenseCreationDate datetime, LicenseExpirationDate datetime, Organization nvarchar(100), InternalId uniqueidentifier, Password nvarchar(100), Expired bit);
CREATE TABLE Profile (ProfileId INTEGER PRIMARY KEY AUTOINCREMENT, AnalystId int NOT NULL, ProfileNumber nvarchar(14), OrganizationName nvarchar(100), Division nvarchar(100), Contact nvarchar(100), Title nvarchar(100), Phone1 nvarchar(14), Phone2 nvarchar(14), Fax nvarchar(14), Street1 nvarchar(100), Street2 nvarchar(100), City nvarchar(100), State nvarchar(2), ZipCode nvarchar(10), JobTitle nvarchar(100), InformationReleaseId int, ProfilePurposeId int, Summary nvarchar(1000), JobMatchId nvarchar(20), UploadDate datetime, CreationDate datetime, StatusCode nchar(1), SummarySessionId int NOT NULL DEFAULT 0);
CREATE TABLE Partner (ProfileId int NOT NULL, PartnerNumber nvarchar(20));
CREATE TABLE ProfileSkillType (ProfileId int NOT NULL, SkillTypeId int NOT NULL);
CREATE TABLE Session (SessionId INTEGER PRIMARY KEY AUTOINCREMENT, ProfileId int NOT NULL, SessionName nvarchar(100), SessionDate datetime, City nvarchar(100), State nvarchar(2), Type nchar(2), Disabled bit NOT NULL DEFAULT 0);
CREATE TABLE Task (TaskId INTEGER PRIMARY KEY AUTOINCREMENT, SessionId int NOT NULL, GroupName nvarchar(100), OrderId float, OccupationalJobCd nvarchar(20), OccupationalTaskCd nvarchar(20), Description ntext, Importance float, ImportanceRounded float);
CREATE TABLE Skill (SessionId int NOT NULL, SkillTypeId int NOT NULL, EntryId int, EffectiveLevelId int);
CREATE TABLE SkillTaskRelationship (SessionId int NOT NULL, SkillTypeId int NOT NULL, TaskId int NOT NULL, SkillLevelId int);
CREATE TABLE SME (SMEId INTEGER PRIMARY KEY AUTOINCREMENT, SessionId int NOT NULL, Name nvarchar(100), JobTitle nvarchar(100), CompanyName nvarchar(100), Gender nchar(1), RaceId int, Age nvarchar(3), JobStatusId int NOT NULL DEFAULT 0, EmployedYears nvarchar(3), EmployedMonths nvarchar(3), ProfiledJobYears nvarchar(3), ProfiledJobMonths nvarchar(3), RFI bit NOT NULL DEFAULT 0, AM bit NOT NULL DEFAULT 0, AT bit NOT NULL DEFAULT 0, OB bit NOT NULL DEFAULT 0, BW bit NOT NULL DEFAULT 0);
CREATE TABLE Organization (OrganizationId INTEGER PRIMARY KEY, OrganizationName nvarchar(100) NOT NULL);
CREATE TABLE State (StateId nchar(2) PRIMARY KEY, StateDesc nvarchar(50));
CREATE TABLE SkillType (SkillTypeId int PRIMARY KEY, SkillTypeDesc nvarchar(100), Asm nvarchar(50));
CREATE TABLE SkillType_SkillTypeRating (SkillTypeRatingId int PRIMARY KEY, SkillTypeId int NOT NULL, SkillTypeRatingDesc nvarchar(100));
CREATE TABLE InformationRelease (InformationReleaseId int PRIMARY KEY, InformationReleaseDesc nvarchar(100));
CREATE TABLE ProfilePurpose (ProfilePurposeId int PRIMARY KEY, ProfilePurposeDesc nvarchar(100));
CREATE TABLE ProfileType (ProfileTypeId nchar(1) PRIMARY KEY, ProfileTypeDesc nvarchar(50));
CREATE TABLE Status (StatusCode nchar(1) PRIMARY KEY, StatusDesc nvarchar(50));
CREATE TABLE JobStatus (JobStatusId int PRIMARY KEY, JobStatusDesc nvarchar(50));
CREATE TABLE RaceEthnicity (RaceId int PRIMARY KEY, RaceDesc nvarchar(100));
INSERT INTO State (StateId, StateDesc) VALUES
  ('AL', 'Alabama'),
  ('AK', 'Alaska'),
  ('AZ', 'Arizona'),
  ('AR', 'Arkansas'),
  ('CA', 'California'),
  ('CO', 'Colorado'),
  ('CT', 'Connecticut'),
  ('DE', 'Delaware'),
  ('DC', 'District of Columbia'),
  ('FL', 'Florida'),
  ('GA', 'Georgia'),
  ('HI', 'Hawaii'),
  ('ID', 'Idaho'),
  ('IL', 'Illinois'),
  ('IN', 'Indiana'),
  ('IA', 'Iowa'),
  ('KS', 'Kansas'),
  ('KY', 'Kentucky'),
  ('LA', 'Louisiana'),
  ('ME', 'Maine'),
  ('MD', 'Maryland'),
  ('MA', 'Massachusetts'),
  ('MI', 'Michigan'),
  ('MN', 'Minnesota'),
  ('MS', 'Mississippi'),
  ('MO', 'Missouri'),
  ('MT', 'Montana'),
  ('NE', 'Nebraska'),
  ('NV', 'Nevada'),
  ('NH', 'New Hampshire'),
  ('NJ', 'New Jersey'),
  ('NM', 'New Mexico'),
  ('NY', 'New York'),
  ('NC', 'North Carolina'),
  ('ND', 'North Dakota'),
  ('OH', 'Ohio'),
  ('OK', 'Oklahoma'),
  ('OR', 'Oregon'),
  ('PA', 'Pennsylvania'),
  ('RI', 'Rhode Island'),
  ('SC', 'South Carolina'),
  ('SD', 'South Dakota'),
  ('TN', 'Tennessee'),
  ('TX', 'Texas'),
  ('UT', 'Utah'),
  ('VT', 'Vermont'),
  ('VA', 'Virginia'),
  ('WA', 'Washington'),
  ('WV', 'West Virginia'),
  ('WI', 'Wisconsin'),
  ('WY', 'Wyoming'),
  ('OT', 'Other');
INSERT INTO SkillType (SkillTypeId, SkillTypeDesc, Asm) VALUES
  (1, 'Workplace Documents', 'ST_SK_RFI_01'),
  (2, 'Locating Information', 'ST_SK_LI_01'),
  (3, 'Teamwork', 'ST_SK_TW_01'),
  (4, 'Applied Math', 'ST_SK_EAA_01'),
  (5, 'Applied Technology', 'ST_SK_AT_01'),
  (6, 'Listening', 'ST_SK_LS_01'),
  (7, 'Writing', 'ST_SK_BS_01'),
  (8, 'Observation', 'ST_SK_OB_01'),
  (9, 'Business Writing', 'ST_SK_BW_01'),
  (10, 'Applied Mathematics', 'ST_SK_EAA_01'),
  (11, 'Keyboarding', 'ST_SK_KB_01');
INSERT INTO SkillType_SkillTypeRating (SkillTypeRatingId, SkillTypeId, SkillTypeRatingDesc) VALUES
  (13, 1, 'Level 3'),
  (14, 1, 'Level 4'),
  (15, 1, 'Level 5'),
  (16, 1, 'Level 6'),
  (17, 1, 'Level 7'),
  (23, 2, 'Level 3'),
  (24, 2, 'Level 4'),
  (25, 2, 'Level 5'),
  (26, 2, 'Level 6'),
  (27, 2, 'Level 7'),
  (33, 3, 'Level 3'),
  (34, 3, 'Level 4'),
  (35, 3, 'Level 5'),
  (36, 3, 'Level 6'),
  (37, 3, 'Level 7'),
  (43, 4, 'Level 3'),
  (44, 4, 'Level 4'),
  (45, 4, 'Level 5'),
  (46, 4, 'Level 6'),
  (47, 4, 'Level 7'),
  (53, 5, 'Level 3'),
  (54, 5, 'Level 4'),
  (55, 5, 'Level 5'),
  (56, 5, 'Level 6'),
  (57, 5, 'Level 7'),
  (63, 6, 'Level 3'),
  (64, 6, 'Level 4'),
  (65, 6, 'Level 5'),
  (66, 6, 'Level 6'),
  (67, 6, 'Level 7'),
  (73, 7, 'Level 3'),
  (74, 7, 'Level 4'),
  (75, 7, 'Level 5'),
  (76, 7, 'Level 6'),
  (77, 7, 'Level 7'),
  (83, 8, 'Level 3'),
  (84, 8, 'Level 4'),
  (85, 8, 'Level 5'),
  (86, 8, 'Level 6'),
  (87, 8, 'Level 7'),
  (93, 9, 'Level 3'),
  (94, 9, 'Level 4'),
  (95, 9, 'Level 5'),
  (96, 9, 'Level 6'),
  (97, 9, 'Level 7'),
  (103, 10, 'Level 3'),
  (104, 10, 'Level 4'),
  (105, 10, 'Level 5'),
  (106, 10, 'Level 6'),
  (107, 10, 'Level 7'),
  (113, 11, 'Level 3'),
  (114, 11, 'Level 4'),
  (115, 11, 'Level 5'),
  (116, 11, 'Level 6'),
  (117, 11, 'Level 7');
INSERT INTO InformationRelease (InformationReleaseId, InformationReleaseDesc) VALUES (1, 'Release to the public'), (2, 'Release to partners only'), (3, 'Do not release');
INSERT INTO ProfilePurpose (ProfilePurposeId, ProfilePurposeDesc) VALUES (1, 'Selection'), (2, 'Training'), (3, 'Curriculum development'), (4, 'Other');
INSERT INTO ProfileType (ProfileTypeId, ProfileTypeDesc) VALUES ('J', 'Job'), ('O', 'Occupation'), ('C', 'Curriculum');
INSERT INTO Status (StatusCode, StatusDesc) VALUES ('P', 'In Progress'), ('S', 'Summarized'), ('U', 'Uploaded'), ('D', 'Deleted');
INSERT INTO JobStatus (JobStatusId, JobStatusDesc) VALUES (1, 'Full-time'), (2, 'Part-time'), (3, 'Temporary'), (4, 'Seasonal');
INSERT INTO RaceEthnicity (RaceId, RaceDesc) VALUES (1, 'American Indian or Alaska Native'), (2, 'Asian'), (3, 'Black or African American'), (4, 'Hispanic or Latino'), (5, 'Native Hawaiian or Other Pacific Islander'), (6, 'White'), (7, 'Two or more races'), (8, 'Prefer not to answer');
