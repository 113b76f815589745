namespace AlbeZo.WelteDor.Library.Enumerations
{
    /// <summary>
    /// Values are explicit, so reordering members keeps stored numbers stable; Unknown is 7, not a
    /// default of 0.
    /// </summary>
    public enum RatingType
    {
        EarlyChildhood = 0,         //EC ESRB
        Everyone = 1,               //E -ESRB -PEGI -OFTHENK
        Everyone10Plus = 2,         //E10+ ESRB
        Teen = 3,                   //T -ESRB 
        Mature = 4,                 //M -ESRB -PEGI -OFTHENK
        AdultsOnly = 5,             //AO -ESRB 
        RatingPending = 6,          //RP -ESRB
        Unknown = 7
    }
}
