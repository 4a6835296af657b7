namespace Dordevel
{
    public static class DordevelSettings
    {
        /// <summary>Switches Dordevel.Debug's logging on or off.</summary>
        public static bool Logging = true;
    }
}
