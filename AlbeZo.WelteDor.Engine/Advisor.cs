/*
 * Looks up a game's rating from a remote advisor service and falls back to a local ESRBManager
 * query when the remote call throws. Settings and the service URL source are loaded once, in the
 * constructor. Each lookup then builds a new service proxy pointed at a URL chosen by
 * GetRandomServiceUrl. When the TrimNonExactRatingResults setting has a value, the "Ex" variants
 * are called so that the flag reaches the lookup; otherwise the plain overloads run.
 */
using System;

using AlbeZo.WelteDor.Data;
using AlbeZo.WelteDor.Library.Enumerations;
using AlbeZo.WelteDor.Library.Objects;
using AlbeZo.WelteDor.Engine.Systems;
using AlbeZo.WelteDor.Engine.Tools;
using AlbeZo.WelteDor.Engine.Managers;

namespace AlbeZo.WelteDor.Engine
{
	public class Advisor
	{
		private ServicesDAO m_ServicesDAO = null;
		/// <summary>
		/// Read once at construction and may be null; while it or its flag is null, every lookup
		/// takes the untrimmed overloads.
		/// </summary>
		private Setting settings = null;
		            
		public Advisor()
		{
            InitializeRequiredSystems();
		}

        private void InitializeRequiredSystems()
        {
            m_ServicesDAO = new ServicesDAO();
			SettingsDAO settingsDAO = new SettingsDAO();
			settings = settingsDAO.Get();
			settingsDAO = null;
        }
		
        /// <summary>
        /// Returns RatingType.Unknown when neither source produced a value. A null from the remote
        /// call without an exception does not trigger the local fallback.
        /// </summary>
        public RatingType GetESRBRating(string title, string publisher, string fileName, string directoryName, string productName)
        {
            int? rating = null;
            WelteDorAdvisorService.WelteDorAdvisorService advisor = new WelteDorAdvisorService.WelteDorAdvisorService();
            advisor.Url = m_ServicesDAO.GetRandomServiceUrl();

            try
            {
				if (settings != null && settings.TrimNonExactRatingResults != null)
					rating = advisor.GetESRBRatingEx(title, publisher, fileName, directoryName, productName, (bool)settings.TrimNonExactRatingResults);
				else
					rating = advisor.GetESRBRating(title, publisher, fileName, directoryName, productName);
            }
            catch
            {
                // Any exception from the remote call lands here, and the same query is repeated
                // locally against the ratings database and the ESRB search page.
                ESRBManager esrbManager = new ESRBManager();
				if (settings != null && settings.TrimNonExactRatingResults != null)
					rating = esrbManager.GetESRBRating(title, publisher, fileName, directoryName, productName, (bool)settings.TrimNonExactRatingResults);
				else
					rating = esrbManager.GetESRBRating(title, publisher, fileName, directoryName, productName);
            }

            if (rating != null)
                return (RatingType)rating;
            else
                return RatingType.Unknown;
		}

        /// <summary>
        /// A remote result is converted to the local type, and a local fallback result is returned
        /// as is. If the remote call returns null without throwing, localDetails is never set and
        /// null is returned.
        /// </summary>
        public GameRatingDetail GetESRBGameDetail(string title, string publisher, string fileName, string directoryName, string productName)
		{
			WelteDorAdvisorService.GameRatingDetail details = null;
			GameRatingDetail localDetails = null;
            WelteDorAdvisorService.WelteDorAdvisorService advisor = new WelteDorAdvisorService.WelteDorAdvisorService();
            advisor.Url = m_ServicesDAO.GetRandomServiceUrl();

            try
            {
				if (settings != null && settings.TrimNonExactRatingResults != null)
					details = advisor.GetESRBGameDetailEx(title, publisher, fileName, directoryName, productName, (bool)settings.TrimNonExactRatingResults);
				else
					details = advisor.GetESRBGameDetail(title, publisher, fileName, directoryName, productName);
            }
            catch
            {
                ESRBManager esrbManager = new ESRBManager();
                if (settings != null && settings.TrimNonExactRatingResults != null)
					localDetails = esrbManager.GetESRBGameDetail(title, publisher, fileName, directoryName, productName, (bool)settings.TrimNonExactRatingResults);
				else
					localDetails = esrbManager.GetESRBGameDetail(title, publisher, fileName, directoryName, productName);
            }
            
			if (details != null)
			{
				return RatingConversion.Convert(details);
			}
			
			return localDetails;
        }
	}
}
