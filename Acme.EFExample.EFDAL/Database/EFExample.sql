-- Schema of the EFExample database: the tables the EF model (Model/EFExample.ssdl) and the
-- LINQ to SQL query classes map, the CustomerType rows CustomerTypeConstants names, and the
-- extended properties EFExampleEntities.IsValidConnection checks. Batches are separated by GO.

CREATE TABLE [dbo].[Country] (
	[CountryId] [int] IDENTITY(1,1) NOT NULL,
	[Name] [varchar](100) NOT NULL,
	[CreatedBy] [varchar](100) NULL,
	[CreatedDate] [datetime] NULL,
	[ModifiedBy] [varchar](100) NULL,
	[ModifiedDate] [datetime] NULL,
	[TimeStamp] [timestamp] NULL,
	CONSTRAINT [PK_Country] PRIMARY KEY ([CountryId])
)
GO

CREATE TABLE [dbo].[CustomerType] (
	[CustomerTypeId] [int] NOT NULL,
	[Name] [varchar](50) NULL,
	[CreatedBy] [varchar](100) NULL,
	[CreatedDate] [datetime] NULL,
	[ModifiedBy] [varchar](100) NULL,
	[ModifiedDate] [datetime] NULL,
	[TimeStamp] [timestamp] NULL,
	CONSTRAINT [PK_CustomerType] PRIMARY KEY ([CustomerTypeId])
)
GO

CREATE TABLE [dbo].[Region] (
	[RegionId] [int] IDENTITY(1,1) NOT NULL,
	[Name] [nvarchar](50) NOT NULL,
	[SqMiles] [int] NULL,
	[CreatedBy] [varchar](50) NULL,
	[CreatedDate] [datetime] NULL,
	[ModifiedBy] [varchar](50) NULL,
	[ModifiedDate] [datetime] NULL,
	[TimeStamp] [timestamp] NULL,
	CONSTRAINT [PK_Region] PRIMARY KEY ([RegionId])
)
GO

CREATE TABLE [dbo].[SystemUser] (
	[UserId] [int] IDENTITY(1,1) NOT NULL,
	[Address] [varchar](50) NULL,
	[City] [varchar](50) NULL,
	[CountryId] [int] NULL,
	[Email] [varchar](50) NULL,
	[Fax] [varchar](50) NULL,
	[FirstName] [varchar](50) NOT NULL,
	[LastName] [varchar](50) NOT NULL,
	[Phone] [varchar](50) NULL,
	[PostalCode] [varchar](50) NULL,
	[RegionId] [int] NULL,
	[CreatedBy] [varchar](100) NULL,
	[CreatedDate] [datetime] NULL,
	[ModifiedBy] [varchar](100) NULL,
	[ModifiedDate] [datetime] NULL,
	[TimeStamp] [timestamp] NULL,
	CONSTRAINT [PK_SystemUser] PRIMARY KEY ([UserId]),
	CONSTRAINT [FK__SystemUser_Country] FOREIGN KEY ([CountryId]) REFERENCES [dbo].[Country] ([CountryId]),
	CONSTRAINT [FK__SystemUser_Region] FOREIGN KEY ([RegionId]) REFERENCES [dbo].[Region] ([RegionId])
)
GO

CREATE TABLE [dbo].[Customer] (
	[UserId] [int] NOT NULL,
	[Active] [bit] NULL,
	[BirthYear] [int] NULL,
	[Code] [varchar](10) NOT NULL,
	[CompanyName] [nvarchar](50) NOT NULL,
	[CustomerTypeId] [int] NOT NULL,
	[MyInt] [int] NOT NULL,
	[CreatedBy] [varchar](100) NULL,
	[CreatedDate] [datetime] NULL,
	[ModifiedBy] [varchar](100) NULL,
	[ModifiedDate] [datetime] NULL,
	[TimeStamp] [timestamp] NULL,
	CONSTRAINT [PK_Customer] PRIMARY KEY ([UserId]),
	CONSTRAINT [FK__Customer_SystemUser] FOREIGN KEY ([UserId]) REFERENCES [dbo].[SystemUser] ([UserId]),
	CONSTRAINT [FK__Customer_CustomerType] FOREIGN KEY ([CustomerTypeId]) REFERENCES [dbo].[CustomerType] ([CustomerTypeId])
)
GO

INSERT INTO [dbo].[CustomerType] ([CustomerTypeId], [Name]) VALUES (1, 'BigFish')
GO

INSERT INTO [dbo].[CustomerType] ([CustomerTypeId], [Name]) VALUES (2, 'LittleFish')
GO

EXEC sp_addextendedproperty @name = N'ModelKey', @value = N'a0c7bf5a-c94a-4ae4-9f2b-f57f3b0e06b9'
GO

EXEC sp_addextendedproperty @name = N'dbVersion', @value = N'0.0.0.0.25'
GO
