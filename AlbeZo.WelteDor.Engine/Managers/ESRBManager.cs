/*
 * Finds a game's ESRB rating by first checking a local ratings database and then scraping the ESRB
 * search results page, trying a series of search terms until one gives a usable answer. QueryESRB
 * drives the search, and each attempt goes through GetGameRating. GetGameRating downloads the
 * page, parses rows with GetRatings and ProcessRatingTableRow, keeps only Windows PC entries, and
 * can drop rows whose name differs from the searched term. The fields name and
 * TrimNonExactRatingResults are shared between QueryESRB and GetGameRating, so one instance should
 * run only one query at a time. Exact results are saved back to the database.
 */
using System;
using System.IO;
using System.Net;
using System.Web;
using System.Collections.Generic;
using System.Configuration;

using AlbeZo.WelteDor.Data;
using AlbeZo.WelteDor.Library.Enumerations;
using AlbeZo.WelteDor.Library.Objects;
using AlbeZo.WelteDor.Library.Collections;
using AlbeZo.WelteDor.Engine.Tools;

namespace AlbeZo.WelteDor.Engine.Managers
{
    /// <summary>
    /// ESRB Manager
    /// </summary>
    /// <remarks>
    /// This class is used to fetch rating information from ESRB's website and also contains other
    /// helper methods related to ratings processing.
    /// </remarks>
    public class ESRBManager
    {
        #region Private Variables

        private RatingsDAO db = null;
        /// <summary>
        /// Search term of the current attempt. QueryESRB sets it before every GetGameRating call
        /// and resets it to null at the end; while it is null, GetGameRating trims nothing by name.
        /// </summary>
        private string name = null;
        /// <summary>
        /// Set only by the overloads that take trimResults and never reset. A later call through an
        /// overload without that parameter keeps the last value given, which is false until then.
        /// </summary>
        private bool TrimNonExactRatingResults = false;

        #endregion

        public ESRBManager()
        {
            db = new RatingsDAO();
        }

        /// <summary>
        /// Returns true when the line contains either of the two result-row class markers; the
        /// row's fields are on the lines that follow.
        /// </summary>
        public bool IsRatingTableRow(string inputLine)
        {
            if (inputLine.IndexOf("<tr class=\"oddSearchResultRow\">") == -1 && inputLine.IndexOf("<tr class=\"evenSearchResultRow\">") == -1)
                return false;
            return true;
        }

        /// <summary>
        /// Reads exactly the next five lines as name, publisher, rating, content descriptors and
        /// platforms. Each line is trimmed, loses its first 4 and last 5 characters (the rating
        /// line loses its first 19 and last 5), and is trimmed again. For a trimmed line of 20
        /// characters this keeps characters 4 through 14. The reader is left just after the fifth
        /// line, so GetRatings resumes scanning from there.
        /// </summary>
        public GameRatingDetail ProcessRatingTableRow(StreamReader reader)
        {
            int i = 0;
            GameRatingDetail rating = new GameRatingDetail();
            
            while(i < 5)
            {
                string currentLine = reader.ReadLine();
                
                switch(i)
                {
                    case 0:
                        // The second Remove index is based on the length before the first Remove;
                        // after 4 characters are dropped, it points exactly at the last 5.
                        rating.Name = currentLine.Trim().Remove(0, 4).Remove(currentLine.Trim().Length - 9, 5).Trim();
                        break;
                    case 1:
                        rating.Publisher = currentLine.Trim().Remove(0, 4).Remove(currentLine.Trim().Length - 9, 5).Trim();
                        break;
                    case 2:
                        rating.Rating = currentLine.Trim().Remove(0, 19).Remove(currentLine.Trim().Length - 24, 5).Trim();
                        break;
                    case 3:
                        rating.Content = currentLine.Trim().Remove(0, 4).Remove(currentLine.Trim().Length - 9, 5).Trim();
                        break;
                    case 4:
                        rating.Platforms = currentLine.Trim().Remove(0, 4).Remove(currentLine.Trim().Length - 9, 5).Trim();
                        break;
                }

                i++;
            }

            if (rating.Name != null && rating.Publisher != null && rating.Rating != null && rating.Content != null && rating.Platforms != null)
            {
                return rating;
            }
            else
                return null;
        }

        /// <summary>
        /// Returns null when any step of requesting or parsing the page fails, or when the
        /// response's content type does not start with "text/". Otherwise a single remaining row is
        /// returned marked Exact. Several rows are returned only when AllSameRating holds, as the
        /// first row marked not Exact. Any other outcome gives null.
        /// </summary>
        public GameRatingDetail GetGameRating(string url)
        {
            GameRatingDetailsCollection ratings;
            WebResponse response = null;
            Stream stream = null;
            StreamReader sr = null;
            HttpWebRequest httpRequest = null;

            try
            {
	            httpRequest = (HttpWebRequest)HttpWebRequest.Create(url);
	            response = httpRequest.GetResponse();
	            stream = response.GetResponseStream();
	            if(!response.ContentType.ToLower().StartsWith("text/"))
	                return null;
	            sr = new StreamReader(stream);
	            ratings = FilterRatings(GetRatings(sr));
			}
			catch
			{
				return null;
			}
			finally
			{
				// Only the response is closed; closing it releases the stream that the reader
				// wraps.
				if (response != null)
					response.Close();
				response =  null;
				stream =  null;
				sr =  null;
				httpRequest = null;
			}

            if (ratings.Count > 0)
            {
                if (TrimNonExactRatingResults && name != null)
                {
                    // Removing at i shifts the next row into slot i, so i is decremented to
                    // examine that row on the next pass. The comparison ignores case and
                    // surrounding spaces.
                    for (int i = 0; i < ratings.Count; i++)
                    {
                        if (ratings[i].Name.Trim().ToLower() != name.Trim().ToLower())
                        {
                            ratings.RemoveAt(i);
                            i--;
                        }
                    }
                }

                if (ratings.Count == 1)
                {
                    ratings[0].Exact = true;
                    return ratings[0];
                }
                else if (ratings.AllSameRating())
                {
                    ratings[0].Exact = false;
                    return ratings[0];
                }
            }
            
            return null;
        }

        /// <summary>
        /// Keeps only rows whose platform text contains "Windows PC". A game rated only for other
        /// platforms therefore yields an empty collection, and GetGameRating returns null.
        /// </summary>
        private GameRatingDetailsCollection FilterRatings(GameRatingDetailsCollection ratings)
        {
            GameRatingDetailsCollection tmp = new GameRatingDetailsCollection();

            foreach (GameRatingDetail rating in ratings)
            {
                if (rating.Platforms.Contains("Windows PC"))
                    tmp.Add(rating);                    
            }

            return tmp;
        }

        private GameRatingDetailsCollection GetRatings(StreamReader reader)
        {
            GameRatingDetailsCollection ratings = new GameRatingDetailsCollection();

            string inputLine;

            while ((inputLine = reader.ReadLine()) != null)
            {
                if (IsRatingTableRow(inputLine))
                    ratings.Add(ProcessRatingTableRow(reader));
            }

            return ratings;
        }

        /// <summary>
        /// Tries sources in a fixed order and stops at the first non-null result: the local
        /// database (when the CheckLocalDatabase app setting is true), then title with publisher,
        /// then title alone, then each part of the title from NameCleaner.GetNameParts. After that
        /// come the directory name, its parts, and finally the file name without extension. Each
        /// step runs only if its input is non-empty.
        /// </summary>
        private GameRatingDetail QueryESRB(string title, string publisher, string fileName, string directoryName, string productName)
        {
            string fileNameNoExt;
            string url;
            GameRatingDetail rating = null;
            Rating existingRating = null;

            // Strips only the last extension, so "game.v1.exe" becomes "game.v1". A name without a
            // dot is used unchanged.
            if (fileName != null && fileName.LastIndexOf(".") >= 0)
                fileNameNoExt = fileName.Remove(fileName.LastIndexOf("."));
            else
                fileNameNoExt = fileName;

            // A setting value that is neither true nor false makes bool.Parse throw, and that
            // exception is not caught here. Errors from the database lookup itself are ignored,
            // and the search falls through to the web.
            if (ConfigurationManager.AppSettings["CheckLocalDatabase"] != null && bool.Parse(ConfigurationManager.AppSettings["CheckLocalDatabase"]))
            {
                try
                {
                    // The database lookup gets the full file name with its extension, while the
                    // web search later uses fileNameNoExt.
                    existingRating = db.GetRating(title, fileName, productName);
                }
                catch
                {
                }
            }

            // Database hits are marked not Exact, so the saving step at the end never writes them
            // back.
            if (existingRating != null)
            {
                rating = existingRating.CreateDerived();
                rating.Exact = false;
            }

            if (rating == null && title != null && title.Length > 0 && publisher != null && publisher.Length > 0)
            {
                // name is set to the exact term sent in the URL so that GetGameRating can trim
                // rows against it.
                name = title;
                url = "http://www.esrb.org/ratings/search.jsp?" + "title=" + HttpUtility.UrlEncode(title) + "&publisher=" + HttpUtility.UrlEncode(publisher);
                rating = GetGameRating(url);
            }

            if (rating == null && title != null && title.Length > 0)
            {
                name = title;
                url = "http://www.esrb.org/ratings/search.jsp?" + "title=" + HttpUtility.UrlEncode(title);
                rating = GetGameRating(url);

                if (rating == null)
                {
                    string[] nameParts = NameCleaner.GetNameParts(title);

                    foreach (string namePart in nameParts)
                    {
                        name = namePart;
                        url = "http://www.esrb.org/ratings/search.jsp?" + "title=" + HttpUtility.UrlEncode(namePart);
                        rating = GetGameRating(url);

                        if (rating != null)
                            break;
                    }
                }
            }

            if (rating == null && directoryName != null && directoryName.Length > 0)
            {
                name = directoryName;
                url = "http://www.esrb.org/ratings/search.jsp?" + "title=" + HttpUtility.UrlEncode(directoryName);
                rating = GetGameRating(url);

                if (rating == null)
                {
                    string[] nameParts = NameCleaner.GetNameParts(directoryName);

                    foreach (string namePart in nameParts)
                    {
                        name = namePart;
                        url = "http://www.esrb.org/ratings/search.jsp?" + "title=" + HttpUtility.UrlEncode(namePart);
                        rating = GetGameRating(url);

                        if (rating != null)
                            break;
                    }
                }
            }

            if (rating == null && fileName != null && fileName.Length > 0)
            {
                name = fileNameNoExt;
                url = "http://www.esrb.org/ratings/search.jsp?" + "title=" + HttpUtility.UrlEncode(fileNameNoExt);
                rating = GetGameRating(url);
            }

            if (rating != null)
            {
                // Only results from a single matching row are stored. Agreeing multi-row results
                // and database hits are skipped, and storage errors are ignored.
                if (rating.Exact.HasValue && rating.Exact.Value)
                {
                    try
                    {
                        db.AddNewRating(rating, title, publisher, fileName, directoryName, productName);
                    }
                    catch
                    {
                    }
                }
            }
            // Cleared so that a later direct call to GetGameRating does no trimming against a
            // stale term.
            name = null;
            return rating;
        }

        /// <summary>
        /// Returns the numeric value of the rating's RatingType, or null when no source gave a
        /// result. This overload uses whatever trim flag the instance already holds.
        /// </summary>
        public int? GetESRBRating(string title, string publisher, string fileName, string directoryName, string productName)
        {
            GameRatingDetail rating = QueryESRB(title, publisher, fileName, directoryName, productName);

            if (rating != null)
            {
                return (int?)rating.GetRatingType();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Stores trimResults on the instance before querying, so the flag also applies to later
        /// calls on this instance that omit it.
        /// </summary>
        public int? GetESRBRating(string title, string publisher, string fileName, string directoryName, string productName, bool trimResults)
        {
            TrimNonExactRatingResults = trimResults;
            GameRatingDetail rating = QueryESRB(title, publisher, fileName, directoryName, productName);

            if (rating != null)
            {
                return (int?)rating.GetRatingType();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Runs the same lookup as GetESRBRating but returns the full row details, including the
        /// Exact flag.
        /// </summary>
        public GameRatingDetail GetESRBGameDetail(string title, string publisher, string fileName, string directoryName, string productName)
        {
            return QueryESRB(title, publisher, fileName, directoryName, productName);
        }

        public GameRatingDetail GetESRBGameDetail(string title, string publisher, string fileName, string directoryName, string productName, bool trimResults)
        {
            TrimNonExactRatingResults = trimResults;
            return QueryESRB(title, publisher, fileName, directoryName, productName);
        }
    }
}
