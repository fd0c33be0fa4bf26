namespace LORRIRIA
{
    /// <summary>
    /// Enum for Permissible Logging Level
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// Disabled.
        /// </summary>
        Disabled = 0,

        /// <summary>
        /// Error.
        /// </summary>
        Error = 1,

        /// <summary>
        /// INFO.
        /// </summary>
        Info = 2,

        /// <summary>
        /// Warning.
        /// </summary>
        Warning = 3,

        /// <summary>
        /// Debug.
        /// </summary>
        Debug = 4
    }
}
