/*
 * Writes a game rating together with details of the file it was matched to, and reads one back,
 * through two stored procedures. Neither method catches exceptions, so database errors and
 * missing-column errors reach the caller unlogged. AddNewRating stores the rating type as an
 * integer and FillRating casts it back to RatingTypes, so both sides depend on the same enum
 * numbering.
 */
using System;

using log4net;
using Microsoft.Practices.EnterpriseLibrary.Data;

using WelteDor.Library.Enumerations;
using WelteDor.Library.Objects;

namespace WelteDor.Data
{
    public class RatingsDAO
    {
        /// <summary>
        /// rating supplies the game name, publisher, content, rating text, type and platforms, and
        /// the other arguments describe the matched file. GetRatingAsInt must return a value,
        /// because .Value on a null throws before the command executes, as does a null rating.
        /// </summary>
        public void AddNewRating(GameRatingDetail rating, string title, string publisher, string fileName, string directory, string productName)
        {
            // Create a handle to the database.
            Database database = DatabaseFactory.CreateDatabase();

            // Stored procedure to insert the rating.
            string sSQL = "AddNewRating";

            // Create a database command wrapper around our SQL statement.
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand(sSQL);

            // Add parameters to our command object.
            database.AddInParameter(dbCommand, "@GameName", System.Data.DbType.String, rating.Name);
            database.AddInParameter(dbCommand, "@Publisher", System.Data.DbType.String, rating.Publisher);
            database.AddInParameter(dbCommand, "@Content", System.Data.DbType.String, rating.Content);
            // rating.Rating is stored in the Rating column, which FillRating reads back into
            // ESRBRating.
            database.AddInParameter(dbCommand, "@Rating", System.Data.DbType.String, rating.Rating);
            // store the rating type as integers
            database.AddInParameter(dbCommand, "@RatingType", System.Data.DbType.Int32, rating.GetRatingAsInt().Value);

            database.AddInParameter(dbCommand, "@Platforms", System.Data.DbType.String, rating.Platforms);
            database.AddInParameter(dbCommand, "@FileName", System.Data.DbType.String, fileName);
            // The title argument is stored as InternalName, and FillRating reads that column back
            // into InternalName.
            database.AddInParameter(dbCommand, "@InternalName", System.Data.DbType.String, title);
            
            database.AddInParameter(dbCommand, "@ProductName", System.Data.DbType.String, productName);
            // The publisher argument goes to Company, separate from rating.Publisher, which fills
            // the Publisher column.
            database.AddInParameter(dbCommand, "@Company", System.Data.DbType.String, publisher);
            database.AddInParameter(dbCommand, "@DirectoryName", System.Data.DbType.String, directory);

            // Execute our statement.
            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Returns null when no row matches the given title, file name and product name.
        /// </summary>
        public Rating GetRating(string title, string fileName, string productName)
        {
            // Create a handle to the database.
            Database database = DatabaseFactory.CreateDatabase();

            // Stored procedure to retrieve the rating.
            string sSQL = "GetRating";

            // Create a database command wrapper around our SQL statement.
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand(sSQL);

            // Add parameters to our command object.
            database.AddInParameter(dbCommand, "@FileName", System.Data.DbType.String, fileName);
            database.AddInParameter(dbCommand, "@Title", System.Data.DbType.String, title);

            database.AddInParameter(dbCommand, "@ProductName", System.Data.DbType.String, productName);

            // Use our database context to execute the command; disposing the reader closes it.
            using (System.Data.IDataReader reader = database.ExecuteReader(dbCommand))
            {
                // FillRating builds the whole object while the reader is still open, before the
                // using block disposes it.
                return FillRating(reader);
            }

        }

        /// <summary>
        /// Only the first row is mapped. A missing column throws from GetOrdinal, and a DBNull
        /// column leaves that property as the new Rating holds it. RatingID is read with GetInt64,
        /// so that column must come back as a 64-bit integer.
        /// </summary>
        private Rating FillRating(System.Data.IDataReader reader)
        {
            if (reader == null)
                return null;

            Rating rating = null;

            // No row means no match, so rating stays null.
            if (reader.Read())
            {
                // Create the rating object instance.
                rating = new Rating();

                // Set the properties.
                // Id
                if (!reader.IsDBNull(reader.GetOrdinal("RatingID")))
                    rating.RatingID = reader.GetInt64(reader.GetOrdinal("RatingID"));

                // GameName
                if (!reader.IsDBNull(reader.GetOrdinal("GameName")))
                    rating.GameName = reader.GetString(reader.GetOrdinal("GameName"));

                // Publisher
                if (!reader.IsDBNull(reader.GetOrdinal("Publisher")))
                    rating.Publisher = reader.GetString(reader.GetOrdinal("Publisher"));

                // Content
                if (!reader.IsDBNull(reader.GetOrdinal("Content")))
                    rating.Content = reader.GetString(reader.GetOrdinal("Content"));

                // Rating
                if (!reader.IsDBNull(reader.GetOrdinal("Rating")))
                    rating.ESRBRating = reader.GetString(reader.GetOrdinal("Rating"));

                // The stored integer is cast to RatingTypes without a range check, so a number
                // with no matching member still comes back as that raw enum value.
                if (!reader.IsDBNull(reader.GetOrdinal("RatingType")))
                    rating.RatingType = (RatingTypes)reader.GetInt32(reader.GetOrdinal("RatingType"));

                // Platforms
                if (!reader.IsDBNull(reader.GetOrdinal("Platforms")))
                    rating.Platforms = reader.GetString(reader.GetOrdinal("Platforms"));

                // FileName
                if (!reader.IsDBNull(reader.GetOrdinal("FileName")))
                    rating.FileName = reader.GetString(reader.GetOrdinal("FileName"));

                // InternalName
                if (!reader.IsDBNull(reader.GetOrdinal("InternalName")))
                    rating.InternalName = reader.GetString(reader.GetOrdinal("InternalName"));

                // Company
                if (!reader.IsDBNull(reader.GetOrdinal("Company")))
                    rating.Company = reader.GetString(reader.GetOrdinal("Company"));

                // DirectoryName
                if (!reader.IsDBNull(reader.GetOrdinal("DirectoryName")))
                    rating.DirectoryName = reader.GetString(reader.GetOrdinal("DirectoryName"));

                // DateAdded
                if (!reader.IsDBNull(reader.GetOrdinal("DateAdded")))
                    rating.DateAdded = reader.GetDateTime(reader.GetOrdinal("DateAdded"));

                // Verified
                if (!reader.IsDBNull(reader.GetOrdinal("Verified")))
                    rating.Verified = reader.GetBoolean(reader.GetOrdinal("Verified"));

                // DateVerified
                if (!reader.IsDBNull(reader.GetOrdinal("DateVerified")))
                    rating.DateVerified = reader.GetDateTime(reader.GetOrdinal("DateVerified"));

                // VerifiedBy
                if (!reader.IsDBNull(reader.GetOrdinal("VerifiedBy")))
                    rating.VerifiedBy = reader.GetString(reader.GetOrdinal("VerifiedBy"));

            }

            // Null here means the result had no rows.
            return rating;
        }

    }
}
