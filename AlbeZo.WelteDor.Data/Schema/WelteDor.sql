-- WelteDor database: tables, the stored procedures the DAOs call, and the rows a fresh install needs.
-- Encrypted values in the seed rows are ciphertext from AlbeZo.WelteDor.Common.Encryption.

CREATE TABLE dbo.[Games] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Name] nvarchar(255) NULL,
	[Publisher] nvarchar(255) NULL,
	[Content] nvarchar(1000) NULL,
	[Rating] nvarchar(10) NULL,
	[RatingType] int NULL,
	[Platforms] nvarchar(255) NULL,
	[FileName] nvarchar(255) NULL,
	[Path] nvarchar(1000) NULL,
	[InternalName] nvarchar(255) NULL,
	[ProductName] nvarchar(255) NULL,
	[Company] nvarchar(255) NULL,
	[DirectoryName] nvarchar(255) NULL,
	[DateAdded] datetime NULL,
	[WasChecked] bit NOT NULL DEFAULT 0,
	[DateChecked] datetime NULL,
	[NotAGame] bit NULL,
	[Hash] nvarchar(255) NULL
)
GO

CREATE TABLE dbo.[BannedPolicies] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Username] nvarchar(255) NOT NULL,
	[GameId] int NOT NULL,
	[DateBanned] datetime NULL
)
GO

CREATE TABLE dbo.[RatingsPolicies] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Username] nvarchar(255) NOT NULL,
	[AllowEC] bit NOT NULL,
	[AllowE] bit NOT NULL,
	[Allow10P] bit NOT NULL,
	[AllowT] bit NOT NULL,
	[AllowM] bit NOT NULL,
	[AllowAO] bit NOT NULL,
	[AllowRP] bit NOT NULL,
	[AllowUnknown] bit NOT NULL,
	[Timestamp] datetime NULL,
	[Hash] nvarchar(255) NULL
)
GO

CREATE TABLE dbo.[UsagePolicies] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Username] nvarchar(255) NOT NULL,
	[StartDate] datetime NULL,
	[EndDate] datetime NULL,
	[Monday] int NULL,
	[MondayType] int NULL,
	[Tuesday] int NULL,
	[TuesdayType] int NULL,
	[Wednesday] int NULL,
	[WednesdayType] int NULL,
	[Thursday] int NULL,
	[ThursdayType] int NULL,
	[Friday] int NULL,
	[FridayType] int NULL,
	[Saturday] int NULL,
	[SaturdayType] int NULL,
	[Sunday] int NULL,
	[SundayType] int NULL,
	[Timestamp] datetime NULL,
	[Hash] nvarchar(255) NULL
)
GO

CREATE TABLE dbo.[Services] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[URL] nvarchar(1000) NOT NULL
)
GO

CREATE TABLE dbo.[System] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[AdminPassword] nvarchar(255) NULL,
	[LPQ1Id] int NULL,
	[LPQ1Ans] nvarchar(255) NULL,
	[LPQ2Id] int NULL,
	[LPQ2Ans] nvarchar(255) NULL,
	[AdminEmail] nvarchar(255) NULL,
	[SmtpServer] nvarchar(255) NULL,
	[SmtpRequireLogin] bit NULL,
	[SmtpLogin] nvarchar(255) NULL,
	[SmtpPassword] nvarchar(255) NULL,
	[EnableOtherProcessWatcher] bit NULL,
	[RatingsSleepTimer] nvarchar(255) NULL,
	[BannedSleepTimer] nvarchar(255) NULL,
	[TimeSleepTimer] nvarchar(255) NULL,
	[UsageSleepTimer] nvarchar(255) NULL,
	[TrimNonExactRatingResults] bit NULL,
	[Hash] nvarchar(255) NULL
)
GO

CREATE TABLE dbo.[Ratings] (
	[RatingId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[GameName] nvarchar(255) NULL,
	[Publisher] nvarchar(255) NULL,
	[Content] nvarchar(1000) NULL,
	[Rating] nvarchar(10) NULL,
	[RatingType] int NULL,
	[Platforms] nvarchar(255) NULL,
	[FileName] nvarchar(255) NULL,
	[InternalName] nvarchar(255) NULL,
	[ProductName] nvarchar(255) NULL,
	[Company] nvarchar(255) NULL,
	[DirectoryName] nvarchar(255) NULL,
	[DateAdded] datetime NULL,
	[Verified] bit NULL,
	[DateVerified] datetime NULL,
	[VerifiedBy] nvarchar(255) NULL
)
GO

CREATE TABLE dbo.[Exceptions] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Name] nvarchar(255) NOT NULL
)
GO

CREATE TABLE dbo.[DirectoryNameExclusions] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Name] nvarchar(255) NOT NULL
)
GO

CREATE TABLE dbo.[LPQuestions] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Question] nvarchar(255) NOT NULL
)
GO

CREATE TABLE dbo.[UsageLogs] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Type] int NOT NULL,
	[ParentId] int NULL,
	[UserName] nvarchar(255) NULL,
	[Time] int NULL,
	[TimeType] int NULL,
	[Message] nvarchar(1000) NULL,
	[Timestamp] datetime NULL,
	[Hash] nvarchar(255) NULL
)
GO

CREATE PROCEDURE dbo.Games_GetGameById
	@Id int
AS
	SELECT [Id], [Name], [Publisher], [Content], [Rating], [RatingType], [Platforms], [FileName], [Path], [InternalName], [ProductName], [Company], [DirectoryName], [DateAdded], [WasChecked], [DateChecked], [NotAGame], [Hash] FROM dbo.Games WHERE [Id] = @Id
GO

CREATE PROCEDURE dbo.Games_GetGameByPath
	@Path nvarchar(1000)
AS
	SELECT [Id], [Name], [Publisher], [Content], [Rating], [RatingType], [Platforms], [FileName], [Path], [InternalName], [ProductName], [Company], [DirectoryName], [DateAdded], [WasChecked], [DateChecked], [NotAGame], [Hash] FROM dbo.Games WHERE [Path] = @Path
GO

CREATE PROCEDURE dbo.Games_GetGameByName
	@Name nvarchar(255)
AS
	SELECT [Id], [Name], [Publisher], [Content], [Rating], [RatingType], [Platforms], [FileName], [Path], [InternalName], [ProductName], [Company], [DirectoryName], [DateAdded], [WasChecked], [DateChecked], [NotAGame], [Hash] FROM dbo.Games WHERE [Name] = @Name
GO

CREATE PROCEDURE dbo.Games_GetGameByProductNameCompany
	@Name nvarchar(255),
	@Company nvarchar(255)
AS
	SELECT [Id], [Name], [Publisher], [Content], [Rating], [RatingType], [Platforms], [FileName], [Path], [InternalName], [ProductName], [Company], [DirectoryName], [DateAdded], [WasChecked], [DateChecked], [NotAGame], [Hash] FROM dbo.Games WHERE [ProductName] = @Name AND [Company] = @Company
GO

CREATE PROCEDURE dbo.Games_GetGameIds
AS
	SELECT [Id] FROM dbo.Games ORDER BY [Id]
GO

CREATE PROCEDURE dbo.Games_GetGamesList
AS
	SELECT [Name] FROM dbo.Games ORDER BY [Name]
GO

CREATE PROCEDURE dbo.Games_InsertGame
	@Name nvarchar(255),
	@Publisher nvarchar(255),
	@Content nvarchar(1000),
	@Rating nvarchar(10),
	@RatingType int,
	@Platforms nvarchar(255),
	@FileName nvarchar(255),
	@Path nvarchar(1000),
	@InternalName nvarchar(255),
	@ProductName nvarchar(255),
	@Company nvarchar(255),
	@DirectoryName nvarchar(255),
	@DateAdded datetime,
	@WasChecked bit,
	@DateChecked datetime,
	@NotAGame bit,
	@Hash nvarchar(255),
	@Id int OUTPUT
AS
	INSERT INTO dbo.Games ([Name], [Publisher], [Content], [Rating], [RatingType], [Platforms], [FileName], [Path], [InternalName], [ProductName], [Company], [DirectoryName], [DateAdded], [WasChecked], [DateChecked], [NotAGame], [Hash])
	VALUES (@Name, @Publisher, @Content, @Rating, @RatingType, @Platforms, @FileName, @Path, @InternalName, @ProductName, @Company, @DirectoryName, @DateAdded, @WasChecked, @DateChecked, @NotAGame, @Hash)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE dbo.Games_UpdateGame
	@Name nvarchar(255),
	@Publisher nvarchar(255),
	@Content nvarchar(1000),
	@Rating nvarchar(10),
	@RatingType int,
	@Platforms nvarchar(255),
	@FileName nvarchar(255),
	@Path nvarchar(1000),
	@InternalName nvarchar(255),
	@ProductName nvarchar(255),
	@Company nvarchar(255),
	@DirectoryName nvarchar(255),
	@DateAdded datetime,
	@WasChecked bit,
	@DateChecked datetime,
	@NotAGame bit,
	@Hash nvarchar(255),
	@Id int
AS
	UPDATE dbo.Games SET [Name] = @Name, [Publisher] = @Publisher, [Content] = @Content, [Rating] = @Rating, [RatingType] = @RatingType, [Platforms] = @Platforms, [FileName] = @FileName, [Path] = @Path, [InternalName] = @InternalName, [ProductName] = @ProductName, [Company] = @Company, [DirectoryName] = @DirectoryName, [DateAdded] = @DateAdded, [WasChecked] = @WasChecked, [DateChecked] = @DateChecked, [NotAGame] = @NotAGame, [Hash] = @Hash WHERE [Id] = @Id
GO

CREATE PROCEDURE dbo.Games_DeleteGame
	@Id int
AS
	DELETE FROM dbo.Games WHERE [Id] = @Id
GO

CREATE PROCEDURE dbo.Banned_GetBannedPolicyById
	@Id int
AS
	SELECT [Id], [Username], [GameId], [DateBanned] FROM dbo.BannedPolicies WHERE [Id] = @Id
GO

CREATE PROCEDURE dbo.Banned_GetBannedPolicyByGameId
	@Id int
AS
	SELECT [Id], [Username], [GameId], [DateBanned] FROM dbo.BannedPolicies WHERE [GameId] = @Id
GO

CREATE PROCEDURE dbo.Banned_GetBannedPolicyByGameIdUserId
	@Id int,
	@UserId nvarchar(255)
AS
	SELECT [Id], [Username], [GameId], [DateBanned] FROM dbo.BannedPolicies WHERE [GameId] = @Id AND [Username] = @UserId
GO

CREATE PROCEDURE dbo.Banned_GetUsersForGame
	@GameId int
AS
	SELECT [Username] FROM dbo.BannedPolicies WHERE [GameId] = @GameId ORDER BY [Username]
GO

CREATE PROCEDURE dbo.BannedPolicy_GetGamesList
AS
	SELECT DISTINCT g.[Name] FROM dbo.Games g INNER JOIN dbo.BannedPolicies b ON b.[GameId] = g.[Id] ORDER BY g.[Name]
GO

CREATE PROCEDURE dbo.Banned_InsertBannedPolicy
	@Username nvarchar(255),
	@GameId int,
	@DateBanned datetime,
	@Id int OUTPUT
AS
	INSERT INTO dbo.BannedPolicies ([Username], [GameId], [DateBanned]) VALUES (@Username, @GameId, @DateBanned)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE dbo.Banned_UpdateBannedPolicy
	@Username nvarchar(255),
	@GameId int,
	@DateBanned datetime,
	@Id int
AS
	UPDATE dbo.BannedPolicies SET [Username] = @Username, [GameId] = @GameId, [DateBanned] = @DateBanned WHERE [Id] = @Id
GO

CREATE PROCEDURE dbo.Banned_DeleteBannedPolicy
	@Id int
AS
	DELETE FROM dbo.BannedPolicies WHERE [Id] = @Id
GO

CREATE PROCEDURE dbo.RatingsPolicy_GetRatingPolicyByUsername
	@Username nvarchar(255)
AS
	SELECT [Id], [Username], [AllowEC], [AllowE], [Allow10P], [AllowT], [AllowM], [AllowAO], [AllowRP], [AllowUnknown], [Timestamp], [Hash] FROM dbo.RatingsPolicies WHERE [Username] = @Username
GO

CREATE PROCEDURE dbo.RatingsPolicy_GetRatingPolicyUsers
AS
	SELECT [Username] FROM dbo.RatingsPolicies ORDER BY [Username]
GO

CREATE PROCEDURE dbo.Ratings_InsertRatingsPolicy
	@Username nvarchar(255),
	@AllowEC bit,
	@AllowE bit,
	@Allow10P bit,
	@AllowT bit,
	@AllowM bit,
	@AllowAO bit,
	@AllowRP bit,
	@AllowUnknown bit,
	@TimeStamp datetime,
	@Hash nvarchar(255),
	@Id int OUTPUT
AS
	INSERT INTO dbo.RatingsPolicies ([Username], [AllowEC], [AllowE], [Allow10P], [AllowT], [AllowM], [AllowAO], [AllowRP], [AllowUnknown], [Timestamp], [Hash])
	VALUES (@Username, @AllowEC, @AllowE, @Allow10P, @AllowT, @AllowM, @AllowAO, @AllowRP, @AllowUnknown, @TimeStamp, @Hash)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE dbo.Ratings_UpdateRatingPolicy
	@Username nvarchar(255),
	@AllowEC bit,
	@AllowE bit,
	@Allow10P bit,
	@AllowT bit,
	@AllowM bit,
	@AllowAO bit,
	@AllowRP bit,
	@AllowUnknown bit,
	@TimeStamp datetime,
	@Hash nvarchar(255),
	@Id int
AS
	UPDATE dbo.RatingsPolicies SET [Username] = @Username, [AllowEC] = @AllowEC, [AllowE] = @AllowE, [Allow10P] = @Allow10P, [AllowT] = @AllowT, [AllowM] = @AllowM, [AllowAO] = @AllowAO, [AllowRP] = @AllowRP, [AllowUnknown] = @AllowUnknown, [Timestamp] = @TimeStamp, [Hash] = @Hash WHERE [Id] = @Id
GO

CREATE PROCEDURE dbo.Ratings_DeleteRatingsPolicy
	@Id int
AS
	DELETE FROM dbo.RatingsPolicies WHERE [Id] = @Id
GO

CREATE PROCEDURE dbo.Usage_GetUsagePolicyById
	@Id int
AS
	SELECT [Id], [Username], [StartDate], [EndDate], [Monday], [MondayType], [Tuesday], [TuesdayType], [Wednesday], [WednesdayType], [Thursday], [ThursdayType], [Friday], [FridayType], [Saturday], [SaturdayType], [Sunday], [SundayType], [Timestamp], [Hash] FROM dbo.UsagePolicies WHERE [Id] = @Id
GO

CREATE PROCEDURE dbo.Usage_GetUsagePolicyByUsername
	@Username nvarchar(255)
AS
	SELECT [Id], [Username], [StartDate], [EndDate], [Monday], [MondayType], [Tuesday], [TuesdayType], [Wednesday], [WednesdayType], [Thursday], [ThursdayType], [Friday], [FridayType], [Saturday], [SaturdayType], [Sunday], [SundayType], [Timestamp], [Hash] FROM dbo.UsagePolicies WHERE [Username] = @Username
GO

CREATE PROCEDURE dbo.UsagePolicy_GetUsagePolicyUsers
AS
	SELECT [Username] FROM dbo.UsagePolicies ORDER BY [Username]
GO

CREATE PROCEDURE dbo.UsagePolicy_DeleteUsagePolicyByUsername
	@Username nvarchar(255)
AS
	DELETE FROM dbo.UsagePolicies WHERE [Username] = @Username
GO

CREATE PROCEDURE dbo.UsagePolicy_InsertUsagePolicy
	@Username nvarchar(255),
	@Monday int,
	@MondayType int,
	@Tuesday int,
	@TuesdayType int,
	@Wednesday int,
	@WednesdayType int,
	@Thursday int,
	@ThursdayType int,
	@Friday int,
	@FridayType int,
	@Saturday int,
	@SaturdayType int,
	@Sunday int,
	@SundayType int,
	@TimeStamp datetime,
	@Hash nvarchar(255),
	@Id int OUTPUT
AS
	INSERT INTO dbo.UsagePolicies ([Username], [Monday], [MondayType], [Tuesday], [TuesdayType], [Wednesday], [WednesdayType], [Thursday], [ThursdayType], [Friday], [FridayType], [Saturday], [SaturdayType], [Sunday], [SundayType], [Timestamp], [Hash])
	VALUES (@Username, @Monday, @MondayType, @Tuesday, @TuesdayType, @Wednesday, @WednesdayType, @Thursday, @ThursdayType, @Friday, @FridayType, @Saturday, @SaturdayType, @Sunday, @SundayType, @TimeStamp, @Hash)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE dbo.UsagePolicy_UpdateUsagePolicy
	@Username nvarchar(255),
	@Monday int,
	@MondayType int,
	@Tuesday int,
	@TuesdayType int,
	@Wednesday int,
	@WednesdayType int,
	@Thursday int,
	@ThursdayType int,
	@Friday int,
	@FridayType int,
	@Saturday int,
	@SaturdayType int,
	@Sunday int,
	@SundayType int,
	@TimeStamp datetime,
	@Hash nvarchar(255),
	@Id int
AS
	UPDATE dbo.UsagePolicies SET [Username] = @Username, [Monday] = @Monday, [MondayType] = @MondayType, [Tuesday] = @Tuesday, [TuesdayType] = @TuesdayType, [Wednesday] = @Wednesday, [WednesdayType] = @WednesdayType, [Thursday] = @Thursday, [ThursdayType] = @ThursdayType, [Friday] = @Friday, [FridayType] = @FridayType, [Saturday] = @Saturday, [SaturdayType] = @SaturdayType, [Sunday] = @Sunday, [SundayType] = @SundayType, [Timestamp] = @TimeStamp, [Hash] = @Hash WHERE [Id] = @Id
GO

CREATE PROCEDURE dbo.Services_GetServiceUrls
AS
	SELECT [URL] FROM dbo.Services
GO

CREATE PROCEDURE dbo.Services_GetRandomServiceUrl
AS
	SELECT [URL] FROM dbo.Services ORDER BY NEWID()
GO

CREATE PROCEDURE dbo.Services_InsertService
	@URL nvarchar(1000),
	@Id int OUTPUT
AS
	INSERT INTO dbo.Services ([URL]) VALUES (@URL)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE dbo.Services_DeleteServiceByName
	@URL nvarchar(1000)
AS
	DELETE FROM dbo.Services WHERE [URL] = @URL
GO

CREATE PROCEDURE dbo.System_GetSystemById
	@Id int
AS
	SELECT [Id], [AdminPassword], [LPQ1Id], [LPQ1Ans], [LPQ2Id], [LPQ2Ans], [AdminEmail], [SmtpServer], [SmtpRequireLogin], [SmtpLogin], [SmtpPassword], [EnableOtherProcessWatcher], [RatingsSleepTimer], [BannedSleepTimer], [TimeSleepTimer], [UsageSleepTimer], [TrimNonExactRatingResults], [Hash] FROM dbo.[System] WHERE [Id] = @Id
GO

CREATE PROCEDURE dbo.System_InsertSystem
	@AdminPassword nvarchar(255),
	@LPQ1Id int,
	@LPQ1Ans nvarchar(255),
	@LPQ2Id int,
	@LPQ2Ans nvarchar(255),
	@AdminEmail nvarchar(255),
	@SmtpServer nvarchar(255),
	@SmtpRequireLogin bit,
	@SmtpLogin nvarchar(255),
	@SmtpPassword nvarchar(255),
	@EnableOtherProcessWatcher bit,
	@RatingsSleepTimer nvarchar(255),
	@BannedSleepTimer nvarchar(255),
	@TimeSleepTimer nvarchar(255),
	@UsageSleepTimer nvarchar(255),
	@TrimNonExactRatingResults bit,
	@Hash nvarchar(255),
	@Id int OUTPUT
AS
	INSERT INTO dbo.[System] ([AdminPassword], [LPQ1Id], [LPQ1Ans], [LPQ2Id], [LPQ2Ans], [AdminEmail], [SmtpServer], [SmtpRequireLogin], [SmtpLogin], [SmtpPassword], [EnableOtherProcessWatcher], [RatingsSleepTimer], [BannedSleepTimer], [TimeSleepTimer], [UsageSleepTimer], [TrimNonExactRatingResults], [Hash])
	VALUES (@AdminPassword, @LPQ1Id, @LPQ1Ans, @LPQ2Id, @LPQ2Ans, @AdminEmail, @SmtpServer, @SmtpRequireLogin, @SmtpLogin, @SmtpPassword, @EnableOtherProcessWatcher, @RatingsSleepTimer, @BannedSleepTimer, @TimeSleepTimer, @UsageSleepTimer, @TrimNonExactRatingResults, @Hash)
	SET @Id = SCOPE_IDENTITY()
GO

CREATE PROCEDURE dbo.System_UpdateSystem
	@AdminPassword nvarchar(255),
	@LPQ1Id int,
	@LPQ1Ans nvarchar(255),
	@LPQ2Id int,
	@LPQ2Ans nvarchar(255),
	@AdminEmail nvarchar(255),
	@SmtpServer nvarchar(255),
	@SmtpRequireLogin bit,
	@SmtpLogin nvarchar(255),
	@SmtpPassword nvarchar(255),
	@EnableOtherProcessWatcher bit,
	@RatingsSleepTimer nvarchar(255),
	@BannedSleepTimer nvarchar(255),
	@TimeSleepTimer nvarchar(255),
	@UsageSleepTimer nvarchar(255),
	@TrimNonExactRatingResults bit,
	@Hash nvarchar(255),
	@Id int
AS
	UPDATE dbo.[System] SET [AdminPassword] = @AdminPassword, [LPQ1Id] = @LPQ1Id, [LPQ1Ans] = @LPQ1Ans, [LPQ2Id] = @LPQ2Id, [LPQ2Ans] = @LPQ2Ans, [AdminEmail] = @AdminEmail, [SmtpServer] = @SmtpServer, [SmtpRequireLogin] = @SmtpRequireLogin, [SmtpLogin] = @SmtpLogin, [SmtpPassword] = @SmtpPassword, [EnableOtherProcessWatcher] = @EnableOtherProcessWatcher, [RatingsSleepTimer] = @RatingsSleepTimer, [BannedSleepTimer] = @BannedSleepTimer, [TimeSleepTimer] = @TimeSleepTimer, [UsageSleepTimer] = @UsageSleepTimer, [TrimNonExactRatingResults] = @TrimNonExactRatingResults, [Hash] = @Hash WHERE [Id] = @Id
GO

CREATE PROCEDURE dbo.System_UpdateSystemWOAP
	@LPQ1Id int,
	@LPQ1Ans nvarchar(255),
	@LPQ2Id int,
	@LPQ2Ans nvarchar(255),
	@AdminEmail nvarchar(255),
	@SmtpServer nvarchar(255),
	@SmtpRequireLogin bit,
	@SmtpLogin nvarchar(255),
	@SmtpPassword nvarchar(255),
	@EnableOtherProcessWatcher bit,
	@RatingsSleepTimer nvarchar(255),
	@BannedSleepTimer nvarchar(255),
	@TimeSleepTimer nvarchar(255),
	@UsageSleepTimer nvarchar(255),
	@TrimNonExactRatingResults bit,
	@Hash nvarchar(255),
	@Id int
AS
	UPDATE dbo.[System] SET [LPQ1Id] = @LPQ1Id, [LPQ1Ans] = @LPQ1Ans, [LPQ2Id] = @LPQ2Id, [LPQ2Ans] = @LPQ2Ans, [AdminEmail] = @AdminEmail, [SmtpServer] = @SmtpServer, [SmtpRequireLogin] = @SmtpRequireLogin, [SmtpLogin] = @SmtpLogin, [SmtpPassword] = @SmtpPassword, [EnableOtherProcessWatcher] = @EnableOtherProcessWatcher, [RatingsSleepTimer] = @RatingsSleepTimer, [BannedSleepTimer] = @BannedSleepTimer, [TimeSleepTimer] = @TimeSleepTimer, [UsageSleepTimer] = @UsageSleepTimer, [TrimNonExactRatingResults] = @TrimNonExactRatingResults, [Hash] = @Hash WHERE [Id] = @Id
GO

CREATE PROCEDURE dbo.AddNewRating
	@GameName nvarchar(255),
	@Publisher nvarchar(255),
	@Content nvarchar(1000),
	@Rating nvarchar(10),
	@RatingType int,
	@Platforms nvarchar(255),
	@FileName nvarchar(255),
	@InternalName nvarchar(255),
	@ProductName nvarchar(255),
	@Company nvarchar(255),
	@DirectoryName nvarchar(255)
AS
	INSERT INTO dbo.Ratings ([GameName], [Publisher], [Content], [Rating], [RatingType], [Platforms], [FileName], [InternalName], [ProductName], [Company], [DirectoryName], [DateAdded], [Verified])
	VALUES (@GameName, @Publisher, @Content, @Rating, @RatingType, @Platforms, @FileName, @InternalName, @ProductName, @Company, @DirectoryName, CURRENT_TIMESTAMP, 0)
GO

CREATE PROCEDURE dbo.GetRatingType
	@FileName nvarchar(255),
	@Title nvarchar(255),
	@ProductName nvarchar(255)
AS
	SELECT [RatingId], [GameName], [Publisher], [Content], [Rating], [RatingType], [Platforms], [FileName], [InternalName], [ProductName], [Company], [DirectoryName], [DateAdded], [Verified], [DateVerified], [VerifiedBy] FROM dbo.Ratings
	WHERE [FileName] = @FileName AND ([InternalName] = @Title OR [ProductName] = @ProductName OR (@Title IS NULL AND @ProductName IS NULL))
	ORDER BY [RatingId] DESC
GO

INSERT INTO dbo.[System] ([AdminEmail], [SmtpServer], [SmtpRequireLogin], [EnableOtherProcessWatcher], [RatingsSleepTimer], [BannedSleepTimer], [TimeSleepTimer], [UsageSleepTimer], [TrimNonExactRatingResults])
VALUES ('o97zNyc8Qk15YTYfcvx1enpr5TCeviiR6+C7sENMAhY=', '0nl3735gcpWTG1qC2F4DSg==', 0, 0, 'aUjKOt+4TYKbq3lDzgYB7g==', 'aUjKOt+4TYKbq3lDzgYB7g==', 'aUjKOt+4TYKbq3lDzgYB7g==', 'aUjKOt+4TYKbq3lDzgYB7g==', 0)
GO

INSERT INTO dbo.Services ([URL]) VALUES ('SxNTm1Q9186kP+NRI2sztDD0cgV3lFSNkWKfTpE6q3hVuAgaz7HQ1oHvm5XKFf2p')
GO

INSERT INTO dbo.LPQuestions ([Question]) VALUES ('What was the name of your first pet?')
INSERT INTO dbo.LPQuestions ([Question]) VALUES ('In which city were you born?')
INSERT INTO dbo.LPQuestions ([Question]) VALUES ('What is your mother''s maiden name?')
INSERT INTO dbo.LPQuestions ([Question]) VALUES ('What was the make of your first car?')
GO

INSERT INTO dbo.Exceptions ([Name]) VALUES ('dgDKnPaC6YP3lDya9dxCUw==')
INSERT INTO dbo.Exceptions ([Name]) VALUES ('UZcuUYeEfJHIxHbwYZF9PA==')
INSERT INTO dbo.Exceptions ([Name]) VALUES ('OMi5pUAywFmwbUYWmewmiQ==')
GO
