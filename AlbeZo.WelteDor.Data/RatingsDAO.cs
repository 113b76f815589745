/*
 * Stores and looks up game rating records through stored procedures, using Enterprise Library's
 * DatabaseFactory. AddNewRating sends a GameRatingDetail plus file metadata to the "AddNewRating"
 * procedure. GetRating queries "GetRatingType" by file name, title and product name, and
 * FillRating maps the first returned row into a Rating. The class holds no state; each call
 * creates its own Database and command.
 */
namespace AlbeZo.WelteDor.Data
{
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using System;
    using System.Data;
    using System.Data.Common;
    using AlbeZo.WelteDor.Library.Enumerations;
    using AlbeZo.WelteDor.Library.Objects;

    public class RatingsDAO
    {
        public void AddNewRating(GameRatingDetail rating, string title, string publisher, string fileName, string directory, string productName)
        {
            // With no argument, CreateDatabase uses the default database named in configuration.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand storedProcCommand = database.GetStoredProcCommand("AddNewRating");

            database.AddInParameter(storedProcCommand, "@GameName", DbType.String, rating.Name);
            database.AddInParameter(storedProcCommand, "@Publisher", DbType.String, rating.Publisher);
            database.AddInParameter(storedProcCommand, "@Content", DbType.String, rating.Content);
            database.AddInParameter(storedProcCommand, "@Rating", DbType.String, rating.Rating);
            // The enum goes in as its integer value; FillRating casts the same integer back to
            // RatingType.
            database.AddInParameter(storedProcCommand, "@RatingType", DbType.Int32, (int)rating.GetRatingType());
            database.AddInParameter(storedProcCommand, "@Platforms", DbType.String, rating.Platforms);
            database.AddInParameter(storedProcCommand, "@FileName", DbType.String, fileName);
            database.AddInParameter(storedProcCommand, "@InternalName", DbType.String, title);
            database.AddInParameter(storedProcCommand, "@ProductName", DbType.String, productName);
            database.AddInParameter(storedProcCommand, "@Company", DbType.String, publisher);
            database.AddInParameter(storedProcCommand, "@DirectoryName", DbType.String, directory);

            // The affected-row count is discarded, so the caller gets no signal whether a row was
            // inserted.
            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// Returns null when the query yields no rows.
        /// </summary>
        public Rating GetRating(string title, string fileName, string productName)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand storedProcCommand = database.GetStoredProcCommand("GetRatingType");

            database.AddInParameter(storedProcCommand, "@FileName", DbType.String, fileName);
            database.AddInParameter(storedProcCommand, "@Title", DbType.String, title);
            database.AddInParameter(storedProcCommand, "@ProductName", DbType.String, productName);

            // The reader is disposed when the block ends, so all mapping must finish inside
            // FillRating; the returned Rating keeps no reference to the reader.
            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                return this.FillRating(reader);
            }
        }

        /// <summary>
        /// Only the first row is read; any further rows are ignored. Returns null for a null reader
        /// or an empty result.
        /// </summary>
        private Rating FillRating(IDataReader reader)
        {
            if (reader == null)
            {
                return null;
            }
            Rating rating = null;
            if (reader.Read())
            {
                rating = new Rating();
                // Every column is checked for DBNull, so a null value leaves that property at its
                // default. GetOrdinal throws if a column is absent, so the procedure must return
                // all fifteen named columns.
                if (!reader.IsDBNull(reader.GetOrdinal("RatingId")))
                {
                    rating.RatingId = new long?(reader.GetInt64(reader.GetOrdinal("RatingId")));
                }
                if (!reader.IsDBNull(reader.GetOrdinal("GameName")))
                {
                    rating.GameName = reader.GetString(reader.GetOrdinal("GameName"));
                }
                if (!reader.IsDBNull(reader.GetOrdinal("Publisher")))
                {
                    rating.Publisher = reader.GetString(reader.GetOrdinal("Publisher"));
                }
                if (!reader.IsDBNull(reader.GetOrdinal("Content")))
                {
                    rating.Content = reader.GetString(reader.GetOrdinal("Content"));
                }
                if (!reader.IsDBNull(reader.GetOrdinal("Rating")))
                {
                    // The "Rating" column is mapped to EsrbRating, not to a property of the same
                    // name.
                    rating.EsrbRating = reader.GetString(reader.GetOrdinal("Rating"));
                }
                if (!reader.IsDBNull(reader.GetOrdinal("RatingType")))
                {
                    // The cast does not validate the value; an integer with no matching RatingType
                    // member, say 7, is kept as (RatingType)7.
                    rating.RatingType = (RatingType)reader.GetInt32(reader.GetOrdinal("RatingType"));
                }
                if (!reader.IsDBNull(reader.GetOrdinal("Platforms")))
                {
                    rating.Platforms = reader.GetString(reader.GetOrdinal("Platforms"));
                }
                if (!reader.IsDBNull(reader.GetOrdinal("FileName")))
                {
                    rating.FileName = reader.GetString(reader.GetOrdinal("FileName"));
                }
                if (!reader.IsDBNull(reader.GetOrdinal("InternalName")))
                {
                    rating.InternalName = reader.GetString(reader.GetOrdinal("InternalName"));
                }
                if (!reader.IsDBNull(reader.GetOrdinal("Company")))
                {
                    rating.Company = reader.GetString(reader.GetOrdinal("Company"));
                }
                if (!reader.IsDBNull(reader.GetOrdinal("DirectoryName")))
                {
                    rating.DirectoryName = reader.GetString(reader.GetOrdinal("DirectoryName"));
                }
                if(!reader.IsDBNull(reader.GetOrdinal("DateAdded")))
                {
                    rating.DateAdded = new DateTime?(reader.GetDateTime(reader.GetOrdinal("DateAdded")));
                }
                // Verified stays null when the column is null, which is distinct from an explicit
                // false.
                if (!reader.IsDBNull(reader.GetOrdinal("Verified")))
                {
                    rating.Verified = new bool?(reader.GetBoolean(reader.GetOrdinal("Verified")));
                }
                if (!reader.IsDBNull(reader.GetOrdinal("DateVerified")))
                {
                    rating.DateVerified = new DateTime?(reader.GetDateTime(reader.GetOrdinal("DateVerified")));
                }
                if (!reader.IsDBNull(reader.GetOrdinal("VerifiedBy")))
                {
                    rating.VerifiedBy = reader.GetString(reader.GetOrdinal("VerifiedBy"));
                }
            }
            return rating;
        }
    }
}
