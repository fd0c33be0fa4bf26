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
        Info = 3,

        /// <summary>
        /// Warning.
        /// </summary>
        Warning = 2,

        /// <summary>
        /// Debug.
        /// </summary>
        Debug = 4
    }
}
