/*
 * Filters messages by severity, stamps them with the time and level, then sends them to the Unity
 * console, to an appended file, or both. The Start methods store a threshold per output in shared
 * static state that Log reads, so they must run first. Until they do, each threshold is the enum's
 * zero value, Disabled, and Error or above is dropped. The symbol defined here covers only this
 * file, so calls from other files to the Conditional methods compile only where they also define
 * VALLARIX_LOGGER_ACTIVE.
 */
#define VALLARIX_LOGGER_ACTIVE

using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;

/// <summary>
/// A logger class
/// </summary>
public static class VallarixLogger
{
    /// <summary>
    /// Gets the logfile name
    /// </summary>
    public static string LogFileName { get; private set; }

    /// <summary>
    /// Gets the current minimum log level, set at initialization for the file
    /// </summary>
    public static LogLevels MinFileLogLevel { get; private set; }

    /// <summary>
    /// Gets the current minimum log level, set at initialization for the console
    /// </summary>
    public static LogLevels MinConsoleLogLevel { get; private set; }

    /// <summary>
    /// Initialize logging
    /// </summary>
    /// <param name="minimumLogLevel">The minimum log level the logger should log when logging data to the console.</param>
    [Conditional("VALLARIX_LOGGER_ACTIVE")]
    public static void StartConsoleLogging(LogLevels minimumLogLevel)
    {
        MinConsoleLogLevel = minimumLogLevel;
    }

    /// <summary>
    /// Initialize logging
    /// </summary>
    /// <param name="minimumLogLevel">The minimum log level the logger should log when logging data to a file.</param>
    /// <param name="fileName">The file the logger should write its output to.</param>
    [Conditional("VALLARIX_LOGGER_ACTIVE")]
    public static void StartFileLogging(LogLevels minimumLogLevel, string fileName)
    {
        LogFileName = fileName;
        MinFileLogLevel = minimumLogLevel;
    }

    /// <summary>
    /// Log a string
    /// </summary>
    /// <param name="level">The log level</param>
    /// <param name="message">The message to log</param>
    [Conditional("VALLARIX_LOGGER_ACTIVE")]
    public static void Log(LogLevels level, string message)
    {
        // append time and log level to message
        message = string.Format("[{0:HH:mm:ss}][{1}]: {2}", DateTime.Now, level, message);

        // should message be logged to console?
        if (level <= MinConsoleLogLevel)
        {
            // A lower number is more severe, so a console threshold of Warning (2) passes Error
            // (1) and Warning (2) but not Information (3).
            switch (level)
            {
                case LogLevels.Error:
                    UnityEngine.Debug.LogError(message);
                    break;

                case LogLevels.Warning:
                    UnityEngine.Debug.LogWarning(message);
                    break;

                // Information, Debug and Development all go to the plain console log.
                default:
                    UnityEngine.Debug.Log(message);
                    break;
            }
        }

        // should the message be logged to the file?
        if (level <= MinFileLogLevel)
        {
            // Each call opens the file, appends one line and closes it again.
            File.AppendAllText(LogFileName, message + Environment.NewLine);
        }
    }

    /// <summary>
    /// Logs a message, formatted using <see cref="string.Format(string,object[])"/>
    /// </summary>
    /// <param name="level">The log level</param>
    /// <param name="format">The message format</param>
    /// <param name="arguments">The arguments</param>
    [Conditional("VALLARIX_LOGGER_ACTIVE")]
    public static void Log(LogLevels level, string format, params object[] arguments)
    {
        // The formatted text goes to the two-argument overload, which is not params, so this does
        // not recurse. Formatting runs before the level check, even for messages that are then
        // dropped.
        Log(level, string.Format(format, arguments));
    }
}
