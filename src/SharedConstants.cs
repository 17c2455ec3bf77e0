namespace Shared.Sydero
{
    public static class SharedConstants
    {
        /// <summary>
        /// A static field, not a const: texts that name the app read it when they are built.
        /// </summary>
        public static string appName = "Wondermail";
    }
}
