/*
 * Appends every Exception and Error log message, with its stack trace, to the file named by
 * _saveFile while this component is enabled; other log types are ignored.
 */
using System;
using UnityEngine;
using System.IO;

public class ExceptionLogging : MonoBehaviour
{

    

    #region Publics
    StringWriter _logWriter = null;
    public string _saveFile = "Log.txt";
    #endregion

    #region MonoBehavior

    void OnEnable()
    {
        Application.logMessageReceived += ExceptionWriter;
    }

    void OnDisable()
    {
        Application.logMessageReceived -= ExceptionWriter;
    }
    #endregion
    #region Private Methods
    private void ExceptionWriter(string logString, string stackTrace, LogType type)
    {
        switch (type)
        {
            case LogType.Exception :
            {
                WriteToFile(logString, stackTrace, type);
                break;
            }
            case LogType.Error :
            {
                WriteToFile(logString, stackTrace, type);
                break;
            }
        }
    }
    private void WriteToFile(string logString, string stackTrace, LogType type)
    {
        // The file is reopened in append mode for each message, so it is created if missing. Each
        // entry is written out when the using block closes: a blank line, the timestamp with the
        // type, the message, then the stack trace.
        using (StreamWriter writer = new StreamWriter(new FileStream(_saveFile, FileMode.Append)))
        {
            writer.WriteLine(string.Empty);
            writer.WriteLine(DateTime.Now + " - " + type);
            writer.WriteLine(logString);
            writer.WriteLine(stackTrace);
        }
    }
    #endregion
}
