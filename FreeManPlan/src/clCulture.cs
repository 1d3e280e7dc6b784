namespace se.alvotix.FreeManPlan
{
    /// <summary>
    /// Looks up the program's texts. Text number n is kept as "nr" + n in Language for Swedish and
    /// as "nr" + (n + 3000) for English, so the language value is added to the number.
    /// </summary>
    public class clCulture
    {
        public string getLngString(int textNo, int language)
        {
            return Language.ResourceManager.GetString("nr" + (textNo + language), Language.Culture);
        }
    }
}
