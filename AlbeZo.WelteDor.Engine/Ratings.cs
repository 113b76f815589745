using System;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using AlbeZo.WelteDor.Library.Objects;
using AlbeZo.WelteDor.Library.Collections;
using AlbeZo.WelteDor.Data;
using AlbeZo.WelteDor.Library.Enumerations;
using AlbeZo.WelteDor.Engine.Managers;
using AlbeZo.WelteDor.Engine.Tools;

namespace AlbeZo.WelteDor.Engine {
	/// <summary>
	/// This class performs all the work necessary to scan for, find
	/// and kill processes that are categorized as adults only.
	/// </summary>
	/// <remarks>
	/// Checks our local database for previous lookups, then our external
	/// databases and finally tries to determine a games classification
	/// from known key words.
	/// </remarks>
	public class Ratings {
        /// <summary>
        /// looks for a matching path in the local db, then looks for the game name and path in the external db.
        /// if nothing has been found, it tries the advisor.
        /// </summary>
        /// <param name="gameProcess">The game process for which we need to determine our rating for.</param>
        /// <returns></returns>
        public RatingType GetGameRating(GameProcess gameProcess) {
            if(gameProcess == null) throw new ArgumentNullException("gameProcess");

            GamesDAO gamesData = new GamesDAO();
            Game game = null;
            RatingType? returnType = null;

            // A game stored under its exact path with a rating wins over every other lookup and
            // returns right away; one without a rating goes to the advisor below.
            if(gamesData.DoesGameExist(gameProcess.FullPath)) {
                game = gamesData.GetGame(gameProcess.FullPath);
                if(game.RatingType.HasValue)
                    return (RatingType)game.RatingType.Value;
            }

            if(game == null) {
                // With no path match, the lookup falls back to product name and company.
                game = gamesData.GetGame(gameProcess.ProductName, gameProcess.Company);
            }

            // A stored game with no rating counts as not found and goes to the advisor.
            if(game != null && game.RatingType.HasValue) {
                return (RatingType)game.RatingType.Value;
            }
            else {
                // The advisor is tried last, with the internal name, company, file name, directory
                // and product name from the process's main module.
                Advisor advisor = new Advisor();
                returnType = advisor.GetESRBRating(gameProcess.InternalName, gameProcess.Company, StringTools.GetFileName(gameProcess.Process.MainModule.FileName), StringTools.GetDirectoryName(gameProcess.Process.MainModule.FileName, true), gameProcess.ProductName);

                // Every path returns a value; when the advisor has no answer the result is
                // Unknown, not null.
                if(!returnType.HasValue)
                    return RatingType.Unknown;
                else
                    return returnType.Value;
            }
        }
	}
}
