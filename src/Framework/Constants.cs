namespace GARRETEC.API.Framework
{
    public class Constants
    {
        /// <summary>
        /// Back-office contact who administers the projects that API clients create.
        /// </summary>
        public const int PM = 1;
    }
}
