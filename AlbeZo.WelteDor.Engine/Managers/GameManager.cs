using System;
using AlbeZo.WelteDor.Data;
using AlbeZo.WelteDor.Engine.Systems;
using AlbeZo.WelteDor.Engine.Tools;
using AlbeZo.WelteDor.Library.Enumerations;
using AlbeZo.WelteDor.Library.Objects;

namespace AlbeZo.WelteDor.Engine.Managers
{
    public class GameManager
    {
        private static readonly GameManager instance = new GameManager();
        private GamesDAO gamesDAO;

        public static GameManager Instance
        {
            get{ return instance; }
        }

        #region Constructors
        /// <summary>
        /// Private constructor; Instance is the only way in.
        /// </summary>
        private GameManager()
        {
            gamesDAO = new GamesDAO();
        }
        #endregion

        /// <summary>
        /// Gets a game from the database or sets a new one up if it does 
        /// not exist and asks the web service about the rating.
        /// </summary>
        /// <param name="p">An instance of GameProcess.</param>
        /// <param name="fullPath">The full path.</param>
        /// <param name="internalName">Name of the internal.</param>
        /// <param name="productName">Name of the product.</param>
        /// <param name="company">The company.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public Game GetGame(GameProcess p, string fullPath, string internalName, string productName, string company, string fileName)
        {
            // Looks up by full path, then product name and company, then directory, and creates
            // and rates the game only when all three fail.
            Game game = null;

            // Locks the singleton itself, so concurrent callers run lookup and save one at a time.
            lock (this)
            {
                // Try it by the full path
                if (gamesDAO.DoesGameExist(fullPath))
                {
                    game = gamesDAO.GetGame(fullPath);
                }

                // Try it by the product name and company
                if (game == null && productName != null && company != null)
                {
                    game = gamesDAO.GetGame(productName, company);
                }

                // Lastly try it by the directory path
                if (game == null)
                {
                    // Throws when fullPath is null, empty or has no backslash.
                    game = gamesDAO.GetGame(StringTools.GetDirectoryPath(fullPath));
                }

                // If we don't know the RatingType, fetch it...
                if (game != null)
                {
                    if (!game.RatingType.HasValue)
                    {
                        Advisor adv = new Advisor();

                        RatingType rating;
                        // Prefers the live process's module path when p is given; p.Process must
                        // then be set.
                        if (p != null)
                            rating = adv.GetESRBRating(p.InternalName, p.Company, StringTools.GetFileName(p.Process.MainModule.FileName), 
                                StringTools.GetDirectoryName(p.Process.MainModule.FileName, true), p.ProductName);
                        else
                            rating = adv.GetESRBRating(internalName, company, StringTools.GetFileName(fullPath), 
                                StringTools.GetDirectoryName(fullPath, true), productName);

                        game.RatingType = (int)rating;

                        //Update the content, publisher, platform, and rating...
                        if (game.Content == null || game.Platforms == null || game.Publisher == null || game.Rating == null)
                        {
                            //Make sure we're not dealing with a rating exception
                            if (rating != RatingType.Unknown)
                            {
                                GameRatingDetail grd;
                                if (p != null)
                                    grd = adv.GetESRBGameDetail(p.InternalName, p.Company, StringTools.GetFileName(p.Process.MainModule.FileName), 
                                        StringTools.GetDirectoryName(p.Process.MainModule.FileName, true), p.ProductName);
                                else
                                    grd = adv.GetESRBGameDetail(internalName, company, StringTools.GetFileName(fullPath), 
                                        StringTools.GetDirectoryName(fullPath, true), productName);

                                game.WasChecked = true;
                                game.Content = grd.Content;
                                game.Platforms = grd.Platforms;
                                game.Publisher = grd.Publisher;
                                game.Rating = grd.Rating;
                            }

                        }

                        gamesDAO.Save(game);
                    }
                }
                    
                // See if the game hash is valid. If not, update it
                if (game != null && !game.IsHashValid())
                {
                    Logging.Write("A Game (" + game.Name + ") hash is invalid, Id = " + game.Id, "Games", LogPriority.High, LogType.GameInvalid);

                    // See if the game HAS been checked
                    if (game != null && game.WasChecked)
                    {
                        Advisor adv = new Advisor();

                        // Uses the parameters, never p, so fullPath must be valid even when p is
                        // given.
                        RatingType rating = adv.GetESRBRating(internalName, company, StringTools.GetFileName(fullPath), 
                            StringTools.GetDirectoryName(fullPath, true), productName);
                        game.RatingType = (int)rating;

                        //Make sure we're not dealing with a rating exception
                        if (rating != RatingType.Unknown)
                        {
                            GameRatingDetail grd = adv.GetESRBGameDetail(internalName, company, StringTools.GetFileName(fullPath), 
                                StringTools.GetDirectoryName(fullPath, true), productName);
                            game.WasChecked = true;
                            game.DateChecked = DateTime.Now;
                            game.Content = grd.Content;
                            game.Platforms = grd.Platforms;
                            game.Publisher = grd.Publisher;
                            game.Rating = grd.Rating;
                        }

                        gamesDAO.Save(game);
                    }
                }

                // Still didn't find the game, add it...
                if (game == null)
                {
                    Advisor adv = new Advisor();

                    // Stays null when the rating is None, and Game is then built with no detail.
                    GameRatingDetail grd = null;
                    RatingType rating = adv.GetESRBRating(internalName, company, StringTools.GetFileName(fullPath), 
                        StringTools.GetDirectoryName(fullPath, true), productName);

                    //Make sure we're not dealing with a rating exception
                    if (rating != RatingType.Unknown)
                        grd = adv.GetESRBGameDetail(internalName, company, StringTools.GetFileName(fullPath), 
                            StringTools.GetDirectoryName(fullPath, true), productName);

                    if (p != null)
                        game = new Game(p, grd, rating, StringTools.GetDirectoryName(fullPath, true), StringTools.GetFileName(fullPath));
                    else
                        game = new Game(productName, internalName, productName, company, fullPath, grd, rating, 
                            StringTools.GetDirectoryName(fullPath, true), StringTools.GetFileName(fullPath));

                    gamesDAO.Save(game);
                    
                    Logging.Write("A new Game (" + game.Name + ") has been acquired and saved, Id = " + game.Id, "Games", LogPriority.High, LogType.GameNew);
                }
            }

            return game;
        }
    }
}
