/*
 * Brings an SQL Server schema up to the layout a newer client expects, but only when clSettings
 * reports that the given client version is newer. One connection, built from the second configured
 * connection string, and one SqlCommand are reused, with CommandText swapped for each step. The
 * steps run in a fixed order. Most follow the same pattern: probe syscolumns, sysobjects or
 * INFORMATION_SCHEMA, then add columns, create tables, drop a constraint or create a procedure,
 * and backfill the new columns. The newEmployee procedure is redefined on every run. The client
 * version is written into Settings last.
 */
using System;
using System.Linq;
using System.Configuration;
using System.Data.SqlClient;

namespace se.alvotix.FreeManPlan
{
    /// <summary>
    /// Holds the single upgrade routine; all of its state lives in locals created per call.
    /// </summary>
    public class clDbHandler
    {
        SqlConnection Con = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());

        /// <summary>
        /// Returns false without opening a connection when no new version is reported. It returns
        /// true once every step and the final version write have run; an exception from any step
        /// propagates out instead.
        /// </summary>
        public bool updateDB(string clientVersion)
        {

            clSettings sets = new clSettings();
            bool updated = false;
            if (sets.IsNewVersionAvailable(clientVersion))
            {
                // ConnectionStrings is zero-based, so index 1 is the second entry in the
                // configuration's connection string collection.
                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());

                // The command starts with empty text and no parameters; the only parameter is
                // added just before the final version update.
                SqlCommand comm = new SqlCommand("", conn);
                conn.Open();
	            #region CustomerId in RepeatableSpells******************************************
                // object_id returns NULL for a table that does not exist, so this count is 0 both
                // when the column is missing and when the whole table is missing.
                comm.CommandText = "SELECT Count(*) FROM syscolumns WHERE id = object_id('RepeatableSpell') AND name = 'CustId'";
                int y = (int)comm.ExecuteScalar();
                if (y == 0)
                {
                    // The IF NOT EXISTS repeats the probe inside the batch, so the ALTER becomes a
                    // no-op if the column already exists when it runs.
                    comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('RepeatableSpell') AND name = 'CustId') "
                   + "ALTER TABLE RepeatableSpell ADD CustId int NULL";
                    comm.ExecuteNonQuery();

                    //set value to every entry in the column
                    comm.CommandText = "Update RepeatableSpell set CustId = 0";
                    // The backfill runs as a separate batch because SQL Server compiles a whole
                    // batch first, and an UPDATE naming a column added in that same batch would
                    // fail with an invalid column name.
                    comm.ExecuteNonQuery();

                }
                #endregion
                #region WorkingHoursInAYear and WorkingHoursInAWeek********************************************
                comm.CommandText = "SELECT Count(*) FROM syscolumns WHERE id = object_id('Company') AND name = 'WorkingHoursInAYear'";
                y = (int)comm.ExecuteScalar();
                if (y == 0)
                {
                    comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('Company') AND name = 'WorkingHoursInAYear') "
                   + "ALTER TABLE Company ADD WorkingHoursInAYear varchar(10) NULL";
                    comm.ExecuteNonQuery();

                    //set value to every entry in the column
                    comm.CommandText = "Update Company set WorkingHoursInAYear = 0";
                    // The column is varchar(10), so the integer 0 is stored through implicit
                    // conversion as the text '0'.
                    comm.ExecuteNonQuery();

                }
                comm.CommandText = "SELECT Count(*) FROM syscolumns WHERE id = object_id('ManPlanUser') AND name = 'WorkingHoursInAWeek'";
                y = (int)comm.ExecuteScalar();
                if (y == 0)
                {
                    comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('ManPlanUser') AND name = 'WorkingHoursInAWeek') "
                   + "ALTER TABLE ManPlanUser ADD WorkingHoursInAWeek varchar(10) NULL";
                    comm.ExecuteNonQuery();

                    //set value to every entry in the column
                    comm.CommandText = "Update ManPlanUser set WorkingHoursInAWeek = 0";
                    comm.ExecuteNonQuery();

                }
                #endregion
                #region ManPlanUserId nullable
                // The constraint is dropped only when Templates has exactly one key-column row.
                // With none (for example after an earlier drop) or with several, the step is
                // skipped, so a rerun does nothing here.
                comm.CommandText = "SELECT Count(*) FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE WHERE (TABLE_NAME = 'Templates')";
                y = (int)comm.ExecuteScalar();
                if (y == 1)
                {
                    comm.CommandText = "SELECT CONSTRAINT_NAME FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE WHERE (TABLE_NAME = 'Templates')";
                    // With exactly one row, ExecuteScalar's first column of the first row is that
                    // constraint's name.
                    string FK = (string)comm.ExecuteScalar();

                    // The name goes inside brackets with any closing bracket doubled, so it is
                    // parsed as one quoted identifier; for example, a name FK]x becomes [FK]]x].
                    comm.CommandText = "ALTER TABLE Templates DROP CONSTRAINT [" + (FK ?? string.Empty).Replace("]", "]]") + "]";
                    comm.ExecuteNonQuery();
                   
                }
                #endregion
                #region WebUserId and IsSynchronized in ManPlanUser
                // This block checks only for WebUserId. If that column already exists, none of the
                // other ManPlanUser columns below are checked or added.
                comm.CommandText = "SELECT Count(*) FROM syscolumns WHERE id = object_id('ManPlanUser') AND name = 'WebUserId'";
                y = (int)comm.ExecuteScalar();
                if (y == 0)
                {
                    comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('ManPlanUser') AND name = 'WebUserId') "
                   + "ALTER TABLE ManPlanUser ADD WebUserId INT NULL";
                    comm.ExecuteNonQuery();

                    //set value to every entry in the column
                    comm.CommandText = "Update ManPlanUser set WebUserId = 0";
                    comm.ExecuteNonQuery();


                    comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('ManPlanUser') AND name = 'IsSynchronized') "
                   + "ALTER TABLE ManPlanUser ADD IsSynchronized bit NULL";
                    comm.ExecuteNonQuery();

                    //set value to every entry in the column
                    comm.CommandText = "Update ManPlanUser set IsSynchronized = 0";
                    comm.ExecuteNonQuery();


                    comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('ManPlanUser') AND name = 'InaccessibleCode') "
                   + "ALTER TABLE ManPlanUser ADD InaccessibleCode INT NULL";
                    comm.ExecuteNonQuery();

                    comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('ManPlanUser') AND name = 'InaccessibleFrom') "
                   + "ALTER TABLE ManPlanUser ADD InaccessibleFrom datetime NULL";
                    comm.ExecuteNonQuery();

                    comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('ManPlanUser') AND name = 'InaccessibleTo') "
                   + "ALTER TABLE ManPlanUser ADD InaccessibleTo datetime NULL";
                    comm.ExecuteNonQuery();


                    comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('ManPlanUser') AND name = 'LatestSpellsPublishedFrom') "
                   + "ALTER TABLE ManPlanUser ADD LatestSpellsPublishedFrom datetime NULL";
                    comm.ExecuteNonQuery();

                    comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('ManPlanUser') AND name = 'LatestSpellsPublishedTo') "
                    + "ALTER TABLE ManPlanUser ADD LatestSpellsPublishedTo datetime NULL";
                    comm.ExecuteNonQuery();


                    comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('ManPlanUser') AND name = 'TimePublished') "
                    + "ALTER TABLE ManPlanUser ADD TimePublished datetime NULL";
                    comm.ExecuteNonQuery();

                    comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('ManPlanUser') AND name = 'ActiveUser') "
                    + "ALTER TABLE ManPlanUser ADD ActiveUser bit NULL";
                    comm.ExecuteNonQuery();
                    // SQL Server converts the string 'TRUE' to bit 1, so every existing user
                    // starts as active.
                    comm.CommandText = "Update ManPlanUser set ActiveUser = 'TRUE'";
                    comm.ExecuteNonQuery();
                }
                #endregion
                #region Create Table Event
                // A missing Event table is detected through its EventId column, since a count on a
                // nonexistent object is 0.
                comm.CommandText = "SELECT Count(*) FROM syscolumns WHERE id = object_id('Event') AND name = 'EventId'";
                 y = (int)comm.ExecuteScalar();
                 if (y == 0)
                 {
                     // EventId is a plain INT primary key with no IDENTITY, so every insert must
                     // supply its own unique id.
                     comm.CommandText = " Create table Event (EventId INT PRIMARY KEY NOT NULL, "
                     + " CompanyId INT, "
                     + " Name varchar(255), "
                     + " FromTime datetime, "
                     + " ToTime datetime, "
                     + " Project varchar(255), "
                     + " CustomerId INT, "
                     + " Description text, "
                     + " EventColor varchar(255), "
                     + " Created datetime, "
                     + " Updated datetime)";
                     comm.ExecuteNonQuery();
                 }

                #endregion
                 #region Create Table WsPool
                 comm.CommandText = "SELECT Count(*) FROM syscolumns WHERE id = object_id('WsPool') AND name = 'PoolId'";
                 y = (int)comm.ExecuteScalar();
                 if (y == 0)
                 {

                     // Besides the request date, function number and retry count, the table has
                     // fifteen generic varchar(255) parameter columns, param1 to param15.
                     comm.CommandText = "Create table WsPool (PoolId INT PRIMARY KEY NOT NULL, "
                     + " RequestDate datetime, "
                     + " WsFunction int, "
                     + " RetryNo int, "
                     + " param1 varchar(255), "
                     + " param2 varchar(255), "
                     + " param3 varchar(255), "
                     + " param4 varchar(255), "
                     + " param5 varchar(255), "
                     + " param6 varchar(255), "
                     + " param7 varchar(255), "
                     + " param8 varchar(255), "
                     + " param9 varchar(255), "
                     + " param10 varchar(255), "
                     + " param11 varchar(255), "
                     + " param12 varchar(255), "
                     + " param13 varchar(255), "
                     + " param14 varchar(255), "
                     + " param15 varchar(255))";
                     comm.ExecuteNonQuery();

                 }
                 #endregion
                 #region Create table userToRequirement

                 comm.CommandText = "SELECT Count(*) FROM syscolumns WHERE id = object_id('UserToRequirement') AND name = 'ReqId'";
                 y = (int)comm.ExecuteScalar();
                 if (y == 0)
                 {
                     // One row for each user booked to a requirement.
                     comm.CommandText = "Create table UserToRequirement (ReqId INT NOT NULL, "
                 + " UserId INT, "
                 + " EventId INT) ";
                     comm.ExecuteNonQuery();
                 }
                 #endregion
                 #region Create columns in table EventLog

                 // The presence of ManPlanClientId alone decides whether all three EventLog
                 // columns are added.
                 comm.CommandText = "SELECT Count(*) FROM syscolumns WHERE id = object_id('EventLog') AND name = 'ManPlanClientId'";
                 y = (int)comm.ExecuteScalar();
                 if (y == 0)
                 {
                     comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('EventLog') AND name = 'ManPlanClientId') "
                   + "ALTER TABLE EventLog ADD ManPlanClientId varchar(255) NULL";
                     comm.ExecuteNonQuery();

                     //set value to every entry in the column
                     comm.CommandText = "Update EventLog set ManPlanClientId = '0'";
                     // ManPlanClientId is varchar, so its backfill is the string '0', while
                     // EventId and EventType below are INT columns filled with 0.
                     comm.ExecuteNonQuery();

                     comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('EventLog') AND name = 'EventId') "
                     + "ALTER TABLE EventLog ADD EventId INT NULL";
                     comm.ExecuteNonQuery();

                     //set value to every entry in the column
                     comm.CommandText = "Update EventLog set EventId = 0";
                     comm.ExecuteNonQuery();


                     comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('EventLog') AND name = 'EventType') "
                     + "ALTER TABLE EventLog ADD EventType INT NULL";
                     comm.ExecuteNonQuery();

                     //set value to every entry in the column
                     comm.CommandText = "Update EventLog set EventType = 0";
                     comm.ExecuteNonQuery();

                 }
                 #endregion
                #region Create comment in table HiddenRepeatableSpells

                 comm.CommandText = "SELECT Count(*) FROM syscolumns WHERE id = object_id('HiddenRepeatableSpells') AND name = 'Comment'";
                 y = (int)comm.ExecuteScalar();
                 if (y == 0)
                 {
                     comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('HiddenRepeatableSpells') AND name = 'Comment') "
                   + "ALTER TABLE HiddenRepeatableSpells ADD Comment varchar(255) NULL";
                     comm.ExecuteNonQuery();

                     //set value to every entry in the column
                     comm.CommandText = "Update HiddenRepeatableSpells set Comment = ''";
                     comm.ExecuteNonQuery();
                 }
                 #endregion

                 #region Create column Regular in table RepeatableSpell

                 comm.CommandText = "SELECT Count(*) FROM syscolumns WHERE id = object_id('RepeatableSpell') AND name = 'Regular'";
                 y = (int)comm.ExecuteScalar();
                 if (y == 0)
                 {
                     comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('RepeatableSpell') AND name = 'Regular') "
                   + "ALTER TABLE RepeatableSpell ADD Regular bit NULL";
                     comm.ExecuteNonQuery();

                     //set value to every entry in the column
                     comm.CommandText = "Update RepeatableSpell set Regular = 'FALSE'";
                     comm.ExecuteNonQuery();
                 }
                 #endregion
                 #region Create columns in table Requirement
                 // The presence of EventId alone decides whether all seven Requirement columns are
                 // added. NoOfReq and NoOfBooked are backfilled with 0 and Description with an
                 // empty string, while FromTime, ToTime and Updated stay NULL.
                 comm.CommandText = "SELECT Count(*) FROM syscolumns WHERE id = object_id('Requirement') AND name = 'EventId'";
                 y = (int)comm.ExecuteScalar();
                 if (y == 0)
                 {
                     comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('Requirement') AND name = 'EventId') "
                     + "ALTER TABLE Requirement ADD EventId INT NULL";
                     comm.ExecuteNonQuery();
                    
                     //set value to every entry in the column
                     comm.CommandText = "Update Requirement set EventId = 0";
                     comm.ExecuteNonQuery();

                     comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('Requirement') AND name = 'NoOfReq') "
                     + "ALTER TABLE Requirement ADD NoOfReq INT NULL";
                     comm.ExecuteNonQuery();

                     //set value to every entry in the column
                     comm.CommandText = "Update Requirement set NoOfReq = 0";
                     comm.ExecuteNonQuery();


                     comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('Requirement') AND name = 'NoOfBooked') "
                     + "ALTER TABLE Requirement ADD NoOfBooked INT NULL";
                     comm.ExecuteNonQuery();

                     //set value to every entry in the column
                     comm.CommandText = "Update Requirement set NoOfBooked = 0";
                     comm.ExecuteNonQuery();

                     comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('Requirement') AND name = 'Description') "
                     + "ALTER TABLE Requirement ADD Description text NULL";
                     comm.ExecuteNonQuery();

                     //set value to every entry in the column
                     comm.CommandText = "Update Requirement set Description = ''";
                     comm.ExecuteNonQuery();

                     comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('Requirement') AND name = 'FromTime') "
                     + "ALTER TABLE Requirement ADD FromTime datetime NULL";
                     comm.ExecuteNonQuery();

                     comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('Requirement') AND name = 'ToTime') "
                     + "ALTER TABLE Requirement ADD ToTime datetime NULL";
                     comm.ExecuteNonQuery();

                     comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('Requirement') AND name = 'Updated') "
                     + "ALTER TABLE Requirement ADD Updated datetime NULL";
                     comm.ExecuteNonQuery();
                 }
                 #endregion

                 #region Create Column ShowOnlyActiveUsers in Settings
                 comm.CommandText = "SELECT Count(*) FROM syscolumns WHERE id = object_id('Settings') AND name = 'ShowOnlyActiveUsers'";
                 y = (int)comm.ExecuteScalar();
                 if (y == 0)
                 {
                     comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('Settings') AND name = 'ShowOnlyActiveUsers') "
                     + "ALTER TABLE Settings ADD ShowOnlyActiveUsers bit NULL";
                     comm.ExecuteNonQuery();

                     //set value to every entry in the column
                     comm.CommandText = "Update Settings set ShowOnlyActiveUsers = 'TRUE'";
                     comm.ExecuteNonQuery();
                 }
                 #endregion

                 #region Update procedure newEmployee and create procedure getNextUserId
                     // This runs on every upgrade, unguarded, and ALTER PROCEDURE requires
                     // newEmployee to exist already. The new body reads the company's OrgId and
                     // Licens and counts that company's users. It returns 99 without inserting
                     // when Licens < count + 1: with Licens 10 and 10 users, 10 < 11 rejects; with
                     // 9 users, 10 < 10 is false and the insert goes ahead. The new user gets
                     // LastLogin = getdate() and NrOfLogins '0'.
                     comm.CommandText = " ALTER PROCEDURE [dbo].[newEmployee] @fistName varchar(255),@lastName varchar(255),@companyId int,@personalId varchar(11),@postalAddress varchar(255),@street varchar(255),@email varchar(255),@postalCode varchar(255),@telNo varchar(12),@mobilNo varchar(12),@personalDesc text,@Login varchar(255),@Pwd varchar(10),@HourSallary float,@UserId int out,@ShareEmp bit,@IsSyncronized bit,@ActiveUser bit, @InaccessibleCode int,@InaccessibleFrom datetime,@InaccessibleTo datetime , @LatestSpellsPublishedFrom datetime,@LatestSpellsPublishedTo datetime,@TimePublished datetime "
                     + " AS DECLARE @Lic int DECLARE @Emp int DECLARE @OrgId int  SELECT @OrgId = OrgId ,@Lic = Licens FROM Company WHERE CompanyId = @companyId "
                     + " SELECT @Emp = COUNT(*) FROM ManPlanUser WHERE (CompanyId = @CompanyId) IF @Lic < (@Emp +1)  BEGIN RETURN 99 END EXEC getNextUserId @UserId output "
                     + " INSERT INTO ManPlanUser (UserId,FirstName,LastName, CompanyId, PersonalId, PostalAddress, Street, Email, PostalCode, TelNo, MobilNo, PersonalDesc, Login, Pwd, OrgId,LastLogin,HourSallary,ShareEmp,NrOfLogins,IsSynchronized,InaccessibleCode,InaccessibleFrom,InaccessibleTo" +
                     ",ActiveUser,LatestSpellsPublishedFrom,LatestSpellsPublishedTo,TimePublished) "
                     + "VALUES (@UserId,@fistName,@lastName,@companyId,@personalId,@postalAddress,@street,@email,@postalCode,@telNo,@mobilNo,@personalDesc,@Login,@Pwd,@OrgId,getdate(),@HourSallary,@ShareEmp,'0',@IsSyncronized,@InaccessibleCode,@InaccessibleFrom,@InaccessibleTo,@ActiveUser,@LatestSpellsPublishedFrom,@LatestSpellsPublishedTo,@TimePublished)";
                     comm.ExecuteNonQuery();

                     // OBJECT_ID returns NULL for an unknown name, so the count is 0 until the
                     // procedure has been created.
                     comm.CommandText = "SELECT count(*) FROM sysobjects WHERE (id = OBJECT_ID(N'[dbo].[getNextUserId]'))";
                     y = (int)comm.ExecuteScalar();
                     if (y == 0)
                     {
                         // The next id is MAX(UserId) + 1, or 1 when ManPlanUser is empty; for
                         // example, a highest id of 41 yields 42.
                         comm.CommandText = " CREATE PROCEDURE [dbo].[getNextUserId] @UserId int OUTPUT  as select @UserId = MAX(UserId) from ManPlanUser  if @UserId IS NULL set @UserId = 1 else  set @UserId = (@UserId +1)";
                         comm.ExecuteNonQuery();
                     }
                     #endregion


                     #region Create column WebTypeOfReqId in table TypeOfReq
                     comm.CommandText = "SELECT Count(*) FROM syscolumns WHERE id = object_id('TypeOfReq') AND name = 'WebTypeOfReqId'";
                     y = (int)comm.ExecuteScalar();
                     if (y == 0)
                     {
                         comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('TypeOfReq') AND name = 'WebTypeOfReqId') "
                     + "ALTER TABLE TypeOfReq ADD WebTypeOfReqId int NULL";
                         comm.ExecuteNonQuery();

                         //set value to every entry in the column
                         comm.CommandText = "Update TypeOfReq set WebTypeOfReqId = '0'";
                         comm.ExecuteNonQuery();
                     }
                     #endregion

                     #region Create column WebReqId in table Requirement
                     comm.CommandText = "SELECT Count(*) FROM syscolumns WHERE id = object_id('Requirement') AND name = 'WebReqId'";
                     y = (int)comm.ExecuteScalar();
                     if (y == 0)
                     {
                         comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('Requirement') AND name = 'WebReqId') "
                         + "ALTER TABLE Requirement ADD WebReqId int NULL";
                         comm.ExecuteNonQuery();

                         //set value to every entry in the column
                         comm.CommandText = "Update Requirement set WebReqId = '0'";
                         comm.ExecuteNonQuery();
                     }

                     comm.CommandText = "SELECT Count(*) FROM syscolumns WHERE id = object_id('Spells') AND name = 'PeriodId'";
                     y = (int)comm.ExecuteScalar();
                     if (y == 0)
                     {
                         comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('Spells') AND name = 'PeriodId') "
                         + "ALTER TABLE Spells ADD PeriodId int NULL";
                         comm.ExecuteNonQuery();

                         //set value to every entry in the column
                         comm.CommandText = "Update Spells set PeriodId = '0'";
                         comm.ExecuteNonQuery();
                     }

                     comm.CommandText = "SELECT Count(*) FROM syscolumns WHERE id = object_id('Spells') AND name = 'TypeOfReqId'";
                     y = (int)comm.ExecuteScalar();
                     if (y == 0)
                     {
                         comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('Spells') AND name = 'TypeOfReqId') "
                         + "ALTER TABLE Spells ADD TypeOfReqId int NULL";
                         comm.ExecuteNonQuery();

                         //set value to every entry in the column
                         comm.CommandText = "Update Spells set TypeOfReqId = '0'";
                         comm.ExecuteNonQuery();
                     }


                     comm.CommandText = "SELECT Count(*) FROM syscolumns WHERE id = object_id('Period') AND name = 'ShortName'";
                     y = (int)comm.ExecuteScalar();
                     if (y == 0)
                     {
                         comm.CommandText = "IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = object_id('Period') AND name = 'ShortName') "
                         + "ALTER TABLE Period ADD ShortName varchar(2) NULL";
                         comm.ExecuteNonQuery();

                         //set value to every entry in the column
                         comm.CommandText = "Update Period set ShortName = ''";
                         comm.ExecuteNonQuery();
                     }
                    
                     #endregion

                  // The UPDATE has no WHERE clause, so DbVersion and ClientVersion are set on
                  // every Settings row. It is the last step, so the version is recorded only after
                  // all earlier statements ran without an exception.
                  comm.CommandText = "Update Settings set DbVersion = @clientVersion,ClientVersion = @clientVersion";
                  // The version is passed as a parameter rather than concatenated; a null version
                  // is written as an empty string.
                  comm.Parameters.AddWithValue("@clientVersion", clientVersion ?? string.Empty);
    	            comm.ExecuteNonQuery();

                    
                    conn.Close();

                    // This point is reached only when no statement threw; the result stays false
                    // when the version gate was not passed.
                    updated = true;
            }
            return updated;
        }
    }
}
