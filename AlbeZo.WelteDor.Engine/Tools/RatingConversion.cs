/*
 * Copies the six rating fields from the advisor service's result type into a new library
 * GameRatingDetail. The input must not be null, because each field is read directly.
 */
using System;
using AlbeZo.WelteDor.Library.Objects;

namespace AlbeZo.WelteDor.Engine.Tools
{
    public static class RatingConversion
    {
        public static GameRatingDetail Convert(WelteDorAdvisorService.GameRatingDetail result)
        {
            GameRatingDetail detail = new GameRatingDetail();

            detail.Content = result.Content;
            detail.Exact = result.Exact;
            detail.Name = result.Name;
            detail.Platforms = result.Platforms;
            detail.Publisher = result.Publisher;
            detail.Rating = result.Rating;
            
            return detail;
        }
    }
}
