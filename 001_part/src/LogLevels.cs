/// <summary>
/// An enum describing all the possible log levels
/// </summary>
public enum LogLevels
{
    /// <summary>
    /// Logging is disabled
    /// </summary>
    Disabled = 0,

    /// <summary>
    /// Log only erros
    /// </summary>
    Error = 1,

    /// <summary>
    /// Log errors and warnings
    /// </summary>
    Warning = 2,

    /// <summary>
    /// Log anything but debug and development
    /// </summary>
    Information = 3,

    /// <summary>
    /// Log everything but develpoment data
    /// </summary>
    Debug = 4,

    /// <summary>
    /// Log everything
    /// </summary>
    Development = 5
}
